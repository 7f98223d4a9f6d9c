/*
 * Records each finished level's best time and stars per scene name and saves them with
 * BinaryFormatter to a file under Application.persistentDataPath. Awake loads that file, or builds
 * fresh data that unlocks the scene at build index 1 when there is no file or it cannot be read.
 * OnGameFinished updates the record, unlocks the scene at the next build index on a first
 * completion, and writes the whole PlayerData back each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameState : MonoBehaviour
{
    [Serializable]
    public class PlayerData
    {
        public Dictionary<string, LevelData> Levels { get; set; }
        public LevelData LastUnlockedLevel { get; set; }
    }

    [Serializable]
    public class LevelData
    {
        public string SceneName { get; set; }
        public float BestTime { get; set; }
        public int Stars { get; set; }
    }

    public PlayerData PublicPlayerData { get; private set; }

    private static string GAME_FILE = "/GameSavedDataHERE_HEHEHE_CHANGE_IT_HAXZOR.xml";

    private void Awake()
    {
        Load();
    }

    public void OnGameFinished(string sceneName, float time, int stars)
    {
        LevelData data = new LevelData
        {
            SceneName = sceneName,
            BestTime = time,
            Stars = stars
        };

        // We already got data from level, just check if it's better
        if (PublicPlayerData.Levels.ContainsKey(sceneName))
        {
            LevelData alreadyExistingData = PublicPlayerData.Levels[sceneName];

            // Only a strictly lower time replaces the record, and the new stars come with it; a
            // slower run keeps the old time and stars.
            if (alreadyExistingData.BestTime > data.BestTime)
            {
                PublicPlayerData.Levels[sceneName] = data;
            }
        }
        else
        {
            PublicPlayerData.Levels.Add(sceneName, data);
            Scene scene = SceneManager.GetSceneByName(sceneName);

            string nextLevelPath = SceneUtility.GetScenePathByBuildIndex(scene.buildIndex + 1);
            // GetScenePathByBuildIndex gives an empty string past the last scene in the build, so
            // finishing the last level unlocks nothing.
            if (nextLevelPath.Length > 0)
            {
                string nextSceneName = Path.GetFileNameWithoutExtension(nextLevelPath);

                PublicPlayerData.LastUnlockedLevel = new LevelData
                {
                    SceneName = nextSceneName
                };
            }
        }

        SaveFile();
    }

    private void SaveFile()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any earlier save, so each call writes the full data anew.
        FileStream file = File.Create(Application.persistentDataPath + GAME_FILE);

        try
        {
            bf.Serialize(file, PublicPlayerData);
        }
        finally
        {
            file.Close();
        }
    }

    private void Load()
    {
        if (File.Exists(Application.persistentDataPath + GAME_FILE))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + GAME_FILE, FileMode.Open);
            PlayerData data = null;
            try
            {
                data = (PlayerData)bf.Deserialize(file);
            }
            catch (Exception e)
            {
                Debug.LogError("Cannot read the saved game: " + e.Message);
            }

            // The catch takes every exception, so the file is always closed here and a failed read
            // leaves data null.
            file.Close();

            PublicPlayerData = data;
        }
        // Reached both when no file exists and when the read failed.
        if (PublicPlayerData == null)
        {
            string firstScenePath = SceneUtility.GetScenePathByBuildIndex(1);
            LevelData lastUnlockedLevel = new LevelData
            {
                SceneName = Path.GetFileNameWithoutExtension(firstScenePath)
            };

            PublicPlayerData = new PlayerData
            {
                Levels = new Dictionary<string, LevelData>(),
                LastUnlockedLevel = lastUnlockedLevel
            };
        }
    }
}
