/*
 * Serializable record for one level: id, leaderboard id, time needed for three stars, current and
 * best time and stars, a passed flag, and a display state. New levels are LOCK unless another
 * state is given.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
    public Level(int id, float timeFor3Stars, string leaderboardId, LevelStates state = LevelStates.LOCK)
    {
        Id = id;
        TimeFor3Stars = timeFor3Stars;
        State = state;
        LeaderboardId = leaderboardId;
    }

    public LevelStates State
    {
        get;
        set;
    }

    public int Id
    {
        get;
        private set;
    }

    public float ActualTime
    {
        get;
        set;
    }

    public float BestTime
    {
        get;
        set;
    }

    public int Stars
    {
        get;
        set;
    }

    public int BestStars
    {
        get;
        set;
    }

    public float TimeFor3Stars
    {
        get;
        set;
    }

    public bool Passed
    {
        get;
        set;
    }

    public string LeaderboardId
    {
        get;
        private set;
    }

    /// <summary>
    /// Moves between ACTIVE and SELECTED only: ACTIVE becomes SELECTED when the selected id equals
    /// Id, and SELECTED falls back when it does not. A LOCK level never changes here; unlocking
    /// needs ActivateScene or a direct State assignment.
    /// </summary>
    public void UpdateState(int selectedId)
    {
        switch (State)
        {
            case LevelStates.LOCK:
                break;
            case LevelStates.ACTIVE:
                if (selectedId.Equals(Id))
                {
                    State = LevelStates.SELECTED;
                }
                break;
            case LevelStates.SELECTED:
                if (!selectedId.Equals(Id))
                {
                    State = LevelStates.ACTIVE;
                }
                break;
        }
    }

    public void ActivateScene()
    {
        State = LevelStates.ACTIVE;
    }
}
