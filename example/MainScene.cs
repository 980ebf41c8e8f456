/*
 * Sets up everything a run starts from. It resets the host, then creates the camera, header,
 * bridge, music and ad objects. It fills UFE.config with one character per name and files inactive
 * prefabs under the Resources paths the scripts load. Each object is made by Inactive and given
 * its components and references before it is switched on, so its Awake finds the fields set. Build
 * must run before anything else, since the bridge's Awake looks the camera up and the menus
 * instantiate these prefabs.
 */
using UnityEngine;
using UnityEngine.UI;
using CharacterInfoEditor;

/// <summary>
/// Plays Unity's part: builds the main scene and the prefabs that the scripts load by path, each
/// object wired before it is activated, as Unity loads them.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Fourteen names, one character each; the bridge wraps enemy indexes modulo this length, and
    /// stored fighter 13 maps to index 0, Blaze.
    /// </summary>
    public static readonly string[] fighterNames = { "Blaze", "Viper", "Titan", "Raven", "Kobra", "Jade", "Storm", "Onyx", "Fang", "Nova", "Rook", "Sable", "Dune", "Ember" };

    public static UFEBridgeScript bridge;
    public static HeaderMenuListener header;

    public static void Build()
    {
        // Reset comes first so objects, Resources, PlayerPrefs and time left from an earlier run
        // are gone.
        EngineHost.Reset();
        GameObject camera = Inactive("Main Camera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CutSceneCamera>();
        camera.transform.position = new Vector3(0, 5, -20);
        // Activated before the UFE object, because the bridge's Awake finds the camera by tag
        // among active objects only and saves this position.
        camera.SetActive(true);

        GameObject headerObject = Inactive("Header", "Header");
        header = headerObject.AddComponent<HeaderMenuListener>();
        header.coinsText = Child<Text>(headerObject, "Coins");
        headerObject.SetActive(true);

        GameObject ufe = Inactive("UFE", "Untagged");
        bridge = ufe.AddComponent<UFEBridgeScript>();
        bridge.HeaderMenu = headerObject;
        ufe.SetActive(true);

        GameObject music = Inactive("BackgroundMusic", "Untagged");
        music.AddComponent<AudioSource>();
        BackgroundMusicController musicController = music.AddComponent<BackgroundMusicController>();
        musicController.BMSound = new AudioClip { name = "MenuMusic" };
        musicController.CrowedSound = new AudioClip { name = "Crowd" };
        music.SetActive(true);

        Inactive("UI", "UI").AddComponent<AdController>().gameObject.SetActive(true);

        UFE.config = new UFEConfig { characters = new CharacterInfo[fighterNames.Length] };
        for (int i = 0; i < fighterNames.Length; i++)
        {
            // Each prefab stays an inactive scene object, so tag searches skip it until the bridge
            // instantiates a copy.
            UFE.config.characters[i] = new CharacterInfo { characterName = fighterNames[i], characterPrefab = Inactive(fighterNames[i], "Untagged") };
        }
        AddPrefabs();
    }

    static void AddPrefabs()
    {
        GameObject warmUp = Inactive("WarmUpPlayersMenu", "Untagged");
        WarmUpPlayersMenuListener listener = warmUp.AddComponent<WarmUpPlayersMenuListener>();
        listener.player1Name = Child<Text>(Part(warmUp, "Player1Label"), "Name");
        listener.player2Name = Child<Text>(Part(warmUp, "Player2Label"), "Name");
        listener.firstButton = Part(warmUp, "FirstButton");
        // Parts switched off here start off in every copy as well, since cloning keeps each
        // child's active state.
        listener.firstButton.SetActive(false);
        listener.PlayerNewPosition = Part(warmUp, "PlayerNewPosition");
        listener.PlayerNewPosition.transform.position = new Vector3(-6, 0, 0);
        listener.PlayerNewPosition2 = Part(warmUp, "PlayerNewPosition2");
        listener.PlayerNewPosition2.transform.position = new Vector3(6, 0, 0);
        listener.WarmupCamera = Child<Camera>(warmUp, "WarmupCamera");
        listener.WarmupCamera.gameObject.SetActive(false);
        Resources.Add("SubMenus/WarmUpPlayersMenu", warmUp);

        GameObject coinsAlert = Inactive("CoinsAlertDialog", "Untagged");
        coinsAlert.AddComponent<CoinsAlertDialog>().descriptionLabel = Child<Text>(coinsAlert, "Description");
        Resources.Add("SubMenus/CoinsAlertDialog", coinsAlert);

        for (int i = 1; i <= 6; i++)
        {
            // Six stage prefabs, Patch/Stage1 to Patch/Stage6, all tagged Stage, so a loaded copy
            // is found by that tag.
            Resources.Add("Patch/Stage" + i, Inactive("Stage" + i, "Stage"));
        }
    }

    /// <summary>
    /// The versus screen as the menus before it open it: wired, then instantiated.
    /// </summary>
    public static VersusMenuListener OpenVersusScreen()
    {
        GameObject versus = Inactive("VersusMenu", "Untagged");
        VersusMenuListener menu = versus.AddComponent<VersusMenuListener>();
        menu.player1Name = Child<Text>(versus, "Player1Name");
        menu.player2Name = Child<Text>(versus, "Player2Name");
        menu.instructionText = Child<Text>(versus, "Instruction");
        menu.instruction = menu.instructionText.gameObject;
        menu.ownhealth = Child<Slider>(versus, "OwnHealth");
        menu.enemyHealth = Child<Slider>(versus, "EnemyHealth");
        menu.ownGauge = Child<Slider>(versus, "OwnGauge");
        menu.enemyGauge = Child<Slider>(versus, "EnemyGauge");
        menu.PlayerImage = Child<Image>(versus, "PlayerImage");
        menu.OpponentImage = Child<Image>(versus, "OpponentImage");
        Resources.Add("SubMenus/VersusMenu", versus);
        // The listener returned belongs to the copy, whose fields Instantiate has pointed at the
        // copy's own children; the prefab stays out of the scene.
        return (Object.Instantiate(Resources.Load("SubMenus/VersusMenu")) as GameObject).GetComponent<VersusMenuListener>();
    }

    public static GameObject Inactive(string name, string tag)
    {
        GameObject go = new GameObject(name) { tag = tag };
        // Switched off before any component is added, so no Awake runs until the caller activates
        // the object.
        go.SetActive(false);
        return go;
    }

    public static GameObject Part(GameObject parent, string name) => Child<Transform>(parent, name).gameObject;

    public static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // For Transform the existing component comes back, which Part relies on; other types go on
        // a fresh untagged child that stays asleep while its parent is inactive.
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }
}
