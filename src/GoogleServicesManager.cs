using UnityEngine;

/// <summary>
/// Sign-in, leaderboards and achievements through Social. Without a sign-in the menu's info panel
/// says so.
/// </summary>
public class GoogleServicesManager : MonoBehaviour
{
    public static GoogleServicesManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Social.localUser.Authenticate(success => Debug.Log("signed in: " + success));
    }

    public void ShowLeaderboardsUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            FindObjectOfType<MainMenuController>().ShowInfoPanel();
        }
    }

    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            FindObjectOfType<MainMenuController>().ShowInfoPanel();
        }
    }

    public void UnlockAchievement(string id)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(id, 100.0, null);
        }
    }

    /// <summary>
    /// The time goes to the leaderboard in milliseconds.
    /// </summary>
    public void ReportLevelTime(string leaderboardId, float time)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore((long)(time * 1000), leaderboardId, null);
        }
    }
}
