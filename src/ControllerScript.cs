using UnityEngine;

/// <summary>
/// Holds the teams of a football match and the app's stored settings.
/// </summary>
public class ControllerScript : MonoBehaviour
{
    public static string team1;
    public static int team2;
    public static bool isTorunament;

    public static string[] getArrayOfTeams()
    {
        return new string[] { "Brazil", "Argentina", "Germany", "Spain", "France", "Italy", "England", "Portugal", "Netherlands" };
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void hasUserRatedApp()
    {
        PlayerPrefs.SetInt("UserRatedApp", 1);
    }
}
