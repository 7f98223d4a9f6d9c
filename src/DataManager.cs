using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The static fields read their files the first time this class is used, so that first access does
/// disk reads.
/// </summary>
public static class DataManager
{
    public static PlayerProgress gameData = PersistenceManager.LoadPlayerProgress();
    public static GameSettings gameSettings = PersistenceManager.LoadGameSettings();
    public static GameLivesData gameLivesData = PersistenceManager.LoadLives();

    public static void SaveGameScore(List<Level> levelList)
    {
        // Each save replaces the cached copy and rewrites the whole file, and the constructor
        // first appends any new built-in levels.
        gameData = new PlayerProgress(levelList);
        PersistenceManager.SaveData(gameData);
    }

    public static void SaveGameSettings(bool isMuted)
    {
        gameSettings = new GameSettings(isMuted);
        PersistenceManager.SaveData(gameSettings);
    }

    /// <summary>
    /// Save Lives Data
    /// </summary>
    /// <param name="maxLives">Maximal lives</param>
    /// <param name="lives">Actualy lives</param>
    /// <param name="secondsOfLastSavedTime">Needed second, takes as second getted from now clock before saving</param>
    /// <param name="secondsToFullReach">Needed sec, takes as full secs for getting maximum number of lives</param>
    public static void SaveLivesData(int maxLives, int lives, double secondsOfLastSavedTime, double secondsToFullReach)
    {
        gameLivesData = new GameLivesData(maxLives, lives, secondsOfLastSavedTime, secondsToFullReach);
        PersistenceManager.SaveLives(gameLivesData);
    }

    /// <summary>
    /// Rereads all three files, which drops any in-memory changes not yet saved.
    /// </summary>
    public static void LoadAllData()
    {
        gameData = PersistenceManager.LoadPlayerProgress();
        gameSettings = PersistenceManager.LoadGameSettings();
        gameLivesData = PersistenceManager.LoadLives();
    }
}
