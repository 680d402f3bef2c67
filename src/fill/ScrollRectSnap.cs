/*
 * Contains a horizontal ScrollRect that pages between a fixed set of full-width pages, and the
 * StageMode helpers for names, stored progress and unlocking. ScrollRectSnap keeps a
 * targetPosition and eases normalizedPosition toward it in Update while the user is not dragging.
 * A drag ends by choosing a page with a bias toward the drag direction. ChangePage, NextPage and
 * PrevPage only move the target, and the animation follows in later frames. StageModeExtension
 * sends each StageMode to the matching PreferenceManager accessor. UpdateCompleteStates records a
 * cleared stage, raises the unlocked limit and may release the next mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace fill {
    /// <summary>
    /// Page i sits at normalized x = i × perScene, so snapping means rounding x to a multiple of
    /// perScene.
    /// </summary>
    public class ScrollRectSnap : ScrollRect {
        [SerializeField]
        LayoutElement[] sceneElements;
        [SerializeField]
        CanvasScaler canvasScaler;
        /// <summary>
        /// Lerp factor per second: at 60 fps each frame covers 10/60 ≈ 17% of the remaining
        /// distance.
        /// </summary>
        const float smooth = 10;
        /// <summary>
        /// True between OnBeginDrag and OnEndDrag; Update does not animate then, so it does not
        /// fight the user.
        /// </summary>
        bool dragging;
        /// <summary>
        /// The snap position Update eases toward; only x changes from page to page.
        /// </summary>
        Vector2 targetPosition;
        /// <summary>
        /// Normalized distance between neighbouring pages, 1/(sceneCount − 1): 5 pages give 0.25.
        /// Assumes at least two pages.
        /// </summary>
        float perScene;
        /// <summary>
        /// The x at drag start; compared with the current x to find the drag direction.
        /// </summary>
        float dragBeginPosition;
        /// <summary>
        /// The page at drag start; compared with the final page so the slide sound plays only when
        /// the page changes.
        /// </summary>
        int dragBegintIndex;
        /// <summary>
        /// Receives the new page index from ChangePage and OnEndDrag; may be left null.
        /// </summary>
        public Action<int> ChangePageCallback { get; set; }
        /// <summary>
        /// Read on every snap and clamp, so the page list is expected to stay fixed after Start.
        /// </summary>
        public int sceneCount { get { return sceneElements.Length; } }

        protected override void Start() {
            base.Start();
            // Must be computed before ChangePage, because GetSnapPosition multiplies by it.
            perScene = 1f / (sceneCount - 1);
            // The page to open with comes from GameManager, so another screen can choose it before
            // this loads.
            ChangePage(GameManager.Instance.MainPageIndex);
            // Assigning directly skips the eased animation, so the view opens already on that
            // page.
            normalizedPosition = targetPosition;
            // Reset after use so later loads start on page 0 unless it is set again.
            GameManager.Instance.MainPageIndex = 0;

            foreach (LayoutElement elem in sceneElements) {
                // Every page gets the same width, matching the equal perScene spacing.
                elem.preferredWidth = canvasScaler.referenceResolution.x;
            }
        }

        /// <summary>
        /// Eases toward the target only when not dragging. Vector2.Lerp clamps t to 1, so a frame
        /// longer than 0.1 s jumps straight to the target.
        /// </summary>
        private void Update() {
            if (!dragging) {
                if (normalizedPosition != targetPosition) {
                    // Within 0.002 the position snaps exactly, so the lerp does not keep creeping
                    // in ever smaller steps.
                    if (Vector2.Distance(normalizedPosition, targetPosition) > 0.002f) {
                        normalizedPosition = Vector2.Lerp(normalizedPosition, targetPosition, smooth * Time.deltaTime);
                    } else {
                        normalizedPosition = targetPosition;
                    }
                }
            }
        }

        public override void OnBeginDrag(PointerEventData eventData) {
            base.OnBeginDrag(eventData);
            // Must be set before GetSnapSceneIndex, which compares the current x against it. Here
            // the two are equal, so the forward bias applies.
            dragBeginPosition = normalizedPosition.x;
            // If the view was still easing, this rounds its current position; it is not
            // necessarily the last target.
            dragBegintIndex = GetSnapSceneIndex();
            dragging = true;
        }

        public override void OnEndDrag(PointerEventData eventData) {
            // The base class ends its own drag handling before the snap target is chosen.
            base.OnEndDrag(eventData);
            // Uses the direction bias, so a short flick is enough to change page.
            int index = GetSnapSceneIndex();
            targetPosition = GetSnapPosition(index);
            // Cleared after targetPosition is set, so the next Update eases toward the new page.
            dragging = false;

            if (dragBegintIndex != index) {
                Belravio.AudioManager.Instance.PlaySE(Belravio.Audio.SE.se_slide);
            }

            // Called even when the page did not change.
            if (ChangePageCallback != null)
                ChangePageCallback(index);
        }

        public void NextPage() {
            // Steps from the current position, not from the target: at x = 0.4 mid-animation with
            // perScene 0.25, (0.4 + 0.25) / 0.25 = 2.6 rounds to page 3.
            int index = Mathf.RoundToInt((normalizedPosition.x + perScene) / perScene);
            // On the last page the clamp keeps the index there, so NextPage re-targets the same
            // page.
            index = Mathf.Clamp(index, 0, sceneCount - 1);
            ChangePage(index);
        }

        public void PrevPage() {
            // Mirror of NextPage: at x = 0.25 with perScene 0.25, the result is page 0, and page 0
            // stays at 0.
            int index = Mathf.RoundToInt((normalizedPosition.x + perScene * -1) / perScene);
            index = Mathf.Clamp(index, 0, sceneCount - 1);
            ChangePage(index);
        }

        /// <summary>
        /// Does not clamp, so the caller must pass 0..sceneCount − 1. The move happens later, in
        /// Update.
        /// </summary>
        public void ChangePage(int index) {
            targetPosition = GetSnapPosition(index);
            if (ChangePageCallback != null) {
                ChangePageCallback(index);
            }
        }

        public int GetPageIndex() {
            // Nearest page to the current x, with no direction bias: 0.37 / 0.25 = 1.48 gives page
            // 1.
            int index = Mathf.RoundToInt(normalizedPosition.x / perScene);
            index = Mathf.Clamp(index, 0, sceneCount - 1);
            return index;
        }

        /// <summary>
        /// Rounds the current x after shifting it 0.35 page in the drag direction, so moving 0.15
        /// page is enough to commit. With perScene 0.25 and a start at 0.25, ending at 0.29 gives
        /// (0.29 + 0.0875) / 0.25 = 1.51, page 2. Ending at 0.28 gives 1.47, page 1.
        /// </summary>
        int GetSnapSceneIndex() {
            float offset = 0;
            // No movement counts as forward.
            if (dragBeginPosition - normalizedPosition.x <= 0) {
                offset = perScene * 0.35f;
            } else {
                offset = perScene * 0.35f * -1f;
            }
            int index = Mathf.RoundToInt((normalizedPosition.x + offset) / perScene);
            // Elastic overscroll can push x outside 0..1, so the index is clamped to an existing
            // page.
            index = Mathf.Clamp(index, 0, sceneCount - 1);
            return index;
        }

        Vector2 GetSnapPosition(int index) {
            // Keeps the current y, so snapping only moves horizontally.
            return new Vector2(index * perScene, normalizedPosition.y);
        }
    }

    /// <summary>
    /// Each method sends the four StageMode values to a name or a PreferenceManager accessor. Any
    /// other value throws InvalidOperationException.
    /// </summary>
    public static class StageModeExtension {

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>The name.</returns>
        /// <param name="stageMode">Stage mode.</param>
        public static string GetName(this StageMode stageMode) {
            switch (stageMode) {
                case StageMode.Beginner:
                    return "Beginner";
                case StageMode.Expert:
                    return "Expert";
                case StageMode.Professional:
                    return "Professional";
                case StageMode.Master:
                    return "Master";
                default:
                    throw new InvalidOperationException("Mode not found.");
            }
        }

        /// <summary>
        /// Maps each mode to the mode that precedes it: Beginner, Expert, Professional, Master.
        /// Beginner has no entry, so GetNecessaryUnlockMode(Beginner) throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<StageMode, StageMode> necessaryUnlockMode = new Dictionary<StageMode, StageMode> { { StageMode.Expert, StageMode.Beginner }, { StageMode.Master, StageMode.Professional } , { StageMode.Professional, StageMode.Expert } };
        public static StageMode GetNecessaryUnlockMode(this StageMode stageMode) {
            return necessaryUnlockMode [stageMode];
        }

        /// <summary>
        /// Gets the lower name.
        /// </summary>
        /// <returns>The lower name.</returns>
        /// <param name="stageMode">Stage mode.</param>
        public static string GetLowerName(this StageMode stageMode) {
            // For example Expert gives "expert".
            return stageMode.GetName().ToLower();
        }

        /// <summary>
        /// Gets the page index.
        /// </summary>
        /// <returns>The page index.</returns>
        /// <param name="stageMode">Stage mode.</param>
        public static int GetPageIndex(this StageMode stageMode) {
            // Offset by one, so a mode whose underlying value is 0 maps to page 1.
            return (int)stageMode + 1;
        }

        /// <summary>
        /// Gets the complete state.
        /// </summary>
        /// <returns>The complete state.</returns>
        /// <param name="stageMode">Stage mode.</param>
        /// <param name="level">Level.</param>
        public static bool[] GetCompleteState(this StageMode stageMode, int level) {
            switch (stageMode) {
                case StageMode.Beginner:
                    return PreferenceManager.GetStageCompleteStateBeginner(level);
                case StageMode.Expert:
                    return PreferenceManager.GetStageCompleteStateExpert(level);
                case StageMode.Professional:
                    return PreferenceManager.GetStageCompleteStateProfessional(level);
                case StageMode.Master:
                    return PreferenceManager.GetStageCompleteStateMaster(level);
                default:
                    throw new InvalidOperationException("Mode not found.");
            }
        }

        /// <summary>
        /// Gets the unlocked max stage.
        /// </summary>
        /// <returns>The unlocked max stage.</returns>
        /// <param name="stageMode">Stage mode.</param>
        /// <param name="level">Level.</param>
        public static int GetUnlockedMaxStage(this StageMode stageMode, int level) {
            switch (stageMode) {
                case StageMode.Beginner:
                    return PreferenceManager.GetUnlockedMaxStageBeginner(level);
                case StageMode.Expert:
                    return PreferenceManager.GetUnlockedMaxStageExpert(level);
                case StageMode.Professional:
                    return PreferenceManager.GetUnlockedMaxStageProfessional(level);
                case StageMode.Master:
                    return PreferenceManager.GetUnlockedMaxStageMaster(level);
                default:
                    throw new InvalidOperationException("Mode not found.");
            }
        }

        /// <summary>
        /// Gets the complete count.
        /// </summary>
        /// <returns>The complete count.</returns>
        /// <param name="stageMode">Stage mode.</param>
        /// <param name="level">Level.</param>
        public static int GetCompleteCount(this StageMode stageMode, int level) {
            switch (stageMode) {
                case StageMode.Beginner:
                    return PreferenceManager.GetStageCompleteCountBeginner(level);
                case StageMode.Expert:
                    return PreferenceManager.GetStageCompleteCountExpert(level);
                case StageMode.Professional:
                    return PreferenceManager.GetStageCompleteCountProfessional(level);
                case StageMode.Master:
                    return PreferenceManager.GetStageCompleteCountMaster(level);
                default:
                    throw new InvalidOperationException("Mode not found.");
            }
        }

        /// <summary>
        /// Gets the complete count summary.
        /// </summary>
        /// <returns>The complete count summary.</returns>
        /// <param name="stageMode">Stage mode.</param>
        public static int GetCompleteCountSummary(this StageMode stageMode) {
            switch (stageMode) {
                case StageMode.Beginner:
                    return PreferenceManager.StageCompleteCountSummaryBeginner;
                case StageMode.Expert:
                    return PreferenceManager.StageCompleteCountSummaryExpert;
                case StageMode.Professional:
                    return PreferenceManager.StageCompleteCountSummaryProfessional;
                case StageMode.Master:
                    return PreferenceManager.StageCompleteCountSummaryMaster;
                default:
                    throw new InvalidOperationException("Mode not found.");
            }
        }

        /// <summary>
        /// Updates the complete states.
        /// </summary>
        /// <param name="stageMode">Stage mode.</param>
        /// <param name="level">Level.</param>
        /// <param name="stageNumber">Stage number.</param>
        public static void UpdateCompleteStates(this StageMode stageMode, int level, int stageNumber) {

            // stageNumber is 1-based; stage 1 is array index 0.
            int stageIndex = stageNumber - 1;
            // An unknown mode throws here, before the switch below, which has no default.
            bool[] states = StageModeExtension.GetCompleteState(stageMode, level);
            // The array is changed here and written back explicitly for the mode below.
            states[stageIndex] = true;

            // Clearing stage n unlocks up to n + 3. The stored limit is never lowered, and the
            // result is capped at GameConst.MaxStage. Clearing 5 with 10 stored keeps 10; with 6
            // stored it gives 8.
            int unlockedMaxStage = stageNumber + 3;
            int now = StageModeExtension.GetUnlockedMaxStage(stageMode, level);
            if (unlockedMaxStage < now)
                unlockedMaxStage = now;
            if (unlockedMaxStage > GameConst.MaxStage)
                unlockedMaxStage = GameConst.MaxStage;

            // Recounted from the whole array, so clearing the same stage twice does not raise the
            // count.
            int total = 0;
            foreach (bool val in states)
            {
                if (val)
                    total++;
            }

            // Writes the state, limit and count for the mode. Then, if that mode's summary count
            // reaches ModeReleaseCompleteCount, it releases the next mode. The flag is only ever
            // set, never cleared here.
            switch (stageMode) {
                case StageMode.Beginner:
                    PreferenceManager.SetStageCompleteStateBeginner(level, states);
                    PreferenceManager.SetUnlockedMaxStageBeginner(level, unlockedMaxStage);
                    PreferenceManager.SetStageCompleteCountBeginner(level, total);

                    if (PreferenceManager.StageCompleteCountSummaryBeginner >= GameConst.ModeReleaseCompleteCount) {
                        PreferenceManager.ReleasedExpert = true;
                    }
                    break;
                case StageMode.Expert:
                    PreferenceManager.SetStageCompleteStateExpert(level, states);
                    PreferenceManager.SetUnlockedMaxStageExpert(level, unlockedMaxStage);
                    PreferenceManager.SetStageCompleteCountExpert(level, total);

                    if (PreferenceManager.StageCompleteCountSummaryExpert >= GameConst.ModeReleaseCompleteCount) {
                        PreferenceManager.ReleasedProfessional = true;
                    }
                    break;
                case StageMode.Professional:
                    PreferenceManager.SetStageCompleteStateProfessional(level, states);
                    PreferenceManager.SetUnlockedMaxStageProfessional(level, unlockedMaxStage);
                    PreferenceManager.SetStageCompleteCountProfessional(level, total);

                    if (PreferenceManager.StageCompleteCountSummaryProfessional >= GameConst.ModeReleaseCompleteCount) {
                        PreferenceManager.ReleasedMaster = true;
                    }
                    break;
                // Master is the last mode, so it releases nothing.
                case StageMode.Master:
                    PreferenceManager.SetStageCompleteStateMaster(level, states);
                    PreferenceManager.SetUnlockedMaxStageMaster(level, unlockedMaxStage);
                    PreferenceManager.SetStageCompleteCountMaster(level, total);
                    break;
            }
        }
    }
}
