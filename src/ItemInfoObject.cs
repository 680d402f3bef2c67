/*
 * Holds the player's hint count, remove-ads flag and unlocked modes as one object created on first
 * use. A setter fires its event only when the value really changes. Nothing is written until Save
 * stores the whole object encrypted under one PlayerPrefs key. Instance first reads that key and,
 * if the read gives no object, starts with zero hints, no remove-ads and no unlocks.
 */
using System;
using System.Collections.Generic;
using fill;
using UnityEngine;

/// <summary>
/// The player's items (hints, remove ads, mode unlocks), kept like ApplicationInfoObject but saved
/// encrypted through PlayerPrefsSerializer.
/// </summary>
[Serializable]
public class ItemInfoObject {

  private static readonly string SaveKey = "ItemInfoObject.Singleton";

  private static ItemInfoObject instance;

  public class IntPair {
    public int Before;
    public int After;
  }

  [SerializeField] int hintItemCount;
  [SerializeField] bool hasRemoveAdsItem;
  [SerializeField] List<StageMode> areaUnlockItems = new List<StageMode>();

  public event Action<IntPair> OnHintCountChange;
  public event Action<bool> OnRemoveAdsChange;
  public event Action<StageMode> OnAreaUnlockItemChange;

  public int HintItemCount => hintItemCount;

  public bool HasHintItemCount => hintItemCount > 0;

  public bool HasRemoveAdsItem {
    get { return hasRemoveAdsItem; }
    set {
      if (hasRemoveAdsItem == value)
        return;
      hasRemoveAdsItem = value;
      if (OnRemoveAdsChange != null) OnRemoveAdsChange(value);
    }
  }

  public void AddHintItem(int count) {
    SetHintItemCount(hintItemCount + count);
  }

  public void ConsumeHintItem() {
    // At zero nothing changes and no event fires, so consuming never takes the count below zero.
    if (HasHintItemCount) SetHintItemCount(hintItemCount - 1);
  }

  void SetHintItemCount(int count) {
    var pair = new IntPair { Before = hintItemCount, After = count };
    hintItemCount = count;
    // Listeners get both values, e.g. AddHintItem(3) with 2 in stock gives Before 2 and After 5;
    // AddHintItem(0) fires nothing.
    if (pair.Before != pair.After && OnHintCountChange != null) OnHintCountChange(pair);
  }

  public bool HasAreaUnlockItem(StageMode mode) {
    return areaUnlockItems.Contains(mode);
  }

  public void AddAreaUnlockItem(StageMode mode) {
    if (HasAreaUnlockItem(mode))
      return;
    areaUnlockItems.Add(mode);
    if (OnAreaUnlockItemChange != null) OnAreaUnlockItemChange(mode);
  }

  public void Save() {
    PlayerPrefsSerializer.SetEncryptData(SaveKey, this);
  }

  public static ItemInfoObject Instance {
    get {
      if (instance == null) {
        try {
          instance = PlayerPrefsSerializer.GetEncryptData<ItemInfoObject>(SaveKey);
        } catch (Exception) {
        }
        // A read that threw is ignored, so a corrupt save also lands here; the new object is
        // stored under the same key at the next Save.
        if (instance == null) {
          instance = new ItemInfoObject();
        }
      }
      return instance;
    }
  }
}
