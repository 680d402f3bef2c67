/*
 * Review prompt whose three buttons all play the select sound and close the dialog. Review opens
 * the platform's store page and, like Never, stores NeverShowReviewCount in
 * PreferenceManager.ReviewControlCount; Later closes without touching that count. Closing emits
 * one value on the hide stream, completes it and destroys the object.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Belravio;
using Belravio.Audio;
using fill;

public class ReviewDialogController : MonoBehaviour
{
    /// <summary>
    /// 今後一切レビュー表示をしない
    /// </summary>
    public static readonly int NeverShowReviewCount = -1;

    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Button reviewButton;

    [SerializeField]
    private Button neverButton;

    [SerializeField]
    private Button laterButton;

    [SerializeField]
    private Text reviewButtonLabel;

    [SerializeField]
    private Text neverButtonLabel;

    [SerializeField]
    private Text laterButtonLabel;


    private readonly Subject<Unit> onDialogHideObservable = new Subject<Unit>();

    void Start()
    {
        var textManager = TextManager.Instance;
        // Labels are loaded from TextManager in Start, so any text set on these components
        // beforehand is overwritten.
        titleText.text = textManager[TextData.review_dialog_title];
        messageText.text = textManager[TextData.review_dialog_message];
        reviewButtonLabel.text = textManager[TextData.review_dialog_button_review];
        neverButtonLabel.text = textManager[TextData.review_dialog_button_naver];
        laterButtonLabel.text = textManager[TextData.review_dialog_button_later];

        reviewButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                // On a platform that is neither Android nor iOS no page opens, but the count is
                // still set and the dialog still closes.
                if (RuntimeHelper.IsAndroid)
                {
                    Application.OpenURL("market://details?id=com.example.fill");
                }
                else if (RuntimeHelper.IsIOS)
                {
                    Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
                }

                PreferenceManager.ReviewControlCount = NeverShowReviewCount;
                Hide();
            });

        neverButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                PreferenceManager.ReviewControlCount = NeverShowReviewCount;
                Hide();
            });

        laterButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                AudioManager.Instance.PlaySE(SE.se_select);
                Hide();
            });
    }


    public IObservable<Unit> OnDialogHideAsObservable()
    {
        return onDialogHideObservable;
    }

    /// <summary>
    /// 処理後すぐに表示したので、ボタンがうっかり押されることを防ぐため。
    /// </summary>
    /// <param name="enable"></param>
    public void Interactable(bool enable)
    {
        // All three buttons share one state, so a caller can block every choice and later release
        // them with a single call.
        reviewButton.interactable = enable;
        neverButton.interactable = enable;
        laterButton.interactable = enable;
    }


    private void Hide()
    {
        // Subscribers must attach before a button is pressed; after Hide the subject is completed
        // and the object destroyed.
        onDialogHideObservable.OnNext(Unit.Default);
        onDialogHideObservable.OnCompleted();
        Destroy(gameObject);
    }
}
