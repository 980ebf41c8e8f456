// Stand-in for the ad SDK, which can't be had here: it shows no ads and only prints what it is asked.
using UnityEngine;

public class AdConstants
{
    public enum States { OnBecomeActive }
    public static States currentState;
    public static int shouldBannerShowInMatch;
}

public class AdController : MonoBehaviour
{
    public void ChangeState()
    {
        Debug.Log("Ads: state " + AdConstants.currentState);
    }

    public void HideBannerAd()
    {
        Debug.Log("Ads: banner hidden");
    }
}
