/*
 * Lives state that is serialized to and read from the lives file.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLivesData
{
    public int maxLives;
    public int lives;
    public double secondsOfLastSavedTime;
    public double secondsToFullReach;

    public GameLivesData(int maxLives, int lives, double secondsOfLastSavedTime, double secondsToFullReach)
    {
        this.maxLives = maxLives;
        this.lives = lives;
        this.secondsOfLastSavedTime = secondsOfLastSavedTime;
        this.secondsToFullReach = secondsToFullReach;
    }

    /// <summary>
    /// Defaults give 10 of 10 lives; zero times tell LivesManager that no save time or refill time
    /// exists yet.
    /// </summary>
    public GameLivesData()
    {
        maxLives = 10;
        lives = 10;
        secondsOfLastSavedTime = 0;
        secondsToFullReach = 0;
    }
}
