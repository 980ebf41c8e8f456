/*
 * Shows a static message, set before spawning, in a label; OK destroys the dialog's whole root
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnockoutSummaryManager : MonoBehaviour {

    public Text descriptionLabel;
    public static string descriptionText;
  
    void Awake()
    {
        descriptionLabel.text = descriptionText;
    }

    public void closeButtonClicked()
    {
    }


    public void okButtonClicked()
    {
        Destroy(this.transform.root.gameObject);
    }
}
