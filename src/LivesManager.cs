/*
 * Counts lives that refill one every interval seconds, including time spent with the game closed.
 * On the first instance, Awake loads the saved count, the save time and the seconds left to a full
 * refill, then credits lives for the time that has passed. While the game runs, time is the clock
 * reading at load plus Time.time, and Update adds a life when that reaches timeToGetLife. The
 * state is written through DataManager when a life is lost or refilled by the timer, on pause and
 * quit, and when the kept instance is destroyed.
 */
using System;
using UnityEngine;

public class LivesManager : MonoBehaviour
{
    public static LivesManager instance;
    private GameObject getLivesObject;

    public int GameOverCounter { get; set; }

    private int lives;
    private int maxLives;
    private bool lackOfLives;
    private double secondsOfLastSavedTime = 0;
    private double secondsToFullReach = 0;
    private double secondsOfActualTime = 0;
    private double timeToGetLife = 0;
    private double timePlusSecondsActualTime = 0;
    private int interval = 180; // 3min

    public int Lives
    {
        get
        {
            return lives;
        }
        set
        {
            lives = value;
        }
    }

    public int MaxLives
    {
        get
        {
            return maxLives;
        }
        set
        {
            this.maxLives = value;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LoadData();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void LoadData()
    {
        GameOverCounter = 0;
        lives = DataManager.gameLivesData.lives;
        maxLives = DataManager.gameLivesData.maxLives;
        if(lives > maxLives)
        {
            lives = maxLives;
        }
        secondsOfLastSavedTime = DataManager.gameLivesData.secondsOfLastSavedTime;
        secondsToFullReach = DataManager.gameLivesData.secondsToFullReach;
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
        secondsOfActualTime = ts.TotalSeconds;
        
        // Zero comes from GameLivesData's defaults; the current time is then taken as the last
        // save.
        if(secondsOfLastSavedTime == 0) {
            secondsOfLastSavedTime = secondsOfActualTime;
        }
        
        if(lives < maxLives) // calc lives
        {
            if(secondsToFullReach == 0) 
            {
                // With no saved refill time, each missing life costs one interval: 7 of 10 lives
                // gives 540 seconds.
                secondsToFullReach = (maxLives - lives) * interval;
            }
            
			lackOfLives = true;

			if (secondsOfActualTime >= secondsOfLastSavedTime + secondsToFullReach)
			{
				lives = maxLives;
				lackOfLives = false;
                secondsToFullReach = 0;
			}
			else
			{
                // Example: with 540 seconds to full and 400 passed since the save, timeToFull is
                // 140. (540 − 140) / 180 adds 2 lives, secondsToFullReach becomes 180, and the
                // next life is due 180 − (180 − 140) = 140 seconds after now, stored as an
                // absolute time.
                double timeToFull = (secondsToFullReach + secondsOfLastSavedTime) - secondsOfActualTime;
                if (timeToFull < secondsToFullReach)
                {
                    int livesToAdd = (int)((secondsToFullReach - timeToFull) / interval);
                    lives += livesToAdd;
                    secondsToFullReach = secondsToFullReach - (livesToAdd * interval);
                    timeToGetLife = interval - (secondsToFullReach - timeToFull);
                    timePlusSecondsActualTime = secondsOfActualTime + Time.time;
                    timeToGetLife = timeToGetLife + timePlusSecondsActualTime;
                }
            }
            SaveLivesData();
        }
    }

    /// <summary>
    /// Increments number of death
    /// </summary>
    public void IncGameOverCounter()
    {
        GameOverCounter++;
    }

    public void setGetLivesBtnObject(GameObject getLivesBtnObject)
    {
        this.getLivesObject = getLivesBtnObject;
    }

    void Update()
	{
        HandleLives();
        ShowGetLivesButton();
    }

    private void ShowGetLivesButton()
    {
        if(getLivesObject != null)
        {
            getLivesObject.SetActive(lackOfLives);
        }
    }

    /// <summary>
    /// timeToGetLife is an absolute time on the load-time-plus-Time.time scale, so the check keeps
    /// working across scene changes without a separate countdown.
    /// </summary>
    private void HandleLives()
    {
		timePlusSecondsActualTime = secondsOfActualTime + Time.time;
        if (lackOfLives && timePlusSecondsActualTime >= timeToGetLife)
        {
            AddLive();
            SaveLivesData();
        }
    }

    public void AddLive()
    {
        lives++;
        if(lives >= maxLives)
        {
            lives = maxLives;
            lackOfLives = false;
            timeToGetLife = 0;
        }
        else
        {
            timeToGetLife = timePlusSecondsActualTime + interval;
        }
    }

    public void AddRewardLives()
    {
        // Does not touch timeToGetLife or save; the next save comes from the lifecycle handlers or
        // another change of lives.
        lives += 5;
        if (lives >= maxLives)
        {
            lackOfLives = false;
            lives = maxLives;
        }
    }

    public void LiveDecreased()
    {
        if(lives > 0)
        {
            lives--;
			// Only starts a countdown when none is running, so losing several lives keeps the
			// current one.
			if (!lackOfLives)
            {
                lackOfLives = true;
                timeToGetLife = timePlusSecondsActualTime + interval;
            }
            SaveLivesData();
        }
    }

    public void SaveLivesData()
    {
        TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
        double timeNowSeconds = ts.TotalSeconds;
		// Seconds until full: the time left to the next life plus one interval for each further
		// missing life. Example: 8 of 10 lives with the next life 100 seconds away stores 100 +
		// 180 = 280. At full lives the value is not read back, because LoadData uses it only when
		// lives < maxLives.
		double secondsToFull = (timeToGetLife > 0 ? timeToGetLife - timeNowSeconds : 0) + (maxLives - lives - 1) * interval;
		DataManager.SaveLivesData(maxLives, lives, timeNowSeconds, secondsToFull);
    }

    void OnApplicationQuit()
    {
        SaveLivesData();
    }

    void OnDestroy()
    {
        // Only the kept instance saves, so a destroyed duplicate does not overwrite the file.
        if (instance == this)
        {
            SaveLivesData();
        }
    }

    void OnApplicationPause(bool pause)
    {
        SaveLivesData();
    }

    public string LivesToString()
    {
        return lives.ToString() + "/" + maxLives.ToString();
    }
}
