/*
 * Builds the pre-match versus screen and lets the player spend coins on upgrades. Awake works out
 * the enemy index from the game mode and clears both configured characters. It then has the bridge
 * select the player and spawn the enemy, loads the portraits, restores saved health and stamina,
 * and scales the four sliders. Back returns to the screen for the current mode and removes both
 * spawned fighters. Next match opens the warm-up menu. The upgrades write back the saved values
 * and refresh the coin header.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersusMenuListener : MonoBehaviour
{
    public Text player1Name;
    public Text player2Name;
    public GameObject instruction;
    public Text instructionText;

    public CharacterInfoEditor.CharacterInfo myInfo;

    public Slider ownhealth;
    public Slider enemyHealth;
    public Slider ownGauge;
    public Slider enemyGauge;

    public UnityEngine.UI.Image OpponentImage;

    public UnityEngine.UI.Image PlayerImage ;
    
    void Awake()
    {
        player1Name.text = GameConstants.getTempPlayerName();
        UFEBridgeScript.instance.setCameraToInitialPosition();
        UFEBridgeScript.state = UFEBridgeScript.MenuState.VERSUS_MENU;

        if (UFE.gameMode == GameMode.KnockoutMode)
        {
            UFEBridgeScript.instance.enemyIndex = (UFEBridgeScript.instance.enemyIndex);

        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
            // Map levels cycle through 14 slots, so level 15 gives index 1. A multiple of 14 gives
            // 0 and falls back to the player-derived index.
            UFEBridgeScript.instance.enemyIndex = GameConstants.MapLevelNo % 14;
            if (UFEBridgeScript.instance.enemyIndex == 0)
            {
                UFEBridgeScript.instance.enemyIndex = GameConstants.getCurrentPlayer() - 13+1;
            }
            Debug.Log("Enemy Index:" + UFEBridgeScript.instance.enemyIndex);
        }
        else
        {
            // Subtracts 12 from the current player number, so player 20 gives enemy index 8.
            UFEBridgeScript.instance.enemyIndex = (GameConstants.getCurrentPlayer() - 13 + 1) ;
        }
        Debug.Log("Enemy Index:   by galvazo  " + UFEBridgeScript.instance.enemyIndex);

        // Cleared so the two bridge calls below assign fresh characters; player1Character is read
        // straight afterwards, so selectMyPlayer has to set it.
        UFE.config.player1Character = null;
        UFE.config.player2Character = null;
        UFEBridgeScript.instance.selectMyPlayer();
        UFEBridgeScript.instance.InstantiateEnemy();
        player2Name.text = UFEBridgeScript.instance.enemyName;

        // Portraits load from Resources/Versus by index. The player's image uses the number minus
        // 13, one lower than the enemy formula.
        int imageIndex = GameConstants.getCurrentPlayer() - 13;
        
        
        OpponentImage.sprite = Resources.Load<Sprite>("Versus/" + UFEBridgeScript.instance.enemyIndex);
        PlayerImage.sprite = Resources.Load<Sprite>("Versus/" + imageIndex);
        
        // Set player health and stamina
        UFE.config.player1Character.lifePoints = GameConstants.getHealth(GameConstants.getCurrentPlayer());
        GameConstants.PlayerStamina = GameConstants.getStamina(GameConstants.getCurrentPlayer());


        if (UFE.gameMode == GameMode.KnockoutMode)
        {
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
        }
        else
        {
            instructionText.text = "VERSUS MENU";
        }
        
        myInfo = UFE.config.player1Character;

        UFE.config.player1Character = myInfo;
        // Sliders run from 0 to 1. Health is scaled against 5000 and stamina against 100, so 2500
        // life points shows half full.
        ownhealth.value = myInfo.lifePoints / 5000f;
        ownGauge.value = GameConstants.PlayerStamina / 100f;

        if (UFE.gameMode == GameMode.MapMode)
        {
            // Map enemies gain 120 life per level: level 10 gives 1000 + 1200 = 2200.
            UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + 120 * GameConstants.MapLevelNo; 
        }
        else if (UFE.gameMode == GameMode.KnockoutMode)
        {
            // Knockout enemies gain 300 per match: match number 2 gives 1000 + 900 = 1900.
            UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints = 1000 + (300 * (UFEGameConstants.getKnockoutMatchNumber() + 1));
        }

        enemyHealth.value = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].lifePoints / 5000f;
        // The enemy gauge is scaled against 2000, while the player's stamina is scaled against
        // 100.
        enemyGauge.value = UFE.config.characters[UFEBridgeScript.instance.enemyIndex].maxGaugePoints / 2000f;

        BackgroundMusicController.instance.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.BMSound;
        BackgroundMusicController.instance.play();
    }

    public void backButtonClicked()
    {
        Debug.Log("/////////////////////backButtonClicked");
        // Any other mode only destroys this menu and leaves both fighters in place.
        if (UFE.gameMode == GameMode.VersusMode)
        {
            UFEBridgeScript.instance.mainMenuCalled();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else if (UFE.gameMode == GameMode.KnockoutMode)
        {
            UFEBridgeScript.instance.GoToKnockoutModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {
            UFEBridgeScript.instance.GoToMapModeScreen();
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(GameObject.FindGameObjectWithTag("Player2"));
        }

        Destroy(this.transform.root.gameObject);
    }

	public void nextMatchButtonClicked ()
	{
		// The ad state change runs on the first next-match press only; the flag is then cleared.
		if(GameConstants.isfirstTime)
		{
			AdConstants.currentState = AdConstants.States.OnBecomeActive;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
			GameConstants.isfirstTime = false;
		}
       Instantiate(Resources.Load("SubMenus/WarmUpPlayersMenu"));
       Destroy(this.transform.root.gameObject);
	}
    public void changeEnemyIndexUp()
    {
        UFEBridgeScript.instance.enemyChangeIndexUp();
        player2Name.text = UFEBridgeScript.instance.enemyName;
    }

    public void changeEnemyIndexDown()
    {
        UFEBridgeScript.instance.enemyChangeIndexDown();
        player2Name.text = UFEBridgeScript.instance.enemyName;
    }

    private void randomEnemyCountry()
    {
        int val = Random.Range(1, ControllerScript.getArrayOfTeams().Length);
    }

    public void addHealth()
    {
       // Upgrading power
        if (ownhealth.value >= 1f) return;
        // Each health upgrade costs 50 coins for 100 life points and is refused at 5000 life; the
        // early return stops once the slider is full.
        if ((GameConstants.getCoins() >= 50) && (UFE.config.player1Character.lifePoints < 5000))
        {
            UFE.config.player1Character.lifePoints += 100;
            GameConstants.setHealth(GameConstants.getCurrentPlayer(), UFE.config.player1Character.lifePoints);
            GameConstants.updateCoins(GameConstants.getCoins() - 50);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            ownhealth.value = myInfo.lifePoints / 5000f;
        }
        else
        {
            Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
            // The dialog is spawned first and its static is set afterwards; holding 30 coins shows
            // 20 required.
            CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
        }
    }

    public void addPower()
    {
        // upgrading stamina
        if (ownGauge.value >= 1f) return;
        // Each power upgrade costs 100 coins for 5 stamina, up to 100, so going from 50 to full
        // takes 10 purchases and 1000 coins.
        if ((GameConstants.getCoins() >= 100) && GameConstants.PlayerStamina < 100f)
        {
            GameConstants.PlayerStamina += 5f;
            Debug.Log("/////////////////////maxGaugePoints   " + GameConstants.PlayerStamina);
            GameConstants.setStamina(GameConstants.getCurrentPlayer(), GameConstants.PlayerStamina);
                GameConstants.updateCoins(GameConstants.getCoins() - 100);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            ownGauge.value = GameConstants.PlayerStamina / 100f;
        }
        else
        {
            Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
            CoinsAlertDialog.requiredCoins = 100 - GameConstants.getCoins();
        }
    }
}
