/*
 * Drives the menu scene through Host command strings and checks the panels, PlayerPrefs values and
 * statics that result. Most tests write PlayerPrefs before building a Host, so the menu starts
 * from that save; GameTest's constructor has already cleared the save and reset the shared
 * statics. Goes, Lit and BuyPrice read state back from the menu's objects. Some tests go on into
 * the gameplay scene through Ride or "select" and check ads, Escape and the continue panel there.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The command string doubles as the assertion message, so a failure names the step that broke
    /// the panel chain.
    /// </summary>
    static void Goes(Host host, string command, GameObject from, GameObject to)
    {
        host.Run(command);
        Assert.False(from.activeSelf, command);
        Assert.True(to.activeSelf, command);
    }

    /// <summary>
    /// Level buttons sit five to a page, so level 7 is child 2 of page 1; the count is the button's
    /// child images whose sprite is LevelStarSprite[1].
    /// </summary>
    static int Lit(Host host, int level)
    {
        Transform button = host.Menu.LevelChildSelctionPanel[level / 5].transform.GetChild(level % 5);
        return button.Cast<Transform>().Count(star => star.GetComponent<Image>().sprite == host.Menu.LevelStarSprite[1]);
    }

    /// <summary>
    /// The garage test compares this text with the expected bike prices.
    /// </summary>
    static string BuyPrice(Host host) { return host.Menu.StoreUpgradePanel.transform.GetChild(4).GetChild(0).GetComponent<Text>().text; }

    [Fact]
    public void OpeningTheMenuRestoresTheSave()
    {
        // The save is written before new Host() so the asserts below can check what the menu shows
        // right after it starts.
        PlayerPrefs.SetInt("coins", 300);
        PlayerPrefs.SetInt("lives", 2);
        PlayerPrefs.SetString("control", "true");
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("levels", 2);
        Host host = new Host();
        MainMenu m = host.Menu;
        Assert.Equal("300", m.coinsText.text);
        Assert.Equal("2 Lives", m.LivesText.text);
        Assert.True(m.Handle.interactable);
        // A saved "control" of "true" comes back as the static accelerometer flag and an
        // interactable Handle.
        Assert.True(MainMenu.isAcceleormeter);
        // A music pref of 1 comes back as paused audio, with musicButton[1] shown.
        Assert.True(AudioListener.pause);
        Assert.True(m.musicButton[1].activeSelf);
        // With levels at 2, levels 0 to 2 are open and level 3 is locked.
        Assert.True(Open(host, 2));
        Assert.False(Open(host, 3));
        Assert.NotNull(Line(host.Show(), "ads showBanner"));
        // Clearing the hint first means the check after three seconds proves the text was replaced
        // with an entry of temp.
        m.hintsText.text = "";
        host.Run("wait 3");
        Assert.Contains(m.hintsText.text, m.temp);
    }

    [Fact]
    public void CareerOpensThePageOfTheFurthestLevel()
    {
        // With levels at 7 the furthest level is on page 7 / 5 = 1, so page 1 shows and page 0 is
        // hidden; levels 0 to 7 are open, 8 and 9 locked.
        PlayerPrefs.SetInt("levels", 7);
        Host host = new Host();
        host.Run("MainMenuButtons career");
        Assert.True(host.Menu.LevelSelctionPanel.activeSelf);
        Assert.True(host.Menu.LevelChildSelctionPanel[1].activeSelf);
        Assert.False(host.Menu.LevelChildSelctionPanel[0].activeSelf);
        for (int level = 0; level < 10; level++)
            Assert.Equal(level <= 7, Open(host, level));

        MainMenu m = host.Menu;
        // From page 1, Lback leaves page 2 shown, and each "test" command steps one page lower,
        // reaching page 0 after two.
        host.Run("MainMenuButtons Lback");
        Assert.Equal(new[] { 2 }, Active(m.LevelChildSelctionPanel));
        host.Run("test");
        host.Run("test");
        Assert.Equal(new[] { 0 }, Active(m.LevelChildSelctionPanel));
        // Leaving the unlock panel returns to page 1, the page of the furthest level, not page 0
        // that was shown before.
        Goes(host, "unLockLevels", m.LevelSelctionPanel, m.unlockLevelPanel);
        Goes(host, "backFromUnlockLevels", m.unlockLevelPanel, m.LevelSelctionPanel);
        Assert.Equal(new[] { 1 }, Active(m.LevelChildSelctionPanel));
        Goes(host, "backFromLevels", m.LevelSelctionPanel, m.NewGamePanel);
    }

    [Fact]
    public void LevelPagesAndStarsFollowTheSave()
    {
        // The page follows levels / 5: 4 gives page 0, 5 gives page 1, 29 gives page 5. A new Host
        // per case makes the menu read each save afresh.
        foreach (var (levels, page) in new[] { (4, 0), (5, 1), (29, 5) })
        {
            PlayerPrefs.SetInt("levels", levels);
            Host host = new Host();
            host.Run("MainMenuButtons career");
            Assert.Equal(new[] { page }, Active(host.Menu.LevelChildSelctionPanel));
        }

        PlayerPrefs.SetInt("levels", 2);
        // starN holds the stars won on level N, so levels 0, 1 and 2 should show one, two and
        // three lit stars.
        PlayerPrefs.SetInt("star0", 1);
        PlayerPrefs.SetInt("star1", 2);
        PlayerPrefs.SetInt("star2", 3);
        Host menu = new Host();
        Assert.Equal(new[] { 1, 2, 3 }, new[] { Lit(menu, 0), Lit(menu, 1), Lit(menu, 2) });
        // Level 3 is past levels = 2, so all of its stars are hidden, while child 0 of the open
        // level 2 button stays active.
        Transform locked = menu.Menu.LevelChildSelctionPanel[0].transform.GetChild(3);
        Assert.All(locked.Cast<Transform>(), star => Assert.False(star.gameObject.activeSelf));
        Assert.True(menu.Menu.LevelChildSelctionPanel[0].transform.GetChild(2).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingALevelOpensTheGarage()
    {
        // Choosing a level sets lives to 5 although the save held 3, and its output includes an
        // interstitial ad line.
        PlayerPrefs.SetInt("lives", 3);
        Host host = new Host();
        host.Run("MainMenuButtons career");
        string shown = host.Run("LevelSelection 4");
        Assert.Equal(4, MainMenu.CurrentLevel);
        Assert.True(host.Menu.garagePanel.activeSelf);
        Assert.False(host.Menu.LevelSelctionPanel.activeSelf);
        Assert.Equal(5, MainMenu.Currentlives);
        Assert.NotNull(Line(shown, "ads ShowInterstitail"));
    }

    [Fact]
    public void TheGarageShowsTheBikesInTurnAndWrapsBothWays()
    {
        Host host = new Host();
        MainMenu m = host.Menu;
        host.Run("MainMenuButtons garage");
        // The garage starts on bike 0; three nextB presses step through bikes 1 to 3, showing
        // prices 5000, 10000 and 20000 with select hidden because none is bought.
        foreach (string price in new[] { "5000", "10000", "20000" })
        {
            host.Run("MainMenuButtons nextB");
            Assert.Equal(price, BuyPrice(host));
            Assert.False(m.selectBike.activeSelf);
        }
        // prices is indexed by bike minus one, so bike 3 shows prices[2], and bike 0 shows none.
        Assert.Equal(new[] { 3 }, Active(m.Bikes));
        Assert.Equal(new[] { 2 }, Active(m.prices));
        // A fourth nextB wraps from bike 3 to bike 0; previous wraps from bike 0 back to bike 3.
        host.Run("MainMenuButtons nextB");
        Assert.Equal(new[] { 0 }, Active(m.Bikes));
        Assert.Empty(Active(m.prices));
        Assert.True(m.selectBike.activeSelf);
        host.Run("previous");
        Assert.Equal(new[] { 3 }, Active(m.Bikes));
        Assert.False(m.selectBike.activeSelf);
        host.Run("previous");
        Assert.Equal(new[] { 2 }, Active(m.Bikes));
        Assert.Equal(new[] { 1 }, Active(m.prices));
        host.Run("previous");
        Assert.Equal("5000", BuyPrice(host));
        Goes(host, "backFromStore", m.garagePanel, m.LevelSelctionPanel);
    }

    [Fact]
    public void BuyingABikeTakesItsPriceAndTooFewCoinsChangeNothing()
    {
        // With 6000 coins, bike 1 at 5000 leaves 1000, saves bike1 as 1, hides its price and shows
        // select.
        PlayerPrefs.SetInt("coins", 6000);
        Host host = new Host();
        MainMenu m = host.Menu;
        host.Run("MainMenuButtons garage");
        host.Run("MainMenuButtons nextB");
        host.Run("purchase");
        Assert.Equal(1000, Pref("coins"));
        Assert.Equal(1, Pref("bike1"));
        Assert.False(m.prices[0].activeSelf);
        Assert.True(m.selectBike.activeSelf);

        // Bike 2 costs 10000, more than the 1000 left, so coins, bike2 and its price tag stay as
        // they were.
        host.Run("MainMenuButtons nextB");
        host.Run("purchase");
        Assert.Equal(1000, Pref("coins"));
        Assert.Equal(0, Pref("bike2"));
        Assert.True(m.prices[1].activeSelf);
    }

    [Fact]
    public void SelectRidesTheShownBikeInTheGameplayScene()
    {
        // Calling MainMenuButtons directly, with no frame run, lets the loading panel and the
        // queued scene index 2 be checked before host.Frame loads gameplay. The statics carry
        // over: bike 1 from one nextB, level 2, and lives 5 although the save held 1.
        PlayerPrefs.SetInt("lives", 1);
        Host host = new Host();
        host.Run("LevelSelection 2");
        host.Run("MainMenuButtons nextB");
        host.Menu.MainMenuButtons("select");
        Assert.True(host.Menu.LoadingPanel.activeSelf);
        Assert.Equal(2, Application.levelToLoad);
        host.Frame();
        Assert.NotNull(host.Game);
        Assert.Equal(1, MainMenu.CurrentBike);
        Assert.Equal(5, MainMenu.Currentlives);
        Assert.Equal(2, MainMenu.CurrentLevel);
    }

    [Fact]
    public void SettingsAreSavedForTheNextStart()
    {
        // From a fresh save, one music press pauses audio and saves 1, and one control press saves
        // "true"; a second Host then shows the same state read back from PlayerPrefs.
        Host host = new Host();
        Goes(host, "MainMenuButtons setting", host.Menu.NewGamePanel, host.Menu.settingPanel);
        host.Run("MainMenuButtons music");
        Assert.True(AudioListener.pause);
        Assert.Equal(1, Pref("music"));
        host.Run("MainMenuButtons control");
        Assert.Equal("true", PlayerPrefs.GetString("control"));
        Assert.True(MainMenu.isAcceleormeter);

        host = new Host();
        Assert.True(AudioListener.pause);
        Assert.True(host.Menu.musicButton[1].activeSelf);
        Assert.True(host.Menu.Handle.interactable);
        Assert.True(host.Menu.ControlImage[1].activeSelf);
    }

    [Fact]
    public void OneControlPressAfterAStartLeavesSavedTiltSteering()
    {
        // Starting from a saved "true", one press flips steering: Handle off, Gravity on, the
        // static flag cleared and "false" saved.
        PlayerPrefs.SetString("control", "true");
        Host host = new Host();
        host.Run("MainMenuButtons control");
        Assert.False(host.Menu.Handle.interactable);
        Assert.True(host.Menu.Gravity.interactable);
        Assert.False(MainMenu.isAcceleormeter);
        Assert.Equal("false", PlayerPrefs.GetString("control"));
    }

    [Fact]
    public void BackAndEscapeReturnEachPanelToItsParent()
    {
        // Back and Escape from each panel lead to its parent; from the garage, Escape climbs to
        // level selection and then to the main menu.
        Host host = new Host();
        MainMenu m = host.Menu;
        Goes(host, "MainMenuButtons back", m.NewGamePanel, m.QuitPanel);
        Goes(host, "MainMenuButtons sound", m.QuitPanel, m.NewGamePanel);
        host.Run("MainMenuButtons setting");
        Goes(host, "MainMenuButtons back", m.settingPanel, m.NewGamePanel);
        host.Run("MainMenuButtons garage");
        Goes(host, "key Escape", m.garagePanel, m.LevelSelctionPanel);
        Goes(host, "key Escape", m.LevelSelctionPanel, m.NewGamePanel);
        host.Run("offers");
        Goes(host, "backFromOffers", m.offersPanel, m.NewGamePanel);
        host.Run("offers");
        Goes(host, "key Escape", m.offersPanel, m.NewGamePanel);
        host.Run("more");
        Goes(host, "cancel", m.morePanel, m.NewGamePanel);
        host.Run("MainMenuButtons career");
        host.Run("unLockLevels");
        Goes(host, "key Escape", m.unlockLevelPanel, m.LevelSelctionPanel);
        host.Run("MainMenuButtons adclose");
        Assert.False(m.ad1.activeSelf);
    }

    [Fact]
    public void EscapeTakesTheFirstOpenPanelOnly()
    {
        Host host = new Host();
        MainMenu m = host.Menu;
        m.offersPanel.SetActive(true);
        Goes(host, "key Escape", m.NewGamePanel, m.QuitPanel);
        Assert.True(m.offersPanel.activeSelf);
        Goes(host, "key Escape", m.offersPanel, m.NewGamePanel);
        Assert.True(m.QuitPanel.activeSelf);

        // In gameplay, after touching Finish and waiting two seconds, Escape loads scene 1 and the
        // menu opens on level selection.
        host = Ride(1);
        host.Run("touch Finish");
        host.Run("wait 2");
        host.Run("key Escape");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(host.Menu.LevelSelctionPanel.activeSelf);
    }

    [Fact]
    public void QuitOpensMutedClosesOrQuits()
    {
        // Opening quit mutes to volume 0 and writes an ad line; quit restores volume 1 and the
        // main menu; quitYes writes a line starting "quit".
        Host host = new Host();
        string shown = host.Run("key Escape");
        Assert.True(host.Menu.QuitPanel.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Line(shown, "ads showHeyzapUnityApplovin"));
        host.Run("MainMenuButtons quit");
        Assert.False(host.Menu.QuitPanel.activeSelf);
        Assert.True(host.Menu.NewGamePanel.activeSelf);
        Assert.Equal(1, AudioListener.volume);
        Assert.NotNull(Line(host.Run("MainMenuButtons quitYes"), "quit"));
    }

    [Fact]
    public void AFinishedVideoGivesCoinsOrOpensTheNextLevel()
    {
        // With no panel open a finished video gives 1000 coins; from the unlock panel it opens the
        // next level instead, raising levels from 0 to 1 with coins unchanged.
        Host host = new Host();
        MainMenu m = host.Menu;
        host.Run("onWatchVideo");
        Assert.Equal(1000, Pref("coins"));
        host.Run("MainMenuButtons career");
        host.Run("unLockLevels");
        host.Run("openLevel");
        Assert.Equal(1, Pref("levels"));
        Assert.True(Open(host, 1));
        Assert.Equal(1000, Pref("coins"));

        // When no ad is ready, the unlock panel gives way to the video error panel, whose back
        // leads to the main menu.
        Advertisement.ready = false;
        Goes(host, "onWatchVideo", m.unlockLevelPanel, m.videoErrorPanel);
        Goes(host, "backFromVideoError", m.videoErrorPanel, m.NewGamePanel);
    }

    [Fact]
    public void AdsAreLeftOutWhenRemovedAndAnUnfinishedVideoGivesNothing()
    {
        // With Removeads at 1, no banner or interstitial line appears from start, level choice or
        // gameplay, and a skipped video adds no coins.
        PlayerPrefs.SetInt("Removeads", 1);
        Host host = new Host();
        string shown = host.Show() + host.Run("LevelSelection 1");
        Advertisement.result = ShowResult.Skipped;
        host.Run("onWatchVideo");
        Assert.Equal(0, Pref("coins"));

        host.Run("MainMenuButtons select");
        host.Run("touch Ground");
        shown += host.Run("wait 2");
        Assert.Null(Line(shown, "ads showBanner"));
        Assert.Null(Line(shown, "ads ShowInterstitail"));
        GamePlayDesign game = host.Game;
        // After touching Ground, a failed video leaves the same GamePlayDesign with its continue
        // panel still shown.
        Advertisement.result = ShowResult.Failed;
        host.Run("onWatchVideo");
        Assert.Same(game, host.Game);
        Assert.True(game.continuePanel.activeSelf);
    }

    [Fact]
    public void RewardsShowAtOnce()
    {
        Host host = new Host();
        // rewardCoins shows 100 on the coin label at once, and rewardFail opens a popup that close
        // hides.
        host.Run("rewardCoins");
        Assert.Equal("100", host.Menu.coinsText.text);
        GameObject popup = host.Menu.NewGamePanel.transform.GetChild(10).gameObject;
        host.Run("rewardFail");
        Assert.True(popup.activeSelf);
        host.Run("MainMenuButtons close");
        Assert.False(popup.activeSelf);
        // Lives written straight to PlayerPrefs show only after SetLives, which also sets
        // ReusableLives.
        PlayerPrefs.SetInt("lives", 5);
        host.Run("SetLives");
        Assert.Equal("5 Lives", host.Menu.LivesText.text);
        Assert.Equal(5, MainMenu.ReusableLives);
    }

    [Fact]
    public void LinksOpenAndShare()
    {
        Host host = new Host();
        string[] links = { "rateUs", "likeUs", "ad_1", "ad_2", "ad_3", "tryIt", "MainMenuButtons GameLink1", "MainMenuButtons GameLink2" };
        string[] opened = links.Select(link => Line(host.Run(link), "opened https://")).ToArray();
        Assert.All(opened, Assert.NotNull);
        Assert.Equal(links.Length, opened.Distinct().Count());
        Assert.NotNull(Line(host.Run("share"), "shared "));
    }

    [Fact]
    public void ThePlatformTurnsAndCoinLabelsFollowTheSave()
    {
        // Waiting one second turns the platform by 45 degrees; coins changed in PlayerPrefs reach
        // all three coin labels after one frame.
        Host host = new Host();
        float turned = host.Menu.BikePaltform.transform.eulerAngles.y;
        host.Run("wait 1");
        Assert.Equal(45f, host.Menu.BikePaltform.transform.eulerAngles.y - turned);
        PlayerPrefs.SetInt("coins", 42);
        host.Frame();
        Assert.Equal(new[] { "42", "42", "42" }, new[] { host.Menu.storeCoins.text, host.Menu.offerPanelCoin.text, host.Menu.menuText.text });
    }
}
