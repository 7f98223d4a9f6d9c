/*
 * One level tile on the level-select screen. Start fetches its Level by Id from BaseActions. On
 * the first Update it looks for the ScenesController again if needed, syncs the level state with
 * the selected id and redraws. UpdateView picks the background sprite by state. The first time the
 * level shows as unlocked, UpdateView also hides the lock label, shows the time and stars, and
 * loads the thumbnail by Id.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScene : MonoBehaviour {
    private Level level;
    private BaseActions baseActions;    

    /// <summary>
    /// Must match a level id known to BaseActions.GetLevel.
    /// </summary>
    public int Id = -1;
    public Text blockLabel;
    public Text timeLabel;
    public GameObject panelStar;    
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public Text idLabel;
    public GameObject thumb;

    private ScenesController controller;
    /// <summary>
    /// True while the one-time sync is pending; it is cleared after the first Update even if the
    /// controller still was not found.
    /// </summary>
    private bool initialStateSet = true;

    // Use this for initialization
    void Start () {
        baseActions = FindObjectOfType<BaseActions>();
        controller = FindObjectOfType<ScenesController>();

        level = baseActions.GetLevel(Id);
        idLabel.text = level.Id.ToString();
    }

    void Update()
    {
        if (initialStateSet)
        {
            if (controller == null)
            {
                controller = FindObjectOfType<ScenesController>();
                if (controller != null)
                {
                    UpdateState();
                }
            }
            else
            {
                UpdateState();
            }
            initialStateSet = false;
        }
    }

    public void UpdateState()
    {
        level.UpdateState(controller.GetSelectedLevelId());
        UpdateView();
    }

    /// <summary>
    /// Unlocks the level directly and redraws without consulting the selected id.
    /// </summary>
    public void ActivateScene()
    {
        level.State = LevelStates.ACTIVE;
        UpdateView();
    }

    /// <summary>
    /// change map background before if level.state != LocK
    /// </summary>
    public void UpdateView()
    {
        // Testing that the lock label is still active makes this unlock reveal run only once per
        // tile.
        if(blockLabel.gameObject.activeSelf && !level.State.Equals(LevelStates.LOCK))
        {
            blockLabel.gameObject.SetActive(false);
            timeLabel.gameObject.SetActive(true);
            panelStar.SetActive(true);
            UpdateLevelData();
        }
        transform.GetComponent<Image>().sprite = controller.GetSprite(level.State);
        if (!level.State.Equals(LevelStates.LOCK))
        {
            // The thumbnail path is built from Id, e.g. Id 4 loads "LevelStates/Screens/level4".
            thumb.GetComponent<Image>().sprite = Resources.Load<Sprite>("LevelStates/Screens/level" + Id);            
        }
    }

    public bool IsLocked()
    {
        return level.State.Equals(LevelStates.LOCK);
    }

    /// <summary>
    /// show best time and earned stars of a passed level
    /// </summary>
    private void UpdateLevelData()
    {
        // A passed level always lights the first star. BestStars 2 also lights the second, and 3
        // lights the second and third; any other value lights only the first.
        if (level.Passed)
        {
            timeLabel.text = TimerUtils.TimeToText(level.BestTime);
            star1.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            if(level.BestStars == 2)
            {
                star2.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }
            else if(level.BestStars == 3)
            {
                star2.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                star3.transform.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }
        }
    }
}
