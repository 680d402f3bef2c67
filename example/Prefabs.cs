// The host's part: the prefabs the code instantiates (dialogs, stage cells, panels, app rows, particles),
// built once as assets, with the objects and serialized fields their scripts use.
using System.Linq;
using fill;
using RecommendApp;
using UnityEngine;
using UnityEngine.UI;

static class Prefabs
{
    public static GameObject EventSystem, Panel, Particle, StageCell, AppRow;
    public static GameObject InfoDialog, ShopDialog, CompleteDialog, CompleteNoAdsDialog, ReviewDialog, HintGetDialog;

    public static void Build()
    {
        if (EventSystem != null)
        {
            return;
        }
        EventSystem = Asset(Ui.Obj("EventSystem", null, false));
        Panel = Asset(MakePanel());
        Particle = Ui.Obj("UIParticle", null);
        Ui.Add<UIParticle>(Particle);
        Asset(Particle);
        StageCell = Asset(MakeStageCell());
        AppRow = Asset(MakeAppRow());
        InfoDialog = Asset(MakeInfoDialog());
        ShopDialog = Asset(MakeShopDialog());
        CompleteDialog = Asset(MakeCompleteDialog("CompleteDialog"));
        CompleteNoAdsDialog = Asset(MakeCompleteDialog("CompleteNoAdsDialog"));
        ReviewDialog = Asset(MakeReviewDialog());
        HintGetDialog = Asset(MakeHintGetDialog());
    }

    static GameObject Asset(GameObject go) => EngineHost.Prefab(go);

    // What the game expects of a panel: tag "Panel", a 1x1 box collider, a SpriteRenderer (white = empty), a child "Hint" active when hinted.
    static GameObject MakePanel()
    {
        var go = Ui.Obj("Panel", null, false);
        go.tag = TagName.Panel;
        var renderer = go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        var hint = Ui.Inactive(Ui.Obj("Hint", go.transform, false));
        hint.AddComponent<SpriteRenderer>();
        Ui.Add<fill.Panel>(go, ("spriteRenderer", renderer), ("objHint", hint));
        return go;
    }

    static GameObject MakeStageCell()
    {
        var go = Ui.Obj("PanelStage", null);
        var background = Ui.Add<Image>(go);
        var button = Ui.Add<Button>(go);
        var t = go.transform;
        var cell = Ui.Add<StageSelectCell>(go,
            ("bgLockColor", new Color(0.6f, 0.6f, 0.6f, 1f)), ("bgOpenColor", Color.white),
            ("labelLockColor", Color.white), ("labeOpenColor", Color.black), ("labeClearColor", Color.white),
            ("backGround", background),
            ("surfaceCleard", Ui.Image(t, "SurfaceCleared", "clear").gameObject),
            ("surfaceLocked", Ui.Image(t, "SurfaceLocked", "locked").gameObject),
            ("surfaceOpen", Ui.Image(t, "SurfaceOpen", "open").gameObject),
            ("iconActiveStar", Ui.Image(t, "StarActive").gameObject),
            ("iconDisableStar", Ui.Image(t, "StarDisable").gameObject),
            ("iconPresent", Ui.Image(t, "Present", "present").gameObject),
            ("hintMark", Ui.Image(t, "HintMark", "hint").gameObject),
            ("label", Ui.Text(t, "Label")));
        button.onClick.AddPersistentListener(cell, "OnClick");
        return go;
    }

    static GameObject MakeAppRow()
    {
        var go = Ui.Obj("RecommendAppRow", null);
        Ui.Add<Image>(go);
        var t = go.transform;
        Ui.Add<RecommendAppRow>(go, ("button", Ui.Add<Button>(go)), ("iconImage", Ui.Image(t, "Icon")),
            ("titleText", Ui.Text(t, "Title")), ("subTitleText", Ui.Text(t, "SubTitle")));
        return go;
    }

    static GameObject Dialog(string name, out Transform t)
    {
        var go = Ui.Obj(name, null);
        Ui.Rect(go, Ui.Reference.x, Ui.Reference.y);
        t = go.transform;
        Ui.Blocker(t);
        return go;
    }

