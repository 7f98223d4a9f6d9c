using System;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, played from the start through the example's scenes.</summary>
public class JobTests
{
    [Fact]
    public void StartUpLoadsTheSaveTurnsTheRotorAndOpensTheMenu()
    {
        Play.Boot();
        // Each tuple is a level's time and stars, in level order, as the selector test shows with
        // 15 reading as 00:15:00 and 2 lighting two stars. Here level 1 is passed with 3 stars, so
        // the menu must offer level 2, as checked at the end.
        Play.SaveProgress((5, 3));
        Play.Boot(keepSave: true);
        // Scene 0 is the loading scene, so the rotor can be watched from its first step.
        Engine.LoadScene(0);
        GameObject rotor = Play.Find<LoadingSceneController>().loadingRotor;
        Engine.Step();
        Assert.Equal(-1, rotor.transform.rotation.eulerAngles.z);
        Assert.True(rotor.transform.localScale.x > 0.6f);
        // Two more frames are enough for the loading scene to hand over to the main menu.
        Host.Frames(2);
        Assert.Equal("MainMenu", Play.Scene);
        Assert.Equal("2", Play.Text("LblSelectedLevel"));
    }

    [Fact]
    public void MainMenuShowsLivesAndLevelOpensEachScreenMutesAndExits()
    {
        Play.Start();
        // A fresh save starts with full lives, 10 of 10, and level 1 selected.
        Assert.Equal("10/10", Play.Text("LblLives"));
        Assert.Equal("1", Play.Text("LblSelectedLevel"));
        Play.Run("click Play");
        Assert.Equal("Level1", Play.Scene);
        Play.Run("wait 2", "click Pause", "click Menu", "click Levels");
        Assert.Equal("LevelSelector", Play.Scene);
        Play.Run("click Back", "click HowToPlay");
        Assert.Equal("HowToPlay", Play.Scene);
        Play.Run("click Back", "click Mute");
        Assert.True(AudioService.instance.IsMuted);
        // Restarting with the save kept shows that the mute setting is stored, not just held in
        // memory.
        Play.Start(keepSave: true);
        Assert.True(AudioService.instance.IsMuted);

        // The first escape only opens the exit panel and leaves the menu as it was; a second
        // escape, with the panel open, quits.
        Play.Run("key escape");
        Assert.True(Play.IsOpen("ExitPanel"));
        Assert.Equal("10/10", Play.Find<MainMenuController>().textLives.text);
        Play.Run("key escape");
        Assert.True(Engine.quitting);
        // The button route to quitting is checked from a fresh start, since the escape route has
        // already quit.
        Play.Start();
        Play.Run("click Exit", "click Yes");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void LevelSelectorShowsStatesSelectsStartsAndScrolls()
    {
        Play.Boot();
        // Three levels are passed, so level 4 is the first unplayed one and is the one
        // preselected, while level 5 stays locked.
        Play.SaveProgress((5, 3), (15, 2), (40, 1));
        Play.Start(keepSave: true);
        Play.Run("click Levels", "wait 1");
        // After a second the level list is expected to have scrolled to y 360, with level 4
        // selected.
        Assert.Equal(360, Play.Find<ScenesController>().levelsMainGroup.transform.localPosition.y);
        Assert.Equal("LevelStates/New/PlanszaMinSelected", Sprite(4));
        Assert.Equal("LevelStates/New/PlanszaMin", Sprite(1));
        Assert.True(Row(5).GetComponent<GameScene>().IsLocked());
        Assert.Equal("00:15:00", Row(2).transform.Find("LblTime").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(new[] { true, true, false }, Lit(2));
        Assert.Equal(new[] { true, false, false }, Lit(3));

        // A locked level can't be selected: the selection stays on 4.
        Play.Run("click Level5");
        Assert.Equal(4, Play.Find<ScenesController>().GetSelectedLevelId());
        Play.Run("click Level2");
        Assert.Equal("LevelStates/New/PlanszaMinSelected", Sprite(2));
        Assert.Equal("LevelStates/New/PlanszaMin", Sprite(4));
        Play.Run("key escape");
        Assert.Equal("2", Play.Text("LblSelectedLevel"));
        // The first click on an unselected level selects it, and a second click on the same level
        // starts it.
        Play.Run("click Levels", "click Level3", "click Level3");
        Assert.Equal("Level3", Play.Scene);
    }

    [Fact]
    public void LevelSelectorCancelAcceptAndAcceptAndReload()
    {
        Play.Boot();
        // Two passed levels make level 3 the one selected, which Cancel must leave as it was.
        Play.SaveProgress((5, 3), (5, 3));
        Play.Start(keepSave: true);
        Play.Run("click Levels", "click Level1", "click Cancel");
        Assert.Equal(3, Play.Find<ScenesController>().GetSelectedLevelId());
        Assert.False(Play.IsOpen("ChoicePanel"));
        // Accept changes the selected level without leaving the selector, while AcceptAndReload
        // also loads that level.
        Play.Run("click Back", "click Levels", "click Level2", "click Accept");
        Assert.Equal(2, BaseActions.instance.selectedLevel);
        Play.Run("click Level1", "click AcceptAndReload");
        Assert.Equal("Level1", Play.Scene);
        Assert.Equal(1, BaseActions.instance.selectedLevel);
    }

    [Fact]
    public void HowToPlayReturnsToTheMenuByBackOrEscape()
    {
        Play.Start();
        Play.Run("click HowToPlay", "key escape");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Run("click HowToPlay", "click Back");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void LevelCountsDownIsWonByCollectingAndKeepsTheResult()
    {
        Play.Start();
        Play.Run("click Play");
        // The level opens on a countdown from 3; a drag made during it must leave all three
        // circles in place.
        Assert.Equal("3", Play.Text("LblCount"));
        Play.Run("drag 0 0 2 0");
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Circle>().Length);
        Play.Run("wait 2");
        Play.WinLevel();
        Assert.True(Play.IsOpen("SuccessPanel"));
        Assert.Equal("3", Play.Text("LblStars"));
        Assert.Equal(Play.Find<Timer>().TextTime(), Play.Text("LblTime"));
        // Winning takes the level from three circles to one, so two are collected.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Circle>());

        Play.Start(keepSave: true);
        // The result must survive a restart: level 1 passed with 3 stars, level 2 unlocked, level
        // 3 still locked, and level 2 offered in the menu.
        Level level1 = BaseActions.instance.GetLevel(1);
        Assert.True(level1.Passed);
        Assert.Equal(3, level1.BestStars);
        Assert.Equal(LevelStates.ACTIVE, BaseActions.instance.GetLevel(2).State);
        Assert.Equal(LevelStates.LOCK, BaseActions.instance.GetLevel(3).State);
        Assert.Equal("2", Play.Text("LblSelectedLevel"));
    }

    [Fact]
    public void WallsBounceGluePinsAndTheGrowingBallSwells()
    {
        Play.Start();
        Play.StartLevel1();
        // Holding the button at (-2, 0) for 20 frames must swell the growing ball past scale 1.2,
        // and releasing it for another 20 must bring it back to 1 or less.
        Engine.SetMouse(new Vector2(-2, 0), true);
        Host.Frames(20);
        Assert.True(Play.Named("GrowingBall").transform.localScale.x > 1.2f);
        Engine.SetMouse(new Vector2(-2, 0), false);
        Host.Frames(20);
        Assert.True(Play.Named("GrowingBall").transform.localScale.x <= 1);
        // Each drag's sound is read straight after it, so the bounce sound belongs to the upward
        // throw and the punch sound to the downward one that glues the ball.
        Play.Run("drag 0 0 0 4");
        Assert.Contains("sound: Sounds/bounce", Play.Output());
        Play.Run("drag 0 4 0 -4");
        Assert.Contains("sound: Sounds/punch", Play.Output());
        Assert.Equal(CircleStates.GLUED, Play.Named("Ball1").GetComponent<Circle>().state);
        Vector3 glued = Play.Named("Ball1").transform.position;
        // Invariant formatting keeps a decimal point in the coordinates, whatever the culture, so
        // the drag command can read them.
        Play.Run(FormattableString.Invariant($"drag {glued.x} {glued.y} 3 -4"));
        Assert.Equal(glued, Play.Named("Ball1").transform.position);
        Assert.False(Play.IsOpen("FailurePanel"));
    }

    [Theory]
    [InlineData("drag 2 0 5 0")]
    [InlineData("drag -2 0 -5 0")]
    public void SpikeOrCrossFailsTheLevelOnceAndCostsALife(string dragIntoObstacle)
    {
        Play.Start();
        Play.StartLevel1();
        Play.Run(dragIntoObstacle);
        // A second touch is reported on purpose: the level must fail only once, so lives drop from
        // 10 to 9 and the game over counter reaches 1, not 2.
        Play.Find<BaseLevelController>().TouchedHandler(true);
        Assert.True(Play.IsOpen("FailurePanel"));
        Assert.Equal(9, LivesManager.instance.Lives);
        Assert.Equal(1, LivesManager.instance.GameOverCounter);
        Play.Run("click Menu");
        Assert.Equal("9/10", Play.Text("LblLives"));
        // With lives below the maximum, the menu offers the GetLives button.
        Assert.True(Play.IsOpen("GetLives"));
    }

    [Fact]
    public void PauseStopsTheGameResumeCountsDownAndRestartReloads()
    {
        Play.Start();
        Play.StartLevel1();
        Play.Run("click Pause");
        string paused = Play.Text("LblTimer");
        // While paused, neither the timer label nor the circles may change, even after a wait and
        // a drag.
        Play.Run("wait 1", "drag 0 0 2 0");
        Assert.Equal(paused, Play.Text("LblTimer"));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Circle>().Length);
        Play.Run("click Resume");
        Assert.False(Play.IsOpen("PausePanel"));
        // Resuming restarts the countdown from 3 rather than continuing play at once.
        Assert.Equal("3", Play.Text("LblCount"));
        Play.Run("wait 2");
        Assert.NotEqual(paused, Play.Text("LblTimer"));
        // The drag changes the level before the restart, so finding three circles again shows that
        // the restart reloaded it.
        Play.Run("drag 0 0 2 0", "click Pause", "click Restart");
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Circle>().Length);
        Assert.Equal("Level1", Play.Scene);
    }

