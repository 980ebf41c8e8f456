/*
 * Each getter reads one PlayerPrefs key and falls back to a fixed default when the key was never
 * set. Each setter overwrites its key, so the values last until EngineHost.Reset clears
 * PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// The player's stored name, fighter, coins, health and stamina, and the state of the session.
/// Fighter 13 is the first of UFE.config.characters.
/// </summary>
public class GameConstants
{
    public static int MapLevelNo = 1;
    public static float PlayerStamina;
    public static bool isfirstTime = true;

    public static string getPlayerName()
    {
        return PlayerPrefs.GetString("PlayerName", "Player");
    }

    public static string getTempPlayerName()
    {
        return PlayerPrefs.GetString("TempPlayerName", "Player");
    }

    public static int getCurrentPlayer()
    {
        return PlayerPrefs.GetInt("CurrentPlayer", 13);
    }

    public static int getHealth(int player)
    {
        // Keys are per player: player 2 reads "Health2", and an unset key gives 1000.
        return PlayerPrefs.GetInt("Health" + player, 1000);
    }

    public static void setHealth(int player, int lifePoints)
    {
        PlayerPrefs.SetInt("Health" + player, lifePoints);
    }

    public static float getStamina(int player)
    {
        return PlayerPrefs.GetFloat("Stamina" + player, 50);
    }

    public static void setStamina(int player, float stamina)
    {
        PlayerPrefs.SetFloat("Stamina" + player, stamina);
    }

    public static int getCoins()
    {
        return PlayerPrefs.GetInt("Coins", 0);
    }

    public static void updateCoins(int total)
    {
        // Stores the total as given, not an increment: updateCoins(120) leaves 120, whatever was
        // held before.
        PlayerPrefs.SetInt("Coins", total);
    }
}
