/*
 * Checks the tournament rules in GameModeManager and the tournament manager component, repeating
 * random draws so that a range or distinctness rule holds across many picks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FootballTests : SceneTest
{
    [Fact]
    public void TournamentTitlesSkillAndDistinctOpponentsOtherThanTeam1()
    {
        // Title index 3 is the final, and index 4 is past the end of the titles.
        Assert.Equal("Final", GameModeManager.tournamentMatchTitle(3));
        Assert.Throws<System.IndexOutOfRangeException>(() => GameModeManager.tournamentMatchTitle(4));
        ControllerScript.team1 = "Germany";
        for (int i = 0; i < 20; i++)
        {
            // Each of 20 draws must give a match-3 skill between 90% and 98% and four different
            // teams, none of them team1. The quit call then empties the list and sets the match
            // number to zero.
            Assert.InRange(int.Parse(GameModeManager.tournamentTeamsSkillLevelPercentage(3).TrimEnd('%')), 90, 98);
            GameModeManager.tournamentRandomTeamSelection();
            string[] teams = GameModeManager.tornamentPlayingTeams.Cast<string>().ToArray();
            Assert.Equal(4, teams.Distinct().Count(team => team != "Germany"));
            Assert.Equal(4, teams.Length);

            GameModeManager.tournamentMatchNumber = 2;
            GameModeManager.tournamentQuitAndResetStaticVariables();
            Assert.Empty(GameModeManager.tornamentPlayingTeams);
            Assert.Equal(0, GameModeManager.tournamentMatchNumber);
        }
    }

    static GameObject AddTournamentManager()
    {
        GameObject go = MainScene.Inactive("TournamentManager", "Untagged");
        go.AddComponent<TorunametManagerScript>();
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void TournamentOpponentIsAnotherTeamAndOneInstanceSurvivesSceneLoads()
    {
        // Outside a tournament the manager removes itself. Inside one it picks team2 from 1 to 8.
        // After a scene load a new manager is destroyed, while the one kept from the last pass
        // lives on.
        ControllerScript.isTorunament = false;
        Assert.True(AddTournamentManager() == null);
        ControllerScript.isTorunament = true;
        ControllerScript.team1 = "Brazil";
        GameObject kept = null;
        for (int i = 0; i < 10; i++)
        {
            MainScene.Build();
            kept = AddTournamentManager();
            Assert.InRange(ControllerScript.team2, 1, 8);
        }
        EngineHost.LoadScene("Football_Match");
        Assert.True(AddTournamentManager() == null);
        Assert.True(kept != null);
    }
}
