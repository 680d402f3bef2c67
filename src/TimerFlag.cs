/*
 * Keeps named one-shot flags that become usable again once a set interval has passed after use,
 * saved together under one PlayerPrefs key. The list loads lazily on first access from the saved
 * Memento, falling back to an empty list. Register adds a flag, Comsume marks it used and stamps
 * the time, and IsConsumable asks the flag. Changes stay in memory until Save is called. Every
 * time value comes from the caller, in seconds.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TimerFlag
{
    static readonly string SaveKey = "TimerFlagSaveKey";
    static List<Flag> flagList;

    public static bool Register(string key, double intervalTimeSec)
    {
        if (IsRegistered(key))
        {
            // On a duplicate key the existing flag keeps its original interval and the new one is
            // dropped.
            return false;
        }
        FlagList().Add(new Flag(key, intervalTimeSec));
        return true;
    }

    public static void Comsume(string key, double utcUnixTimeSec)
    {
        if (!IsRegistered(key)) { return; }
        // A call made while the flag is not consumable returns here, so the earlier consume time
        // stays and the interval is not restarted.
        if (!IsConsumable(key, utcUnixTimeSec)) { return; }

        Flag flag = FindFlagByKey(key);
        flag.Value = false;
        // Example: interval 3600 and consumed at 1000, so IsConsumable is false through 4600 and
        // true from any time above 4600.
        flag.ConsumeTimeSec = utcUnixTimeSec;
    }


    public static bool IsConsumable(string key, double utcUnixTimeSec)
    {
        Flag flag = FindFlagByKey(key);
        if (flag == null) { return false; }
        return flag.IsConsumable(utcUnixTimeSec);
    }


    /// <summary>
    /// (For Debug)フラグリストを空にする。
    /// </summary>
    public static void DeletaAll()
    {
        if (FlagList().Count == 0) { return; }
        FlagList().Clear();
        PlayerPrefs.DeleteKey(SaveKey);
    }

    public static bool IsRegistered(string key)
    {
        return FlagList().Any(flag => flag.Key == key);
    }

    public static void Save()
    {
        // An empty list is never written, so clearing the saved data depends on DeletaAll deleting
        // the key.
        if (FlagList().Count == 0) { return; }
        var memento = new Memento(FlagList());
        PlayerPrefsSerializer.SetData(SaveKey, memento);
    }

    private static List<Flag> FlagList()
    {
        if (flagList != null) { return flagList; }

        Memento memento = PlayerPrefsSerializer.GetData<Memento>(SaveKey);
        if (memento != null)
        {
            flagList = memento.flagList;
        }
        // A saved memento whose list is null also falls through to a fresh empty list.
        if (flagList != null) { return flagList; }

        flagList = new List<Flag>();
        return flagList;
    }
    private static Flag FindFlagByKey(string key)
    {
        return FlagList().FirstOrDefault(flag => flag.Key == key);
    }
    [System.Serializable]
    public class Flag
    {
        [SerializeField]
        string key;
        [SerializeField]
        double intervalTimeSec;
        /// <summary>
        /// Starting at infinity, now minus consumeTimeSec is negative infinity, so a flag whose
        /// Value is set false without a consume time is never consumable.
        /// </summary>
        [SerializeField]
        double consumeTimeSec = Mathf.Infinity;
        [SerializeField]
        bool value = true;

        public Flag(string key, double intervalTimeSec)
        {
            this.key = key;
            this.intervalTimeSec = intervalTimeSec;
        }
        public string Key { get { return key; } }
        public double IntervalTimeSec { get { return intervalTimeSec; } }
        public double ConsumeTimeSec { get { return consumeTimeSec; } set { consumeTimeSec = value; } }
        public bool Value { get { return value; } set { this.value = value; } }

        public bool IsConsumable(double utcNowtimeSec)
        {
            // True until the flag is first consumed, then again once more than intervalTimeSec has
            // passed since it was consumed.
            return value || utcNowtimeSec - consumeTimeSec > intervalTimeSec;
        }
    }
    /// <summary>
    /// Holds the list in a public field: Save passes the live list to PlayerPrefsSerializer, and
    /// FlagList reads flagList back from the loaded object.
    /// </summary>
    public class Memento
    {
        public List<Flag> flagList;

        public Memento(List<Flag> flagList)
        {
            this.flagList = flagList;
        }
    }
}
