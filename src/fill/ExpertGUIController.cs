/*
 * Shows the Expert mode screen and, unless Expert is already released, locks it behind a panel
 * that offers a purchase and, on iOS, a review button. ConfigureLockMode runs from Start after the
 * base count display. It wires the panel buttons and the IAP events, then fills in the panel text.
 * Starting a purchase turns off ad resume until a success or failure arrives. An Expert unlock
 * item arriving through ItemInfoObject shows a dialog and hides the panel.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Belravio;
using TelleLor.iOS;
using Belravio.Audio;
using UniRx;

namespace fill
{
    public class ExpertGUIController : BaseModeController
    {
        [SerializeField]
        LockPanelController lockPanelController;

        [SerializeField]
        GameObject halfTransparentMask;

        public override string RootObjectName
        {
            get { return "RootExpert"; }
        }

        protected override void Start()
        {
            base.Start();

            // 昔の支払いユーザー開放対象は解放してもらう
            ConfigureLockMode();
        }

        /// <summary>
        /// Either the stored ReleasedExpert flag or an owned Expert unlock item skips the lock;
        /// otherwise the panel is shown and stays up until UnLock runs.
        /// </summary>
        private void ConfigureLockMode()
        {
            // すでに審査で開放が終了しているので、支払い有りでも開放されない。
            if (PreferenceManager.ReleasedExpert)
            {
                return;
            }

            var itemInfoObject = ItemInfoObject.Instance;
            var mode = StageMode.Expert;

            // If the player owns the Expert unlock item, the method returns here and the mode
            // stays open.
            if (itemInfoObject.HasAreaUnlockItem(mode))
            {
                // 支払開放済みの場合はアプリ審査開放を透過する.
                if (itemInfoObject.HasAreaUnlockItem(mode) || PreferenceManager.ReleasedExpert)
                {
                    return;
                }
            }

            // エキスパートはロック状態で表示する
            // iOSの場合は審査通オート時に限り、レビューさせた後1押し強制解放するまでレビューで停止
            Lock();

            var textManager = TextManager.Instance;
            var audioManager = AudioManager.Instance;

            string currentPrice = "";
            // The price on the purchase button comes from the IAP master entry for Expert.
            var itemElement = CurrentItemElement(mode);
            currentPrice = itemElement.LocalPrice;

            var applicationInfo = ApplicationInfoObject.Instance;

            // TweetはAndroid/GooglePlayの場合は実装しない
            if (RuntimeHelper.IsAndroid || !applicationInfo.IsReleaseMode)
            {
                // On Android, or when the app is not in release mode, the panel type is first set
                // to purchase-only.
                lockPanelController.SetType(LockPanelController.LockPanelType.PurchaseButtonOnly);
            }

            // アプリ内レビューボタン
            lockPanelController.OnClickInsentiveAsObservable().Subscribe(_ =>
            {
                audioManager.PlaySE(Belravio.Audio.SE.se_select);
                // Only iOS does more than play the sound: it opens a store URL, then sets
                // ReleasedExpert so that ConfigureLockMode returns early on later runs, then hides
                // the panel.
                if (RuntimeHelper.IsIOS)
                {
                    // 2種類のItunesのあるアドレスに同時に渡して、Itunesアプリのほうが起動するようにする処理
                    Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
                    PreferenceManager.ReleasedExpert = true;
                    // UnLockはダミー
                    UnLock();
                }
            });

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
            // The failure event carries a product id and a reason; the adapter lambda drops the id
            // and passes only the reason on.
            Observable.FromEvent<System.Action<string, PurchaseFailureReason>, PurchaseFailureReason>(
                h => (s, r) => h(r),
                h => iapManager.OnIAPPurchaseFail += h,
                h => iapManager.OnIAPPurchaseFail -= h)
                .Subscribe(r =>
                {
                    AdWrapper.EnableResume(true);
                }).AddTo(this);
            // A press plays the sound, starts the IAP for the Expert item's IdUnityIAP, and blocks
            // ad resume until one of the two handlers above runs.
            lockPanelController.OnClickPusrchaseAsObservable().Subscribe(_ =>
            {
                audioManager.PlaySE(Belravio.Audio.SE.se_select);
                iapManager.Purchase(itemElement.IdUnityIAP);
                AdWrapper.EnableResume(false);
            });

            // InsentiveAndPurchaseButton leaves the buttons as they are, so the purchase-only type
            // set above still holds.
            lockPanelController.SetType(LockPanelController.LockPanelType.InsentiveAndPurchaseButton)
                .SetTitleText(textManager.GetFormat(TextData.mode_locked_title))
                .SetMessageText(GetReviewText())
                .SetInsenticeButtonLabel(GetInsenticeButtonText())
                .SetPurchaseButtonLabelAndColor(textManager.GetText(TextData.mode_lock_panel_charenge_now), currentPrice, mode.GetModeColor());

            // 課金解放時のアクション
            // The panel closes when an unlock item for this mode arrives. AddTo removes the event
            // handler when this object is destroyed.
            Observable.FromEvent<StageMode>(
                h => itemInfoObject.OnAreaUnlockItemChange += h,
                h => itemInfoObject.OnAreaUnlockItemChange -= h)
                .Where(item => item == mode)
                .Subscribe(item =>
                {
                    DialogManager.Instance.ShowInfoDialog(textManager.GetFormat(TextData.purchase_unlock_item_success, item), string.Empty, false);
                    UnLock();
                }).AddTo(this);
        }

        /// <summary>
        /// Picks the panel message. isFirstStep holds when the stored review count equals
        /// NeverShowReviewCount. The remote setting key is "IsRelease_" plus the bundle version
        /// with its dots removed, so 1.2.3 gives IsRelease_123. The iOS message is used only on iOS
        /// when isFirstStep is false and that setting is true. Every other case gets the generic
        /// message, which names Expert, the mode it needs and the required clear count.
        /// </summary>
        private static string GetReviewText()
        {
            var textManager = TextManager.Instance;
            // レビュー申請2回目に入ったらレビューではなくサイトへ
            bool isFirstStep = PreferenceManager.ReviewControlCount == ReviewDialogController.NeverShowReviewCount;

            bool isRelease = RemoteSettings.GetBool("IsRelease_" + Version.BundleVersion.Replace(".", string.Empty));
            if (RuntimeHelper.IsIOS && !isFirstStep && isRelease)
            {
                // 審査完了まんま記載のテキスト表示
                return textManager.GetFormat(TextData.ios_expert_locked_message, GameConst.ModeReleaseCompleteCount);
            }

            return textManager.GetFormat(TextData.mode_locked_messsage,
                                         StageMode.Expert.GetName(),
                                            StageMode.Expert.GetNecessaryUnlockMode().GetName(),
                                            GameConst.ModeReleaseCompleteCount);
        }

        /// <summary>
        /// Shows the panel together with the dimming mask; UnLock reverses both.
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

        /// <summary>
        /// Android gets the tweet label, iOS gets the review label, and any other platform gets an
        /// empty label.
        /// </summary>
        private static string GetInsenticeButtonText()
        {
            var textManager = TextManager.Instance;
            if (RuntimeHelper.IsAndroid)
            {
                return textManager.GetText(TextData.mode_lock_panel_tweet);
            }
            if (RuntimeHelper.IsIOS)
            {
                return textManager.GetText(TextData.mode_lock_panel_review);
            }
            return string.Empty;
        }
    }
}
