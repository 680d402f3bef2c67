/*
 * Signs in to Google Play Games and reports leaderboard scores and achievement progress through
 * Unity's Social API. A report is dropped silently unless the local user is already authenticated.
 * Achievement ids come from GPGSIds by reflection, using field names built from the stage mode and
 * level. Each submission sums clear counts over the four StageMode values and turns counts into
 * percentages against fixed targets, capped at 100.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace fill {
  public static class LeaderboardAchievementManager {
    private static readonly GPGSIds gpgsIds = new GPGSIds();

    public static void Authenticate(Action<bool> callBack) {
      // When the user is already signed in, nothing runs and callBack is never invoked.
      if (!Social.localUser.authenticated) {
        var config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // 詳細なログを出力（リリース時はfalseにすること！）
        PlayGamesPlatform.DebugLogEnabled = Debug.isDebugBuild;
        // Google play 実績報告 サービスを有効化
        PlayGamesPlatform.Activate();
        // Google play上で ログインしていなかったら ログイン認証画面を表示し
        // ログインしていたら、ログイン成功したことにする。
        Social.localUser.Authenticate(callBack);
      }
    }

    public static void ShowLeaderboard() {
      // Sign-in is only started here; the UI call runs at once without waiting for its result.
      AuthenticateGameService();
      Social.ShowLeaderboardUI();
    }

    public static void ShowAchievement() {
      AuthenticateGameService();
      Social.ShowAchievementsUI();
    }

    private static Action<bool> authenticateCallBack;

    private static void AuthenticateGameService() {
      // One no-op callback is created on first use and reused on later calls.
      authenticateCallBack = authenticateCallBack ?? (b => { });
      Authenticate(authenticateCallBack);
    }

    public static readonly Action<bool> DefaultCallBack = OnReportCompleted;

    private static void OnReportCompleted(bool success) {
    }

    public static void SubmitLeaderboardCompleteCount() {
      if (!Social.localUser.authenticated) {
        return;
      }

      var completeCountSummary =
        StageMode.Beginner.GetCompleteCountSummary()
        + StageMode.Expert.GetCompleteCountSummary()
        + StageMode.Professional.GetCompleteCountSummary()
        + StageMode.Master.GetCompleteCountSummary();

      Social.ReportScore(completeCountSummary, "YOUR_LEADERBOARD_ID", DefaultCallBack);
    }

    private static string AchievementIdByKey(string achievementKey) {
      Type type = gpgsIds.GetType();
      // GetField looks for a public field named exactly like the key; if there is none it returns
      // null, and the next line throws.
      var field = type.GetField(achievementKey);
      return (string) field.GetValue(gpgsIds);
    }


    public static void SubmitAchievement(StageMode stageMode, int level) {
      if (!Social.localUser.authenticated) {
        return;
      }

      // completeCount covers this mode and level, completeCountMode the whole mode and
      // completeCountAll every mode, and each feeds a different achievement tier.
      var completeCount = stageMode.GetCompleteCount(level);
      var completeCountMode = stageMode.GetCompleteCountSummary();

      var completeCountAll = StageMode.Beginner.GetCompleteCountSummary()
                           + StageMode.Expert.GetCompleteCountSummary()
                           + StageMode.Professional.GetCompleteCountSummary()
                           + StageMode.Master.GetCompleteCountSummary();

      ReportProgressAndroid(stageMode, level, completeCount, completeCountMode, completeCountAll);
    }

    private static void ReportProgressAndroid(StageMode stageMode,
      int level,
      int completeCount,
      int completeCountMode,
      int completeCountAll) {
      var firstAchievementID = getAchievementResourceIdFirst(stageMode, level);
      var achievementResourceId10 = getAchievementResourceId10(stageMode, level);
      var achievementResourceId50 = getAchievementResourceId50(stageMode, level);
      var achievementResourceIdLevelAll = getAchievementResourceIdLevelAll(stageMode, level);
      var achievementResourceIdModeAll = getAchievementResourceIdModeAll(stageMode);
      var achievementResourceIdAll = AchievementIdByKey("achievement_clear_all_stages");

      // Every submission reports the first-clear achievement as fully complete.
      ReportProgress(firstAchievementID, 100.0);
      ReportProgress(achievementResourceId10, GetProgressAchievement(completeCount, 10));
      ReportProgress(achievementResourceId50, GetProgressAchievement(completeCount, 50));
      ReportProgress(achievementResourceIdLevelAll, GetProgressAchievement(completeCount, 100));
      ReportProgress(achievementResourceIdModeAll, GetProgressAchievement(completeCountMode, 500));
      ReportProgress(achievementResourceIdAll, GetProgressAchievement(completeCountAll, 2000));
    }

    /// <summary>
    /// For a lower name m and level 2 the key is achievement_clear_mlv2_first_stage; the other
    /// getters change only the suffix, or insert "all_" after "clear_".
    /// </summary>
    public static string getAchievementResourceIdFirst(StageMode mode, int level) {
      return AchievementIdByKey(
        $"achievement_clear_{mode.GetLowerName()}lv{level}_first_stage"
      );
    }

    public static string getAchievementResourceId10(StageMode mode, int level) {
      return AchievementIdByKey(
        $"achievement_clear_{mode.GetLowerName()}lv{level}_10_stages"
      );
    }

    public static string getAchievementResourceId50(StageMode mode, int level) {
      return AchievementIdByKey(
        $"achievement_clear_{mode.GetLowerName()}lv{level}_50_stages"
      );
    }

    public static string getAchievementResourceIdLevelAll(StageMode mode, int level) {
      return AchievementIdByKey(
        $"achievement_clear_all_{mode.GetLowerName()}lv{level}_stages"
      );
    }

    public static string getAchievementResourceIdModeAll(StageMode mode) {
      return AchievementIdByKey(
        $"achievement_clear_all_{mode.GetLowerName()}_stages"
      );
    }


    private static void ReportProgressiOS(StageMode stageMode, int level, int completeCount, int completeCountMode,
      int completeCountAll) {
      // These ids are formed directly from the lowercased mode name instead of through GPGSIds:
      // with prefix p and level 2, the first one is clear_p_lv2_1_stages.
      var prefix = stageMode.GetName().ToLower();
      var achievementId1 = string.Format("clear_{0}_lv{1}_1_stages", prefix, level);
      var achievementId10 = string.Format("clear_{0}_lv{1}_10_stages", prefix, level);
      var achievementId50 = string.Format("clear_{0}_lv{1}_50_stages", prefix, level);
      var achievementId100 = string.Format("clear_{0}_lv{1}_100_stages", prefix, level);
      var achievementId500 = string.Format("clear_{0}_500_stages", prefix);
      var achievementId2000 = $"clear_2000_stages";
      ReportProgress(achievementId1, 100.0);
      ReportProgress(achievementId10, GetProgressAchievement(completeCount, 10));
      ReportProgress(achievementId50, GetProgressAchievement(completeCount, 50));
      ReportProgress(achievementId100, GetProgressAchievement(completeCount, 100));
      ReportProgress(achievementId500, GetProgressAchievement(completeCountMode, 500));
      ReportProgress(achievementId2000, GetProgressAchievement(completeCountAll, 2000));
    }

    private static void ReportProgress(string achievementID, double progress) {
      Social.ReportProgress(achievementID, progress, DefaultCallBack);
    }

    private static double GetProgressAchievement(int count, int total) {
      // Gives the percentage of total, capped at 100: 25 of 50 gives 50.0, and 60 of 50 gives 120,
      // which is clamped to 100.0.
      var progress = (double) count / total * 100.0;
      return 100.0 < progress ? 100.0 : progress;
    }
  }
}
