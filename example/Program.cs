/*
 * Drives one scripted run through the menus and prints what each step leaves. MainScene.Build must
 * come first, and the mode and 120 coins are stored before the versus screen opens. Between steps,
 * EngineHost.Run advances frames so the instantiated objects' Start, Update, invokes and
 * coroutines get their turn.
 */
using System;
using UnityEngine;

/// <summary>
/// Opens the versus screen in versus mode, buys health, tries a power purchase with too few coins,
/// presses next match and runs frames until the fight starts.
/// </summary>
public static class Program
{
    public static void Main()
    {
        MainScene.Build();
        UFE.gameMode = GameMode.VersusMode;
        GameConstants.updateCoins(120);

        Console.WriteLine("== versus screen");
        VersusMenuListener versus = MainScene.OpenVersusScreen();
        Console.WriteLine("player 1: " + versus.player1Name.text + " (" + UFE.config.player1Character.characterName + "), player 2: " + versus.player2Name.text);
        Console.WriteLine("bars: own health " + versus.ownhealth.value + ", own stamina " + versus.ownGauge.value
            + ", enemy health " + versus.enemyHealth.value + ", enemy gauge " + versus.enemyGauge.value);

        Console.WriteLine("== buy health");
        versus.addHealth();
        Console.WriteLine("life " + UFE.config.player1Character.lifePoints + ", health bar " + versus.ownhealth.value + ", coins left " + GameConstants.getCoins() + ", header shows " + MainScene.header.coinsText.text);

        Console.WriteLine("== buy power");
        versus.addPower();
        // One frame of 0.02 s, enough for the dialog's Start to fill its label from requiredCoins
        // before it is read.
        EngineHost.Run(EngineHost.frameTime);
        // Instantiate appends "(Clone)" to the name, and Find matches only active objects.
        Console.WriteLine("coins alert: " + EngineHost.Find("CoinsAlertDialog(Clone)").GetComponent<CoinsAlertDialog>().descriptionLabel.text);

        Console.WriteLine("== next match");
        versus.nextMatchButtonClicked();
        // 0.5 s is 25 frames; the later 6.5 s and 5 s run 325 and 250.
        EngineHost.Run(0.5f);
        WarmUpPlayersMenuListener warmUp = WarmUpPlayersMenuListener.Share;
        Console.WriteLine("stage loaded: " + GameObject.FindGameObjectWithTag("Stage").name + ", header shown: " + MainScene.header.gameObject.activeSelf);
        Console.WriteLine("walks in: " + warmUp.player1Name.text);
        EngineHost.Run(6.5f);
        Console.WriteLine("walks in: " + warmUp.player2Name.text);
        EngineHost.Run(5f);
        Console.WriteLine("state " + UFEBridgeScript.state + ", fighters " + UFE.config.player1Character.characterName + " and " + UFE.config.player2Character.characterName);
    }
}
