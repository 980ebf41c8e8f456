/*
 * Sets UFE.config's two fighters from the stored choice and a wrapping enemy index, and spawns
 * their prefab copies tagged Player1 and Player2. It opens menus by instantiating Resources paths
 * and records the current menu in the static state. Awake needs the main camera already active: it
 * saves the camera's pose for setCameraToInitialPosition and subscribes to UFE.OnGameEnds, which
 * OnDestroy undoes.
 */
using UnityEngine;
using CharacterInfoEditor;

/// <summary>
/// Bridge between the menus and UFE: picks the fighters, opens the menus and starts the fight.
/// </summary>
public class UFEBridgeScript : MonoBehaviour
{
    public enum MenuState { VERSUS_MENU, MAIN_MENU, KNOCKOUT_MODE_MENU, MAP_MODE_MENU, FIGHT_MENU }

    public static UFEBridgeScript instance;
    public static MenuState state;

    public GameObject HeaderMenu;
    public int enemyIndex;
    public string enemyName;
    public string winnerName;

    private Transform mainCamera;
    private Vector3 cameraPosition;
    private Quaternion cameraRotation;

    void Awake()
    {
        instance = this;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        cameraPosition = mainCamera.position;
        cameraRotation = mainCamera.rotation;
        UFE.OnGameEnds += onGameEnds;
    }

    void OnDestroy()
    {
        UFE.OnGameEnds -= onGameEnds;
    }

    private void onGameEnds(CharacterInfo winner, CharacterInfo loser)
    {
        // Compared by reference, so the winner must be the very CharacterInfo object held in
        // player1Character.
        bool playerWon = winner == UFE.config.player1Character;
        winnerName = playerWon ? GameConstants.getPlayerName() : enemyName;
        // A knockout win moves on to the next match, which the next level reads.
        if (playerWon && UFE.gameMode == GameMode.KnockoutMode)
        {
            // Beating enemy index 4 stores 5.
            UFEGameConstants.setKnockoutMatchNumber(enemyIndex + 1);
        }
    }

    public void setCameraToInitialPosition()
    {
        mainCamera.position = cameraPosition;
        mainCamera.rotation = cameraRotation;
    }

    public void selectMyPlayer()
    {
        // Stored numbers start at 13, so 13 gives index 0; a number below 13 or past 13 plus the
        // last index throws IndexOutOfRangeException.
        UFE.config.player1Character = UFE.config.characters[GameConstants.getCurrentPlayer() - 13];
        spawn(UFE.config.player1Character, "Player1");
    }

    public void InstantiateEnemy()
    {
        enemyName = UFE.config.characters[enemyIndex].characterName;
        spawn(UFE.config.characters[enemyIndex], "Player2");
    }

    private void spawn(CharacterInfo character, string playerTag)
    {
        GameObject fighter = Instantiate(character.characterPrefab) as GameObject;
        // The tag is set after the copy's Awake has run, so Awake still sees the prefab's tag.
        fighter.tag = playerTag;
    }

    public void enemyChangeIndexUp()
    {
        changeEnemy(enemyIndex + 1);
    }

    public void enemyChangeIndexDown()
    {
        changeEnemy(enemyIndex - 1);
    }

    private void changeEnemy(int index)
    {
        int count = UFE.config.characters.Length;
        // Adding count keeps the index non-negative: from 0, down gives (-1 + 14) % 14 = 13, and
        // up from 13 gives 0. An empty character list throws DivideByZeroException.
        enemyIndex = (index + count) % count;
        // The old Player2 copy goes first, so later tag searches for Player2 find only the new
        // one.
        Destroy(GameObject.FindGameObjectWithTag("Player2"));
        InstantiateEnemy();
    }

    public void selectEnemy()
    {
        UFE.config.player2Character = UFE.config.characters[enemyIndex];
    }

    public void fightMenuCalled()
    {
        state = MenuState.FIGHT_MENU;
        UFE.StartGame();
    }

    public void mainMenuCalled()
    {
        HeaderMenu.SetActive(true);
        openMenu(MenuState.MAIN_MENU, "SubMenus/MainMenu");
    }

    public void GoToKnockoutModeScreen()
    {
        openMenu(MenuState.KNOCKOUT_MODE_MENU, "SubMenus/KnockoutModeMenu");
    }

    public void GoToMapModeScreen()
    {
        openMenu(MenuState.MAP_MODE_MENU, "SubMenus/MapModeMenu");
    }

    private void openMenu(MenuState menu, string path)
    {
        state = menu;
        Instantiate(Resources.Load(path));
    }
}
