/*
 * Shop screen offering hint products, a remove-ads product, a rewarded-video hint and, outside
 * Android, a restore button. Start wires buttons and events, fills the hint cells from the item
 * master, and passes false to AdWrapper.EnableResume; Cancel passes true before destroying the
 * dialog. Purchases go through IAPManager, and the dialog learns their results only through
 * ItemInfoObject events, which update the hint count label and hide the remove-ads button. The
 * video path builds a set of subscriptions for each showing that ends when the ad closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Belravio;
using fill;
using Belravio.Audio;

public class ShopDialog : MonoBehaviour
{
    [SerializeField]
    private IAPItemMaster itemMaster;

    [SerializeField]
    private Button restoreButton;

    [SerializeField]
    private Text restoreButtonLabel;

    [SerializeField]
    private Button cancelButton;

    [SerializeField]
    private Text hintText;

    [SerializeField]
    private ShopItemTitleSubCell removeAdsItemButton;

    [SerializeField]
    private ShopItemCell movieHintItemButton;

    [SerializeField]
    private List<ShopItemCell> hintItemButtonList;

    /// <summary>
    /// Set just before Destroy so ShowMovieHint ignores taps that arrive before Unity removes the
    /// object at the end of the frame.
    /// </summary>
    private bool isDestroy = false;

    // Use this for initialization
    void Start()
    {
        SetUpEvents();
        SetUpIds();

        AdWrapper.EnableResume(false);
    }

    /// <summary>
    /// Gives each hint cell, in order, the product id, price and name of a hint item of the master.
    /// </summary>
    private void SetUpIds()
    {
        // Index is the position within the filtered hint items, not within the whole master, so
        // the first hint item goes to the first cell wherever it sits in the master.
        var hintItems = itemMaster
            .Where(item => item.Category == IAPItemMaster.ItemElement.ItemCategory.Hint)
            .Select((item, index) => new { Index= index, Item= item });
        foreach (var hint in hintItems)
        {
            // The list needs at least as many cells as hint items or this index throws; extra
            // cells keep their serialized id and the empty texts set in their Awake.
            var cell = hintItemButtonList[hint.Index];
            cell.PurchaseItemId = hint.Item.IdUnityIAP;
            cell.LocalizedPrice = hint.Item.LocalPrice;
            cell.LocalProductName = hint.Item.Name;
        }
    }

    void SetUpEvents()
    {
        var itemInfo = ItemInfoObject.Instance;
        var iapManager = IAPManager.Instance;
        var dialogManger = DialogManager.Instance;
        var textManager = TextManager.Instance;

        // The label starts from the current count; afterwards only change events update it.
        hintText.text = itemInfo.HintItemCount.ToString();
        // Both ItemInfoObject event subscriptions are tied to this component with AddTo, so they
        // are removed from ItemInfoObject when the dialog is destroyed.
        Observable.FromEvent<ItemInfoObject.IntPair>(
            h => itemInfo.OnHintCountChange += h,
            h => itemInfo.OnHintCountChange -= h).
            Subscribe(intPair =>
            {
                AudioManager.Instance.PlaySE(SE.se_get_hint);
                dialogManger.ShowInfoHintAddDialog(intPair.Before, intPair.After);
                hintText.text = intPair.After.ToString();
            }).
            AddTo(this);

        // 広告削除ボタン. 現状はremoveAdsだけなので、ベタ書き
        removeAdsItemButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                // The remove-ads cell's id comes from its serialized field; SetUpIds never touches
                // it.
                iapManager.Purchase(removeAdsItemButton.PurchaseItemId);
            });

        cancelButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                AdWrapper.EnableResume(true);
                DestroyWithFlag();
            });

        if(RuntimeHelper.IsAndroid)
        {
            // この切り分けは参考文書を照らし合わせると、恐らく決済の仕組上の問題。
            // アップル公式に記載は無かった
            // https://developer.apple.com/jp/app-store/restoring-purchases/
            restoreButton.SetActive(false);
        }
        else
        {
            restoreButtonLabel.text = textManager[TextData.restore_button_text];
            restoreButton.OnClickAsObservable().
                Subscribe(_ =>
                {
                    AudioManager.Instance.PlaySE(SE.se_select);
                    // A false result does nothing, so the button stays available for another try.
                    iapManager.Restore(result =>
                    {
                        if (result)
                        {
                            NativeUtilsPlugin.Alert(textManager[TextData.restore_success_title], textManager[TextData.restore_success_message]);

                            // 成功したら復元ボタンを消す(一回しか押せないように)
                            restoreButton.SetActive(false);
                        }
                    });
                });
        }

        // IAPManagerで課金購入を実行後、非同期にストアに問い合わせしていて、
        //　ItemInfoObjectの更新が遅い or 更新後にShopDialog側が購読を開始しているいるかもしれない時のための購読開始
        if (itemInfo.HasRemoveAdsItem)
        {
            // 広告削除を既に購入済みならボタン自体を消す
            HideRemoveAdsButton();
        }
        else
        {
            // 購読開始してないので、購読開始してからRemoveAdsを購入したら隠す処理を呼ばないといけない
            Observable.FromEvent<bool>(
                h => itemInfo.OnRemoveAdsChange += h,
                h => itemInfo.OnRemoveAdsChange -= h).
                Subscribe(hasRemoveAds =>
                {
                    // Events reporting false are ignored; the button is hidden only on a change to
                    // true.
                    if (hasRemoveAds)
                    {
                        AudioManager.Instance.PlaySE(SE.se_select);
                        dialogManger.ShowInfoDialog(
                        TextManager.Instance.GetText(
                            TextData.purchase_remove_ads_success), string.Empty, false);

                        HideRemoveAdsButton();
                    }
                }).
                AddTo(this);
        }

        // ヒント動画ボタン
        movieHintItemButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                ShowMovieHint();
            });

        // ヒント購入ボタン
        hintItemButtonList.ForEach(shopItemCell =>
        {
            shopItemCell.OnClickAsObservable().
                Subscribe(_ =>
                {
                    AudioManager.Instance.PlaySE(SE.se_select);
                    // Each lambda captures its own cell and reads the id at click time, so a tap
                    // buys whatever id that cell holds then.
                    iapManager.Purchase(shopItemCell.PurchaseItemId);
                }
            );
        });
    }


    private void HideRemoveAdsButton()
    {
        removeAdsItemButton.SetActive(false);
    }

    /// <summary>
    /// ヒントアイテムを取得する広告.
    /// 失敗時はそれぞれのメッセージを出すように処理
    /// </summary>
    private void ShowMovieHint()
    {
        if (isDestroy)
        {
            return;
        }

        var listener = AdWrapper.RewardListener;
        var dialogMgr = DialogManager.Instance;
        var gameInfo = GameManager.Instance;

        // Collects every subscription made for this one showing so the close handler can remove
        // them all, itself included.
        var disposable = new CompositeDisposable();

        
        listener.OnAdClosedAsObservable().
            Subscribe(_ =>
            {
                disposable.Dispose();
            }).AddTo(disposable);

        // 開始
        listener.OnAdOpeningAsObservable().
            Subscribe(_ =>
            {
                // In the Game scene the event carries the stage mode plus level and number each
                // increased by one, so a level of 0 is logged as 1; in other scenes it carries no
                // stage data.
                if (SceneHelper.CurrentSceneName == "Game")
                {
                    AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_begin_reward_movie_hint, gameInfo.PlayStageMode, gameInfo.PlayStageLevel + 1, gameInfo.PlayStageNumber + 1);
                }
                else
                {
                    AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_begin_reward_movie_hint);
                }
            }).AddTo(disposable);

        // 報酬獲得成功
        listener.OnAdRewardedAsObservable().
            ObserveOnMainThread().
            First().
            Subscribe(_ =>
            {
                // First limits the grant to one hint per showing even if the listener reports a
                // reward more than once.
                var itemInfo = ItemInfoObject.Instance;
                itemInfo.AddHintItem(1);
                itemInfo.Save();

                if (SceneHelper.CurrentSceneName == "Game")
                {
                    AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_watched_reward_movie_hint,
                        gameInfo.PlayStageMode, gameInfo.PlayStageLevel + 1, gameInfo.PlayStageNumber + 1);
                }
                else
                {
                    AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_watched_reward_movie_hint);
                }
            }).
            AddTo(disposable);

        // 報酬ゲット or 失敗時の処理
        AdWrapper.ObservableReward().
            ObserveOnMainThread().
            Subscribe(t=>
            {
                // Not shown leads to the no-stock dialog, shown without reward to the skip dialog;
                // when both are true nothing is displayed here because the grant is handled above.
                var isShown = t.Item1;
                var isRewarded = t.Item2;

                // 失敗時はメッセージを出す
                // 失敗メッセージはisShownとisRewardedの値
                if (!isShown)
                {
                    dialogMgr.ShowInfoFailMovieHintByNoStockDialog();
                }
                else if (!isRewarded)
                {
                    dialogMgr.ShowInfoFailMovieHintbySkipDialog();
                }
            }).
            AddTo(disposable);

            // Called last so every subscription above is in place before the ad can raise events.
            AdWrapper.ShowReward();
    }

    private void DestroyWithFlag()
    {
        isDestroy = true;
        Destroy(this.gameObject);
    }
}
