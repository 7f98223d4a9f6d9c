/*
 * Reads and writes the three save files (player progress, settings and lives) with BinaryFormatter
 * in Application.persistentDataPath. Each save replaces its file completely. Each load starts from
 * a default object and returns it unchanged when the file is missing or deserializing throws. In
 * that case the error is logged and the file is still closed.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public static class PersistenceManager
{
    /// <summary>
    /// These paths are built once, when the class is first used.
    /// </summary>
    public static string FILE_PATH = Application.persistentDataPath + "/yolo.swag";
    public static string SETTINGS_FILE_PATH = Application.persistentDataPath + "/kmk.swag";
    public static string LIVES_FILE_PATH = Application.persistentDataPath + "/kmk_lives.swag";

    public static void SaveData(PlayerProgress data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create truncates an existing file, so nothing of the previous save remains.
        FileStream file = new FileStream(FILE_PATH, FileMode.Create);

        bf.Serialize(file, data);
        file.Close();
    }

    public static void SaveData(GameSettings data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(SETTINGS_FILE_PATH, FileMode.Create);

        bf.Serialize(file, data);
        file.Close();
    }

    public static void SaveLives(GameLivesData data)
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(LIVES_FILE_PATH, FileMode.Create);

        bf.Serialize(file, data);
        file.Close();
    }

    public static PlayerProgress LoadPlayerProgress()
    {
        // The default PlayerProgress copies LevelList.levelsList, so a first run starts with the
        // full level list.
        PlayerProgress data = new PlayerProgress();
        if (File.Exists(FILE_PATH))
        {
            Debug.Log(FILE_PATH);
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(FILE_PATH, FileMode.Open);

            try
            {
                data = bf.Deserialize(file) as PlayerProgress;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Prawdopodobnie inna struktura pliku wynikami: "+ e.Message);
            }
            // The catch takes every exception, so Close always runs after a read attempt.
            file.Close();
        }

        return data;
    }

    public static GameSettings LoadGameSettings()
    {
        // Default settings are unmuted.
        GameSettings data = new GameSettings();
        if (File.Exists(SETTINGS_FILE_PATH))
        {
            Debug.Log(SETTINGS_FILE_PATH);
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(SETTINGS_FILE_PATH, FileMode.Open);

            try
            {
                data = bf.Deserialize(file) as GameSettings;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Prawdopodobnie inna struktura pliku z ustawieniami: " + e.Message);
            }
            file.Close();
        }

        return data;
    }

    public static GameLivesData LoadLives()
    {
        // Defaults are 10 of 10 lives with zero times, which LivesManager treats as no saved
        // timer.
        GameLivesData data = new GameLivesData();
        if (File.Exists(LIVES_FILE_PATH))
        {
            Debug.Log(LIVES_FILE_PATH);
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(LIVES_FILE_PATH, FileMode.Open);

            try
            {
                data = bf.Deserialize(file) as GameLivesData;
            }
            catch (System.Exception e)
            {
                Debug.LogError("Prawdopodobnie inna struktura pliku z życiami: " + e.Message);
            }
            file.Close();
        }

        return data;
    }
}
