/*
 * Slides a hint-reward dialog in from the side and reports when it closes. Awake parks it offset
 * to the right, and Show tweens it to x 0 with a sound and a haptic pulse. The OK button calls
 * Hide, which plays a sound, emits once on the hide subject, completes it and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using Belravio;
using Belravio.Audio;

public class HintGetDialogController : MonoBehaviour {
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text countText;
    [SerializeField]
    private RectTransform iconHint;
    [SerializeField]
    private Button okButton;
    private Subject<Unit> onHideSubject = new Subject<Unit>();
    private float fadeInDuration = 0.2f;
    /// <summary>
    /// Start offset used by Awake; Show moves only x, so the y of 0 set here stays.
    /// </summary>
    private static readonly Vector2 positionHide = new Vector2(320, 0);
    private static readonly float destinationX = 0;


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

    public RectTransform RectTransform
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
        // OutBack overshoots past x 0 and settles back within the 0.2 seconds.
        RectTransform
            .DOLocalMoveX(destinationX, fadeInDuration, false)
            .SetEase(Ease.OutBack);

        AudioManager.Instance.PlaySE(SE.se_get_hint);
        HapticFeedback.Generate(Haptic.FeedBackType.NortificationSuccess);
    }

    public void Hide()
    {
        AudioManager.Instance.PlaySE(SE.se_select);

        // Callers must subscribe before Hide runs; because the subject completes right after, each
        // subscriber sees one value and then completion.
        onHideSubject.OnNext(Unit.Default);
        onHideSubject.OnCompleted();
        Destroy(gameObject);
    }


    public IObservable<Unit> OnHideAsObservable()
    {
        return onHideSubject;
    }
}
