using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells how many coins a purchase lacks; requiredCoins is set just after the dialog is
/// instantiated, so the text is filled in Start.
/// </summary>
public class CoinsAlertDialog : MonoBehaviour
{
    public static int requiredCoins;
    public Text descriptionLabel;

    void Start()
    {
        descriptionLabel.text = "You need " + requiredCoins + " more coins";
    }
}
