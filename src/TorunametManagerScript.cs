/*
 * Keeps one tournament object alive across scene loads, and only while tournament mode is on; any
 * other copy destroys itself. The first instance picks a random opponent that differs from the
 * player's team and from earlier picks, and stores its index in ControllerScript.team2.
 */
using UnityEngine;
using System.Collections;

public class TorunametManagerScript : MonoBehaviour {
	private static TorunametManagerScript mInstance;


	public static int depthOfTournament = 3;	
	public int tournamentProgressStatus = 1;

	private System.Collections.ArrayList arrayOfTeams;

	public static TorunametManagerScript instance
	{
		get
		{			
			if(mInstance == null)
			{
				Debug.Log("Instance is null");
			}			
			return mInstance;
		}
	}

	public void Awake()
	{
		if(!ControllerScript.isTorunament)
		{
			Destroy(gameObject);
			return;
		}

		if(mInstance == null)
		{
			mInstance = this;
			arrayOfTeams = new System.Collections.ArrayList();

			Debug.Log("DontDestroyOnLoad");
			DontDestroyOnLoad(gameObject);
			selectRandomTeamsForTournament();
		}
		else
		{
			Debug.Log("DESTROY");
			Destroy(gameObject);
		}
	}
	
	void Start ()
	{
	}

	void Update()
	{
	}

	public void selectRandomTeamsForTournament()
	{
		string[] teamNames = ControllerScript.getArrayOfTeams();
		// Draws an index from 0 to 8 and retries by recursion until a team passes both checks.
		int randomNumber = Random.Range(0, 9);
		string randomTeam = teamNames[randomNumber];
		if(!arrayOfTeams.Contains(randomTeam) && !randomTeam.Equals(ControllerScript.team1))
		{
			arrayOfTeams.Add(randomTeam);
			ControllerScript.team2 = randomNumber;
			Debug.Log(ControllerScript.team1 + " VS " + ControllerScript.team2);
		}
		else
		{
			selectRandomTeamsForTournament();
		}
	}
}
