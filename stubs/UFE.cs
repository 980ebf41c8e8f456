// Stand-in for UFE, the fighting-game engine that the menus drive, which can't be had here.
// It keeps the game mode and the characters, prints what it would start, and lets the host end a
// fight through EndGame, as the engine does when a fighter is knocked out.
using UnityEngine;

public enum GameMode { VersusMode, StoryMode, KnockoutMode, MapMode }

namespace CharacterInfoEditor
{
    public class CharacterInfo
    {
        public string characterName;
        public int lifePoints = 1000;
        public float maxGaugePoints = 1000;
        public GameObject characterPrefab;
    }
}

public class UFEConfig
{
    public CharacterInfoEditor.CharacterInfo player1Character;
    public CharacterInfoEditor.CharacterInfo player2Character;
    public CharacterInfoEditor.CharacterInfo[] characters;
}

public class UFE
{
    public delegate void GameEndsHandler(CharacterInfoEditor.CharacterInfo winner, CharacterInfoEditor.CharacterInfo loser);
    public static event GameEndsHandler OnGameEnds;

    public static GameMode gameMode;
    public static UFEConfig config = new UFEConfig();

    public static void StartStoryModeOpeningScreen()
    {
        Debug.Log("UFE: story mode opening screen");
    }

    public static void StartGame()
    {
        Debug.Log("UFE: fight started, " + config.player1Character.characterName + " vs " + config.player2Character.characterName);
    }

    public static void EndGame(CharacterInfoEditor.CharacterInfo winner, CharacterInfoEditor.CharacterInfo loser)
    {
        if (OnGameEnds != null) OnGameEnds(winner, loser);
    }
}
