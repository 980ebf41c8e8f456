/*
 * Sets up the knockout result screen from the bridge singleton's winner name and opponent index. A
 * loser gets no next-level button. A winner sees next-level and no quit button unless the opponent
 * index is 4, where quit is shown instead. Next level reloads enemyIndex from the match number
 * before reopening the knockout screen.
 */
using UnityEngine;

public class KnockoutManager : MonoBehaviour
{
    public GameObject resumeBtn;
    public GameObject quitBtn;
    public GameObject nextLevelBtn;

    void Start()
    {
        if (UFEBridgeScript.instance.winnerName != GameConstants.getPlayerName())
        {
            nextLevelBtn.SetActive(false);
        }
        else
        {
            if (UFEBridgeScript.instance.enemyIndex != 4)
            {
                nextLevelBtn.SetActive(true);
                quitBtn.SetActive(false);
            }
            else
            {
                nextLevelBtn.SetActive(false);
                quitBtn.SetActive(true);
            }
        }
    }

	void Update ()
    {
	}

    public void restartBtnClicked()
    {
    }

    public void playNextLevelBtnClicked()
    {
        UFEBridgeScript.instance.enemyIndex = UFEGameConstants.getKnockoutMatchNumber();
        UFEBridgeScript.instance.GoToKnockoutModeScreen();
    }

    public void quitBtnClicked()
    {
        UFEBridgeScript.instance.mainMenuCalled();
        Destroy(this.transform.root.gameObject);
    }
}
