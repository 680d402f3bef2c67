/*
 * Creates each dialog by instantiating its prefab under the dialog layer and returning the
 * prefab's component, so callers can hook buttons or events. The info helpers fetch title and
 * message from TextManager and show OK-only dialogs. The complete dialogs get the next-button
 * handler. The review and hint-get dialogs raise ResultDialogCount and subscribe to their hide
 * events to lower it. Setup, run from the singleton's Awake, keeps the object across scene loads.
 */
using System;
using UnityEngine;
using UniRx;

namespace fill
{
    /// <summary>
    /// Kept across scenes; instantiates the dialog prefabs into its dialog layer, over the screen.
    /// </summary>
    public class DialogManager : TelleLor.Singleton<DialogManager>
    {
        [SerializeField]
        private RectTransform dialogLayer;

        [SerializeField]
        private RectTransform effectLayer;

        [SerializeField]
        private GameObject infoDialogPrefab;

        [SerializeField]
        private GameObject shopDialogPrefab;

        [SerializeField]
        private GameObject completeDialogPrefab;

        [SerializeField]
        private GameObject completeNoAdsDialogPrefab;

        [SerializeField]
        private GameObject reviewDialogPrefab;

        [SerializeField]
        private GameObject hintGetDialogPrefab;

        public RectTransform EffectLayer
        {
            get { return effectLayer; }
        }

        /// <summary>
        /// Review and hint-get dialogs still open. Each is counted down by the first handler of its
        /// hide event, so it already reads 0 in handlers subscribed after showing the last one.
        /// </summary>
        public int ResultDialogCount { get; private set; }

        protected override void Setup()
        {
            // Without this a scene load would destroy the layers and prefabs, and Instance would
            // refer to a destroyed object.
            DontDestroyOnLoad(gameObject);
        }

        private T Show<T>(GameObject prefab) where T : Component
        {
            GameObject obj = Instantiate(prefab);
            // With worldPositionStays false the dialog keeps the prefab's local position and scale
            // inside the layer instead of its world placement.
            obj.transform.SetParent(dialogLayer, false);
            // Gives null when the prefab lacks a T component, and the callers below would then
            // throw on their first use of it.
            return obj.GetComponent<T>();
        }

        public InfoDialog ShowInfoDialog(string title, string message, bool showCancel)
        {
            InfoDialog dialog = Show<InfoDialog>(infoDialogPrefab);
            dialog.SetTitle(title).SetMessage(message);
            // With showCancel true the dialog keeps whatever type InfoDialog already has.
            if (!showCancel)
            {
                dialog.SetDialogType(InfoDialog.DialogType.OKOnly);
            }
            return dialog;
        }

        public InfoDialog ShowInfoHintAddDialog(int before, int after)
        {
            TextManager textManager = TextManager.Instance;
            // before and after go to the message's {0} and {1}, e.g. 2 and 5 when a pack of three
            // is added to two in stock.
            return ShowInfoDialog(textManager.GetText(TextData.hint_add_title),
                                  textManager.GetFormat(TextData.hint_add_message, before, after), false);
        }

        public InfoDialog ShowInfoFailMovieHintByNoStockDialog()
        {
            TextManager textManager = TextManager.Instance;
            return ShowInfoDialog(textManager.GetText(TextData.movie_hint_no_stock_title),
                                  textManager.GetText(TextData.movie_hint_no_stock_message), false);
        }

        public InfoDialog ShowInfoFailMovieHintbySkipDialog()
        {
            TextManager textManager = TextManager.Instance;
            return ShowInfoDialog(textManager.GetText(TextData.movie_hint_skip_title),
                                  textManager.GetText(TextData.movie_hint_skip_message), false);
        }

        public ShopDialog ShowShopDialog()
        {
            return Show<ShopDialog>(shopDialogPrefab);
        }

        public CompleteDialogController ShowCompleteDialog(Action onNext, bool waitForResultDialogs)
        {
            CompleteDialogController dialog = Show<CompleteDialogController>(completeDialogPrefab);
            // With waitForResultDialogs true, Next stays disabled until something calls
            // Interactable(true) on the returned dialog.
            dialog.Setup(onNext, waitForResultDialogs);
            return dialog;
        }

        public CompleteDialogController ShowCompleteNoAdsDialog(Action onNext, bool waitForResultDialogs)
        {
            CompleteDialogController dialog = Show<CompleteDialogController>(completeNoAdsDialogPrefab);
            dialog.Setup(onNext, waitForResultDialogs);
            return dialog;
        }

        public ReviewDialogController ShowReviewDialog()
        {
            ReviewDialogController dialog = Show<ReviewDialogController>(reviewDialogPrefab);
            // Counted before the caller gets the dialog, so a caller checking ResultDialogCount
            // right away sees this dialog included; a hide event that never comes leaves the count
            // above zero.
            ResultDialogCount++;
            dialog.OnDialogHideAsObservable().Subscribe(_ => ResultDialogCount--);
            return dialog;
        }

        public HintGetDialogController ShowHintGetIconDialog(int count)
        {
            TextManager textManager = TextManager.Instance;
            HintGetDialogController dialog = Show<HintGetDialogController>(hintGetDialogPrefab);
            // Both texts are set before Show, so the dialog appears already filled in.
            dialog.TitleText.text = textManager.GetText(TextData.hint_get_title);
            dialog.CountText.text = textManager.GetFormat(TextData.hint_get_count, count);
            ResultDialogCount++;
            dialog.OnHideAsObservable().Subscribe(_ => ResultDialogCount--);
            dialog.Show();
            return dialog;
        }
    }
}
