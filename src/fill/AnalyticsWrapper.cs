/*
 * Builds and sends analytics events through AnalyticsManager. Every event carries a "day"
 * parameter, computed from the install date and the current local time. Stage events and ad events
 * can also carry a stage name such as "Expert_2_5" (mode, level, stage) and a clear time in
 * seconds. Stage and ad event names come from enum member names, so renaming a member changes the
 * logged event name.
 */
using Belravio;
using System;

namespace fill {
    public static class AnalyticsWrapper {
        #region Paramter Definition

        // String format rule to represent stage name
        private static readonly string StageNameFormat = "{0}_{1}_{2}";

        // parameters
        private static readonly string ParamDay = "day";
        /// <summary>
        /// Holds the string built by StageName.
        /// </summary>
        private static readonly string ParamStageName = "stage_name";
        /// <summary>
        /// Sent only by the overloads that take timeSec.
        /// </summary>
        private static readonly string ParamClearTime = "clear_time";

        // event names
        private static readonly string EventNameLaunch = "launch";
        /// <summary>
        /// Sent by LogPurchasedEvent.
        /// </summary>
        private static readonly string EventNamePurchased = "no_ads_purchased";
        #endregion

        #region Public APIs

        /// <summary>
        /// Each member name is sent as the event name by LogStageEvent.
        /// </summary>
        public enum StageEventName {
            play_stage,
            clear_stage,
            use_hint
        }
        /// <summary>
        /// Each member name is sent as the event name by LogAdEvent.
        /// </summary>
        public enum AdEventName {
            ad_click_interstitial_stage_clear, // Click Interstitial Ad shown at stage clear
            ad_show_interstitial_stage_clear,  // Show Interstitial Ad shown at stage clear
            ad_click_interstitial_return,      // Click Interstitial Ad shown at re-launch.
            ad_show_interstitial_return,       // Show Interstitial Ad shown at re-launch
            ad_click_banner_footer,            // Click the footer banner ad
            ad_watched_reward_movie_hint,      // Watch to the end of Rewared Video Ad wtich hint appeared.
            ad_begin_reward_movie_hint         // Begin a Rewared Video Ad wtich hint appeared.
        }

        /// <summary>
        /// All public methods go through here, so the analytics backend is reached from one place.
        /// </summary>
        private static void LogEvent (string name, params AnalyticsParameter[] parameters) {
            AnalyticsManager.Instance.LogEvent (name, parameters);
        }

        public static void LogLaunchEvent() {
            LogEvent (
                EventNameLaunch,
                new AnalyticsParameter (ParamDay, DayCountFromInstall())
            );
        }
        /// <summary>
        /// The mode must be one of the four handled by GetName, or StageName throws
        /// InvalidOperationException.
        /// </summary>
        public static void LogStageEvent (StageEventName action, StageMode mode, int level, int stage) {
            LogEvent (
                action.ToString(),
                new AnalyticsParameter (ParamDay, DayCountFromInstall()),
                new AnalyticsParameter (ParamStageName, StageName (mode, level, stage))
            );
        }
        /// <summary>
        /// Same as the overload above, plus the clear time.
        /// </summary>
        public static void LogStageEvent (StageEventName action, StageMode mode, int level, int stage, long timeSec) {
            LogEvent (
                action.ToString(),
                new AnalyticsParameter (ParamDay, DayCountFromInstall()),
                new AnalyticsParameter (ParamStageName, StageName (mode, level, stage)),
                new AnalyticsParameter (ParamClearTime, timeSec)
            );
        }
        /// <summary>
        /// Use this overload for ads not tied to a stage, such as the footer banner.
        /// </summary>
        public static void LogAdEvent (AdEventName eventName) {
            LogEvent (
                eventName.ToString(),
                new AnalyticsParameter (ParamDay, DayCountFromInstall())
            );
        }
        /// <summary>
        /// Adds the stage name to the event.
        /// </summary>
        public static void LogAdEvent (AdEventName eventName, StageMode mode, int level, int stage) {
            LogEvent (
                eventName.ToString(),
                new AnalyticsParameter (ParamDay, DayCountFromInstall()),
                new AnalyticsParameter (ParamStageName, StageName (mode, level, stage))
            );
        }
        /// <summary>
        /// Adds both the stage name and the clear time.
        /// </summary>
        public static void LogAdEvent (AdEventName eventName, StageMode mode, int level, int stage, long timeSec) {
            LogEvent (
                eventName.ToString(),
                new AnalyticsParameter (ParamDay, DayCountFromInstall()),
                new AnalyticsParameter (ParamStageName, StageName (mode, level, stage)),
                new AnalyticsParameter (ParamClearTime, timeSec)
            );
        }
        /// <summary>
        /// Takes only the day parameter.
        /// </summary>
        public static void LogPurchasedEvent() {
            LogEvent (
                EventNamePurchased,
                new AnalyticsParameter (ParamDay, DayCountFromInstall())
            );
        }
        #endregion

        #region Private APIs
        /// <summary>
        /// Gets the fractional day count from ApplicationInfoObject, using DateTime.Now (local
        /// time).
        /// </summary>
        private static double DayCountFromInstall() {
            var info = ApplicationInfoObject.Instance;
            return info.DayCountFromInstall (DateTime.Now);
        }

        /// <summary>
        /// For example Professional, level 3, stage 12 gives "Professional_3_12".
        /// </summary>
        private static string StageName(StageMode mode, int level, int stage) {
            return string.Format (StageNameFormat, 
                StageModeExtension.GetName (mode),
                level, stage);
        }
        #endregion
    }
}
