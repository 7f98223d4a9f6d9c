/*
 * Checks the game's rules in two ways: some tests build Level, PlayerProgress or TimerUtils values
 * directly, and others boot the game through Play and drive it with commands and frames. The
 * booting tests share the static engine world and the temp save folder. The order matters: Boot
 * empties the folder, then a save is written, then Start with keepSave loads it as a fresh run
 * would. Starting without keepSave would erase that prepared save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the game rests on.</summary>
public class RuleTests
{
    [Fact]
    public void LevelStateSelectsOnlyTheChosenUnlockedLevel()
    {
        Level locked = new Level(2, 10, "b"), active = new Level(1, 10, "a", LevelStates.ACTIVE), selected = new Level(3, 10, "c", LevelStates.SELECTED);
        // The locked level keeps LOCK even though its id is the chosen one, so only unlocked
        // levels can become SELECTED.
        locked.UpdateState(2);
        active.UpdateState(1);
        // A SELECTED level whose id is not the chosen one falls back to ACTIVE.
        selected.UpdateState(1);
        Assert.Equal(LevelStates.LOCK, locked.State);
        Assert.Equal(LevelStates.SELECTED, active.State);
        Assert.Equal(LevelStates.ACTIVE, selected.State);
    }

    [Fact]
    public void SelectedLevelIsTheLastOnceAllArePassed()
    {
        Play.Boot();
        // All nine levels passed with 5 s and 3 stars, so no level is left to unlock and the
        // selection stays on the last.
        Play.SaveProgress(Enumerable.Repeat((5f, 3), 9).ToArray());
        Play.Start(keepSave: true);
        Assert.Equal(9, BaseActions.instance.selectedLevel);
        Assert.Null(BaseActions.instance.GetLevel(10));
    }

    [Fact]
    public void StarsFollowTheTimeAndTheBestTimeAndStarsAreKept()
    {
        Play.Start();
        Play.StartLevel1();
        Play.WinLevel();
        float best = BaseActions.instance.GetLevel(1).BestTime;
        // After the 2 s countdown the ball is held about 10 s before release, which makes the run
        // slow enough for 2 stars.
        Play.Run("click Restart", "wait 2", "drag 0 0 2 0", "wait 10");
        Play.Run("drag 2 0 -2 0");
        Assert.Equal("2", Play.Text("LblStars"));
        Play.Run("click Restart", "wait 2", "drag 0 0 2 0", "wait 20");
        Play.Run("drag 2 0 -2 0");
        Assert.Equal("1", Play.Text("LblStars"));
        Level level = BaseActions.instance.GetLevel(1);
        // The slower runs leave the first win's best time and stars untouched, while ActualTime
        // holds the latest run.
        Assert.Equal(best, level.BestTime);
        Assert.Equal(3, level.BestStars);
        Assert.True(level.ActualTime > 20);
    }

    /// <summary>Lives saved while short come back one every 180 s, counted over the time the game was closed.</summary>
    [Theory]
    [InlineData(9, 5, 360, 9, 175)]
    [InlineData(5, 400, 1080, 7, 140)]
    public void LivesComeBackOverTheTimeSinceTheSave(int lives, double savedAgo, double secondsToFullReach, int livesNow, int nextLifeIn)
    {
        Play.Boot();
        // In the second case, 400 s since the save is two whole 180 s periods, so 5 + 2 = 7 lives,
        // and 40 s into the third period leaves 140 s until the next life.
        DataManager.SaveLivesData(10, lives, new TimeSpan(DateTime.Now.Ticks).TotalSeconds - savedAgo, secondsToFullReach);
        Play.Start(keepSave: true);
        Assert.Equal(livesNow, LivesManager.instance.Lives);
        Assert.True(Play.IsOpen("GetLives"));
        // At 50 frames a second this stops 2 s before the next life is due, and the next call goes
        // 2 s past it.
        Host.Frames((nextLifeIn - 2) * 50);
        Assert.Equal(livesNow, LivesManager.instance.Lives);
        Host.Frames(4 * 50);
        Assert.Equal(livesNow + 1, LivesManager.instance.Lives);
    }

    [Fact]
    public void LivesSavedLongAgoAreFullAndALostLifeComesBackAfterThreeMinutes()
    {
        Play.Boot();
        // 3000 s have passed, which is more than the 1620 s needed to reach full, so lives are
        // full and the GetLives panel stays closed.
        DataManager.SaveLivesData(10, 2, new TimeSpan(DateTime.Now.Ticks).TotalSeconds - 3000, 1620);
        Play.Start(keepSave: true);
        Assert.Equal(10, LivesManager.instance.Lives);
        Assert.False(Play.IsOpen("GetLives"));
        LivesManager.instance.LiveDecreased();
        // A single lost life needs about 180 s to refill.
        Assert.InRange(DataManager.gameLivesData.secondsToFullReach, 170, 190);
        Play.Start(keepSave: true);
        Assert.Equal(9, LivesManager.instance.Lives);
        Play.Run("wait 178");
        Assert.Equal(9, LivesManager.instance.Lives);
        Play.Run("wait 3");
        Assert.Equal(10, LivesManager.instance.Lives);
    }

    [Fact]
    public void TimeIsShownAsMinutesSecondsAndHundredths()
    {
        Assert.Equal("00:00:00", TimerUtils.TimeToText(0));
        Assert.Equal("01:05:07", TimerUtils.TimeToText(65.07f));
    }

    [Fact]
    public void MissingOrUnreadableSavesGiveTheDefaults()
    {
        Play.Boot();
        Assert.False(PersistenceManager.LoadGameSettings().isMuted);
        Assert.Equal(10, PersistenceManager.LoadLives().lives);
        // Garbage is written only after the defaults were read, so the missing-file and
        // unreadable-file cases are each tested.
        File.WriteAllText(PersistenceManager.FILE_PATH, "not a save");
        File.WriteAllText(PersistenceManager.SETTINGS_FILE_PATH, "not a save");
        List<Level> levels = PersistenceManager.LoadPlayerProgress().levelsInfo;
        Assert.Equal(9, levels.Count);
        Assert.Equal(LevelStates.ACTIVE, levels[0].State);
        Assert.False(PersistenceManager.LoadGameSettings().isMuted);
    }

    [Fact]
    public void ProgressFromAnOlderListGetsTheNewLevels()
    {
        Level passed = new Level(1, 10, "a", LevelStates.ACTIVE) { Passed = true };
        // One saved level is padded to the full list of nine: the given instance stays first and
        // new levels follow up to Id 9.
        List<Level> levels = new PlayerProgress(new List<Level> { passed }).levelsInfo;
        Assert.Equal(9, levels.Count);
        Assert.Same(passed, levels[0]);
        Assert.Equal(9, levels[8].Id);
    }
}
