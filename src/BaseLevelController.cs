using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs a level: the countdown, pause and resume, the failure on a spike or a cross, and the win
/// once one ball is left, with its stars, best time, next level and leaderboard.
/// </summary>
public class BaseLevelController : MonoBehaviour
{
    public GameObject failurePanel;
    public GameObject pausePanel;
    public GameObject successPanel;
    public GameObject countdown;
    public Timer timer;
    public Text successTimeText;
    public Text successStarsText;

    private BaseActions baseActions;
    private AudioService audioService;
    private LivesManager livesManager;
    private GoogleServicesManager googleServicesManager;
    private Level level;
    private bool finished;
    private bool gamePaused;

    /// <summary>
    /// The panels are open in the scene so that their buttons get the click sound, then hidden.
    /// </summary>
    void Start()
    {
        baseActions = FindObjectOfType<BaseActions>();
        audioService = FindObjectOfType<AudioService>();
        livesManager = FindObjectOfType<LivesManager>();
        googleServicesManager = FindObjectOfType<GoogleServicesManager>();
        level = baseActions.GetLevel(SceneManager.GetActiveScene().buildIndex);

        audioService.PlayBackgroundMusic(Songs.LEVELS_THEME);
        audioService.InitButtonsClickSound();
        failurePanel.SetActive(false);
        pausePanel.SetActive(false);
        successPanel.SetActive(false);
        // The game waits for the countdown, which calls StartGame.
        baseActions.paused = true;
    }

    public void StartGame()
    {
        baseActions.paused = false;
        if (gamePaused)
        {
            gamePaused = false;
            timer.resumeTimer();
        }
        else
        {
            timer.StartTimer();
        }
    }

    /// <summary>
    /// A wall only bounces. A spike or a cross fails the level, once, and costs a life.
    /// </summary>
    public void TouchedHandler(bool fatal)
    {
        if (!fatal)
        {
            audioService.PlaySound(Sounds.BOUNCE);
            return;
        }
        if (finished)
        {
            return;
        }
        finished = true;
        baseActions.paused = true;
        timer.StopTimer();
        audioService.PlaySound(Sounds.GAME_OVER);
        livesManager.LiveDecreased();
        livesManager.IncGameOverCounter();
        failurePanel.SetActive(true);
    }

    /// <summary>
    /// The level is won when at most one ball is left that is not collected. A collected ball is
    /// still found here, as it is removed at the end of the frame.
    /// </summary>
    public void CheckForEnd()
    {
        int left = 0;
        foreach (Circle circle in FindObjectsOfType<Circle>())
        {
            if (circle.state != CircleStates.COLLECTED)
            {
                left++;
            }
        }
        if (left > 1 || finished)
        {
            return;
        }
        finished = true;
        baseActions.paused = true;
        timer.StopTimer();

        level.ActualTime = timer.time;
        // 3 stars at or under the time for three stars, 2 at or under twice that, else 1.
        level.Stars = level.ActualTime <= level.TimeFor3Stars ? 3 : level.ActualTime <= 2 * level.TimeFor3Stars ? 2 : 1;
        if (!level.Passed || level.ActualTime < level.BestTime)
        {
            level.BestTime = level.ActualTime;
        }
        if (level.Stars > level.BestStars)
        {
            level.BestStars = level.Stars;
        }
        level.Passed = true;

        baseActions.UpdateLevelGlobal(level);
        if (level.Id < baseActions.LevelList.Count)
        {
            baseActions.ActivateNextLevel(level.Id);
        }
        DataManager.SaveGameScore(baseActions.LevelList);
        googleServicesManager.ReportLevelTime(level.LeaderboardId, level.ActualTime);

        audioService.PlaySound(Sounds.LEVEL_COMPLETE);
        successTimeText.text = timer.TextTime();
        successStarsText.text = level.Stars.ToString();
        successPanel.SetActive(true);
    }

    public void UnlockAchievement(string id)
    {
        googleServicesManager.UnlockAchievement(id);
    }

    public void Pause()
    {
        baseActions.paused = true;
        gamePaused = true;
        timer.pauseTimer();
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// The countdown runs again and its end calls StartGame.
    /// </summary>
    public void Resume()
    {
        pausePanel.SetActive(false);
        countdown.SetActive(true);
    }

    public void Restart()
    {
        baseActions.LoadSceneById(level.Id);
    }

    public void BackToMenu()
    {
        baseActions.BackToMenu();
    }
}
