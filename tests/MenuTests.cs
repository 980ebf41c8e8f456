/*
 * Covers the alert and knockout-summary dialogs, the store link button and the sliding more-games
 * menu. Dialog text and options go into static fields before the component's object is activated.
 * The sliding menu is run through Frames while the test watches Time.timeScale, button visibility
 * and the saved rating flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The statics are set before the inactive root is switched on, so the dialog reads them at
    /// startup. The component sits on the Body child, which also serves as its alert body.
    /// </summary>
    static AlertDialogManager OpenAlert(bool closeButton)
    {
        AlertDialogManager.descriptionText = "Not enough coins";
        AlertDialogManager.enableCloseButton = closeButton;
        GameObject root = MainScene.Inactive("Alert", "Untagged");
        AlertDialogManager alert = MainScene.Part(root, "Body").AddComponent<AlertDialogManager>();
        alert.alertBoxBody = alert.gameObject;
        alert.closeButton = MainScene.Part(root, "Close");
        alert.descriptionLabel = MainScene.Child<Text>(root, "Description");
        root.SetActive(true);
        return alert;
    }

    [Fact]
    public void AlertShowsTextRunsConfirmOnOkAndCloses()
    {
        int confirmed = 0;
        AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
        AlertDialogManager alert = OpenAlert(false);
        Assert.Equal("Not enough coins", alert.descriptionLabel.text);
        // With the close button disabled, the dialog destroys it, so it equals null only under the
        // engine's equality.
        Assert.True(alert.closeButton == null);
        // OK raises the confirm event once and removes the whole Alert object.
        alert.okButtonClicked();
        Assert.Equal(1, confirmed);
        Assert.Null(EngineHost.Find("Alert"));
    }

    [Fact]
    public void AlertCloseClearsSubscribersWhereOkKeepsThem()
    {
        int confirmed = 0;
        AlertDialogManager.AlertDialogConfirmButtonClicked += () => confirmed++;
        // The first OK counts one. Close then drops every subscriber, so the later OK adds nothing
        // and the count stays at 1.
        OpenAlert(true).okButtonClicked();
        AlertDialogManager alert = OpenAlert(true);
        Assert.True(alert.closeButton != null);
        alert.closeButtonClicked();
        Assert.Null(EngineHost.Find("Alert"));
        OpenAlert(true).okButtonClicked();
        Assert.Equal(1, confirmed);
    }

    [Fact]
    public void KnockoutSummaryShowsTextAndOkCloses()
    {
        KnockoutSummaryManager.descriptionText = "You beat 3 fighters";
        GameObject root = MainScene.Inactive("Summary", "Untagged");
        KnockoutSummaryManager summary = MainScene.Part(root, "Body").AddComponent<KnockoutSummaryManager>();
        summary.descriptionLabel = MainScene.Child<Text>(root, "Description");
        root.SetActive(true);
        Assert.Equal("You beat 3 fighters", summary.descriptionLabel.text);
        // OK destroys the root, not just the Body child that holds the component.
        summary.okButtonClicked();
        Assert.True(root == null);
    }

    [Fact]
    public void StoreLinkOpensThePageForAndroidUrl()
    {
        GameObject button = new GameObject("Button");
        button.AddComponent<OpenUrlOnButtonClick>().androidURL = "com.example.fight";
        // OnClick is reached by message name and opens the Play Store details page for androidURL.
        button.SendMessage("OnClick");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.fight", log.ToString());
    }

    MoreGamesSlidingMenuManager OpenSlidingMenu()
    {
        GameObject root = MainScene.Inactive("MoreGames", "Untagged");
        MoreGamesSlidingMenuManager menu = root.AddComponent<MoreGamesSlidingMenuManager>();
        menu.slidingBackground = MainScene.Part(root, "Panel");
        menu.transparentBackgroudImage = MainScene.Part(root, "Shade");
        menu.facebookButton = MainScene.Part(menu.slidingBackground, "Facebook");
        menu.rateUsButton = MainScene.Part(menu.slidingBackground, "RateUs");
        root.SetActive(true);
        return menu;
    }

    [Fact]
    public void SlidingMenuOpensPausedShowsButtonsOnlyAfterTheSlideAndCloses()
    {
        // Time starts stopped to show that opening the menu resets timeScale to 1, while opening
        // the panel stops it again.
        Time.timeScale = 0;
        MoreGamesSlidingMenuManager menu = OpenSlidingMenu();
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.facebookButton.activeSelf || menu.rateUsButton.activeSelf);

        menu.knobArrowButtonClicked();
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.transparentBackgroudImage.activeSelf);
        // The slide runs with timeScale at 0. At 0.5 s the buttons are still hidden, and by 0.8 s
        // the panel rests at x 28.18 and both buttons show.
        Frames(0.5f);
        Assert.False(menu.facebookButton.activeSelf || menu.rateUsButton.activeSelf);
        Frames(0.3f);
        Assert.Equal(28.18f, menu.slidingBackground.transform.localPosition.x, 3);
        Assert.True(menu.facebookButton.activeSelf && menu.rateUsButton.activeSelf);

        // Closing restores timeScale and hides the shade and buttons. Rate us saves UserRatedApp
        // as 1 and opens a store link.
        menu.knobArrowButtonClicked();
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.transparentBackgroudImage.activeSelf || menu.facebookButton.activeSelf);
        menu.rateusButtonClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("UserRatedApp"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
    }

    [Fact]
    public void SlidingMenuHidesTheJoystickWhileOpenInFootballMatch()
    {
        // In the football match scene, the joystick found by its tag is hidden while the menu is
        // open and shown again when it closes.
        Application.loadedLevelName = "Football_Match";
        GameObject joystick = new GameObject("Joystick") { tag = "MobileJoystick" };
        MoreGamesSlidingMenuManager menu = OpenSlidingMenu();
        menu.knobArrowButtonClicked();
        Assert.False(joystick.activeSelf);
        menu.knobArrowButtonClicked();
        Assert.True(joystick.activeSelf);
    }
}
