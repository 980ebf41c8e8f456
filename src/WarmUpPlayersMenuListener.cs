/*
 * Plays the warm-up intro before a fight. It replaces any existing stage with a random one, then
 * walks each fighter onto the stage in turn before handing off to the match. Start launches Delay,
 * which shows player one for about four seconds and then chains into WarmupPlayer2. FirstButton
 * restarts that second step. The Check flags tell Update which fighter to move each frame.
 * StartGame resets the main camera, then destroys this menu and both fighters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WarmUpPlayersMenuListener : MonoBehaviour
{
    public GameObject player1;
    public GameObject player2;

    public Text player1Name;
    public Text player2Name;

    public GameObject playerStage;

    public GameObject firstButton;

    public static WarmUpPlayersMenuListener Share;
    public bool Check1;
    public bool Check2;

    public GameObject PlayerNewPosition;
    public GameObject PlayerNewPosition2;
    public UnityEngine.Camera WarmupCamera;
    Coroutine coRoutineRef;
    public Camera mainCamera;

    public GameObject MainCamObj;
    void Awake()
    {
        Debug.Log("Awake warm up");
        Share = this;
        GameObject oldStage = GameObject.FindGameObjectWithTag("Stage");
        if (oldStage != null)
        {
            Destroy(oldStage);
        }
    }

    void Start()
    {
        player1 = GameObject.FindGameObjectWithTag("Player1");
        player2 = GameObject.FindGameObjectWithTag("Player2");
        MainCamObj = GameObject.FindGameObjectWithTag("MainCamera");
        mainCamera = MainCamObj.GetComponent<Camera>();

        WarmupCamera.gameObject.SetActive(true);
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        BackgroundMusicController.instance.GetComponent<AudioSource>().Stop();

        // Integer Random.Range excludes 7, so one of Stage1 to Stage6 is loaded.
        int stageNO = UnityEngine.Random.Range(1, 7);
        playerStage = Instantiate(Resources.Load("Patch/Stage" + stageNO)) as GameObject;

        // Player two stays hidden until WarmupPlayer2 activates it.
        player2.gameObject.SetActive(false);
        BackgroundMusicController.instance.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.CrowedSound;
        BackgroundMusicController.instance.play();
        coRoutineRef = StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.3f);
        Check1 = true;
        // While Check1 is set, Update moves player one forward at 5 units per second, about 20
        // units over the 4-second wait.
        player1.transform.localScale = Vector3.one * 8;
        player1.transform.localPosition = PlayerNewPosition.transform.position;
        player1.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Animator animator = player1.GetComponent<Animator>();
        // Adds an Animator when the fighter lacks one, so Play has a component to call.
        if (animator == null)
        {
            animator = player1.AddComponent<Animator>();
        }
        animator.Play("WarmupAnimation2");
        player1Name.text = GameConstants.getPlayerName();
        Debug.Log("//////////////////////hhh   " + GameConstants.getPlayerName());
        player1Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.gameObject.transform.parent.gameObject.SetActive(false);
        yield return new WaitForSeconds(4f);
        firstButton.SetActive(true);
        Check1 = false;
        animator = player1.GetComponent<Animator>();
        if (animator == null)
        {
            animator = player1.AddComponent<Animator>();
        }
        animator.Play("WarmupAnimation5");
        // Kept so that FirstButton replaces the running walk-in instead of starting a second one.
        coRoutineRef = StartCoroutine(WarmupPlayer2());
    }
    public void FirstButton()
    {
        // Stops the stored step, normally the pending WarmupPlayer2, and starts it again so only
        // one walk-in runs.
        StopCoroutine(coRoutineRef);
        coRoutineRef = StartCoroutine(WarmupPlayer2());
    }
    IEnumerator WarmupPlayer2()
    {
        yield return new WaitForSeconds(2f);
        // Player two walks at 10 units per second for 2.1 seconds, about 21 units; StartGame then
        // runs 3 seconds later through Invoke by name.
        Check2 = true;

        player1Name.gameObject.transform.parent.gameObject.SetActive(false);

        player2.gameObject.SetActive(true);
        player2.transform.localScale = Vector3.one * 8;
        player2.transform.localPosition = PlayerNewPosition2.transform.position;
        player2.transform.localRotation = Quaternion.Euler(0, -90, 0);
        Animator animator = player2.GetComponent<Animator>();
        if (animator == null)
        {
            animator = player2.AddComponent<Animator>();
        }
        animator.Play("WarmupAnimation4");
        player2Name.gameObject.transform.parent.gameObject.SetActive(true);
        player2Name.text = UFEBridgeScript.instance.enemyName;
        yield return new WaitForSeconds(2.1f);
        Check2 = false;
        Invoke("StartGame", 3f);
    }

    void Update()
    {
        // Translate moves along each fighter's local forward axis, set by the 90 and -90 degree
        // rotations, so the two walk in opposite directions.
        if (Check1) player1.transform.Translate(Vector3.forward * Time.deltaTime * 5);
        if (Check2) player2.transform.Translate(Vector3.forward * Time.deltaTime * 10);
    }


    public void StartGame()
    {
        // A banner setting of 1 hides the banner before the match starts.
        if (AdConstants.shouldBannerShowInMatch == 1)
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
        if (UFE.gameMode != GameMode.StoryMode)
        {
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();
        }
        else
        {
            UFE.StartStoryModeOpeningScreen();
        }
        // Disables the cut-scene script and gives the fight camera a 20-degree view and a near
        // plane of 10.
        mainCamera.GetComponent<CutSceneCamera>().enabled = false;
        mainCamera.fieldOfView = 20;
        mainCamera.nearClipPlane = 10;
        Destroy(this.transform.root.gameObject);
        Destroy(player1);
        Destroy(player2);
    }

    /// <summary>
    /// Depth-first search that checks the node itself, then its children in order, and returns the
    /// first transform with the given name, or null if none matches.
    /// </summary>
    private Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name) return current;
        for (int i = 0; i < current.childCount; i++)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }
}
