/*
 * Plays match sound effects through one scene-wide instance. Awake keeps the first instance and
 * destroys later copies. Start silences the background music before starting the crowd loop. Each
 * play method checks the sound setting first, while the stop methods run unconditionally so sounds
 * can be cut even when sound is off.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
	
	public AudioSource crowdSoundBG;
	public AudioSource crowdCheeringVictory;
	public AudioSource heartBeatSound;

	public AudioClip bellSoundClip;

	public AudioClip[] deathSoundClip;

	static SoundEffectManager mInstance = null;
	
	public static SoundEffectManager instance
	{
		get
		{
			return mInstance;
		}
	}

    public void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
        else
        {
            Debug.Log("DESTROY");
            Destroy(gameObject);
        }
    }
	void Start ()
	{
        BackgroundMusicController.instance.stop();
		playCrowdSoundBG();
	}
	
	void Update()
	{
	}
	
	public void playCrowdSoundBG()
	{
        if (ControllerScript.isSoundOn())
        {
            crowdSoundBG.Play();
        }
	}
	
	public void stopCrowdSoundBG()
	{
		crowdSoundBG.Stop();
	}

	public void playBellSoundClip()
	{
        if (ControllerScript.isSoundOn())
        {
            // One-shot clips play on this object's own AudioSource, so they can overlap without
            // interrupting the separate crowd and heartbeat sources.
            this.GetComponent<AudioSource>().PlayOneShot(bellSoundClip);
        }
	}

	public void playCrowdCheeringVictory()
	{
        if (ControllerScript.isSoundOn())
        {
            crowdCheeringVictory.Play();
        }
	}
	
	public void playHeartBeatSound()
	{
        if (ControllerScript.isSoundOn())
        {
            heartBeatSound.Play();
        }
	}
	
	public void stopHeartBeatSound()
	{
        heartBeatSound.Stop();
	}
	
	public void playPlayerDeathSound()
	{
        if (ControllerScript.isSoundOn())
        {
            playCrowdCheeringSound();
            // Integer Random.Range excludes the upper bound, so with three clips it returns 0, 1
            // or 2.
            int randomIndex = Random.Range(0, deathSoundClip.Length);
            this.GetComponent<AudioSource>().PlayOneShot(deathSoundClip[randomIndex]);
        }
	}
	
	private void playCrowdCheeringSound()
	{
        if (ControllerScript.isSoundOn())
        {
            crowdCheeringVictory.Play();
        }
	}
}
