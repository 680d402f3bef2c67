/*
 * Runs one stage of play. StartGame builds the board through StageCreator, resets the path history
 * and timer, and stays in Ready until CallbackFinishStartAnimation switches to Play. In Play,
 * Update passes single-finger touches to HandleTouch, which gives each newly entered panel the
 * shared historyPanel list and calls GameComplete once that list holds CountPanel entries.
 * GameComplete records the clear and raises OnStageComplete. CallbackFinishCompleteAnimation may
 * then show an interstitial before StageFinish opens the result, review and hint-reward dialogs.
 * Next either builds the following stage in this scene or loads the main scene, and hints reveal
 * panels in OrderNum order, resuming where the last hint stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Belravio.Audio;
using Belravio;
using UnityEngine;
using UniRx;
using Random = System.Random;

namespace fill
{
    /// <summary>
    /// Per-scene singleton; GameGUIController reaches it through Instance for CountPanel, pause
    /// control and hints.
    /// </summary>
    public class GameController : TelleLor.Singleton<GameController>
    {
        /// <summary>
        /// Sentinel stored in PreferenceManager.ReviewControlCount: while the count equals -1,
        /// StageFinish stops counting and never requests a review.
        /// </summary>
        private static readonly int ReviewControllCountNever = -1;
        /// <summary>
        /// Stage clears between review requests: a stored count of 19 becomes 20 on the next clear,
        /// which shows the review and resets the count to 0.
        /// </summary>
        private static readonly int ReviewRequestByNumberOfPlayingGames = 20;

        [SerializeField]
        private GameCamera gameCamera;

        [SerializeField]
        private GameObject objParent;

        [SerializeField]
        private GameObject prefbPanel;

        [SerializeField]
        private UIParticleSystem uiParticleSystem;

        private readonly StageCreator stageCreator = new StageCreator();
        private readonly PlayingTime playingTime = new PlayingTime();
        private int consumeHintPerGame;
        private Panel currentPanel;
        /// <summary>
        /// Ordered path of panels the player has filled; panels append to it through UpdatePanel,
        /// and its Count is compared with CountPanel to detect completion.
        /// </summary>
        private List<Panel> historyPanel;
        private State state;
        /// <summary>
        /// Read from the saved complete states before play starts, so StageFinish can tell a first
        /// clear from a replay.
        /// </summary>
        private bool isAlreadyCompletedStage = false;
        public event Action OnStageComplete;
        private bool enableHapticFeedback;
        /// <summary>
        /// Next OrderNum a hint will reveal; it starts at 2 in StartGame and survives between hints
        /// within a stage, so each hint continues the chain.
        /// </summary>
        private int hintStartOrder;
        /// <summary>
        /// Panel preceding hintStartOrder in the solution order, passed to the next revealed
        /// panel's ShowHint.
        /// </summary>
        private Panel hintPrevPanel;
        public Color PanelColor { get; private set; }
        /// <summary>
        /// Number of panels in the current stage; filling that many ends the stage, and the GUI
        /// derives its hint budget from it.
        /// </summary>
        public int CountPanel { get; private set; }

        private enum State
        {
            Ready,
            Play,
            Pause,
            Hint,
            Complete
        }

        /// <summary>
        /// One-time singleton initialisation; StartGame re-randomises PanelColor for every stage.
        /// </summary>
        protected override void Setup()
        {
            PanelColor = ColorUtil.GetRandomColor();
            uiParticleSystem.Parent = DialogManager.Instance.EffectLayer;
            if (RuntimeHelper.IsIOS)
            {
                enableHapticFeedback = RemoteConfigWrapper.GetBool(RemoteConfigConstant.EnableFeatureIOSHaptic);
            }

            // Both subscriptions are tied to this component with AddTo, so they are disposed when
            // it is destroyed and are not duplicated by StartGame.
            AdListener listener = AdWrapper.NextGameListener;
            listener.OnAdOpeningAsObservable()
                    .Subscribe(adCategory =>
                               {
                                   AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_show_interstitial_stage_clear);
                               })
                    .AddTo(this);
            listener.OnAdLeavingApplicationAsObservable()
                    .Subscribe(adCategory =>
                               {
                                   AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_click_interstitial_stage_clear);
                               })
                    .AddTo(this);
        }

        private void Start()
        {
            StartGame(GameManager.Instance.PlayStageNumber);
        }

        public void StartGame(int stageNumber)
        {
            PanelColor = ColorUtil.GetRandomColor();

            GameManager gameManager = GameManager.Instance;
            playingTime.Reset();
            AdWrapper.HideRectangle();

            PreferenceManager.LastPlayMode = gameManager.PlayStageMode;

            // completeStates is indexed from zero while stage numbers start at 1, so stage 1 reads
            // element 0.
            bool[] completeStates = StageModeExtension.GetCompleteState(gameManager.PlayStageMode, gameManager.PlayStageLevel);
            isAlreadyCompletedStage = false;
            isAlreadyCompletedStage = completeStates[stageNumber - 1];

            state = State.Ready;
            historyPanel = new List<Panel>();

            stageCreator.Clear();
            stageCreator.SetStageName(StageModeExtension.GetName(gameManager.PlayStageMode))
                        .SetStageLevel(gameManager.PlayStageLevel)
                        .SetStageNumber(stageNumber)
                        .SetParent(objParent.transform)
                        .SetPrefab(prefbPanel)
                        .Create();

            // CountPanel must be set before the play state is reached, because HandleTouch and the
            // GUI's hint budget both read it.
            CountPanel = stageCreator.CountPanel;
            // The start panel receives the freshly created history list before any touch can add
            // to it.
            stageCreator.StartPanel.SetStartPanel(historyPanel);

            hintStartOrder = 2;
            hintPrevPanel = stageCreator.StartPanel;

            gameCamera.SetCameraView(stageCreator.MatrixPanel);

            // Reopens the one-shot guard in CallbackFinishCompleteAnimation for this stage.
            isFinishCompelteAnimationCalled = false;

            // Picks a BGM other than bgm_top via Random() for each stage.
            var randomBgm = Enum.GetValues(typeof(BGM)).Cast<BGM>().Where(v => v != BGM.bgm_top).ToList().Random();
            AudioManager.Instance.PlayBGM(randomBgm);
            
            AnalyticsWrapper.LogStageEvent(AnalyticsWrapper.StageEventName.play_stage,
                                           gameManager.PlayStageMode,
                                           gameManager.PlayStageLevel,
                                           stageNumber);
        }

        /// <summary>
        /// Touch input is ignored in Ready, Pause, Hint and Complete, so dialogs and hint
        /// animations cannot be disturbed by dragging.
        /// </summary>
        private void Update()
        {
            if (state != State.Play)
            {
                return;
            }

            // Multi-touch is ignored entirely; only a single finger drives the path.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                HandleTouch(touch.position, touch.phase);
            }
        }

        /// <summary>
        /// Converts the touch to world space and tests for a 2D collider there; panels are
        /// recognised by their Panel component.
        /// </summary>
        private void HandleTouch(Vector3 touchPosition, TouchPhase touchPhase)
        {
            if (touchPhase == TouchPhase.Moved || touchPhase == TouchPhase.Began)
            {
                Collider2D col2D = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(touchPosition));
                if (col2D)
                {
                    var panel = col2D.gameObject.GetComponent<Panel>();
                    if (panel)
                    {
                        // Skips panels the finger is still resting on, so UpdatePanel runs once
                        // per panel entered rather than every frame.
                        if (currentPanel != panel)
                        {
                            panel.UpdatePanel(historyPanel, CountPanel, false);
                        }
                        currentPanel = panel;
                    }
                    
                    // Checked only when the touch hits a collider; Complete then stops Update from
                    // handling further touches.
                    if (historyPanel.Count >= CountPanel)
                    {
                        GameComplete();
                    }
                }
            }
            else
            {
                // Any other phase, including Stationary and Ended, forgets the current panel, so
                // touching the same panel again counts as entering it.
                currentPanel = null;
            }
        }

        /// <summary>
        /// Keeps the app's background time out of the stage time logged at clear.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                playingTime.Suspend();
            }
            else
            {
                playingTime.Resume();
            }
        }

        private void GameComplete()
        {
            // Set first so Update stops handling touches before listeners and animations run.
            state = State.Complete;

            if (OnStageComplete != null)
            {
                OnStageComplete();
            }

            AudioManager.Instance.StopBGM();
            AudioManager.Instance.PlaySE(SE.se_clear);

            // Every object tagged Panel in the scene receives CompletePanel.
            var panels = GameObject.FindGameObjectsWithTag("Panel");
            foreach (GameObject onePanel in panels)
            {
                onePanel.GetComponent<Panel>().CompletePanel();
            }
            
            GameManager gameManager = GameManager.Instance;
            
            // Saves the clear for the current mode, level and stage number; StartGame reads these
            // states back into isAlreadyCompletedStage.
            StageModeExtension.UpdateCompleteStates(gameManager.PlayStageMode,
                                                    gameManager.PlayStageLevel,
                                                    gameManager.PlayStageNumber);

            LeaderboardAchievementManager.SubmitLeaderboardCompleteCount();
            LeaderboardAchievementManager.SubmitAchievement(gameManager.PlayStageMode, gameManager.PlayStageLevel);
        }

        /// <summary>
        /// Guards against the completion animation callback running StageFinish more than once for
        /// a stage; StartGame resets it.
        /// </summary>
        private bool isFinishCompelteAnimationCalled = false;
        public void CallbackFinishCompleteAnimation()
        {
            if (isFinishCompelteAnimationCalled)
            {
                return;
            }

            isFinishCompelteAnimationCalled = true;

            // Players whose total clear count is still below the remote-config threshold skip the
            // interstitial.
            if (PreferenceManager.StageCompleteCountOfAll <
                RemoteConfigWrapper.GetLong(RemoteConfigConstant.InitAdFreeTimeNext))
            {
                StageFinish();
            }
            else
            {
                AdWrapper.ShowNextGame();
                // StageFinish runs one frame after the interstitial is requested instead of in the
                // same frame.
                Observable.TimerFrame(1).Subscribe(_ => { StageFinish(); });
            }
        }

        private void StageFinish()
        {
            DialogManager dialogManager = DialogManager.Instance;
            ItemInfoObject itemInfo = ItemInfoObject.Instance;
            GameManager gameManager = GameManager.Instance;
            ApplicationInfoObject applicationInfo = ApplicationInfoObject.Instance;
            
            CompleteDialogController completeDialog;

            bool showReview = false;

            // The stored counter advances once per finished stage unless it holds the never
            // sentinel.
            int reviewControlCount = PreferenceManager.ReviewControlCount;
            if (reviewControlCount != ReviewControllCountNever)
            {
                reviewControlCount++;
                if (reviewControlCount >= ReviewRequestByNumberOfPlayingGames)
                {
                    showReview = true;
                    reviewControlCount = 0;
                }

                PreferenceManager.ReviewControlCount = reviewControlCount;
            }

            // Review requests are suppressed outside release mode, though the counter has still
            // advanced and may have been reset.
            if (!applicationInfo.IsReleaseMode)
            {
                showReview = false;
            }

            // A hint item is granted only for a first clear of a stage that GameManager marks as a
            // hint stage.
            bool hintGetStage = !isAlreadyCompletedStage && gameManager.IsHintStage();

            // Passes true whenever a hint is granted, otherwise whether a review is shown.
            bool showNextFromGetHint = hintGetStage ? true : showReview;

            AdWrapper.HideBanner();

            // The no-ads result dialog is used when the remove-ads item is owned or the language
            // is not Japanese; adFree also decides whether the rectangle ad appears later.
            bool adFree = itemInfo.HasRemoveAdsItem || !RuntimeHelper.IsJpLanguage;
            if (adFree)
            {
                completeDialog = dialogManager.ShowCompleteNoAdsDialog(OnNextClick, showNextFromGetHint);
            }
            else
            {
                completeDialog = dialogManager.ShowCompleteDialog(OnNextClick, showNextFromGetHint);
            }

            ReviewDialogController reviewDialog = null;
            if (showReview)
            {
                reviewDialog = dialogManager.ShowReviewDialog();
                // While a hint reward is pending, the review dialog stays inert until the hint
                // dialog has been closed.
                if (hintGetStage)
                {
                    reviewDialog.Interactable(false);
                }

                // When the review dialog hides and no result dialogs remain, the rectangle ad is
                // shown for ad-supported players and the complete dialog is made interactable.
                reviewDialog.OnDialogHideAsObservable()
                            .Where(_ => dialogManager.ResultDialogCount == 0)
                            .Subscribe(_ =>
                                       {
                                            if (!adFree)
                                            {
                                                ShowRectangle();
                                            }

                                           completeDialog.Interactable(true);
                                       }).AddTo(this);
            }

            if (hintGetStage)
            {
                itemInfo.AddHintItem(1);
                itemInfo.Save();

                // The hint item is saved immediately, but its dialog appears 800 ms later.
                Observable.Timer(TimeSpan.FromMilliseconds(800))
                          .Subscribe(delegate(long unit)
                                     {
                                         HintGetDialogController hintGetDialog = dialogManager.ShowHintGetIconDialog(1);
                                         hintGetDialog.OnHideAsObservable()
                                                      .Subscribe(_ =>
                                                                 {
                                                                     // Closing the hint dialog releases the review dialog
                                                                     // that was disabled above.
                                                                     if (reviewDialog != null)
                                                                     {
                                                                         reviewDialog.Interactable(true);
                                                                     }

                                                                     // The complete dialog is enabled only once no result
                                                                     // dialogs remain, so whichever of the review or hint
                                                                     // dialog closes last enables it.
                                                                     if (dialogManager.ResultDialogCount == 0)
                                                                     {
                                                                         if (!adFree)
                                                                         {
                                                                             ShowRectangle();
                                                                         }

                                                                         completeDialog.Interactable(true);
                                                                     }
                                                                 });
                                     })
                          .AddTo(this);
            }

            // Logs the elapsed play time, which excludes paused periods.
            AnalyticsWrapper.LogStageEvent(AnalyticsWrapper.StageEventName.clear_stage,
                                           gameManager.PlayStageMode,
                                           gameManager.PlayStageLevel,
                                           gameManager.PlayStageNumber,
                                           playingTime.PastTimeSec);
        }
        
        private static void ShowRectangle()
        {
            AdWrapper.ShowRectangle();
        }

        private void OnNextClick()
        {
            AudioManager.Instance.PlaySE(SE.se_select);

            AdWrapper.ShowBanner();
            VisitNext();
        }

        private void VisitNext()
        {
            // After the last stage of a level, control returns to the main scene instead of
            // building another stage here.
            if (GameManager.Instance.PlayStageNumber >= GameConst.MaxStage)
            {
                // After the last level of a mode, the main page moves to the next mode: Beginner
                // to Expert, Expert to Professional, Professional to Master; any other mode leaves
                // MainPageIndex unchanged.
                if (GameManager.Instance.PlayStageLevel >= GameConst.LevelCount)
                {
                    switch (GameManager.Instance.PlayStageMode)
                    {
                        case StageMode.Beginner:
                            GameManager.Instance.MainPageIndex = StageModeExtension.GetPageIndex(StageMode.Expert);
                            break;
                        case StageMode.Expert:
                            GameManager.Instance.MainPageIndex = StageModeExtension.GetPageIndex(StageMode.Professional);
                            break;
                        case StageMode.Professional:
                            GameManager.Instance.MainPageIndex = StageModeExtension.GetPageIndex(StageMode.Master);
                            break;
                    }
                }
                else
                {
                    // Otherwise the main scene opens on the current mode's page.
                    GameManager.Instance.MainPageIndex = StageModeExtension.GetPageIndex(GameManager.Instance.PlayStageMode);
                }

                SceneHelper.LoadMainScene();
            }
            else
            {
                // Below stage 100 the next stage is built in this scene, reusing this controller,
                // instead of reloading; it is built before its number is raised, so the GUI's
                // update already reads its CountPanel.
                stageCreator.Clear();
                StartGame(GameManager.Instance.PlayStageNumber + 1);
                GameManager.Instance.PlayStageNumber += 1;
            }
        }
        
        public void OnCloseInterstitialNext()
        {
            VisitNext();
        }

        private static void OnClickInterstitialNext()
        {
            GameManager gameManager = GameManager.Instance;
        }

        /// <summary>
        /// The GUI uses this to ignore button presses outside normal play.
        /// </summary>
        public bool IsEnableGUI()
        {
            return state == State.Play;
        }

        /// <summary>
        /// Pausing and unpausing both overwrite the state, so unpausing always resumes Play.
        /// </summary>
        public void SetPause(bool pause)
        {
            state = pause ? State.Pause : State.Play;
        }

        /// <summary>
        /// Called when the start animation ends; until then the stage stays in Ready and ignores
        /// input.
        /// </summary>
        public void CallbackFinishStartAnimation()
        {
            state = State.Play;
        }

        /// <summary>
        /// Switches to Hint so touches and GUI buttons are ignored until ShowHintCoroutine finishes
        /// and restores Play.
        /// </summary>
        public void ShowHint()
        {
            AudioManager.Instance.PlaySE(SE.se_button_hint);

            state = State.Hint;
            consumeHintPerGame++;
            StartCoroutine(ShowHintCoroutine());

            GameManager gameManager = GameManager.Instance;
            AnalyticsWrapper.LogStageEvent(AnalyticsWrapper.StageEventName.use_hint,
                                           gameManager.PlayStageMode,
                                           gameManager.PlayStageLevel,
                                           gameManager.PlayStageNumber);
        }

        /// <summary>
        /// Reveals up to five panels per hint, one every 0.07 s, each chained to the previously
        /// revealed panel.
        /// </summary>
        private IEnumerator ShowHintCoroutine()
        {
            // historyPanel[0] receives UpdatePanel with true as its last argument, unlike the
            // false passed from touch handling.
            Panel firstPanel = historyPanel[0];
            firstPanel.UpdatePanel(historyPanel, CountPanel, true);
            // Local copies advance during the loop and are written back at the end, so the next
            // hint resumes from here.
            int order = hintStartOrder;
            Panel prevPanel = hintPrevPanel;

            GameObject[] panels = GameObject.FindGameObjectsWithTag("Panel");
            // Five steps per hint, matching the GUI's budget of one hint per five panels.
            for (int i = 0; i < 5; i++)
            {
                // Effectを出せるようにちょっと間をあける。
                yield return new WaitForSeconds(0.07f);

                foreach (GameObject panel in panels)
                {
                    Panel p = panel.GetComponent<Panel>();
                    // Finds the panel whose OrderNum equals the next order; if none matches, that
                    // step reveals nothing and order does not advance.
                    if (order == p.OrderNum)
                    {
                        p.ShowHint(prevPanel);
                        uiParticleSystem.ScreenSpaceStartPoint = Camera.main.WorldToScreenPoint(p.transform.position);
                        uiParticleSystem.Play();
                        // The particle burst is placed at the revealed panel's screen position
                        // before order moves on.
                        order++;
                        prevPanel = p;
                        break;
                    }
                }
            }

            // Stores the progress so that two hints on a stage reveal orders 2 to 6 and then 7 to
            // 11.
            hintStartOrder = order;
            hintPrevPanel = prevPanel;

            state = State.Play;
        }
    }
}
