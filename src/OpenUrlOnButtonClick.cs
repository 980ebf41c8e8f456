using UnityEngine;

public class OpenUrlOnButtonClick : MonoBehaviour
{	
	/**
	 * These two variable needs to be initialized.
	 **/
	public string appleId;
	public string androidURL;
	
	/// <summary>
	/// Builds the store link from androidURL alone; appleId is not used here.
	/// </summary>
	private void OnClick()
	{
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidURL);
	}
}