    static GameObject MakeInfoDialog()
    {
        var go = Dialog("InfoDialog", out Transform t);
        Ui.Add<InfoDialog>(go, ("titleText", Ui.Text(t, "Title")), ("messageText", Ui.Text(t, "Message")),
            ("okButton", Ui.Button(t, "OK", "ok")), ("cancelButton", Ui.Button(t, "Cancel", "cancel")));
        return go;
    }

    static GameObject MakeShopDialog()
    {
        var go = Dialog("ShopDialog", out Transform t);
        var master = Resources.Load<IAPItemMaster>("IAPItemMaster");
        Ui.Label(t, "Title", "shop");
        Ui.Label(t, "HintCountLabel", "hint_count");
        var hintText = Ui.Text(t, "HintCount");
        var hintCells = master.Where(item => item.Category == IAPItemMaster.ItemElement.ItemCategory.Hint)
            .Select(item => ShopCell(t, item.IdUnityIAP)).ToList();
        var movie = ShopCell(t, "MovieHint");
        Ui.Label(movie.transform, "Label", "watch_video");
        var removeAds = Ui.Button(t, "RemoveAds", null);
        var removeAdsId = master.First(item => item.Category == IAPItemMaster.ItemElement.ItemCategory.RemoveAds).IdUnityIAP;
        var r = removeAds.transform;
        var title = Ui.Label(r, "Title", "remove_ads");
        Ui.Add<ShopItemTitleSubCell>(removeAds.gameObject, ("priceText", Ui.Text(r, "Price")), ("title", title),
            ("subTitle", Ui.Text(r, "SubTitle")), ("button", removeAds), ("purchaseItemId", removeAdsId));
        var restore = Ui.Button(t, "Restore", null);
        Ui.Add<ShopDialog>(go, ("itemMaster", master), ("restoreButton", restore),
            ("restoreButtonLabel", Ui.Text(restore.transform, "Label")), ("cancelButton", Ui.Button(t, "Cancel", "cancel")),
            ("hintText", hintText), ("removeAdsItemButton", removeAds.GetComponent<ShopItemTitleSubCell>()),
            ("movieHintItemButton", movie), ("hintItemButtonList", hintCells));
        return go;
    }

    static ShopItemCell ShopCell(Transform parent, string name)
    {
        var button = Ui.Button(parent, name, null);
        var t = button.transform;
        return Ui.Add<ShopItemCell>(button.gameObject, ("hintNumberText", Ui.Text(t, "Name")), ("priceText", Ui.Text(t, "Price")),
            ("button", button));
    }

    static GameObject MakeCompleteDialog(string name)
    {
        var go = Dialog(name, out Transform t);
        Ui.Label(t, "Title", "complete");
        Ui.Add<CompleteDialogController>(go, ("nextButton", Ui.Button(t, "Next", "next")));
        return go;
    }

    static GameObject MakeReviewDialog()
    {
        var go = Dialog("ReviewDialog", out Transform t);
        Text title = Ui.Text(t, "Title"), message = Ui.Text(t, "Message");
        Button review = Ui.Button(t, "Review", null), never = Ui.Button(t, "Never", null), later = Ui.Button(t, "Later", null);
        Ui.Add<ReviewDialogController>(go, ("titleText", title), ("messageText", message), ("reviewButton", review), ("neverButton", never), ("laterButton", later),
            ("reviewButtonLabel", Ui.Text(review.transform, "Label")), ("neverButtonLabel", Ui.Text(never.transform, "Label")),
            ("laterButtonLabel", Ui.Text(later.transform, "Label")));
        return go;
    }

    static GameObject MakeHintGetDialog()
    {
        var go = Dialog("HintGetDialog", out Transform t);
        Ui.Add<HintGetDialogController>(go, ("titleText", Ui.Text(t, "Title")),
            ("iconHint", (RectTransform)Ui.Image(t, "IconHint", "hint").transform), ("countText", Ui.Text(t, "Count")),
            ("okButton", Ui.Button(t, "OK", "ok")));
        return go;
    }
}
