/*
 * Drives the fight flow through the versus, warm-up and knockout-result screens and the
 * sound-effect manager, with each test in a fresh main scene from SceneTest. Helpers set the game
 * mode and coins and open the versus screen, or wire a component onto an inactive object before
 * switching it on. Frames advances time so that scheduled steps run. The checks read component
 * fields, objects found in the scene, saved values and the console text that SceneTest captures in
 * log.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FightTests : SceneTest
{
    /// <summary>
    /// Mode and coins are set first so the versus screen opens under them, and the screen is
    /// returned so the test can press its buttons.
    /// </summary>
    static VersusMenuListener Versus(GameMode mode, int coins = 0)
    {
        UFE.gameMode = mode;
        GameConstants.updateCoins(coins);
        return MainScene.OpenVersusScreen();
    }

    /// <summary>
    /// Stages a finished knockout match. The enemy index is set, the versus screen opens in
    /// knockout mode, and EndGame gets the winner then the loser, so playerWins decides whether
    /// player 1 or the indexed enemy comes first. The result object is built inactive, and its
    /// buttons are assigned before SetActive so the component's startup sees them. One frame then
    /// runs.
    /// </summary>
    static KnockoutManager KnockoutResult(bool playerWins, int enemyIndex)
    {
        MainScene.bridge.enemyIndex = enemyIndex;
        Versus(GameMode.KnockoutMode);
        var fighters = new[] { UFE.config.player1Character, UFE.config.characters[enemyIndex] };
        UFE.EndGame(fighters[playerWins ? 0 : 1], fighters[playerWins ? 1 : 0]);
        GameObject root = MainScene.Inactive("KnockoutResult", "Untagged");
        KnockoutManager result = root.AddComponent<KnockoutManager>();
        result.quitBtn = MainScene.Part(root, "Quit");
        result.nextLevelBtn = MainScene.Part(root, "NextLevel");
        root.SetActive(true);
        Frames();
        return result;
    }

    [Fact]
    public void KnockoutWinOffersTheNextLevelAgainstTheNextEnemy()
    {
        // A win over enemy 2 shows only the next-level button, and clicking it moves on to enemy 3
        // and opens the knockout menu.
        KnockoutManager result = KnockoutResult(true, 2);
        Assert.True(result.nextLevelBtn.activeSelf);
        Assert.False(result.quitBtn.activeSelf);
        result.playNextLevelBtnClicked();
        Assert.Equal(3, MainScene.bridge.enemyIndex);
        Assert.NotNull(EngineHost.Find("SubMenus/KnockoutModeMenu(Clone)"));
    }

    [Fact]
    public void KnockoutLossOrWinOverEnemy4OffersNoNextLevel()
    {
        // A loss hides the next-level button and leaves the knockout match number at 0.
        Assert.False(KnockoutResult(false, 2).nextLevelBtn.activeSelf);
        Assert.Equal(0, UFEGameConstants.getKnockoutMatchNumber());

        // In a fresh scene, a win over enemy 4 also offers no next level, and only the quit button
        // shows.
        MainScene.Build();
        KnockoutManager last = KnockoutResult(true, 4);
        Assert.False(last.nextLevelBtn.activeSelf);
        Assert.True(last.quitBtn.activeSelf);
        // The header is hidden first, so the check after quit proves that quit turns it back on.
        MainScene.header.gameObject.SetActive(false);
        last.quitBtnClicked();
        // Compared with == because a destroyed component equals null under the engine's equality
        // while the reference itself is still set. Quit removes the result screen and opens the
        // main menu.
        Assert.True(last == null);
        Assert.True(MainScene.header.gameObject.activeSelf);
        Assert.NotNull(EngineHost.Find("SubMenus/MainMenu(Clone)"));
    }

    /// <summary>
    /// Builds a sound-effect manager on an inactive object with its own AudioSource, three child
    /// sources and named clips, then activates it. A second call in the same scene returns an
    /// instance that is already destroyed, because the first one is kept.
    /// </summary>
    static SoundEffectManager AddSoundEffects()
    {
        GameObject go = MainScene.Inactive("SoundEffects", "Untagged");
        go.AddComponent<AudioSource>();
        SoundEffectManager sounds = go.AddComponent<SoundEffectManager>();
        sounds.crowdSoundBG = MainScene.Child<AudioSource>(go, "Crowd");
        sounds.crowdCheeringVictory = MainScene.Child<AudioSource>(go, "Cheer");
        sounds.heartBeatSound = MainScene.Child<AudioSource>(go, "HeartBeat");
        sounds.bellSoundClip = new AudioClip { name = "Bell" };
        sounds.deathSoundClip = new[] { new AudioClip { name = "Death1" }, new AudioClip { name = "Death2" } };
        go.SetActive(true);
        return sounds;
    }

    [Fact]
    public void SoundEffectsKeepTheFirstInstanceAndPlayWhileSoundIsOn()
    {
        // Background music is started so the test can see the effects manager stop it once the
        // crowd sound begins.
        AudioSource music = BackgroundMusicController.instance.GetComponent<AudioSource>();
        music.Play();
        SoundEffectManager sounds = AddSoundEffects();
        Assert.True(AddSoundEffects() == null);
        Frames();
        Assert.False(music.isPlaying);
        Assert.True(sounds.crowdSoundBG.isPlaying);
        sounds.playBellSoundClip();
        Assert.Contains("SoundEffects plays Bell once", log.ToString());
        sounds.playHeartBeatSound();
        Assert.True(sounds.heartBeatSound.isPlaying);
        sounds.stopHeartBeatSound();
        Assert.False(sounds.heartBeatSound.isPlaying);
        // The death sound also starts the victory cheer, and either Death1 or Death2 may play, so
        // the pattern accepts both.
        sounds.playPlayerDeathSound();
        Assert.True(sounds.crowdCheeringVictory.isPlaying);
        Assert.Matches("SoundEffects plays Death[12] once", log.ToString());
    }

    [Fact]
    public void SoundEffectsStaySilentWhenSoundIsOff()
    {
        // Sound is switched off in the saved settings before the manager exists, so none of the
        // play calls may write a plays line to the log.
        PlayerPrefs.SetInt("Sound", 0);
        SoundEffectManager sounds = AddSoundEffects();
        Frames();
        sounds.playBellSoundClip();
        sounds.playHeartBeatSound();
        sounds.playPlayerDeathSound();
        Assert.DoesNotContain(" plays ", log.ToString());
    }

    [Fact]
    public void VersusScreenShowsBothFightersSellsUpgradesAndGoesToTheWarmUp()
    {
        // The names, versus sprites and four slider values are checked with isfirstTime set.
        GameConstants.isfirstTime = true;
        VersusMenuListener versus = Versus(GameMode.VersusMode, 220);
        Assert.Equal(new[] { "Player", "Viper" }, new[] { versus.player1Name.text, versus.player2Name.text });
        Assert.Equal(new[] { "Versus/0", "Versus/1" }, new[] { versus.PlayerImage.sprite.name, versus.OpponentImage.sprite.name });
        Assert.Equal(new[] { 0.2f, 0.5f, 0.2f, 0.5f }, new[] { versus.ownhealth.value, versus.ownGauge.value, versus.enemyHealth.value, versus.enemyGauge.value });

        // With 220 coins, buying health and power leaves 70, so the two cost 150 together. A
        // second power buy falls 30 short, which puts power at 100 and health at 50 if prices stay
        // fixed.
        versus.addHealth();
        versus.addPower();
        Assert.Equal(1100, GameConstants.getHealth(13));
        Assert.Equal(55f, GameConstants.getStamina(13));
        Assert.Equal("70", MainScene.header.coinsText.text);
        versus.addPower();
        Frames();
        // The refused buy opens a coins alert after a frame, and its text names the shortfall.
        Assert.Equal("You need 30 more coins", EngineHost.Find("CoinsAlertDialog(Clone)").GetComponent<CoinsAlertDialog>().descriptionLabel.text);

        // Stepping the enemy up and then down lands back on Viper.
        versus.changeEnemyIndexUp();
        Assert.Equal("Titan", versus.player2Name.text);
        versus.changeEnemyIndexDown();
        Assert.Equal("Viper", versus.player2Name.text);
        // Next match logs the ads state, opens the warm-up screen and destroys the versus screen.
        versus.nextMatchButtonClicked();
        Assert.Contains("Ads: state OnBecomeActive", log.ToString());
        Assert.NotNull(EngineHost.Find("WarmUpPlayersMenu(Clone)"));
        Assert.True(versus == null);
    }

    [Fact]
    public void EnemyIndexAndLifeFollowTheMode()
    {
        // A saved current player of 15 gives enemy index 3 in versus mode.
        PlayerPrefs.SetInt("CurrentPlayer", 15);
        Versus(GameMode.VersusMode);
        Assert.Equal(3, MainScene.bridge.enemyIndex);

        MainScene.Build();
        // In knockout mode the index set beforehand is kept, and match number 2 puts the enemy
        // health slider at 0.38, checked to three places.
        MainScene.bridge.enemyIndex = 6;
        UFEGameConstants.setKnockoutMatchNumber(2);
        Assert.Equal(0.38f, Versus(GameMode.KnockoutMode).enemyHealth.value, 3);
        Assert.Equal(6, MainScene.bridge.enemyIndex);

        // In map mode, level 5 fights enemy 5 and level 28 fights enemy 1. The chosen enemy's life
        // is 1000 plus 120 per level: 1600 at level 5 and 4360 at level 28.
        foreach (int level in new[] { 5, 28 })
        {
            MainScene.Build();
            GameConstants.MapLevelNo = level;
            Versus(GameMode.MapMode);
            Assert.Equal(level == 5 ? 5 : 1, MainScene.bridge.enemyIndex);
            Assert.Equal(1000 + 120 * level, UFE.config.characters[MainScene.bridge.enemyIndex].lifePoints);
        }
    }

    [Fact]
    public void PurchasesAreRefusedAtFullHealthOrStamina()
    {
        // Health 5000 and stamina 100 count as full here, so both buys are refused and all 1000
        // coins remain.
        GameConstants.setHealth(13, 5000);
        GameConstants.setStamina(13, 100);
        VersusMenuListener versus = Versus(GameMode.VersusMode, 1000);
        versus.addHealth();
        versus.addPower();
        Assert.Equal(1000, GameConstants.getCoins());
    }

    [Fact]
    public void BackOpensTheScreenOfTheModeAndDestroysBothFighters()
    {
        // Each mode's back button leads to its own menu. A fresh scene on each pass keeps screens
        // from an earlier pass out of the Find calls, and both fighter tags must be gone
        // afterwards.
        var screens = new[] { (GameMode.VersusMode, "MainMenu"), (GameMode.KnockoutMode, "KnockoutModeMenu"), (GameMode.MapMode, "MapModeMenu") };
        foreach (var (mode, screen) in screens)
        {
            MainScene.Build();
            Versus(mode).backButtonClicked();
            Assert.NotNull(EngineHost.Find("SubMenus/" + screen + "(Clone)"));
            Assert.Null(EngineHost.Find("VersusMenu(Clone)"));
            Assert.Null(GameObject.FindGameObjectWithTag("Player1") ?? GameObject.FindGameObjectWithTag("Player2"));
        }
    }

    [Fact]
    public void WarmUpLoadsAStageWalksBothPlayersInAndStartsTheFight()
    {
        // The banner flag is off, which the end of the test checks by finding no banner-hidden
        // line.
        AdConstants.shouldBannerShowInMatch = 0;
        // A stage left over from before must be destroyed as soon as the warm-up opens.
        GameObject oldStage = new GameObject("OldStage") { tag = "Stage" };
        Versus(GameMode.VersusMode).nextMatchButtonClicked();
        WarmUpPlayersMenuListener warmUp = WarmUpPlayersMenuListener.Share;
        Assert.True(oldStage == null);
        // The times add up. At 0.5 s a Stage1 to Stage6 clone is loaded, the header is hidden and
        // the music switches to the crowd clip. At 7 s the second name shows with no fight yet,
        // and by 12 s the fight has started. The story test waits the same 12 s.
        Frames(0.5f);
        Assert.Matches(@"^Stage[1-6]\(Clone\)$", GameObject.FindGameObjectWithTag("Stage").name);
        Assert.False(MainScene.header.gameObject.activeSelf);
        Assert.Equal("Crowd", BackgroundMusicController.instance.GetComponent<AudioSource>().clip.name);
        Assert.Equal("Player", warmUp.player1Name.text);
        // Player 1's walk-in, which logs the player's name, runs once.
        Assert.Single(Regex.Matches(log.ToString(), "hhh +Player"));

        Frames(6.5f);
        Assert.Equal("Viper", warmUp.player2Name.text);
        Assert.DoesNotContain("fight started", log.ToString());
        Frames(5f);
        Assert.Contains("UFE: fight started, Blaze vs Viper", log.ToString());
        Assert.DoesNotContain("banner hidden", log.ToString());
        // At fight start the main camera gets field of view 20 and near plane 10, and the
        // cut-scene camera is off. The warm-up screen and both fighter objects are destroyed.
        Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Assert.Equal(new[] { 20f, 10f }, new[] { camera.fieldOfView, camera.nearClipPlane });
        Assert.False(camera.GetComponent<CutSceneCamera>().enabled);
        Assert.True(warmUp == null);
        Assert.Null(GameObject.FindGameObjectWithTag("Player1") ?? GameObject.FindGameObjectWithTag("Player2"));
    }

    [Fact]
    public void WarmUpInStoryModeOpensTheStoryScreenAndHidesTheBannerWhenSet()
    {
        // With the banner flag on in story mode, after the same 12 s the story screen opens
        // instead of a fight and the banner is hidden.
        AdConstants.shouldBannerShowInMatch = 1;
        Versus(GameMode.StoryMode).nextMatchButtonClicked();
        Frames(12f);
        Assert.Contains("UFE: story mode opening screen", log.ToString());
        Assert.Contains("Ads: banner hidden", log.ToString());
        Assert.DoesNotContain("fight started", log.ToString());
    }
}
