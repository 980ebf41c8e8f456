/*
 * Shows a modal message from static fields that callers set before spawning the prefab. Awake
 * copies the text, removes the close button unless it is enabled, and pops the box in. Confirm
 * fires the static event, then destroys the whole dialog root. Close clears every subscriber
 * without firing them.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour {

    public Text descriptionLabel;
    public GameObject closeButton;
    public GameObject alertBoxBody;


    /// <summary>
    /// This field and enableCloseButton are read only once, in Awake, so they must be assigned
    /// before the dialog is instantiated.
    /// </summary>
    public static string descriptionText = null;
    public static string coinText;
    public static bool enableCloseButton;
    public static bool shouldShowCoinWidget;

    public delegate void OnClickEvent();

    public static event OnClickEvent AlertDialogConfirmButtonClicked;
	// Use this for initialization
	void Awake () {

        if (enableCloseButton == false)
        {
            Destroy(closeButton);
        }
        descriptionLabel.text = descriptionText;

        // ignoretimescale lets the pop-in play even while Time.timeScale is 0.
        iTween.ScaleFrom(alertBoxBody , iTween.Hash("x" , 0 , "y" , 0 , "z" , 0 , "Time" , 0.6f,
		                                            "ignoretimescale" , true , "EaseType" , "easeOutBounce"));
	}
	

    public void closeButtonClicked()
    {
        AlertDialogConfirmButtonClicked = null;
        Destroy(this.transform.root.gameObject);
    }


    public void okButtonClicked()
    {
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null)
        {
            AlertDialogConfirmButtonClicked();
        }
        
        Destroy(this.transform.root.gameObject);
    }
}
