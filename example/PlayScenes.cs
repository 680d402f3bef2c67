// The host's part: the StageSelect, Game and Recommend scenes, as the scene files would hold them.
using fill;
using RecommendApp;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static void StageSelect()
    {
        Ui.Camera();
        var canvas = Ui.Canvas();
        var t = canvas.transform;
        var gui = Ui.Add<StageSelectGUIController>(canvas);
        Ui.Button(t, "Back", "back", gui, "OnClickBack");
        Ui.Set(gui, "objTextMode", Ui.Text(t, "Mode").gameObject);
        Ui.Set(gui, "objTextLevel", Ui.Text(t, "Level").gameObject);
        Ui.Set(gui, "objTextCompleteCount", Ui.Text(t, "CompleteCount").gameObject);
        Ui.Set(gui, "objImageToophy", Ui.Image(t, "Trophy", "trophy").gameObject);
        Ui.Set(gui, "hintStageMaster", Resources.Load<HintStageMaster>("HintStageMaster"));
        var scroll = Ui.Obj("ScrollView", t);
        var content = Ui.Obj("Content", Ui.Obj("Viewport", scroll.transform).transform);
        Ui.Set(gui, "scrollView", Ui.Add<StageSelectScrollView>(scroll, ("scrollRect", Ui.Rect(scroll, Ui.Reference.x, 800)),
            ("content", (RectTransform)content.transform), ("panelStagePrefab", Prefabs.StageCell)));
    }

    // Panels are made under "Panels" at the origin, column c and row r at (c, -r); the UI canvas lies over them.
    static void Game()
    {
        var canvas = Ui.Canvas();
        var camera = Ui.Add<GameCamera>(Ui.Camera(), ("canvasScaler", canvas.GetComponent<CanvasScaler>()));
        var panels = Ui.Obj("Panels", null, false);
        var t = canvas.transform;
        var particles = Ui.Add<UIParticleSystem>(Ui.Obj("UIParticleSystem", t), ("particlePrefab", Prefabs.Particle));
        Ui.Add<GameController>(Ui.Obj("GameController", null, false), ("gameCamera", camera), ("objParent", panels),
            ("prefbPanel", Prefabs.Panel), ("uiParticleSystem", particles));

        var gui = Ui.Add<GameGUIController>(Ui.Obj("GameGUIController", t));
        Ui.Set(gui, "modeText", Ui.Text(t, "Mode"));
        Ui.Set(gui, "stageText", Ui.Text(t, "Stage"));
        Ui.Set(gui, "menuButton", Ui.Button(t, "Menu", "menu"));
        Ui.Set(gui, "freeHintButton", Ui.Button(t, "FreeHint", "free_hint"));
        var hint = Ui.Button(t, "Hint", "hint");
        Ui.Set(gui, "hintButton", hint);
        Ui.Set(gui, "hintCountText", Ui.Text(hint.transform, "Count"));
        Ui.Set(gui, "buttonHintAnimator", hint.gameObject.AddComponent<Animator>());

        var menu = Ui.Inactive(Ui.Obj("DialogMenu", t));
        var m = menu.transform;
        Ui.Blocker(m);
        Ui.Label(m, "Title", "menu");
        Ui.Button(m, "Resume", "resume", gui, "OnClickMenuResume");
        Ui.Button(m, "StageSelect", "stage_select", gui, "OnClickMenuSelectStage");
        Ui.Button(m, "Top", "top", gui, "OnClickMenuTop");
        Ui.Set(gui, "objDialogMenu", menu);

        var video = Ui.Inactive(Ui.Obj("DialogVideoAd", t));
        var v = video.transform;
        Ui.Blocker(v);
        Ui.Label(v, "Message", "video_question");
        Ui.Button(v, "OK", "ok", gui, "OnClickShowVideoAd");
        Ui.Button(v, "Cancel", "cancel", gui, "OnClickCancelVideoAd");
        Ui.Set(gui, "objDialogVideoAd", video);
    }

    static void Recommend()
    {
        Ui.Camera();
        var canvas = Ui.Canvas();
        var t = canvas.transform;
        Ui.Add<RecommendAppGUIController>(canvas, ("titileText", Ui.Text(t, "Title")), ("buttonClose", Ui.Button(t, "Close", "close")));
        var scroll = Ui.Obj("ScrollView", t);
        var content = Ui.Obj("Content", Ui.Obj("Viewport", scroll.transform).transform);
        // This app's own id (the store id the review button names) gets no row.
        Ui.Add<RecommendAppList>(scroll, ("recommendAppRowPrefab", Prefabs.AppRow), ("scrollViewContent", content),
            ("excludeAppId", "com.example.fill"));
    }
}
