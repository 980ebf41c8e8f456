/*
 * Holds the current game mode and tournament progress as static state shared between scenes. The
 * title and skill helpers index fixed four-entry tables by match number, so valid match numbers
 * are 0 to 3. The random picker adds distinct opponents other than team1 until the list reaches
 * tournamentTotalMatches. The reset helper empties that list and rewinds the match counter.
 */
using UnityEngine;
using System.Collections;

public class GameModeManager : MonoBehaviour
{
	public enum GameMode {QUICK_MATCH = 0 , TOURNAMENT = 1 , WORLDCUP = 2 , LEAGUE = 3 , SUDDEN_DEATH = 4 , QUARTERFINAL = 5  ,  WCKNOCKOUTS = 6 , MAP = 7} ;
	public static GameMode  mode;

	public static int tournamentMatchNumber = 0;
	public static int tournamentTotalMatches = 4;
	public static System.Collections.ArrayList tornamentPlayingTeams = new System.Collections.ArrayList();
	
	
	public static string tournamentMatchTitle(int matchNumber)
	{
		string[] titles = { "Qualifying", "First Round", "Semi Final", "Final"};
		return titles[matchNumber];
	}
	
	
	public static string tournamentTeamsSkillLevelPercentage (int matchNumber)
	{
		int[] skillLevels = {60, 70 , 80 , 90};
		// Adds 0 to 8, because integer Random.Range excludes its upper bound: match 2 yields 80 to
		// 88, for example "83%".
		return string.Empty + (skillLevels[matchNumber] + Random.Range(0 , 9))  + "%";
	}
	
	public static void tournamentRandomTeamSelection ()
	{
		if(tornamentPlayingTeams == null)
		{
			tornamentPlayingTeams = new System.Collections.ArrayList();
		}
		
		string[] teamNames = ControllerScript.getArrayOfTeams();
		int randomNumber = Random.Range(0, 9);
		string randomTeam = teamNames[randomNumber];
		if(!tornamentPlayingTeams.Contains(randomTeam) && !randomTeam.Equals(ControllerScript.team1))
		{
			tornamentPlayingTeams.Add(randomTeam);
			Debug.Log(ControllerScript.team1 + " VS " + randomTeam);
			if(tornamentPlayingTeams.Count < tournamentTotalMatches)
			{
				tournamentRandomTeamSelection();
			}
		}
		else
		{
			tournamentRandomTeamSelection();
		}
	}
	
	public static void tournamentQuitAndResetStaticVariables()
	{
		tornamentPlayingTeams.Clear();
		tournamentMatchNumber = 0;
	}
}
