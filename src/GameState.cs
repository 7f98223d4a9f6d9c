using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameState : MonoBehaviour
{
    public class PlayerData
    {
        public Dictionary<string, LevelData> Levels { get; set; }
        public LevelData LastUnlockedLevel { get; set; }
    }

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

            if (alreadyExistingData.BestTime > data.BestTime)
            {
                PublicPlayerData.Levels[sceneName] = data;
            }
        }
        else
        {
            PublicPlayerData.Levels.Add(sceneName, data);
            Scene scene = SceneManager.GetSceneByName(sceneName);

            Scene nextLevel = SceneManager.GetSceneByBuildIndex(scene.buildIndex + 1);
            if (nextLevel.IsValid())
            {
                string nextSceneName = nextLevel.name;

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
        FileStream file = File.Create(Application.persistentDataPath + GAME_FILE);

        bf.Serialize(file, PublicPlayerData);

        file.Close();
    }

    private void Load()
    {
        if (File.Exists(Application.persistentDataPath + GAME_FILE))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + GAME_FILE, FileMode.Open);
            PlayerData data = (PlayerData)bf.Deserialize(file);

            file.Close();

            PublicPlayerData = data;
        }
        else
        {
            Scene firstScene = SceneManager.GetSceneByBuildIndex(1);
            LevelData lastUnlockedLevel = new LevelData
            {
                SceneName = firstScene.name
            };

            PublicPlayerData = new PlayerData
            {
                Levels = new Dictionary<string, LevelData>(),
                LastUnlockedLevel = lastUnlockedLevel
            };
        }
    }
}
