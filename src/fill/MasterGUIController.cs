/*
 * Shows the Master mode screen locked behind a purchase-only panel, unless ReleasedMaster is
 * stored or the Master unlock item is owned. ConfigureLockMode runs from Start after the base
 * count display. It shows the panel and mask, wires the purchase button and the IAP result events,
 * and fills in the panel text. When a Master unlock item arrives, it shows a success dialog and
 * hides the panel. Unlike Expert, this screen offers no review button.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Belravio;
using TelleLor;
using TelleLor.iOS;
using Belravio.Audio;
using UniRx;

namespace fill
{
    public class MasterGUIController : BaseModeController
    {
        [SerializeField]
        LockPanelController lockPanelController;

        [SerializeField]
        GameObject halfTransparentMask;

        public override string RootObjectName
        {
            get { return "RootMaster"; }
        }

        protected override void Start()
        {
            base.Start();

            ConfigureLockMode();
        }

        /// <summary>
        /// Leaves the mode open with no panel when the release flag is stored; otherwise it checks
        /// ownership next.
        /// </summary>
        private void ConfigureLockMode()
        {
            // すでに審査で開放が終了しているので、支払い有りでも開放されない。
            if (PreferenceManager.ReleasedMaster)
            {
                return;
            }

            // An owned Master unlock item also leaves the mode open with no panel shown.
            var itemInfoObject = ItemInfoObject.Instance;
            var mode = StageMode.Master;

            // マスターはロック状態で表示する
            if (itemInfoObject.HasAreaUnlockItem(mode) || PreferenceManager.ReleasedMaster)
            {
                return;
            }

            Lock();
            var textManager = TextManager.Instance;

            // The purchase button shows the local price of the Master entry in the IAP master, and
            // a press buys that entry's IdUnityIAP.
            var itemElement = CurrentItemElement(mode);
            string currentPrice = itemElement.LocalPrice;

            // アプリ内課金ボタン
            var iapManager = IAPManager.Instance;
            // Ads are allowed to resume again after a purchase, whether it succeeds or fails. The
            // handlers leave the manager when this object is destroyed.
            Observable.FromEvent<string>(
                h => iapManager.OnIAPPurchaseSuccess += h,
                h => iapManager.OnIAPPurchaseSuccess -= h)
                .Subscribe(s =>
                {
                    AdWrapper.EnableResume(true);
                }).AddTo(this);
            // The failure event passes a product id and a reason; the adapter forwards only the
            // reason.
            Observable.FromEvent<System.Action<string, PurchaseFailureReason>, PurchaseFailureReason>(
                h => (s, r) => h(r),
                h => iapManager.OnIAPPurchaseFail += h,
                h => iapManager.OnIAPPurchaseFail -= h)
                .Subscribe(r =>
                {
                    AdWrapper.EnableResume(true);
                }).AddTo(this);
            // Starting a purchase blocks ad resume, and the success or failure handler above turns
            // it back on.
            lockPanelController.OnClickPusrchaseAsObservable().Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(Belravio.Audio.SE.se_select);
                iapManager.Purchase(itemElement.IdUnityIAP);
                AdWrapper.EnableResume(false);
            });

            // The message names Master, the mode that must be cleared first and the required clear
            // count, using the shared mode_locked_messsage text.
            lockPanelController.SetType(LockPanelController.LockPanelType.PurchaseButtonOnly)
                .SetTitleText(textManager.GetFormat(TextData.mode_locked_title))
                .SetMessageText(textManager.GetFormat(TextData.mode_locked_messsage,
                                                        mode.GetName(),
                                                        mode.GetNecessaryUnlockMode().GetName(),
                                                        GameConst.ModeReleaseCompleteCount))
                .SetPurchaseButtonLabelAndColor(textManager.GetText(TextData.mode_lock_panel_charenge_now), currentPrice, mode.GetModeColor());


            // 課金解放時のアクション
            // The panel closes when a Master unlock item arrives; the subscription ends when this
            // object is destroyed.
            Observable.FromEvent<StageMode>(
                h => itemInfoObject.OnAreaUnlockItemChange += h,
                h => itemInfoObject.OnAreaUnlockItemChange -= h)
                .Where(item => item == mode)
                .Subscribe(item =>
                                {
                                    // The success dialog text is formatted with the mode value
                                    // itself, and the dialog is shown before the panel is hidden.
                                    DialogManager.Instance.ShowInfoDialog(textManager.GetFormat(TextData.purchase_unlock_item_success, item), string.Empty, false);
                                    UnLock();
                                }).AddTo(this);
        }

        /// <summary>
        /// Shows the lock panel and the dimming mask together; UnLock hides both.
        /// </summary>
        void Lock()
        {
            lockPanelController.Show();
            halfTransparentMask.SetActive(true);
        }

        void UnLock()
        {
            lockPanelController.Hide();
            halfTransparentMask.SetActive(false);
        }
    }
}
