/*
 * Drives the in-game HUD: the stage labels, the hint counter, and the menu, hint and free-hint
 * buttons. Each button first checks GameController.IsEnableGUI and pauses the controller before
 * opening a dialog. The per-stage hint budget countHint is recomputed from
 * GameController.CountPanel whenever GameManager reports a new stage number. Every hint path ends
 * in the private ShowHint, which spends one from that budget and asks GameController to reveal
 * panels. Hints come from a stored hint item or, through the free-hint dialog, from a rewarded
 * video, and a coroutine blinks the hint button every 20 seconds until a hint is used, the budget
 * runs out or the stage completes.
 */
using System;
using System.Collections;
using Belravio;
using Belravio.Audio;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

namespace fill
{
	public class GameGUIController : MonoBehaviour 
	{
	    /// <summary>
	    /// Seconds between blink attempts; the first blink happens only after a full interval.
	    /// </summary>
	    private static readonly float BlinkIntervalSec = 20;

	    [SerializeField]
		private Text modeText;
		[SerializeField]
		private Text stageText;
		[SerializeField]
		private Text hintCountText;

	    [SerializeField]
	    private Button menuButton;
		[SerializeField]
		private Button freeHintButton;
		[SerializeField]
		private Button hintButton;

	    [SerializeField]
	    private Animator buttonHintAnimator;

		[SerializeField]
		private GameObject objDialogMenu;
        [SerializeField]
        private GameObject objDialogVideoAd;

		/// <summary>
		/// Hints still allowed on this stage; both hint buttons refuse with a sound once it reaches
		/// zero.
		/// </summary>
		private int countHint;

		/// <summary>
		/// Loaded from the saved preference for each stage and cleared for good after the first
		/// hint use.
		/// </summary>
		private bool isBlinkHint;

	    private string playStageModeName = null;
	    private int playStageLevel;
	    private int playStageNumber;

        private IEnumerator blinkHint;

	    /// <summary>
	    /// Labels and hint count are drawn once here, then refreshed through the GameManager and
	    /// ItemInfoObject events.
	    /// </summary>
	    private void Start()
		{
			SetUpGUIEvents();
			UpdateStageInfo();
			UpdateHintInfo();

			GameManager.Instance.OnPlayStageNumberUpdate += UpdateStageInfo;
			GameController.Instance.OnStageComplete += OnStageComplete;

			ItemInfoObject.Instance.OnHintCountChange += OnUpdateHintInfo;
		}

	    private void OnDisable()
	    {
		    GameManager gameManager = GameManager.Instance;
		    // GameManager is checked with Unity's object test because it may already be destroyed
		    // during scene teardown.
		    if (gameManager)
		    {
			    gameManager.OnPlayStageNumberUpdate -= UpdateStageInfo;
		    }

		    ItemInfoObject.Instance.OnHintCountChange -= OnUpdateHintInfo;
		}

	    private void SetUpGUIEvents()
	    {
		    menuButton.OnClickAsObservable().Subscribe(_ => OnClickMenu());
		    freeHintButton.OnClickAsObservable().Subscribe(_ => OnClickFreeHint());
		    // Presses within 1000 ms of an accepted press are dropped, so one hint item cannot be
		    // spent twice by a quick double tap.
		    hintButton.OnClickAsObservable()
		              .ThrottleFirst(TimeSpan.FromMilliseconds(1000))
		              .Subscribe(_ => OnClickHint());
	    }

	    /// <summary>
	    /// Runs at start and on every stage number change, so labels, blink loop and hint budget
	    /// all follow the new stage.
	    /// </summary>
	    private void UpdateStageInfo()
		{
			GameManager gameManager = GameManager.Instance;
			
			playStageModeName = StageModeExtension.GetName(gameManager.PlayStageMode);
			playStageLevel = gameManager.PlayStageLevel;
			playStageNumber = gameManager.PlayStageNumber;
			
			modeText.text = playStageModeName;
			stageText.text = $"Level {playStageLevel} - {playStageNumber}";
			stageText.color = ColorUtil.GetStageColor(gameManager.PlayStageMode, playStageLevel);

			buttonHintAnimator.enabled = false;
			
			isBlinkHint = PreferenceManager.EnableHintBlink;
			StartBlinkHintLoop();

			int panelCount = GameController.Instance.CountPanel;
			// One hint per five panels, rounded up: 23 panels give ceil(4.6) = 5 hints and 10
			// panels give 2.
			countHint = (int)Math.Ceiling(panelCount / 5d);
		}