    [Fact]
    public void RewardedAdGivesFiveLivesUpToTheMaximumAndTheBannerShowsInTheSelectorOnly()
    {
        Play.Boot();
        DataManager.SaveLivesData(10, 3, new TimeSpan(DateTime.Now.Ticks).TotalSeconds, 8 * 180);
        Play.Start(keepSave: true);
        Play.Run("click GetLives");
        // Each reward adds five lives: the save leaves 3, so one reward gives 8 and the restart
        // shows that 8 was saved; the next reward stops at 10 rather than 13, and the button
        // closes once lives are full.
        Assert.Equal("8/10", Play.Text("LblLives"));
        Play.Start(keepSave: true);
        Assert.Equal("8/10", Play.Text("LblLives"));
        Play.Run("click GetLives");
        Assert.Equal("10/10", Play.Text("LblLives"));
        Assert.False(Play.IsOpen("GetLives"));

        Play.Run("click Levels");
        Assert.Contains("ad: banner shown", Play.Output());
        Play.Run("click Back");
        Assert.Contains("ad: banner hidden", Play.Output());
    }

    [Fact]
    public void WonTimeGoesToTheLeaderboardAndTheFirstTouchOnAndroidUnlocksTheAchievement()
    {
        Play.Start();
        // Only the level is played as Android, since the achievement is expected on the first
        // touch on that platform.
        Application.platform = RuntimePlatform.Android;
        try
        {
            Play.StartLevel1();
            Play.WinLevel();
        }
        finally
        {
            Application.platform = RuntimePlatform.WindowsEditor;
        }
        // The leaderboard is expected to hold the level time in whole milliseconds, truncated, so
        // 12.3456 seconds is reported as 12345.
        long millis = (long)(BaseActions.instance.GetLevel(1).ActualTime * 1000);
        Play.Run("click Menu", "click Leaderboards", "click Achievements");
        string shown = Play.Output();
        Assert.Contains("leaderboard_level_1: " + millis, shown);
        Assert.Contains("YOUR_ACHIEVEMENT_ID", shown);
    }

