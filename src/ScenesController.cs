/*
 * Level-select screen. Start loads the tile sprites for each state, copies the selected level from
 * BaseActions, finds every GameScene tile, starts the music, scrolls the list toward the selection
 * and shows a banner ad. Tapping an unlocked tile selects it and refreshes each tile through
 * UpdateState; tapping the tile already selected loads that level. The selection stays local until
 * Accept, AcceptAndReload or BackToMenu writes it to BaseActions, and Cancel restores it from
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScenesController : MonoBehaviour {
    public GameObject levelsMainGroup;

    private Dictionary<LevelStates, Sprite> levelSprites;
    private GameScene[] scenes;
    private BaseActions baseActions;
    private AudioService audioService;
    private GoogleServicesManager googleServicesManager;
    private GoogleAdsManager googleAdsManager;

    private int selectedLevel = 1;
    /// <summary>
    /// A float, so the division in ScrollToPosition is not integer division.
    /// </summary>
    private readonly float LEVELS_IN_ROW = 3; //Wielkosc obszaru przeskoku, 
    private readonly int LEVEL_HEIGHT = 320;
    private readonly int SPACE_BETWEEN = 40;

    // Use this for initialization
    void Start () {
        levelSprites = new Dictionary<LevelStates, Sprite>();
        // Only LOCK, SELECTED and ACTIVE have sprites; GetSprite returns null for any other state.
        levelSprites.Add(LevelStates.LOCK, Resources.Load<Sprite>("LevelStates/New/PlanszaBlockedMin"));        
        levelSprites.Add(LevelStates.SELECTED, Resources.Load<Sprite>("LevelStates/New/PlanszaMinSelected"));
        levelSprites.Add(LevelStates.ACTIVE, Resources.Load<Sprite>("LevelStates/New/PlanszaMin"));

        baseActions = FindObjectOfType<BaseActions>();
        selectedLevel = baseActions.selectedLevel;

        // FindObjectsOfType gives no set order; UpdateLevels and ScrollToPosition use only the set
        // itself and its count.
        scenes = FindObjectsOfType<GameScene>();
        audioService = FindObjectOfType<AudioService>();
        audioService.PlayBackgroundMusic(Songs.MAIN_THEME);

        ScrollToPosition();

        audioService.InitButtonsClickSound();
        googleServicesManager = FindObjectOfType<GoogleServicesManager>();

        googleAdsManager = FindObjectOfType<GoogleAdsManager>();        
        googleAdsManager.ShowBanner();
    }

    public void OnSelectLevel(GameObject level)
    {        
        if (level.GetComponent<GameScene>().IsLocked())
        {
                return;
        }
        // A second tap on the selected tile loads it; a first tap only moves the selection.
        int levelId = level.GetComponent<GameScene>().Id;
        if (levelId == selectedLevel)
        {
            baseActions.LoadSceneById(selectedLevel);
            return;
        }
        selectedLevel = level.GetComponent<GameScene>().Id;
        UpdateLevels();
    }

    private void UpdateLevels()
    {
        foreach(GameScene scene in scenes)
        {
            scene.UpdateState();
        }
    }

    public int GetSelectedLevelId()
    {
        return selectedLevel;
    }

    public Sprite GetSprite(LevelStates state)
    {
        Sprite result;
        levelSprites.TryGetValue(state, out result);
        return result;
    }

    public void Cancel(GameObject panel)
    {
        panel.SetActive(false);
        // Hides the panel and drops the pending choice in favour of the one stored in BaseActions.
        selectedLevel = baseActions.GetSelectedLevel();
    }

    public void Accept()
    {
        baseActions.selectedLevel = selectedLevel;
    }

    public void AcceptAndReload()
    {
        baseActions.selectedLevel = selectedLevel;
        baseActions.LoadSceneById(selectedLevel);
    }

    public void BackToMenu()
    {
        Accept();
        // The selection is saved before leaving the screen.
        baseActions.BackToMenu();
    }   

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMenu();
        }
    }

    /// <summary>
    /// Przenosi na pozycję aktywną planszu, aby można ją wybrać
    /// </summary>
    private void ScrollToPosition()
    {
        // Picks the zero-based row of the selection and steps back one row near the end. Level 5
        // of 9: ceil(5/3) − 1 = 1, and 5 + 3 ≤ 9 keeps it, so yDest = 1 × 360 = 360. Level 8 of 9:
        // row 2, and 11 > 9 lowers it to 1, so yDest is also 360.
        int selectedGroup = ((int)Mathf.Ceil(selectedLevel / LEVELS_IN_ROW)) - 1;
        if (selectedLevel + LEVELS_IN_ROW > scenes.Length) selectedGroup--;
        int yDest = selectedGroup * (LEVEL_HEIGHT + SPACE_BETWEEN);
        StartCoroutine(MoveNextLevelsGroup(yDest));
    }

    private IEnumerator MoveNextLevelsGroup(int yDest)
    {        
        // Moves only upward; if the group already sits at or above yDest the loop ends at once.
        while (levelsMainGroup.transform.localPosition.y < yDest)
        {
            MoveGroup(yDest);
            yield return null;
        }
    }

    private void MoveGroup(float yDest)
    {
        // Each frame closes 7 × deltaTime of the remaining gap (about 11.7% at 60 fps), an
        // ease-out that never quite arrives. Snapping within 2 units lets the while loop above
        // end.
        levelsMainGroup.transform.localPosition = Vector3.Lerp(levelsMainGroup.transform.localPosition, new Vector3(levelsMainGroup.transform.localPosition.x, yDest, levelsMainGroup.transform.localPosition.z), Time.deltaTime * 7.0f);
        float rest = yDest - levelsMainGroup.transform.localPosition.y;
        if (rest < 2 && rest > -2)
        {
            levelsMainGroup.transform.localPosition = new Vector3(levelsMainGroup.transform.localPosition.x, yDest, levelsMainGroup.transform.localPosition.z);
        }
    }
}
