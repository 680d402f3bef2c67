/*
 * Static accessors for settings and per-mode stage progress, each one a get or set on
 * CryptPlayerPrefs under a fixed key. Per-level values use the key plus "-" and the level number.
 * Each mode keeps a stored summary of its per-level clear counts, rewritten whenever one level's
 * count is set. StageCompleteCountOfAll adds the four stored summaries.
 */
using TelleLor;
using UnityEngine;

namespace fill {
  public class PreferenceManager: MonoBehaviour {

    #region SaveKey
    /// <summary>
    /// The string values, not the constant names, are what is saved, so changing a value loses
    /// whatever was stored under the old one.
    /// </summary>
    private const string KeyEnableSound = "KeyEnableSound";
    private const string KeyEnableHapticFeedback = "KeyEnableHapticFeedback";

    /// <summary>
    /// The stored string differs from the constant's name, and saved data is found by the string.
    /// </summary>
    private const string KeyLastPlayMode = "KeyPrevPlayMode";

    private const string KeyReviewControlCount = "KeyReviewControlCount";

    // リリース後使っていなかった
    private const string KeyVideoAdHintCount = "KeyVideoAdHintCount";

    // リリース後使っていなかった
    private const string KeyVideoAdFrequency = "KeyVideoAdFrequency";
    private const string KeyInterstitialNextCount = "KeyInterstitialNextCount";
    private const string KeyInterstitialNextFrequency = "KeyInterstitialNextFrequency";

    private const string KeyEnableHintBlink = "KeyEnableHintBlink";

    private const string KeyUnlockedMaxStageBeginner = "KeyUnlockedMaxStageBeginner";
    private const string KeyStageCompleteStateBeginner = "KeyStageCompleteStateBeginner";
    private const string KeyStageCompleteCountBeginner = "KeyStageCompleteCountBeginner";
    private const string KeyStageCompleteCountSummaryBeginner = "KeyStageCompleteCountSummaryBeginner";

    private const string KeyUnlockedMaxStageExpert = "KeyUnlockedMaxStageExpert";
    private const string KeyStageCompleteStateExpert = "KeyStageCompleteStateExpert";
    private const string KeyStageCompleteCountExpert = "KeyStageCompleteCountExpert";
    private const string KeyStageCompleteCountSummaryExpert = "KeyStageCompleteCountSummaryExpert";
    private const string KeyReleasedExpert = "KeyReleasedExpert";

    private const string KeyUnlockedMaxStageProfessional = "KeyUnlockedMaxStageProfessional";
    private const string KeyStageCompleteStateProfessional = "KeyStageCompleteStateProfessional";
    private const string KeyStageCompleteCountProfessional = "KeyStageCompleteCountProfessional";
    private const string KeyStageCompleteCountSummaryProfessional = "KeyStageCompleteCountSummaryProfessional";
    private const string KeyReleasedProfessional = "KeyReleasedProfessional";

    private const string KeyUnlockedMaxStageMaster = "KeyUnlockedMaxStageMaster";
    private const string KeyStageCompleteStateMaster = "KeyStageCompleteStateMaster";
    private const string KeyStageCompleteCountMaster = "KeyStageCompleteCountMaster";
    private const string KeyStageCompleteCountSummaryMaster = "KeyStageCompleteCountSummaryMaster";
    private const string KeyReleasedMaster = "KeyReleasedMaster";
    #endregion

    /// <summary>
    /// Sound, haptics and hint blinking read as on until they are first set.
    /// </summary>
    public static bool EnableSound {
      get => CryptPlayerPrefs.GetBool(KeyEnableSound, true);
      set => CryptPlayerPrefs.SetBool(KeyEnableSound, value);
    }

    public static bool EnableHapticFeedback {
      get => CryptPlayerPrefs.GetBool(KeyEnableHapticFeedback, true);
      set => CryptPlayerPrefs.SetBool(KeyEnableHapticFeedback, value);
    }

    public static StageMode LastPlayMode {
      // An unset value reads as 0 and is cast straight to StageMode, giving the member whose value
      // is 0; the cast does not check that a stored int matches any member.
      get =>(StageMode) CryptPlayerPrefs.GetInt(KeyLastPlayMode, 0);
      set => CryptPlayerPrefs.SetInt(KeyLastPlayMode, (int) value);
    }