    [Fact]
    public void FailedSignInOpensTheInfoPanel()
    {
        // The sign-in runs during start-up, so the failure has to be switched on while Play.Start
        // runs.
        Social.signInFails = true;
        try
        {
            Play.Start();
        }
        finally
        {
            Social.signInFails = false;
        }
        Play.Run("click Leaderboards");
        Assert.Equal("Cannot connect to google services", Play.Text("LblInfo"));
        Play.Run("click Close");
        Assert.False(Play.IsOpen("InfoPanel"));
    }

    [Fact]
    public void SoundsFollowTheScreensAndEventsAndStopWhenMuted()
    {
        Play.Boot();
        Host.Start(Play.Dir);
        Assert.Contains("music: Music/Village_Consort", Play.Output());
        Play.StartLevel1();
        // The click sound must come before the level's music, and nothing else may be printed.
        Assert.Equal("sound: Sounds/click\nmusic: Music/Mountain_Emperor\n", Play.Output().Replace("\r", ""));
        Play.WinLevel();
        // Two eat sounds, one for each of the two circles collected on the way from three to one,
        // and then the applause.
        Assert.Equal("sound: Sounds/eat\nsound: Sounds/eat\nsound: Sounds/applause\n", Play.Output().Replace("\r", ""));
        Play.Run("click Menu", "click Mute");
        // Clears what the menu clicks printed, so the muted round starts from empty output.
        Play.Output();
        Play.StartLevel1();
        Play.WinLevel();
        // With sound muted, a whole level, win included, must print nothing.
        Assert.Equal("", Play.Output());
    }

    private static GameObject Row(int id) => Play.Named("Level" + id);

    private static string Sprite(int id) => Row(id).GetComponent<UnityEngine.UI.Image>().sprite.name;

    /// <summary>
    /// A star counts as lit when its red channel is full, as in white; a dimmed colour such as
    /// grey, at 0.5, counts as unlit.
    /// </summary>
    private static bool[] Lit(int id) => Array.ConvertAll(new[] { "Star1", "Star2", "Star3" },
        star => Row(id).transform.Find("Stars/" + star).GetComponent<UnityEngine.UI.Image>().color.r >= 1);
}
