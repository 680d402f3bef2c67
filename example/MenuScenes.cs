// The host's part: the Manager, Main and mode scenes, as the scene files would hold them.
using fill;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static partial class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(SceneName.Manager, Manager);
        EngineHost.RegisterScene(SceneName.Main, MainMenu);
        EngineHost.RegisterScene(SceneName.Beginner, () => Mode<BeginnerGUIController>(StageMode.Beginner));
        EngineHost.RegisterScene(SceneName.Expert, () => Mode<ExpertGUIController>(StageMode.Expert));
        EngineHost.RegisterScene(SceneName.Professional, () => Mode<ProfessionalGUIController>(StageMode.Professional));
        EngineHost.RegisterScene(SceneName.Master, () => Mode<MasterGUIController>(StageMode.Master));
        EngineHost.RegisterScene(SceneName.StageSelect, StageSelect);
        EngineHost.RegisterScene(SceneName.Game, Game);
        EngineHost.RegisterScene(SceneName.Recommend, Recommend);
    }

    static void Manager()
    {
        Ui.Camera();
        Ui.Add<TextManager>(Ui.Obj("TextManager", null, false), ("textData", Resources.Load<TextData>("TextData")));
        Ui.Add<GameManager>(Ui.Obj("GameManager", null, false),
            ("hintStageMaster", Resources.Load<HintStageMaster>("HintStageMaster")),
            ("iapItemMaster", Resources.Load<IAPItemMaster>("IAPItemMaster")));

        // Kept across scenes and drawn over them: dialogs, then effects.
        var dialogs = Ui.Canvas("DialogManager");
        Ui.Add<DialogManager>(dialogs,
            ("dialogLayer", Ui.Rect(Ui.Obj("DialogLayer", dialogs.transform), Ui.Reference.x, Ui.Reference.y)),
            ("effectLayer", Ui.Rect(Ui.Obj("EffectLayer", dialogs.transform), Ui.Reference.x, Ui.Reference.y)),
            ("infoDialogPrefab", Prefabs.InfoDialog), ("shopDialogPrefab", Prefabs.ShopDialog),
            ("completeDialogPrefab", Prefabs.CompleteDialog), ("completeNoAdsDialogPrefab", Prefabs.CompleteNoAdsDialog),
            ("reviewDialogPrefab", Prefabs.ReviewDialog), ("hintGetDialogPrefab", Prefabs.HintGetDialog));

        var canvas = Ui.Canvas();
        var logo = Ui.Image(canvas.transform, "Logo", "logo");
        logo.color = new Color(1, 1, 1, 0);
        Ui.Add<ManagerSceneController>(canvas, ("logo", logo));
    }

    // A title page, then a page a mode; each mode scene's root is moved into its page.
    static void MainMenu()
    {
        Ui.Camera();
        var canvas = Ui.Canvas();
        var scroll = Ui.Obj("ScrollView", canvas.transform);
        Ui.Rect(scroll, Ui.Reference.x, Ui.Reference.y);
        var viewport = Ui.Obj("Viewport", scroll.transform);
        var content = Ui.Obj("Content", viewport.transform);
        string[] names = { "PageTitle", "PageBeginner", "PageExpert", "PageProfessional", "PageMaster" };
        var pages = new LayoutElement[names.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = Ui.Add<LayoutElement>(Ui.Obj(names[i], content.transform));
            ((RectTransform)pages[i].transform).anchoredPosition = new Vector2(i * Ui.Reference.x, 0);
        }
        Ui.Rect(content, Ui.Reference.x * pages.Length, Ui.Reference.y);
        var snap = Ui.Add<ScrollRectSnap>(scroll, ("sceneElements", pages), ("canvasScaler", canvas.GetComponent<CanvasScaler>()));
        snap.content = (RectTransform)content.transform;
        snap.viewport = Ui.Rect(viewport, Ui.Reference.x, Ui.Reference.y);

        var title = pages[0].transform;
        Ui.Label(title, "Title", "title");
        Ui.Button(title, "Leaderboard", "leaderboard").onClick.AddListener(LeaderboardAchievementManager.ShowLeaderboard);
        Ui.Button(title, "Achievement", "achievement").onClick.AddListener(LeaderboardAchievementManager.ShowAchievement);
        // Nothing in the scripts opens the Recommend scene: its button loads it directly.
        Ui.Button(title, "Recommend", "recommend").onClick.AddListener(() => SceneManager.LoadScene(SceneName.Recommend));

        Ui.Text(Ui.Button(canvas.transform, "PrevPage", null, snap, "PrevPage").transform, "Label", "<");
        Ui.Text(Ui.Button(canvas.transform, "NextPage", null, snap, "NextPage").transform, "Label", ">");

        Ui.Add<MainSceneController>(canvas, ("objSceneBeginner", pages[1].gameObject), ("objSceneExpert", pages[2].gameObject),
            ("objSceneProfessional", pages[3].gameObject), ("objSceneMaster", pages[4].gameObject));
    }

    // RootX holds the controller (named after its class) and the page content that Main shows.
    static void Mode<T>(StageMode mode) where T : BaseModeController
    {
        var root = Ui.Obj("Root" + mode.GetName(), null);
        Ui.Rect(root, Ui.Reference.x, Ui.Reference.y);
        var controller = Ui.Add<T>(Ui.Obj(typeof(T).Name, root.transform));
        var content = Ui.Obj("Content", root.transform);
        var t = content.transform;
        Ui.Label(t, "ModeName", mode.GetLowerName());
        Ui.Set(controller, "objTextCompletCount", Ui.Text(t, "CompleteCount").gameObject);
        Ui.Set(controller, "objImageTrophy", Ui.Image(t, "Trophy", "trophy").gameObject);

        var levels = Ui.Obj("Levels", t);
        var buttons = new GameObject[GameConst.LevelCount];
        var counts = new GameObject[buttons.Length];
        var marks = new GameObject[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Ui.Button(levels.transform, "Level" + (i + 1), null).gameObject;
            Ui.Text(buttons[i].transform, "Label", "Level " + (i + 1));
            counts[i] = Ui.Text(buttons[i].transform, "CompleteCount").gameObject;
            marks[i] = Ui.Image(buttons[i].transform, "Complete", "complete").gameObject;
        }
        Ui.Add<LevelButtons>(levels, ("stageMode", mode), ("objButtonLevels", buttons), ("objTextCompleteCounts", counts),
            ("objImageCompletes", marks));

        Ui.Set(controller, "objContent", content);
        Ui.Set(controller, "prefabEventSystem", Prefabs.EventSystem);
        Ui.Set(controller, "stageMode", mode);
        if (mode != StageMode.Beginner)
        {
            Ui.Set(controller, "halfTransparentMask", Ui.Inactive(Ui.Blocker(t, "HalfTransparentMask")));
            Ui.Set(controller, "lockPanelController", LockPanel(t));
        }
    }

    static LockPanelController LockPanel(Transform parent)
    {
        var go = Ui.Inactive(Ui.Obj("LockPanel", parent));
        var t = go.transform;
        Text title = Ui.Text(t, "Title"), message = Ui.Text(t, "Message");
        var insentive = Ui.Button(t, "Insentive", null);
        var purchase = Ui.Button(t, "Purchase", null);
        return Ui.Add<LockPanelController>(go, ("titleText", title), ("messageText", message), ("insentiveButton", insentive), ("insentiveButtonLabelText", Ui.Text(insentive.transform, "Label")),
            ("pusrchaseButton", purchase), ("purchaseButtonImage", purchase.GetComponent<Image>()),
            ("purchaseButtonLabelText", Ui.Text(purchase.transform, "Label")),
            ("priceButtonLabelText", Ui.Text(purchase.transform, "Price")));
    }
}
