/*
 * Info dialog that slides in from the right like the hint dialog but adds a message text. Awake
 * parks it at x 320, and Show tweens it to x 0 with a sound and a haptic pulse. OK calls Hide,
 * which plays a sound and destroys the object without notifying anyone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Belravio;
using Belravio.Audio;

public class UpdateInfoDialogController : MonoBehaviour
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text countText;
    [SerializeField]
    private Text messageText;
    [SerializeField]
    private RectTransform iconHint;
    [SerializeField]
    private Button okButton;

    private readonly float fadeInDuration = 0.2f;

    private static readonly Vector2 positionHide = new Vector2(320, 0);

    private static readonly float destinationX = 0;

    /// <summary>
    /// Title, count and message texts are exposed for callers to fill before Show; the dialog
    /// writes none of them itself.
    /// </summary>
    public Text TitleText
    {
        get
        {
            return titleText;
        }
    }

    public Text CountText
    {
        get
        {
            return countText;
        }
    }

    public Text MessageText
    {
        get
        {
            return messageText;
        }
    }


    /// <summary>
    /// Private here, so only this class moves the dialog.
    /// </summary>
    private RectTransform RectTransform
    {
        get
        {
            return this.transform as RectTransform;
        }
    }

    private void Awake()
    {
        transform.localPosition = positionHide;
    }

    private void Start()
    {
        okButton.OnClickAsObservable().
            Subscribe(_ =>
            {
                Hide();
            });
    }


    public void Show()
    {
        RectTransform
            .DOLocalMoveX(destinationX, fadeInDuration, false)
            .SetEase(Ease.OutBack);

        AudioManager.Instance.PlaySE(SE.se_get_hint);
        HapticFeedback.Generate(Haptic.FeedBackType.NortificationSuccess);
    }

    public void Hide()
    {
        AudioManager.Instance.PlaySE(SE.se_select);
        Destroy(gameObject);
    }
}