		/// <summary>
		/// Pauses play and opens the video-ad offer; the video starts only if the player confirms
		/// through OnClickShowVideoAd.
		/// </summary>
		public void OnClickFreeHint()
		{
			if (!GameController.Instance.IsEnableGUI())
			{
				return;
			}

			if (countHint <= 0)
			{
				AudioManager.Instance.PlaySE(SE.se_button_no_hint);
				return;
			}
			
			GameController.Instance.SetPause(true);

            objDialogVideoAd.SetActive(true);
		}

		public void OnClickHint()
		{
			if (!GameController.Instance.IsEnableGUI())
			{
				return;
			}

			if (countHint <= 0)
			{
				AudioManager.Instance.PlaySE(SE.se_button_no_hint);
				return;
			}
			
			AudioManager.Instance.PlaySE(SE.se_select);
			GameController.Instance.SetPause(true);

		    // With a stored item, one is spent and saved before the hint plays; otherwise the shop
		    // opens and play resumes only when the shop dialog is destroyed.
		    ItemInfoObject itemInfo = ItemInfoObject.Instance;
		    if (itemInfo.HasHintItemCount)
		    {
			    itemInfo.ConsumeHintItem();
		        itemInfo.Save();
		        
			    ShowHint();
		    }
		    else
		    {
			    ShopDialog shopDialog = DialogManager.Instance.ShowShopDialog();
			    shopDialog.OnDestroyAsObservable()
				    .Subscribe(_ => GameController.Instance.SetPause(false));
		    }
		}

		public void OnClickMenu()
		{
			if (!GameController.Instance.IsEnableGUI())
			{
				return;
			}

			AudioManager.Instance.PlaySE(SE.se_select);
			GameController.Instance.SetPause(true);
            objDialogMenu.SetActive(true);
		}

		public void OnClickMenuResume()
		{
			AudioManager.Instance.PlaySE(SE.se_select);
            objDialogMenu.SetActive(false);
			GameController.Instance.SetPause(false);
		}

		/// <summary>
		/// Unlike OnClickMenuTop, this sets the main page to the current mode before loading the
		/// main scene.
		/// </summary>
		public void OnClickMenuSelectStage()
		{
			AudioManager.Instance.PlaySE(SE.se_select);
            GameController.Instance.SetPause(true);
			GameManager.Instance.MainPageIndex = StageModeExtension.GetPageIndex(GameManager.Instance.PlayStageMode);
            SceneHelper.LoadMainScene();
		}

		public void OnClickMenuTop()
		{
			AudioManager.Instance.PlaySE(SE.se_select);
            GameController.Instance.SetPause(true);
			SceneHelper.LoadMainScene();
		}

	    public void OnClickShowVideoAd()
	    {
		    AudioManager.Instance.PlaySE(SE.se_select);
		    objDialogVideoAd.SetActive(false);
		    // Play resumes before the video is requested; the reward later triggers ShowHint.
		    GameController.Instance.SetPause(false);
		    ShowVideoHint();
	    }
        
        private void ShowVideoHint()
        {
	        VideoAdListener listener = AdWrapper.RewardListener;

	        DialogManager dialogManager = DialogManager.Instance;
	        GameManager gameManager = GameManager.Instance;

	        // All ad subscriptions for this request go into one container, disposed when the ad
	        // closes so they do not pile up across requests.
	        CompositeDisposable compositeDisposable = new CompositeDisposable();
	        listener.OnAdClosedAsObservable()
	                .Subscribe(c => compositeDisposable.Dispose())
	                .AddTo(compositeDisposable);
	        
	        listener.OnAdOpeningAsObservable()
	                .Subscribe(c =>
	                           {
		                           AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_begin_reward_movie_hint,
		                                                       gameManager.PlayStageMode,
		                                                       gameManager.PlayStageLevel + 1,
		                                                       gameManager.PlayStageNumber + 1);
	                           })
	                .AddTo(compositeDisposable);

