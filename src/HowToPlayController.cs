/*
 * Help screen. Start plays the main theme and sets up button sounds. Escape, which is the Android
 * back key in Unity, or a UI call to BackToMenu returns to the menu through BaseActions.
 */
using UnityEngine;

public class HowToPlayController : MonoBehaviour
{
    BaseActions baseActions;
    AudioService audioService;

    // Use this for initialization
    void Start()
    {
        baseActions = FindObjectOfType<BaseActions>();
        audioService = FindObjectOfType<AudioService>();
        audioService.PlayBackgroundMusic(Songs.MAIN_THEME);
        audioService.InitButtonsClickSound();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMenu();
        }
    }

    public void BackToMenu()
    {
        baseActions.BackToMenu();
    }
}
