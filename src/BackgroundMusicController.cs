using UnityEngine;

/// <summary>
/// Plays the menu music or the crowd through the AudioSource on its object.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
    public static BackgroundMusicController instance;

    public AudioClip BMSound;
    public AudioClip CrowedSound;

    void Awake()
    {
        instance = this;
    }

    public void play()
    {
        if (ControllerScript.isSoundOn())
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void stop()
    {
        GetComponent<AudioSource>().Stop();
    }
}