	        // First() limits the reward to a single hint per video, and ObserveOnMainThread runs
	        // the handler on Unity's main thread.
	        listener.OnAdRewardedAsObservable()
	                .ObserveOnMainThread()
	                .First()
	                .Subscribe(c =>
	                           {
		                           ShowHint();

		                           AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_watched_reward_movie_hint,
		                                                       gameManager.PlayStageMode,
		                                                       gameManager.PlayStageLevel + 1,
		                                                       gameManager.PlayStageNumber + 1);
	                           })
	                .AddTo(compositeDisposable);

	        // Item1 false shows the no-stock message and Item2 false shows the skip message; when
	        // both are true nothing is shown here.
	        AdWrapper.ObservableReward()
	                 .Subscribe(t =>
	                            {
		                            bool isNotNoStock = t.Item1;
		                            bool isNotSkip    = t.Item2;
		                            if (!isNotNoStock)
		                            {//在庫無しだった
			                            dialogManager.ShowInfoFailMovieHintByNoStockDialog();
			                            return;
		                            }

		                            if (!isNotSkip)
		                            {//スキップして終えた
			                            dialogManager.ShowInfoFailMovieHintbySkipDialog();
			                            return;
		                            }
	                            })
	                 .AddTo(compositeDisposable);
	        
	        AdWrapper.ShowReward();
        }

	    private static void OnClickHandler()
	    {
		    GameManager gameManager = GameManager.Instance;
	    }

	    public void OnClickCancelVideoAd()
	    {
		    AudioManager.Instance.PlaySE(SE.se_select);

		    objDialogVideoAd.SetActive(false);

		    GameController.Instance.SetPause(false);
	    }

        /// <summary>
        /// Disables the animator first so no blink is left playing when a new stage starts.
        /// </summary>
        private void StartBlinkHintLoop()
        {
            buttonHintAnimator.enabled = false;

            // A loop still running from the previous stage is stopped first.
            if (blinkHint != null)
            {
                StopCoroutine(blinkHint);
            }
            blinkHint = BlinkHint();
            StartCoroutine(blinkHint);
        }

        private void StopBlinkLoop()
        {
            StopCoroutine(blinkHint);
            blinkHint = null;
        }

        /// <summary>
        /// Checks the conditions only after each wait, so a loop started with blinking disabled
        /// still waits one interval before ending.
        /// </summary>
        private IEnumerator BlinkHint()
        {
            while (true)
            {
                yield return new WaitForSeconds(BlinkIntervalSec);

                if (!isBlinkHint)
                {
                    yield break;
                }

                if (countHint == 0)
                {
                    yield break;
                }

                buttonHintAnimator.enabled = true;
                // Restarts the blink clip from its beginning on every pass.
                buttonHintAnimator.Play("BlinkButtonHint", 0, 0.0f);
            }
        }

	    private void OnUpdateHintInfo(ItemInfoObject.IntPair hintPair)
	    {
		    UpdateHintInfo();
	    }

	    private void OnStageComplete()
	    {
		    StopBlinkLoop();
	    }

		/// <summary>
		/// ヒント情報のUI更新
		/// </summary>
	    private void UpdateHintInfo()
	    {
		    ItemInfoObject itemInfo = ItemInfoObject.Instance;
		    if (itemInfo.HasHintItemCount)
		    {
				hintCountText.text = itemInfo.HintItemCount.ToString();
		    }
		    else
		    {
			    // A plus sign replaces the count when no hint items are held.
			    hintCountText.text = "+";
		    }
	    }

	    private void ShowHint()
	    {
            // Storing false in preferences stops blinking in later stages as well.
            isBlinkHint = false;
            PreferenceManager.EnableHintBlink = isBlinkHint;

		    buttonHintAnimator.enabled = false;
			
		    // The budget is spent before GameController reveals the panels, so a further hint
		    // request sees the reduced count.
		    countHint--;
		    UpdateHintInfo();

		    GameController.Instance.ShowHint();
	    }
    }
}
