// The editor's part: each build scene made in code, with the components and public fields that its
// scripts read. Build order: 0 Loading, 1 to 9 the levels, then MainMenu, LevelSelector, HowToPlay.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        for (int id = 1; id <= 9; id++) Engine.AddScene("Level" + id, Level);
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelSelector", LevelSelector);
        Engine.AddScene("HowToPlay", HowToPlay);
    }

    private static void Loading()
    {
        GameObject rotor = Make("Rotor");
        rotor.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        Make("Loading").AddComponent<LoadingSceneController>().loadingRotor = rotor;
        Make("BaseActions").AddComponent<BaseActions>();
        GameObject audio = Make("AudioService");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioService>();
        Make("LivesManager").AddComponent<LivesManager>();
        Make("GoogleAdsManager").AddComponent<GoogleAdsManager>();
        Make("GoogleServicesManager").AddComponent<GoogleServicesManager>();
    }

    private static void MainMenu()
    {
        MainMenuController menu = Make("MainMenu").AddComponent<MainMenuController>();
        menu.livesText = Label("LblLives", null);
        menu.selectedLevelTextGM = Label("LblSelectedLevel", null).gameObject;
        Btn("Play", null, menu.StartSelectedLevel);
        Btn("Levels", null, menu.ShowLevelPanel);
        Btn("HowToPlay", null, menu.ShowHowToPlayScene);
        menu.muteBtn = Btn("Mute", null, menu.ToggleMute).gameObject;
        menu.muteBtn.AddComponent<Image>();
        Btn("Leaderboards", null, menu.ShowLeaderboardsUI);
        Btn("Achievements", null, menu.ShowAchievementsUI);
        Btn("Exit", null, menu.ExitPanelControl);

        menu.exitPanel = Make("ExitPanel");
        Label("LblLives", Make("LblLivesLeft", Make("Panel", menu.exitPanel).transform).transform);
        Btn("Yes", menu.exitPanel.transform, menu.QuitGame);
        Btn("No", menu.exitPanel.transform, menu.ExitPanelControl);
        menu.exitPanel.SetActive(false);

        menu.infoPanel = Make("InfoPanel");
        menu.infoPanelText = Label("LblInfo", menu.infoPanel.transform);
        Btn("Close", menu.infoPanel.transform, menu.HideInfoPanel);
        menu.infoPanel.SetActive(false);

        // TextGetLeavesController wires the button to the rewarded video itself.
        menu.getLivesBtnObject = Btn("GetLives", null, null).gameObject;
        Label("LblGetLives", menu.getLivesBtnObject.transform, "Get lives").gameObject.AddComponent<TextGetLeavesController>().blinkSpeed = 0.05f;
    }

    private static void LevelSelector()
    {
        ScenesController selector = Make("LevelSelector").AddComponent<ScenesController>();
        selector.levelsMainGroup = Make("Levels");
        for (int id = 1; id <= 9; id++)
        {
            GameObject row = Make("Level" + id, selector.levelsMainGroup.transform);
            row.AddComponent<Image>();
            GameScene scene = row.AddComponent<GameScene>();
            scene.Id = id;
            scene.idLabel = Label("LblId", row.transform);
            scene.blockLabel = Label("LblLocked", row.transform, "locked");
            scene.timeLabel = Label("LblTime", row.transform);
            scene.timeLabel.gameObject.SetActive(false);
            scene.panelStar = Make("Stars", row.transform);
            scene.star1 = Star("Star1", scene.panelStar);
            scene.star2 = Star("Star2", scene.panelStar);
            scene.star3 = Star("Star3", scene.panelStar);
            scene.panelStar.SetActive(false);
            scene.thumb = Make("Thumb", row.transform);
            scene.thumb.AddComponent<Image>();
            row.AddComponent<Button>().onClick.AddListener(() => selector.OnSelectLevel(row));
        }
        Btn("Back", null, selector.BackToMenu);
        GameObject choice = Make("ChoicePanel");
        Btn("Cancel", choice.transform, () => selector.Cancel(choice));
        Btn("Accept", choice.transform, selector.Accept);
        Btn("AcceptAndReload", choice.transform, selector.AcceptAndReload);
    }

    private static void HowToPlay()
    {
        Btn("Back", null, Make("HowToPlay").AddComponent<HowToPlayController>().BackToMenu);
    }

    /// <summary>
    /// One layout for every level: two plain balls and a growing one in a row, a wall above, a glue
    /// wall below, a spike to the right and a cross to the left. The panels start open; the
    /// controller hides them.
    /// </summary>
    private static void Level()
    {
        BaseLevelController level = Make("LevelController").AddComponent<BaseLevelController>();
        level.timer = Make("Timer").AddComponent<Timer>();
        level.timer.textTimer = Label("LblTimer", level.timer.transform);
        level.countdown = Make("Countdown");
        CountController count = level.countdown.AddComponent<CountController>();
        Label("LblCount", level.countdown.transform);
        count.countText2 = Label("LblCountShadow", level.countdown.transform);
        count.countText3 = Label("LblCountGlow", level.countdown.transform);
        Btn("Pause", null, level.Pause);

        level.pausePanel = Make("PausePanel");
        Btn("Resume", level.pausePanel.transform, level.Resume);
        Btn("Restart", level.pausePanel.transform, level.Restart);
        Btn("Menu", level.pausePanel.transform, level.BackToMenu);
        level.successPanel = Make("SuccessPanel");
        level.successTimeText = Label("LblTime", level.successPanel.transform);
        level.successStarsText = Label("LblStars", level.successPanel.transform);
        Btn("Restart", level.successPanel.transform, level.Restart);
        Btn("Menu", level.successPanel.transform, level.BackToMenu);
        level.failurePanel = Make("FailurePanel");
        Btn("Restart", level.failurePanel.transform, level.Restart);
        Btn("Menu", level.failurePanel.transform, level.BackToMenu);

        Ball<SimpleCircleController>("Ball1", 0, 0, level);
        Ball<SimpleCircleController>("Ball2", 2, 0, level);
        Ball<GrowingCircleController>("GrowingBall", -2, 0, level);
        Obstacle<Wall>("Wall", 0, 4, 4, 1);
        Obstacle<WallGlue>("GlueWall", 0, -4, 4, 1);
        Obstacle<SpikeTypeObstacle>("Spike", 5, 0, 1, 1).tag = "Spike";
        Obstacle<CrossTypeObstacle>("Cross", -5, 0, 1, 1);
    }

    private static void Ball<T>(string name, float x, float y, BaseLevelController level) where T : CircleController, new()
    {
        GameObject ball = Make(name);
        ball.tag = "Player";
        ball.transform.position = new Vector3(x, y);
        ball.AddComponent<Circle>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().isTrigger = true;
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<T>().baseLevelController = level;
    }

    private static GameObject Obstacle<T>(string name, float x, float y, float width, float height) where T : ObstacleController, new()
    {
        GameObject obstacle = Make(name);
        obstacle.transform.position = new Vector3(x, y);
        obstacle.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        obstacle.AddComponent<T>();
        return obstacle;
    }

    private static GameObject Make(string name, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent;
        return made;
    }

    private static GameObject Make(string name, GameObject parent) => Make(name, parent.transform);

    private static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button Btn(string name, Transform parent, Action onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    private static GameObject Star(string name, GameObject panel)
    {
        GameObject star = Make(name, panel);
        star.AddComponent<Image>().color = Color.grey;
        return star;
    }
}
