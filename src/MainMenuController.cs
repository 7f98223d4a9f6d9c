/*
 * Drives the main menu scene by wiring its UI to the persistent services. Start looks up
 * BaseActions, LivesManager, AudioService and the Google managers, hides the banner and starts the
 * menu theme. It also hands the get-lives button to LivesManager, shows the selected level and
 * hooks the click sound onto every button. Update keeps the lives labels current and handles the
 * back key, and the public methods forward button actions to those services.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
	private Text selectedLevelText;
	public Text livesText;

	public GameObject exitPanel;
	public GameObject selectedLevelTextGM, muteBtn;
	public GameObject infoPanel;
	public Text infoPanelText;
	public Text textLives;
	public GameObject getLivesBtnObject;

	private BaseActions baseActions;
	private LivesManager livesManager;
	private GoogleAdsManager googleAdsManager;
	private GoogleServicesManager googleServicesManager;
	private AudioService audioService;

	void Start()
	{
		if (selectedLevelTextGM != null)
		{
			selectedLevelText = selectedLevelTextGM.GetComponent<Text>();
		}
		baseActions = FindObjectOfType<BaseActions>();
		livesManager = FindObjectOfType<LivesManager>();
		audioService = FindObjectOfType<AudioService>();
		googleServicesManager = FindObjectOfType<GoogleServicesManager>();
		googleAdsManager = FindObjectOfType<GoogleAdsManager>();
		googleAdsManager.HideBanner();

		audioService.PlayBackgroundMusic(Songs.MAIN_THEME);

		livesManager.setGetLivesBtnObject(getLivesBtnObject);

		LoadPreferences();

		SetSelectedLevel(baseActions.selectedLevel);
		HandleMuteBtnColor();
		audioService.InitButtonsClickSound();
	}

	void Update()
	{
		if (Input.GetKeyUp("escape"))
		{
			// The first press opens the exit panel; a press while it is open quits.
			if(!exitPanel.activeSelf) {
				ExitPanelControl();
			}
			else {
				Application.Quit();
			}
		}
		livesText.text = livesManager.LivesToString();
		if(exitPanel.activeSelf) {
            // Looked up by path on every frame while the panel is open, so the panel must keep a
            // Panel/LblLivesLeft/LblLives child with a Text.
            textLives = exitPanel.transform.Find("Panel/LblLivesLeft/LblLives").GetComponent<Text>();
            textLives.text = livesManager.LivesToString();
        }
	}

	public void SetSelectedLevel(int id)
	{
		// selectedLevelText is set in Start only when selectedLevelTextGM exists, hence the same
		// check.
		if (selectedLevelTextGM != null)
			selectedLevelText.text = id.ToString();
	}

	public void ExitPanelControl() 
	{
		exitPanel.SetActive(!exitPanel.activeSelf);
	}

	public void ShowPanel(GameObject panel) 
	{
		panel.SetActive(true);
	}

	public void StartSelectedLevel()
	{
		// selectedLevel is used directly as a build index, so each level scene must sit at the
		// build index equal to its level number.
		baseActions.LoadSceneById(baseActions.selectedLevel);
	}

	public void ShowLeaderboardsUI(){
		googleServicesManager.ShowLeaderboardsUI();
	}

	public void ShowAchievementsUI(){
		googleServicesManager.ShowAchievementsUI();
	}

	public void ShowRewardedAd()
	{
		Debug.Log("reward clicked");
		googleAdsManager.ShowRewardBasedVideo();
	}

	public void ShowLevelPanel()
	{
		baseActions.LoadSceneByName("LevelSelector");
	}
	
	public void ShowHowToPlayScene()
	{
		baseActions.LoadSceneByName("HowToPlay");
	}

	public void ToggleMute()
	{
		// Setting IsMuted changes the volume at once; the new value is then saved through
		// DataManager.
		audioService.IsMuted = !audioService.IsMuted;
		HandleMuteBtnColor();
		SavePreferences();
	}

	public void ShowInfoPanel() 
	{
		infoPanel.SetActive(true);
		infoPanelText.text = "Cannot connect to google services";
	}

	public void HideInfoPanel() 
	{
		infoPanel.SetActive(false);
	}

	private void HandleMuteBtnColor() {
		if (muteBtn != null)
		{
			Color color;
			if (audioService.IsMuted)
			{
				color = Color.grey;
			}
			else
			{
				color = Color.white;
			}
			muteBtn.GetComponent<Image>().color = color;
		}
	}

	private void SavePreferences()
	{
		DataManager.SaveGameSettings(audioService.IsMuted);
	}

	private void LoadPreferences()
	{
		audioService.IsMuted = DataManager.gameSettings.isMuted;
	}

	public void QuitGame()
	{
		baseActions.ExitGame();
	}
}
