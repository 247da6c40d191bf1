/*
 * Builds the game's scenes from code instead of scene files: Register maps each scene name to a
 * builder, and a builder creates every object, component, field value and click handler at load
 * time. BuildMain first makes the camera, canvas and singletons. It then builds one level-button
 * template and 280 level roots under an inactive holder. Last come the panels, each of which is
 * handed the managers and utilities whose methods its buttons call. All objects come from the four
 * small New helpers at the end, which set the name, tag and parent and place each object at its
 * parent's origin.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SunCubeStudio.Localization;

/// <summary>
/// The game's two scenes and its prefabs, built in code with the objects, fields, tags and button
/// handlers that the Unity scenes would hold. "start" fades its logo out and loads "main".
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Assigning by key means registering twice replaces the builders rather than adding
        // duplicates.
        SceneManager.builders["start"] = BuildStart;
        SceneManager.builders["main"] = BuildMain;
    }

    static void BuildStart()
    {
        // The fade's completion message FadeOutEnd is sent to the canvas object, so the StartScene
        // component added here is where it arrives.
        GameObject canvas = NewObject("Canvas", null);
        canvas.AddComponent<StartScene>();
        Image logo = NewImage("Logo", canvas.transform, "theme/common/s_logo1");
        // A 0.3 s delay plus a 0.5 s fade gives 0.8 s in all, which is 24 frames of
        // Host.FrameTime, so "wait 1" is enough to get past it.
        iTween.FadeTo(logo.gameObject, iTween.Hash("alpha", 0f, "time", 0.5f, "delay", 0.3f,
            "oncomplete", "FadeOutEnd", "oncompletetarget", canvas));
    }

    static void BuildMain()
    {
        GameObject camera = NewObject("Main Camera", null);
        camera.AddComponent<Camera>().orthographicSize = 667;
        camera.AddComponent<CameraManager1>();
        GameObject canvas = NewObject("Canvas", null);
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<CameraManager>();

        // Prefabs stay under an inactive holder, so they are neither found nor started.
        GameObject prefabs = NewObject("Prefabs", null);
        prefabs.SetActive(false);
        // A single template Button is shared: the same instance goes to ui.levelBtn and to the
        // levels panel, while it sits hidden under the inactive holder.
        Button levelBtn = BuildLevelButton(prefabs.transform);

        NewObject("GUIAnimSystem", null).AddComponent<GUIAnimSystem>();
        NewObject("LocalizationService", null).AddComponent<LocalizationService>();
        NewObject("NativeShare", null).AddComponent<NativeShare>();
        NewObject("ADSController", null).AddComponent<ADSController>();
        TSSoundController sound = NewObject("SoundController", null).AddComponent<TSSoundController>();
        // The two AudioSource components are separate, so the music and the effects each have
        // their own source on one object.
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.mainaudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.clickClip = Resources.Load<AudioClip>("sounds/click");
        sound.gameoverClip = Resources.Load<AudioClip>("sounds/gameover");
        sound.gamewinClip = Resources.Load<AudioClip>("sounds/gamewin");
        sound.soundtrackClip = Resources.Load<AudioClip>("sounds/soundtrack");
        sound.gobackClip = Resources.Load<AudioClip>("sounds/goback");
        sound.dropinClip = Resources.Load<AudioClip>("sounds/dropin");
        sound.pickupClip = Resources.Load<AudioClip>("sounds/pickup");
        sound.captureClip = Resources.Load<AudioClip>("sounds/capture");

        NorvaZoUtils utils = NewObject("NorvaZoUtils", null).AddComponent<NorvaZoUtils>();
        utils.PACKAGE_NAME = "com.example.puzzle";
        utils.APP_NAME = "Puzzle";
        // There are seven IDs, one per chapter, in the same order as the seven level arrays built
        // below.
        utils.androidAchievementIds = new string[] { GPGSIds.achievement_chapter_1_clear, GPGSIds.achievement_chapter_2_clear,
            GPGSIds.achievement_chapter_3_clear, GPGSIds.achievement_chapter_4_clear, GPGSIds.achievement_chapter_5_clear,
            GPGSIds.achievement_chapter_6_clear, GPGSIds.achievement_chapter_7_clear };
        utils.comingText = NewText("ComingText", canvas.transform, "Coming soon!").gameObject;
        // With a scale of zero, Host's OnScreen rejects this text and anything under it, so show
        // and click leave it out until something scales it up.
        utils.comingText.transform.localScale = Vector3.zero;

        GameManager gameManager = NewObject("GameManager", null).AddComponent<GameManager>();
        gameManager.txtColors = new Color[] { new Color(1, 1, 1), new Color(1, 0.9f, 0.6f), new Color(0.6f, 0.9f, 1),
            new Color(0.7f, 1, 0.7f), new Color(1, 0.7f, 0.8f), new Color(0.9f, 0.8f, 1), new Color(1, 0.8f, 0.5f),
            new Color(0.8f, 1, 1), new Color(0.2f, 0.2f, 0.2f), new Color(0.1f, 0.1f, 0.3f) };
        // Seven chapters of 40 levels each make 280 level roots, named Level1_1 up to Level7_40,
        // all under the inactive holder.
        GameObject[][] levels = new GameObject[7][];
        for (int c = 0; c < levels.Length; c++)
        {
            levels[c] = new GameObject[40];
            for (int l = 0; l < levels[c].Length; l++)
            {
                levels[c][l] = BuildLevel(prefabs.transform, c, l);
            }
        }
        // Array index c goes to field levels(c+1), so levels[0] is chapter 1.
        gameManager.levels1 = levels[0];
        gameManager.levels2 = levels[1];
        gameManager.levels3 = levels[2];
        gameManager.levels4 = levels[3];
        gameManager.levels5 = levels[4];
        gameManager.levels6 = levels[5];
        gameManager.levels7 = levels[6];

        TSUIController ui = NewObject("UIController", null).AddComponent<TSUIController>();
        ui.cameraTexture = Resources.Load<Texture2D>("camera_fade");
        ui.levelBtn = levelBtn;
        // Panels become children of the canvas in this order, after ComingText. Host.Click treats
        // the panel holding the last clickable button in the hierarchy as the top one, so
        // reordering these calls changes which panel takes a command's click.
        ui.mainPanel = BuildMainPanel(canvas.transform, utils);
        ui.menuModePanel = BuildChaptersPanel(canvas.transform);
        ui.levelSelectPanel = BuildLevelsPanel(canvas.transform, levelBtn);
        // Grid is an empty, active object with no components of its own.
        ui.grid = NewObject("Grid", canvas.transform);
        ui.gamePanel = BuildGamePanel(canvas.transform, ui, gameManager);
        ui.winPanel = BuildWinPanel(canvas.transform, gameManager);
        ui.tipPanel = BuildTipPanel(canvas.transform);
        ui.confirmPanel = BuildConfirmPanel(canvas.transform);
        ui.sharePanel = BuildSharePanel(canvas.transform);
        ui.translatePanel = NewObject("TranslatePanel", canvas.transform);
        // Because the fade image's alpha is zero, it starts fully transparent, and its panel
        // starts inactive as well.
        NewImage("Fade", ui.translatePanel.transform, null).color = new Color(0, 0, 0, 0);
        ui.translatePanel.SetActive(false);
    }

    static GameObject BuildMainPanel(Transform canvas, NorvaZoUtils utils)
    {
        // Unlike the panels after it, this one is never deactivated, so at load it is the panel
        // that holds clickable buttons.
        GameObject panel = NewObject("main", canvas);
        StartPanelController start = panel.AddComponent<StartPanelController>();
        NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        start.img_Bg1 = NewImage("Bg1", panel.transform, null);
        start.img_Bg2 = NewImage("Bg2", panel.transform, null);
        start.img_Bg3 = NewImage("Bg3", panel.transform, null);
        start.img_Bg4 = NewImage("Bg4", panel.transform, null);
        // Only Bg1 and Bg2 are hidden; Bg3 and Bg4 stay active.
        start.img_Bg1.gameObject.SetActive(false);
        start.img_Bg2.gameObject.SetActive(false);
        start.img_FG = NewImage("FG", panel.transform, null);
        start.m_FG = start.img_FG.gameObject.AddComponent<GUIAnim>();
        start.color1 = new Color(1, 0.85f, 0.3f);
        start.color2 = new Color(0.3f, 0.7f, 1);
        NewText("Title", panel.transform, "Puzzle", "ThemeTxtChange");
        NewImage("Frame", panel.transform, "theme/common/s_frame", "ThemeTheChange");
        NewImage("Decoration", panel.transform, null, "ThemeNotChange").gameObject.AddComponent<Rotating>();

        // The button gets no click handler; it exists for its sprite, tag and animation.
        start.btn_LogoBtn = NewButton("Logo", panel.transform, null);
        start.btn_LogoBtn.tag = "Logo";
        start.btn_LogoBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("theme/common/s_logo1");
        // The canvas and panel both sit at the origin, so this logo is 900 units above the root's
        // centre. OnScreen therefore drops it unless Screen.height is at least 1800.
        start.btn_LogoBtn.transform.localPosition = new Vector3(0, 900, 0);
        start.m_LogoBtn = start.btn_LogoBtn.gameObject.AddComponent<GUIAnim>();
        // The component is attached but disabled, so it does nothing until something enables it.
        start.btn_LogoBtn.gameObject.AddComponent<FloatUpDown>().enabled = false;
        start.obj_LogoPoint = NewObject("LogoPoint", panel.transform);
        start.obj_LogoPoint.transform.localPosition = new Vector3(0, 400, 0);

        start.btn_PlayGroupBtn = NewObject("PlayGroup", panel.transform);
        start.m_StartBtnGroup = start.btn_PlayGroupBtn.AddComponent<GUIAnim>();
        start.btn_PlayGroupBtn.AddComponent<Animation>().enabled = false;
        // Play is a child of PlayGroup, but Host's panel lookup still climbs to "main", the
        // ancestor directly under the canvas.
        start.btn_StartBtn = NewButton("Play", start.btn_PlayGroupBtn.transform, start.GotoMode);
        start.m_StartBtn = start.btn_StartBtn.gameObject.AddComponent<GUIAnim>();

        start.btn_1Btn = NewButton("Theme", panel.transform, start.ChangeTheme);
        start.btn_2Btn = NewButton("Sound", panel.transform, null);
        start.soundToggleBtn = start.btn_2Btn;
        start.img_SoundToggleBtn = start.btn_2Btn.GetComponent<Image>();
        start.img_SoundToggleBtn.sprite = Resources.Load<Sprite>("theme/common/icon_sound_on");
        // The listener reads start.img_SoundToggleBtn when clicked, not when added, and the field
        // was set on the line above.
        start.btn_2Btn.onClick.AddListener(delegate () { start.SoundToggleClick(start.img_SoundToggleBtn); });
        start.btn_3Btn = NewButton("Rank", panel.transform, start.ShowLeaderBoard);
        start.btn_4Btn = NewButton("Rate", panel.transform, start.ShowRate);
        NewButton("Share", panel.transform, start.ShowShare);
        NewButton("SharePanel", panel.transform, start.ShowSharePanel);
        NewButton("Ad", panel.transform, start.ToggleButton_1);
        NewButton("MoreGames", panel.transform, utils.MoreGame);
        NewButton("Facebook", panel.transform, utils.OpenNorvaZoFacebookPage);
        NewButton("NoAds", panel.transform, utils.BuyItemDelegate);
        return panel;
    }

    static GameObject BuildChaptersPanel(Transform canvas)
    {
        GameObject panel = NewObject("chapters", canvas);
        ModePanelController mode = panel.AddComponent<ModePanelController>();
        NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        mode.txt_ChapterPrg = new Text[7];
        mode.img_ChapterPrg = new Image[7];
        mode.img_ChapterLocker = new Image[7];
        for (int i = 0; i < 7; i++)
        {
            // This copy is needed because a lambda captures the for variable itself: without it,
            // every button would pass 7, the value i has once the loop ends.
            int chapter = i;
            Button button = NewButton("Chapter" + (i + 1), panel.transform, delegate () { mode.GotoLevel(chapter); });
            // Progress is the first Text under each chapter button and starts empty. Host's label
            // lookup therefore finds nothing useful here, and these buttons are clicked by name,
            // Chapter1 to Chapter7.
            mode.txt_ChapterPrg[i] = NewText("Progress", button.transform, string.Empty);
            mode.img_ChapterPrg[i] = NewImage("ProgressBar", button.transform, null);
            mode.img_ChapterLocker[i] = NewImage("Locker", button.transform, null);
        }
        NewButton("ChaptersBack", panel.transform, mode.GotoStart);
        NewButton("FreeHints", panel.transform, mode.GetHintBtenClick);
        mode.txt_DebugText = NewText("DebugText", panel.transform, string.Empty);
        // Every panel except main starts inactive, so its buttons stay out of reach until the UI
        // shows it.
        panel.SetActive(false);
        return panel;
    }

    static GameObject BuildLevelsPanel(Transform canvas, Button levelBtn)
    {
        GameObject panel = NewObject("levels", canvas);
        LevelPanelController levels = panel.AddComponent<LevelPanelController>();
        NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        levels.txt_currChapter = NewText("ChapterText", panel.transform, string.Empty);
        levels.obj_Page1 = NewObject("Page1", panel.transform);
        levels.obj_Page2 = NewObject("Page2", panel.transform);
        levels.obj_Point0 = NewObject("Point0", panel.transform);
        // Point0 is set at x -750 and Point2 at x 750, while Point1 keeps the panel's origin.
        levels.obj_Point0.transform.localPosition = new Vector3(-750, 0, 0);
        levels.obj_Point1 = NewObject("Point1", panel.transform);
        levels.obj_Point2 = NewObject("Point2", panel.transform);
        levels.obj_Point2.transform.localPosition = new Vector3(750, 0, 0);
        GameObject positions = NewObject("Positions", panel.transform);
        levels.obj_LevelBtnPos = new GameObject[20];
        for (int a = 0; a < levels.obj_LevelBtnPos.Length; a++)
        {
            levels.obj_LevelBtnPos[a] = NewObject("Pos" + (a + 1), positions.transform);
            // The slots form a 4-by-5 grid 160 units apart: slot 0 sits at (-240, 320), slot 3 at
            // (240, 320), slot 4 at (-240, 160) and slot 19 at (240, -320).
            levels.obj_LevelBtnPos[a].transform.localPosition = new Vector3(-240 + 160 * (a % 4), 320 - 160 * (a / 4), 0);
        }
        levels.btn_LevelBtn = levelBtn;
        levels.btn_NextBtn = NewButton("NextPage", panel.transform, levels.MoveNextPage);
        NewButton("LevelsBack", panel.transform, levels.GotoMode);
        panel.SetActive(false);
        return panel;
    }

    static Button BuildLevelButton(Transform holder)
    {
        Button button = NewButton("LevelBtn", holder, null);
        // Along with the tag, the template carries an empty Label text and a Light image with its
        // own GUIAnim.
        button.tag = "LevelBtn";
        LevelBtnController controller = button.gameObject.AddComponent<LevelBtnController>();
        controller.img_LevelBg = button.GetComponent<Image>();
        controller.img_LevelBg.sprite = Resources.Load<Sprite>("theme/common/s_levelbtnbg");
        controller.txt_Level = NewText("Label", button.transform, string.Empty);
        controller.img_LightBg = NewImage("Light", button.transform, null);
        controller.m_LightBg = controller.img_LightBg.gameObject.AddComponent<GUIAnim>();
        return button;
    }

    /// <summary>
    /// Question N belongs in Answer N. Nests and answer slots stand 150 apart, beyond the tiles'
    /// 120-unit drop distance.
    /// </summary>
    static GameObject BuildLevel(Transform holder, int chapter, int level)
    {
        // Names count from 1, so chapter 0, level 0 becomes Level1_1; every root is tagged
        // "Level".
        GameObject root = NewObject("Level" + (chapter + 1) + "_" + (level + 1), holder, "Level");
        LevelProperty property = root.AddComponent<LevelProperty>();
        property.itemNum = 4;
        property.nests = new GameObject[4];
        property.answers = new GameObject[4];
        property.questions = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            property.nests[i] = NewObject("Nest" + (i + 1), root.transform);
            property.nests[i].AddComponent<NestProperty>();
            // For i from 0 to 3, x comes out as -225, -75, 75 and 225, centred on the level. Nests
            // sit at y -300, and the answer slots directly above them at y 200.
            property.nests[i].transform.localPosition = new Vector3(-225 + 150 * i, -300, 0);
            property.answers[i] = NewImage("Answer" + (i + 1), root.transform, null, "Answer").gameObject;
            property.answers[i].AddComponent<AnswerProperty>();
            property.answers[i].transform.localPosition = new Vector3(-225 + 150 * i, 200, 0);
        }
        // Questions get a second loop, so all four follow the nests and answers in child order;
        // each stays at the level's origin, where NewObject put it.
        for (int i = 0; i < 4; i++)
        {
            property.questions[i] = NewImage("Question" + (i + 1), root.transform, null, "Question").gameObject;
            property.questions[i].AddComponent<QuestionProperty>();
            // Host.Drag refuses any object whose BoxCollider2D is missing or disabled, so this
            // collider is what makes a question draggable.
            property.questions[i].AddComponent<BoxCollider2D>();
            QuestionController controller = property.questions[i].AddComponent<QuestionController>();
            // The label text is N for Question N, so a listing shows which answer each tile
            // belongs in.
            controller.text = NewText("Label", property.questions[i].transform, (i + 1).ToString());
        }
        return root;
    }

    static GameObject BuildGamePanel(Transform canvas, TSUIController ui, GameManager gameManager)
    {
        GameObject panel = NewObject("game", canvas);
        GamePanelController game = panel.AddComponent<GamePanelController>();
        NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        // Level prefabs are shown under LevelParent, so anything that clears the game panel's
        // children affects the level on display.
        gameManager.levelParent = NewObject("LevelParent", panel.transform);
        // Exit, Restart and Skip do not act directly: they open the confirm dialog with their
        // type. Hint goes straight to the game panel controller.
        game.btn_Exitgame = NewButton("Exit", panel.transform, delegate () { ui.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_EXITGAME); });
        game.btn_Restart = NewButton("Restart", panel.transform, delegate () { ui.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_RESTARTGAME); });
        game.btn_UseHint = NewButton("Hint", panel.transform, game.CheckGetOrUseHint);
        game.btn_SkipLevel = NewButton("Skip", panel.transform, delegate () { ui.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_SKIPLEVEL); });
        game.txt_HintCount = NewText("HintText", panel.transform, "0");
        game.txt_currLevel = NewText("LevelText", panel.transform, "01");
        game.txt_currChapter = NewText("ChapterText", panel.transform, "01");
        game.img_ConverImg = NewImage("Cover", panel.transform, null);
        game.img_ConverImg.gameObject.SetActive(false);
        panel.SetActive(false);
        return panel;
    }

    static GameObject BuildWinPanel(Transform canvas, GameManager gameManager)
    {
        GameObject panel = NewObject("win", canvas);
        WinPanelController win = panel.AddComponent<WinPanelController>();
        win.m_BlackBg = NewImage("BlackBg", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        win.m_BlackBg.m_MoveInEnded.AddListener(win.BlackBgMoveInEnd);
        win.m_Bg = NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange").gameObject.AddComponent<GUIAnim>();
        win.m_ConText = NewText("ConText", panel.transform, "Level Complete!").gameObject.AddComponent<GUIAnim>();
        // Home and Next call the GameManager, not the win panel controller.
        win.m_HomeBtn = NewButton("Home", panel.transform, gameManager.HomeBtnClick).gameObject.AddComponent<GUIAnim>();
        win.m_NextBtn = NewButton("Next", panel.transform, gameManager.NextBtnClick).gameObject.AddComponent<GUIAnim>();
        win.ps_VictoryPart = NewObject("Victory", panel.transform).AddComponent<ParticleSystem>();
        panel.SetActive(false);
        return panel;
    }

    static GameObject BuildTipPanel(Transform canvas)
    {
        GameObject panel = NewObject("tip", canvas);
        TipPanelController tip = panel.AddComponent<TipPanelController>();
        tip.img_BlackBg = NewImage("BlackBg", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        Image box = NewImage("TipBox", panel.transform, "theme/t1/bg", "ThemeChange");
        tip.img_TipPanel = box.gameObject.AddComponent<GUIAnim>();
        // The tip panel's MoveOutEnd runs once the tip box's move-out animation has ended.
        tip.img_TipPanel.m_MoveOutEnded.AddListener(tip.MoveOutEnd);
        tip.txt_TipText = NewText("TipText", box.transform, string.Empty);
        NewButton("TipOk", box.transform, tip.HideTip);
        panel.SetActive(false);
        return panel;
    }

    static GameObject BuildConfirmPanel(Transform canvas)
    {
        GameObject panel = NewObject("confirm", canvas);
        TSConfirmPanel confirm = panel.AddComponent<TSConfirmPanel>();
        confirm.bg = NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        confirm.blackBg = NewImage("BlackBg", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        // Only BlackBg's move-out end is wired; BlackBg1 has no listener.
        confirm.blackBg.m_MoveOutEnded.AddListener(confirm.MoveOutEnd);
        confirm.blackBg1 = NewImage("BlackBg1", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        // Each sub-panel sits under the confirm panel and starts inactive; the UI chooses one by
        // its type.
        confirm.getTimeGamePanel = NewConfirm("GetTimePanel", confirm, TSConfirmPanel.CONFIRM_TYPE_GETTIME, "Watch a video to get more time?");
        confirm.getHintPanel = NewConfirm("GetHintPanel", confirm, TSConfirmPanel.CONFIRM_TYPE_GETHINT, "Watch a video to get a hint?");
        confirm.exitGamePanel = NewConfirm("ExitGamePanel", confirm, TSConfirmPanel.CONFIRM_TYPE_EXITGAME, "Exit this level?");
        confirm.useHintPanel = NewConfirm("UseHintPanel", confirm, TSConfirmPanel.CONFIRM_TYPE_USEHINT, "Use a hint?");
        // The store question starts empty; the UILocalization key added below fills it in.
        confirm.gotoStorePanel = NewConfirm("GotoStorePanel", confirm, TSConfirmPanel.CONFIRM_TYPE_GOTOSTORE, string.Empty);
        confirm.followFbPanel = NewConfirm("FollowFbPanel", confirm, TSConfirmPanel.CONFIRM_TYPE_FOLLOWFB, "Follow and rate us to unlock Chapter 7?");
        confirm.buyHintIapPanel = NewConfirm("BuyHintIapPanel", confirm, TSConfirmPanel.CONFIRM_TYPE_BUYHINTIAP, "Buy more hints?");
        confirm.restartGamePanel = NewConfirm("RestartGamePanel", confirm, TSConfirmPanel.CONFIRM_TYPE_RESTARTGAME, "Restart this level?");
        confirm.skipLevelPanel = NewConfirm("SkipLevelPanel", confirm, TSConfirmPanel.CONFIRM_TYPE_SKIPLEVEL, "Watch a video to skip this level?");
        // The GetChild indexes depend on NewConfirm's child order: 0 is the question Text, 1 is
        // Yes and 2 is No. Changing that order breaks every one of these lookups.
        confirm.GSText = confirm.gotoStorePanel.transform.GetChild(0).GetComponent<Text>();
        confirm.GSText.gameObject.AddComponent<UILocalization>().Key = "LikeUS";
        confirm.gtcenterText = confirm.getTimeGamePanel.transform.GetChild(0).GetComponent<Text>();
        confirm.ghcenterText = confirm.getHintPanel.transform.GetChild(0).GetComponent<Text>();
        confirm.gtyesBtn = confirm.getTimeGamePanel.transform.GetChild(1).GetComponent<Button>();
        confirm.gtnoBtn = confirm.getTimeGamePanel.transform.GetChild(2).GetComponent<Button>();
        confirm.ghyesBtn = confirm.getHintPanel.transform.GetChild(1).GetComponent<Button>();
        confirm.ghnoBtn = confirm.getHintPanel.transform.GetChild(2).GetComponent<Button>();
        confirm.uhyesBtn = confirm.useHintPanel.transform.GetChild(1).GetComponent<Button>();
        confirm.uhnoBtn = confirm.useHintPanel.transform.GetChild(2).GetComponent<Button>();
        panel.SetActive(false);
        return panel;
    }

    // A sub-panel of the confirm dialog: its question, Yes (the type) and No (minus the type).
    static GameObject NewConfirm(string name, TSConfirmPanel confirm, int confirmType, string question)
    {
        // A type of zero would give Yes and No the same value, since minus zero is zero.
        GameObject panel = NewObject(name, confirm.transform);
        // Each sub-panel's buttons are named Yes and No. Host.Click takes the first match among
        // the buttons it finds, so only one sub-panel should be active at a time.
        NewText("Question", panel.transform, question);
        NewButton("Yes", panel.transform, delegate () { confirm.ConfirmButtonClick(confirmType); });
        NewButton("No", panel.transform, delegate () { confirm.ConfirmButtonClick(-confirmType); });
        panel.SetActive(false);
        return panel;
    }

    static GameObject BuildSharePanel(Transform canvas)
    {
        GameObject panel = NewObject("share", canvas);
        SharePanelController share = panel.AddComponent<SharePanelController>();
        share.img_bg = NewImage("Bg", panel.transform, "theme/t1/bg", "ThemeChange");
        // As with the other panels, every GUIAnim here moves in at Start when the system's auto
        // animation is on.
        share.m_xfbgShadow = NewImage("XfbgShadow", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        share.m_xfbg = NewImage("Xfbg", panel.transform, null).gameObject.AddComponent<GUIAnim>();
        share.obj_chapterGroup = NewObject("ChapterGroup", panel.transform);
        share.m_chapterGroup = share.obj_chapterGroup.AddComponent<GUIAnim>();
        share.txt_Chapter = NewText("Chapters", share.obj_chapterGroup.transform, string.Empty);
        share.obj_levelGroup = NewObject("LevelGroup", panel.transform);
        share.m_levelGroup = share.obj_levelGroup.AddComponent<GUIAnim>();
        share.txt_Level = NewText("Levels", share.obj_levelGroup.transform, string.Empty);
        share.obj_beatGroup = NewObject("BeatGroup", panel.transform);
        share.m_beatGroup = share.obj_beatGroup.AddComponent<GUIAnim>();
        share.txt_Beat = NewText("Beat", share.obj_beatGroup.transform, string.Empty);
        share.m_txtBeat = share.txt_Beat.gameObject.AddComponent<GUIAnim>();
        share.obj_imgGroup = NewObject("ImgGroup", panel.transform);
        share.m_iconShadow = NewImage("IconShadow", share.obj_imgGroup.transform, null).gameObject.AddComponent<GUIAnim>();
        share.m_imgIcon = NewImage("Icon", share.obj_imgGroup.transform, null).gameObject.AddComponent<GUIAnim>();
        share.m_logoShadow = NewImage("LogoShadow", share.obj_imgGroup.transform, null).gameObject.AddComponent<GUIAnim>();
        share.m_imgLogo = NewImage("ShareLogo", share.obj_imgGroup.transform, "theme/common/s_logo1").gameObject.AddComponent<GUIAnim>();
        share.m_backBtn = NewButton("ShareBack", panel.transform, share.HideShare).gameObject.AddComponent<GUIAnim>();
        // Capture and ShareBack are the only buttons on this panel; both call SharePanelController
        // methods.
        share.m_captureImg = NewButton("Capture", panel.transform, share.CaptureScreenShot).gameObject.AddComponent<GUIAnim>();
        panel.SetActive(false);
        return panel;
    }

    static GameObject NewObject(string name, Transform parent, string tag = "Untagged")
    {
        // The tag is set before parenting, and a parent of null leaves the object at the scene
        // root.
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        // Setting the parent keeps the world position, so this reset is what puts every new object
        // at its parent's origin.
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    static Image NewImage(string name, Transform parent, string sprite, string tag = "Untagged")
    {
        Image image = NewObject(name, parent, tag).AddComponent<Image>();
        // A null path leaves the Image without a sprite, and Host.Show only lists images that have
        // one.
        if (sprite != null)
        {
            image.sprite = Resources.Load<Sprite>(sprite);
        }
        return image;
    }

    static Text NewText(string name, Transform parent, string text, string tag = "Untagged")
    {
        Text label = NewObject(name, parent, tag).AddComponent<Text>();
        // NewText only adds the Text and sets its string; font and size stay at their defaults.
        label.text = text;
        return label;
    }

    // A button with its Image; the click handler stands where the Inspector's On Click list would.
    static Button NewButton(string name, Transform parent, UnityAction onClick)
    {
        // The Image is added first because it is what the button shows. A null handler leaves
        // onClick with no listeners, as with Logo, LevelBtn and Sound, whose listener is added
        // later.
        Button button = NewImage(name, parent, null).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }
}
