/*
 * Wraps the level list that is saved as player progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerProgress
{
    public List<Level> levelsInfo;

    public PlayerProgress(List<Level> levelList)
    {
        levelsInfo = levelList;
        checkIfNewLevelsExists();
    }

    public PlayerProgress()
    {
        levelsInfo = new List<Level>(LevelList.levelsList);
    }

    /// <summary>
    /// Appends levels added to LevelList.levelsList after the save, matched by position: with 10
    /// saved and 12 defined, entries 10 and 11 are added.
    /// </summary>
    void checkIfNewLevelsExists() 
    {
        int oldLength = levelsInfo.Count;
        int levelListLength = LevelList.levelsList.Length;
        if(levelListLength > oldLength)
        {
            for(int i = oldLength; i < levelListLength; i++)
            {
                levelsInfo.Add(LevelList.levelsList[i]);
            }
        }
    }
}
