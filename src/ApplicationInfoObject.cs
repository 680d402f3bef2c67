/*
 * Keeps one saved record of app-level facts: the versions seen, the install day and the distinct
 * month/day boot stamps. Instance loads it lazily from PlayerPrefs through PlayerPrefsSerializer
 * and falls back to a new object. Callers change it through the Add and Record methods, then call
 * Save to write it back. The install date passes through a string in Unity's serialization
 * callbacks, because the DateTime field itself is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class ApplicationInfoObject : ISerializationCallbackReceiver {

  private static readonly string SaveKey = "ApplicationInfoObject.Singleton";

  private static ApplicationInfoObject instance;

  /// <summary>
  /// Holds versions in insertion order with no duplicates, so index 0 is the first version ever
  /// added.
  /// </summary>
  [SerializeField] private List<string> updateInfoHistory = new List<string>();
  [SerializeField] string installDateTimeString;

  [NonSerialized]
  public bool IsReleaseMode = true;

  [SerializeField]
  List<BootRecord> bootRecordList = new List<BootRecord>();
  DateTime installDateTime;
  string installVersion;

  public void OnBeforeSerialize() {
    // An unset date is written as DateTime.MinValue, which ExistInstallDateTime reads back as "not
    // recorded".
    installDateTimeString = installDateTime.ToString(CultureInfo.InvariantCulture);
  }

  public void OnAfterDeserialize() {
    if (installDateTimeString != null) {
      installDateTime = DateTime.Parse(installDateTimeString, CultureInfo.InvariantCulture);
    }
  }

  public void AddUpdateHistory(string version) {
    if (HasUpdateHistory(version))
      return;

    updateInfoHistory.Add(version);
  }

  public bool HasUpdateHistory(string version) {
    return updateInfoHistory.Contains(version);
  }

  public bool HasHistoryCount()
  {
    return updateInfoHistory.Count > 0;
  }

  /// <summary>
  /// Duplicates are found with BootRecord.Equals, so at most one record is kept per month/day, and
  /// BootRecordCount counts distinct days rather than boots.
  /// </summary>
  public void AddBootRecord(BootRecord bootRecord) {
    if (ExistBootRecord(bootRecord))
      return;

    bootRecordList.Add(bootRecord);
  }

  public bool ExistBootRecord(BootRecord bootRecord) {
    return bootRecordList.Any(savedStamp => savedStamp.Equals(bootRecord));
  }

  public int BootRecordCount() {
    return bootRecordList.Count;
  }

  public bool ExistInstallDateTime() {
    return DateTime.MinValue != installDateTime;
  }

  public void RecordInstallDateTime(DateTime now) {
    installDateTime = CreateEmptyTimeDate(now);
  }

  /// <summary>
  /// Both sides fall at midnight, so the result is whole days: an install three days earlier gives
  /// 3 even at 23:00 today.
  /// </summary>
  public int DayCountFromInstall(DateTime now) {
    return (int)(CreateEmptyTimeDate(now) - installDateTime).TotalDays;
  }

  static DateTime CreateEmptyTimeDate(DateTime now) {
    return new DateTime(now.Year, now.Month, now.Day);
  }

  public string InstallVersion {
    get {
      if (!string.IsNullOrEmpty(installVersion))
      {
        return installVersion;
      }

      if (updateInfoHistory.Count > 0)
      {
        // Cached in a field that Unity does not serialize, so it is rebuilt from the history after
        // each load.
        installVersion = updateInfoHistory[0];
        return installVersion;
      }

      return string.Empty;
    }
  }

  public void Save() {
    try {
      PlayerPrefsSerializer.SetData(SaveKey, this);
    } catch (Exception) {
    }
  }

  public static ApplicationInfoObject Instance {
    get {
      if (instance == null) {
        try {
          // Any read or deserialize failure is swallowed, and the finally block supplies a fresh
          // default object.
          instance = PlayerPrefsSerializer.GetData<ApplicationInfoObject>(SaveKey);
        } catch (Exception) {
        } finally {
          if (instance == null) {
            instance = new ApplicationInfoObject();
          }
        }
      }

      return instance;
    }
  }

  /// <summary>
  /// Calls to Delete and ClearInstance are removed outside the editor. Delete erases only the saved
  /// key, so ClearInstance is still needed to make the next Instance access reload.
  /// </summary>
  [Conditional("UNITY_EDITOR")]
  public void Delete() {
    PlayerPrefs.DeleteKey(SaveKey);
  }

  [Conditional("UNITY_EDITOR")]
  public void ClearInstance() {
    instance = null;
  }
}

[Serializable]
public class BootRecord {
  [SerializeField]
  string value;

  public BootRecord(DateTime dateTime) {
    // No year is stored, so the same month and day in different years compare equal: month 3, day
    // 5 becomes "3/5".
    value = string.Format("{0}/{1}", dateTime.Month, dateTime.Day);
  }

  public string Value => value;

  public override string ToString() {
    return Value;
  }

  public bool Equals(BootRecord subject) {
    return subject.Value == this.Value;
  }
}
