/*
 * Keeps the level list and the selected level for the whole game, and loads scenes for the other
 * controllers. The first instance survives scene loads and later copies destroy themselves. Awake
 * takes the saved levels from DataManager, or a copy of LevelList.levelsList when the saved list
 * is empty, and derives the selected level from them. Scene changes run as coroutines that hold
 * activation until loading reaches 0.9 and then let the new scene switch in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseActions : MonoBehaviour
{
    public static BaseActions instance;

    public int selectedLevel = 1;
    public float timeScaler = 1.5f;
    public bool paused;

    private List<Level> levelList;

    public List<Level> LevelList
    {
        get
        {
            return levelList;
        }
        set
        {
            this.levelList = value;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            loadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void loadData()
    {
        levelList = DataManager.gameData.levelsInfo;
        if (levelList.Count <= 0)
        {
            levelList = new List<Level>(global::LevelList.levelsList);
        }
        SetLastLevel();
    }

    /// <summary>
    /// Picks the first level not yet passed, counted from 1. Example: if the first two levels are
    /// passed and the third is not, i stops at 2 and selectedLevel ends as 3. The loop stops one
    /// short of the end, so with all five of five levels passed it gives 5. When the first level is
    /// not passed, selectedLevel keeps its current value.
    /// </summary>
    private void SetLastLevel()
    {
        int i = 0;
        while (i < levelList.Count - 1 && levelList[i].Passed)
        {
            i++;
            selectedLevel = i;
        }
        if(i > 0)
        {
            selectedLevel++;
        }
    }

    public void LoadSceneByName(string name)
    {
        StartCoroutine(asLoadSceneByName(name));
    }
    public void LoadSceneById(int id)
    {
        StartCoroutine(asLoadSceneById(id));
    }

    public void UnloadSceneByName(string name)
    {
        StartCoroutine(asUnloadSceneByName(name));
    }

    public void BackToMenu()
    {
        this.LoadSceneByName("MainMenu");
    }

    private IEnumerator asLoadSceneByName(string name, LoadSceneMode mode = LoadSceneMode.Single)
    {
        AsyncOperation AO = SceneManager.LoadSceneAsync(name, mode);
        // Unity holds progress at 0.9 while activation is off, so the loop ends there and the
        // scene activates only after the flag is set back to true.
        AO.allowSceneActivation = false;

        while (AO.progress < 0.9f)
        {
            yield return null;
        }
        AO.allowSceneActivation = true;
    }

    private IEnumerator asUnloadSceneByName(string name)
    {
        AsyncOperation AO = SceneManager.UnloadSceneAsync(name);
        AO.allowSceneActivation = false;

        while (AO.progress < 0.9f)
        {
            yield return null;
        }
        AO.allowSceneActivation = true;
    }

    private IEnumerator asLoadSceneById(int id, LoadSceneMode mode = LoadSceneMode.Single)
    {
        AsyncOperation AO = SceneManager.LoadSceneAsync(id, mode);
        AO.allowSceneActivation = false;

        while (AO.progress < 0.9f)
        {
            yield return null;
        }
        AO.allowSceneActivation = true;
    }


    public int GetSelectedLevel()
    {
        return selectedLevel;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void AddToLevelList(Level scene)
    {
        if(levelList == null)
        {
            levelList = new List<Level>();
        }
        if (!levelList.Contains(scene))
        {
            levelList.Add(scene);
        }
    }

    public Level GetLevel(int id)
    {
        if(levelList!=null)
        {
            int idx = -1;
            // The loop does not stop at a match, so with duplicate ids the last one wins; no match
            // or no list gives null.
            for(int i = 0; i < levelList.Count; i++)
            {
                if(levelList[i].Id == id){
                    idx = i;
                }
            }
            if (idx > -1)
            {
                return levelList[idx];
            }
            else
            {
                return null;
            }
                
        }
        return null;
    }

	public void UpdateLevelGlobal(Level scene)
	{
		if (levelList != null)
		{
            int idx = -1;
			for (int i = 0; i < levelList.Count; i++)
			{
				if (levelList[i].Id == scene.Id)
				{
                    idx = i;
				}
			}
            if(idx > -1)
            {
                levelList[idx] = scene;
            }
		}
	}

	public void ActivateNextLevel(int id)
	{
        if (levelList != null && levelList.Count > 0)
        {
            // id is used as a list position, not compared with Level.Id; SetLastLevel then
            // recomputes the selected level.
            levelList[id].ActivateScene();
        }
        SetLastLevel();
	}
}
