/*
 * Shows the stored coin count as text on the header's label.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMenuListener : MonoBehaviour
{
    public Text coinsText;

    public void updateCoins()
    {
        coinsText.text = string.Empty + GameConstants.getCoins();
    }
}
