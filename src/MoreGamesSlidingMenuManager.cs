/*
 * Drives a slide-out side menu toggled by a knob arrow. Opening pauses the game through
 * Time.timeScale, shows a dimming overlay and slides the panel in. When the slide finishes, iTween
 * calls displayOtherButtons to pop the two buttons in. Closing reverses this and restores normal
 * time. In the Football_Match scene, the on-screen joystick is hidden while the menu is open and
 * shown again on close and on destroy.
 */
using UnityEngine;

public class MoreGamesSlidingMenuManager : MonoBehaviour {
	
	public GameObject slidingBackground;
	
	public GameObject transparentBackgroudImage;
	public GameObject facebookButton;
	public GameObject rateUsButton;
	
	private bool isMenuOpen;
	private GameObject joystick;
    /// <summary>
    /// Awake ends by closing the menu, so the panel starts moving off-screen at normal time scale
    /// with the joystick active.
    /// </summary>
    private void Awake()
    {
        Debug.Log("--->>> " + Application.loadedLevelName);
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
        }
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);
		closeSlidingMenu(true);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void knobArrowButtonClicked () {
		if(isMenuOpen) {
			closeSlidingMenu(true);
		}
		else {
			openSlidingMenu(true);
		}
	}
	
	public void facebookButtonClicked() {
	}
	
	public void rateusButtonClicked() {
		 ControllerScript.hasUserRatedApp();
		 Application.OpenURL("https://play.google.com/store/apps/details?id=com.cyvetor.play.real.basketball.games.league");
	}

	/// <summary>
	/// Each tween sets ignoretimescale because timeScale is 0 while the menu is open; without it
	/// the slide would not advance.
	/// </summary>
	private void openSlidingMenu(bool animated) {
		Time.timeScale = 0;
		isMenuOpen = true;
		transparentBackgroudImage.SetActive(true);
		float animateDuration =0.7f;
		if(!animated) {
			animateDuration = 0;
		}
		// iTween looks up the oncomplete callback by name on oncompletetarget, so renaming
		// displayOtherButtons stops the button reveal without any error.
		iTween.MoveTo(slidingBackground, iTween.Hash("x", 28.18f , "y" , 0 , "z" , 0 ,
		                                             "Time",  animateDuration , "isLocal", true, "EaseType", "easeOutBounce" , 
		                                             "oncomplete" , "displayOtherButtons" , "oncompletetarget" , this.gameObject,
		                                             "ignoretimescale" , true));
		
		if(Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(false);
        }
	}
	
	private void closeSlidingMenu(bool animated) {
		Time.timeScale = 1;
		isMenuOpen = false;
		transparentBackgroudImage.SetActive(false);
		// Hides the buttons at once, since only the open tween's completion callback shows them
		// again.
		facebookButton.SetActive(false);
		rateUsButton.SetActive(false);
		float animateDuration =0.7f;
		if(!animated) {
			animateDuration = 0;
		}
		iTween.MoveTo(slidingBackground, iTween.Hash("x", -334.9f , "y" , 0 , "z" , 0 ,
		                                             "Time",  animateDuration , "isLocal", true, "EaseType", "easeOutBounce",
		                                             "ignoretimescale" , true));
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
        }
	}
	
	private void displayOtherButtons() {
		
		facebookButton.SetActive(true);
		rateUsButton.SetActive(true);
		
		iTween.ScaleFrom(facebookButton, iTween.Hash("x" , 0 , "y" , 0 , "z" , 0 , "Time" , 0.6f , "isLocal" , true,
		                                             "ignoretimescale" , true));
		
		iTween.ScaleFrom(rateUsButton, iTween.Hash("x" , 0 , "y" , 0 , "z" , 0 , "Time" , 0.6f , "isLocal" , true,
		                                             "ignoretimescale" , true));
	}

    private void OnDestroy()
    {
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
        }
    }
}