    public static int ReviewControlCount {
      get => CryptPlayerPrefs.GetInt(KeyReviewControlCount, 0);
      set => CryptPlayerPrefs.SetInt(KeyReviewControlCount, value);
    }

    public static bool EnableHintBlink {
      get => CryptPlayerPrefs.GetBool(KeyEnableHintBlink, true);
      set => CryptPlayerPrefs.SetBool(KeyEnableHintBlink, value);
    }

    /// <summary>
    /// Reads the four stored summaries rather than re-summing levels, so it reflects whatever the
    /// count setters last wrote.
    /// </summary>
    public static int StageCompleteCountOfAll =>
      StageCompleteCountSummaryBeginner
      + StageCompleteCountSummaryExpert
      + StageCompleteCountSummaryMaster
      + StageCompleteCountSummaryProfessional;

    /// <summary>
    /// An unset level starts at GameConst.InitialUnlockedMaxStage, not zero.
    /// </summary>
    public static int GetUnlockedMaxStageBeginner(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyUnlockedMaxStageBeginner, level), GameConst.InitialUnlockedMaxStage);

    public static void SetUnlockedMaxStageBeginner(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyUnlockedMaxStageBeginner, level), value);
    }


    /// <summary>
    /// With nothing saved, this returns GameConst.MaxStage entries, all false.
    /// </summary>
    public static bool[] GetStageCompleteStateBeginner(int level) {
      return CryptPlayerPrefs
        .GetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateBeginner, level), GameConst.MaxStage, false);
    }

    public static void SetStageCompleteStateBeginner(int level, bool[] value) {
      CryptPlayerPrefs.SetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateBeginner, level), value);
    }

    public static int GetStageCompleteCountBeginner(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyStageCompleteCountBeginner, level), 0);

    /// <summary>
    /// The level is written first because the loop below re-reads every level, this one included,
    /// so the summary already contains the new value.
    /// </summary>
    public static void SetStageCompleteCountBeginner(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyStageCompleteCountBeginner, level), value);

      var sum = 0;
      // Levels are 1-based: with a LevelCount of 3 the keys read end in -1, -2 and -3, and a level
      // outside that range is stored but left out of the summary.
      for (var i = 0; i < GameConst.LevelCount; i++) {
        var lv = i + 1;
        sum += GetStageCompleteCountBeginner(lv);
      }

      StageCompleteCountSummaryBeginner = sum;
    }

    /// <summary>
    /// Only SetStageCompleteCountBeginner writes this, so it changes only when a per-level count is
    /// set through that method.
    /// </summary>
    public static int StageCompleteCountSummaryBeginner {
      get => CryptPlayerPrefs.GetInt(KeyStageCompleteCountSummaryBeginner, 0);
      private set => CryptPlayerPrefs.SetInt(KeyStageCompleteCountSummaryBeginner, value);
    }

    /// <summary>
    /// Expert follows the Beginner layout with its own keys, so unlock and completion data are kept
    /// apart per mode and per level.
    /// </summary>
    public static int GetUnlockedMaxStageExpert(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyUnlockedMaxStageExpert, level), GameConst.InitialUnlockedMaxStage);

    public static void SetUnlockedMaxStageExpert(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyUnlockedMaxStageExpert, level), value);
    }

    public static bool[] GetStageCompleteStateExpert(int level) {
      return CryptPlayerPrefs
        .GetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateExpert, level),
          GameConst.MaxStage, false);
    }

    public static void SetStageCompleteStateExpert(int level, bool[] value) {
      CryptPlayerPrefs.SetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateExpert, level), value);
    }

    public static int GetStageCompleteCountExpert(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyStageCompleteCountExpert, level), 0);

    /// <summary>
    /// Example: setting level 2 to 7 while levels 1 and 3 hold 4 and 0 stores a summary of 11.
    /// </summary>
    public static void SetStageCompleteCountExpert(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyStageCompleteCountExpert, level), value);

      var sum = 0;
      for (var i = 0; i < GameConst.LevelCount; i++) {
        var lv = i + 1;
        sum += GetStageCompleteCountExpert(lv);
      }

      StageCompleteCountSummaryExpert = sum;
    }

    public static int StageCompleteCountSummaryExpert {
      get => CryptPlayerPrefs.GetInt(KeyStageCompleteCountSummaryExpert, 0);
      private set => CryptPlayerPrefs.SetInt(KeyStageCompleteCountSummaryExpert, value);
    }

    /// <summary>
    /// Reads as false until set; Beginner has no such flag here.
    /// </summary>
    public static bool ReleasedExpert {
      get => CryptPlayerPrefs.GetBool(KeyReleasedExpert, false);
      set => CryptPlayerPrefs.SetBool(KeyReleasedExpert, value);
    }

    public static int GetUnlockedMaxStageProfessional(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyUnlockedMaxStageProfessional, level), GameConst.InitialUnlockedMaxStage);

    public static void SetUnlockedMaxStageProfessional(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyUnlockedMaxStageProfessional, level), value);
    }

    public static bool[] GetStageCompleteStateProfessional(int level) {
      return CryptPlayerPrefs
        .GetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateProfessional, level),
          GameConst.MaxStage, false);
    }

    public static void SetStageCompleteStateProfessional(int level, bool[] value) {
      CryptPlayerPrefs.SetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateProfessional, level), value);
    }

    public static int GetStageCompleteCountProfessional(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyStageCompleteCountProfessional, level), 0);

    /// <summary>
    /// The summary is recomputed from every level each time rather than adjusted by the change, so
    /// it always equals the sum of the stored level counts right after this call.
    /// </summary>
    public static void SetStageCompleteCountProfessional(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyStageCompleteCountProfessional, level), value);

      var sum = 0;
      for (var i = 0; i < GameConst.LevelCount; i++) {
        var lv = i + 1;
        sum += GetStageCompleteCountProfessional(lv);
      }

      StageCompleteCountSummaryProfessional = sum;
    }

    /// <summary>
    /// The setter is private, so code outside this class cannot make the summary disagree with the
    /// level counts.
    /// </summary>
    public static int StageCompleteCountSummaryProfessional {
      get => CryptPlayerPrefs.GetInt(KeyStageCompleteCountSummaryProfessional, 0);
      private set => CryptPlayerPrefs.SetInt(KeyStageCompleteCountSummaryProfessional, value);
    }

    public static bool ReleasedProfessional {
      get => CryptPlayerPrefs.GetBool(KeyReleasedProfessional, false);
      set => CryptPlayerPrefs.SetBool(KeyReleasedProfessional, value);
    }

    public static int GetUnlockedMaxStageMaster(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyUnlockedMaxStageMaster, level), GameConst.InitialUnlockedMaxStage);

    public static void SetUnlockedMaxStageMaster(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyUnlockedMaxStageMaster, level), value);
    }

    public static bool[] GetStageCompleteStateMaster(int level) {
      return CryptPlayerPrefs
        .GetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateMaster, level),
          GameConst.MaxStage, false);
    }

    public static void SetStageCompleteStateMaster(int level, bool[] value) {
      CryptPlayerPrefs.SetBoolArray(GetLevelSuffixKey(KeyStageCompleteStateMaster, level), value);
    }

    public static int GetStageCompleteCountMaster(int level) => CryptPlayerPrefs.GetInt(
      GetLevelSuffixKey(KeyStageCompleteCountMaster, level), 0);

    /// <summary>
    /// Each write costs one SetInt, LevelCount reads and one summary write.
    /// </summary>
    public static void SetStageCompleteCountMaster(int level, int value) {
      CryptPlayerPrefs.SetInt(GetLevelSuffixKey(KeyStageCompleteCountMaster, level), value);

      var sum = 0;
      for (var i = 0; i < GameConst.LevelCount; i++) {
        var lv = i + 1;
        sum += GetStageCompleteCountMaster(lv);
      }

      StageCompleteCountSummaryMaster = sum;
    }

    public static int StageCompleteCountSummaryMaster {
      get => CryptPlayerPrefs.GetInt(KeyStageCompleteCountSummaryMaster, 0);
      private set => CryptPlayerPrefs.SetInt(KeyStageCompleteCountSummaryMaster, value);
    }

    public static bool ReleasedMaster {
      get => CryptPlayerPrefs.GetBool(KeyReleasedMaster, false);
      set => CryptPlayerPrefs.SetBool(KeyReleasedMaster, value);
    }

    /// <summary>
    /// A key and level 4 give "key-4"; the level is not checked, so 0 or a negative number produces
    /// its own separate key.
    /// </summary>
    private static string GetLevelSuffixKey(string key, int level) => string.Format("{0}-{1}", key, level);
  }
}
