/*
 * Checks the gameplay scene end to end through the Host. Each test reaches a level, either through
 * menu commands or through GameTest's Ride. It then feeds the level clicks, keys, waits and
 * contacts, and asserts on the scene's objects, the saved preferences and the scripts' static
 * fields. A "touch TAG" command is passed to the enabled bike's BodyTrigger, so the order and x
 * positions that Scenes gives to stars, the checkpoint, the finish and the ground decide what each
 * touch hits. A wait runs 60 frames a second on scaled time, so while timeScale is 0 nothing that
 * waits on time falls due.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// The ground is the scene's last tagged child of the level, and any contact other than a star,
    /// checkpoint or finish ends the run as a crash. The two seconds cover the delay before the
    /// continue panel shows, which the crash test places between 1.9 and 2.1 seconds.
    /// </summary>
    static Host Crash(Host host)
    {
        host.Run("touch Ground");
        host.Run("wait 2");
        return host;
    }

    [Fact]
    public void StartingALevelEnablesItAndTheChosenBike()
    {
        Host host = new Host();
        // Picks level 2 and moves one bike along, so the level enabled is Level2 at child index 1
        // and the bike is PlayerBike1.
        host.Run("LevelSelection 2");
        host.Run("MainMenuButtons nextB");
        string shown = host.Run("MainMenuButtons select");
        GamePlayDesign g = host.Game;
        Assert.Equal(new[] { 1 }, Active(g.LevelsToEnable.transform.Cast<Transform>().Select(t => t.gameObject).ToArray()));
        Assert.Equal("PlayerBike1", Bike().name);
        // The chosen bike is taken out of BikesToEnable to the scene root and placed at the start,
        // x -47.
        Assert.Null(Bike().transform.parent);
        Assert.Equal(-47f, Bike().transform.position.x);
        Assert.Equal(4, Pref("PlayerLives"));
        Assert.Equal("4", g.myLife.text);
        Assert.Equal(new[] { 0 }, Active(g.ContAndrewardVideoButton));
        Assert.NotNull(Line(shown, "ads hideBanner"));
    }

    [Fact]
    public void FloorsFollowTheLevelNumber()
    {
        // Each pair is a level and the one floor index expected for it. Only floor 0 sets the
        // skybox, so the skybox is cleared each time to keep one level's setting from passing to
        // the next.
        foreach (var (level, floor) in new[] { (6, 0), (9, 1), (7, 2) })
        {
            RenderSettings.skybox = null;
            GamePlayDesign g = Ride(level).Game;
            Assert.Equal(new[] { floor }, Active(g.floors));
            Assert.Equal(floor == 0, RenderSettings.skybox == g.skyBox);
        }
    }

    [Fact]
    public void TheCountdownGoesThenTheRaceTimerRuns()
    {
        Host host = Ride(1);
        GamePlayDesign g = host.Game;
        // "wait S" runs S × 60 frames, rounded; 0.6 gives 36. The digit drops every second, GO!
        // shows at 2.6 s, and the text is hidden by 3.1 s, when the signal turns green and the HUD
        // shows.
        Assert.Equal("3", g.TimerText.text);
        host.Run("wait 1");
        Assert.Equal("2", g.TimerText.text);
        host.Run("wait 1");
        Assert.Equal("1", g.TimerText.text);
        host.Run("wait 0.6");
        Assert.Equal("GO!", g.TimerText.text);
        host.Run("wait 0.5");
        Assert.False(g.TimerText.gameObject.activeSelf);
        Assert.Same(g.SignalLightGreen, g.FSignal.GetComponent<Renderer>().material);
        Assert.True(g.HUD.activeSelf);
        host.Run("wait 2");
        Assert.True(g.GameTimerText.transform.parent.gameObject.activeSelf);
        Assert.Equal("00:01", g.GameTimerText.text);
    }

    [Fact]
    public void TheRaceTimerShowsMinutesAndStopsAtTheFinish()
    {
        Host host = Ride(1);
        // Of the 129.2 seconds, about four go to the countdown, which leaves 125 whole seconds,
        // shown as 02:05. After the finish the display stays put.
        host.Run("wait 129.2");
        Assert.Equal("02:05", host.Game.GameTimerText.text);
        Assert.Equal(125, GamePlayDesign.timeS);
        host.Run("touch Finish");
        host.Run("wait 1.5");
        Assert.Equal("02:05", host.Game.GameTimerText.text);
    }

    [Fact]
    public void TouchButtonsSetTheBikesInputs()
    {
        Host host = Ride(1);
        Motorcycle_Controller bike = Bike().GetComponent<Motorcycle_Controller>();
        string[] buttons = { "AccButton", "BrakeingButton", "LeftButton", "RightButton" };
        // Host.Click turns "true" and "false" into the bool parameter through Convert.ChangeType.
        // JumpButton and NosButton take no argument.
        foreach (string button in buttons)
            host.Run(button + " true");
        Assert.True(bike.isAccBtn && bike.isBrakeBtn && bike.isLeftBtn && bike.isRightBtn);
        foreach (string button in buttons)
            host.Run(button + " false");
        Assert.False(bike.isAccBtn || bike.isBrakeBtn || bike.isLeftBtn || bike.isRightBtn);
        host.Run("JumpButton");
        host.Run("NosButton");
        Assert.True(bike.isJump && bike.isNos);
    }

    [Fact]
    public void ChangeCameraStepsThroughThreeCameras()
    {
        Host host = Ride(1);
        foreach (int camera in new[] { 1, 2, 0 })
        {
            host.Run("changeCamera");
            Assert.Equal(new[] { camera }, Active(host.Game.cameras));
        }
        // A fourth press would give camera 1 and a fifth camera 2. After the restart, one press
        // gives camera 1, so the count starts over with the reloaded scene.
        host.Run("changeCamera");
        host.Run("GameButtonDesign restart");
        host.Run("changeCamera");
        Assert.Equal(new[] { 1 }, Active(host.Game.cameras));
    }

    [Fact]
    public void PauseStopsTimeAndSoundUntilResumed()
    {
        Host host = Ride(1);
        GamePlayDesign g = host.Game;
        // With timeScale 0, each frame's deltaTime is 0 and Time.time stands still, so two seconds
        // of waiting leave the countdown on 3.
        string shown = host.Run("LevelPause");
        Assert.True(g.LevelPausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.NotNull(Line(shown, "ads showBanner"));
        host.Run("wait 2");
        Assert.Equal("3", g.TimerText.text);
        host.Run("LevelResume");
        Assert.False(g.LevelPausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        host.Run("key Escape");
        Assert.True(g.LevelPausePanel.activeSelf);
        host.Run("key Escape");
        Assert.False(g.LevelPausePanel.activeSelf);
    }

    [Fact]
    public void ACrashOffersContinueThenTheFailPanelThenTheLevelPages()
    {
        // With button index 7 saved as the furthest open, the test expects the pages to reopen on
        // page 1, which holds that button (7 / 5 = 1).
        PlayerPrefs.SetInt("levels", 7);
        Host host = Ride(1);
        GamePlayDesign g = host.Game;
        host.Run("touch Ground");
        Assert.Equal(new[] { 1 }, Active(g.cameras));
        Assert.True(g.fake.activeSelf);
        Assert.False(g.original.activeSelf);
        // A crash switches to camera 1 and swaps the intact model for the wreck at once. The
        // continue panel shows only after about two seconds and then stops time.
        host.Run("wait 1.9");
        Assert.False(g.continuePanel.activeSelf);
        host.Run("wait 0.2");
        Assert.True(g.continuePanel.activeSelf);
        Assert.True(g.isContinue.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // The first Escape on the continue panel goes to the fail panel, not to pause. The second
        // returns to the menu with time and sound restored.
        host.Run("key Escape");
        Assert.True(g.LevelFailPanel.activeSelf);
        Assert.False(g.continuePanel.activeSelf);
        Assert.False(g.LevelPausePanel.activeSelf);
        host.Run("key Escape");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(host.Menu.LevelSelctionPanel.activeSelf);
        Assert.Equal(new[] { 1 }, Active(host.Menu.LevelChildSelctionPanel));
    }

    [Fact]
    public void ContinueSpendsABikeLifeAndRestartsTheRun()
    {
        Host host = Ride(1);
        host.Run("touch Star");
        // Continuing reloads the scene, so host.Game is a new object. It spends one of bike 0's
        // two lives, and with no checkpoint the stars go back to 0 and the bike goes back to x
        // -47.
        GamePlayDesign before = Crash(host).Game;
        host.Run("GameButtonDesign continue");
        Assert.NotSame(before, host.Game);
        Assert.Equal(1, Pref("PlayerLives"));
        Assert.Equal("1", host.Game.myLife.text);
        Assert.Equal(1, MainMenu.Currentlives);
        Assert.Equal(0, BodyTrigger.Star);
        Assert.Equal(-47f, Bike().transform.position.x);
        // The reloaded scene has a fresh BodyTrigger whose run is not over, so a new crash is
        // noticed.
        host.Run("touch Ground");
        Assert.True(host.Game.cameras[1].activeSelf);
    }

    [Fact]
    public void AfterACheckpointContinueKeepsTheStarsAndNoLivesLeftHidesIt()
    {
        Host host = Ride(1);
        host.Run("touch Star");
        host.Run("touch CheckPoint");
        // A continue after the checkpoint keeps the star and starts at x 100. The second continue
        // uses the last bike life, so the next crash shows the continue panel without its
        // isContinue option.
        Crash(host).Run("GameButtonDesign continue");
        Assert.Equal(100f, Bike().transform.position.x);
        Assert.Equal(1, BodyTrigger.Star);
        host.Run("GameButtonDesign continue");
        Crash(host);
        Assert.True(host.Game.continuePanel.activeSelf);
        Assert.False(host.Game.isContinue.activeSelf);
    }

    [Fact]
    public void StarsAreCountedCheckpointsSavedAndARunEndsAtACrash()
    {
        Host host = Ride(1);
        Transform level = host.Game.LevelsToEnable.transform.GetChild(0);
        host.Run("touch Star");
        host.Run("touch Star");
        Assert.Equal(2, BodyTrigger.Star);
        Assert.False(level.GetChild(0).gameObject.activeSelf || level.GetChild(1).gameObject.activeSelf);
        host.Run("touch CheckPoint");
        Assert.True(GamePlayDesign.isCheckPointCollected);
        Assert.Equal(100f, GamePlayDesign.CheckPoints);
        // After the crash, a third touch reaches the star at x 140, but the run is over and the
        // count stays at 2.
        host.Run("touch Ground");
        host.Run("touch Star");
        Assert.Equal(2, BodyTrigger.Star);
    }

    [Fact]
    public void TheFinishPaysSavesStarsAndOpensTheNextLevel()
    {
        // Finishing level 3 writes its stars under star2, its 0-based index. It saves levels as 3,
        // which opens button index 3, LevelButton4. It pays 500 coins and switches to camera 2.
        Host host = Ride(3);
        host.Run("touch Star");
        host.Run("touch Star");
        host.Run("touch Finish");
        Assert.Equal(500, Pref("coins"));
        Assert.Equal(2, Pref("star2"));
        Assert.Equal(3, Pref("levels"));
        Assert.True(host.Game.cameras[2].activeSelf);
        string shown = host.Run("wait 2");
        Assert.True(host.Game.LevelCompletePanel.activeSelf);
        Assert.Equal("500", host.Game.totalScore.text);
        Assert.NotNull(Line(shown, "ads showUnityApplovinAdmob"));
        host.Run("GameButtonDesign next");
        Assert.True(host.Menu.LevelSelctionPanel.activeSelf);
        Assert.True(Open(host, 3));
    }

    [Fact]
    public void AWorseRunKeepsTheBestStarsAndTheFurthestLevel()
    {
        // Saved values that are higher than this run's one star and level are kept. The payout is
        // 500 here with one star, the same as with two stars above. totalScore is overwritten
        // whatever text it held.
        PlayerPrefs.SetInt("star0", 3);
        PlayerPrefs.SetInt("levels", 5);
        Host host = Ride(1);
        host.Game.totalScore.text = "Score";
        host.Run("touch Star");
        host.Run("touch Finish");
        host.Run("wait 2");
        Assert.Equal(3, Pref("star0"));
        Assert.Equal(5, Pref("levels"));
        Assert.Equal("500", host.Game.totalScore.text);
    }

    [Fact]
    public void BikeLivesAndLivesFollowTheBikeAndTheSave()
    {
        // Each bike is paired with the PlayerLives and Currentlives that a level start gives it
        // when the saved lives are 1. The menu run afterwards shows that a bike chosen in the
        // garage carries over to level selection.
        int[] bikeLives = { 2, 4, 6, 8 }, lives = { 3, 5, 9, 9 };
        for (int bike = 0; bike < 4; bike++)
        {
            PlayerPrefs.SetInt("lives", 1);
            Ride(1, bike);
            Assert.Equal(bikeLives[bike], Pref("PlayerLives"));
            Assert.Equal(lives[bike], MainMenu.Currentlives);
        }
        Host host = new Host();
        host.Run("MainMenuButtons garage");
        host.Run("MainMenuButtons nextB");
        host.Run("LevelSelection 1");
        Assert.Equal(5, MainMenu.Currentlives);
    }

    [Fact]
    public void StartLowersSavedLivesOnlyAndShowsOneButtonByLives()
    {
        PlayerPrefs.SetInt("lives", 3);
        Host host = Ride(1);
        Assert.Equal(3, Pref("lives"));
        host.Run("GameButtonDesign restart");
        Assert.Equal(3, Pref("lives"));
        Assert.Equal(5, MainMenu.Currentlives);
        // Each continue spends a life, and after each one exactly one of the three buttons shows:
        // button 0 four times, then button 1, then button 2. The saved lives run down to 0.
        foreach (int button in new[] { 0, 0, 0, 0, 1, 2 })
        {
            host.Run("GameButtonDesign continue");
            Assert.Equal(new[] { button }, Active(host.Game.ContAndrewardVideoButton));
        }
        Assert.Equal(0, Pref("lives"));
    }

    [Fact]
    public void RestartResetsTheRunAndHomeGoesToTheMenu()
    {
        Host host = Ride(1, bike: 1);
        host.Run("touch Star");
        host.Run("touch CheckPoint");
        Crash(host).Run("GameButtonDesign continue");
        host.Run("GameButtonDesign restart");
        Assert.Equal(0, BodyTrigger.Star);
        Assert.Equal(4, MainMenu.Currentlives);
        Assert.Equal(4, Pref("PlayerLives"));
        Assert.Equal(-47f, Bike().transform.position.x);

        // home is called directly instead of through Run, so no frame runs and the pending
        // request, build index 0, can be seen. Host.Frame then loads Math.Max(0, 1) = 1, the menu.
        host.Game.GameButtonDesign("home");
        Assert.Equal(0, Application.levelToLoad);
        Assert.Contains("ShowInterstitail", AdsManager.Instance.asked);
        host.Frame();
        Assert.True(host.Menu.NewGamePanel.activeSelf);
    }

    [Fact]
    public void AFinishedVideoContinuesWithoutSpendingALife()
    {
        // A finished video reloads the level without spending a life, so bike 0 still has 2.
        Host host = Crash(Ride(1));
        GamePlayDesign before = host.Game;
        host.Run("onWatchVideo");
        Assert.NotSame(before, host.Game);
        Assert.Equal(2, Pref("PlayerLives"));

        // When no video is ready, the error panel replaces the continue panel, and going back from
        // it opens the fail panel.
        Advertisement.ready = false;
        GamePlayDesign g = Crash(host).Game;
        host.Run("onWatchVideo");
        Assert.True(g.videoErrorPanel.activeSelf);
        Assert.False(g.continuePanel.activeSelf);
        host.Run("backFromVideoError");
        Assert.True(g.LevelFailPanel.activeSelf);
        Assert.False(g.videoErrorPanel.activeSelf);
    }

    [Fact]
    public void RewardButtonsAndTheStoresPurchase()
    {
        Host host = Ride(1);
        host.Run("GameButtonDesign continue");
        host.Run("GameButtonDesign continue");
        host.Run("reward");
        Assert.Equal(new[] { 0 }, Active(host.Game.ContAndrewardVideoButton));
        GameObject popup = host.Game.LevelFailPanel.transform.GetChild(7).gameObject;
        host.Run("rewardFail");
        Assert.True(popup.activeSelf);
        host.Run("GameButtonDesign close");
        Assert.False(popup.activeSelf);

        // Host.Click refuses InappReward, so it is called directly. The frame then carries out the
        // scene load that it asks for. That load destroys the old objects, and the popup then
        // compares equal to null.
        host.Game.InappReward();
        host.Frame();
        Assert.Equal(10, Pref("lives"));
        Assert.Equal(10, MainMenu.Currentlives);
        Assert.True(popup == null);
    }

    [Fact]
    public void GameLinksOpen()
    {
        Host host = Ride(1);
        string[] links = { "rateUs", "GameButtonDesign link1", "GameButtonDesign link2", "ad_1", "ad_2", "ad_3" };
        // Show clears openedURL after each report, so each Run prints only the link that its own
        // command opened, and all six differ.
        string[] opened = links.Select(link => Line(host.Run(link), "opened https://")).ToArray();
        Assert.All(opened, Assert.NotNull);
        Assert.Equal(links.Length, opened.Distinct().Count());
    }
}
