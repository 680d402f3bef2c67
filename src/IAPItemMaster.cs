using System;
using System.Collections;
using System.Collections.Generic;
using fill;
using UnityEngine;

/// <summary>
/// The in-app items sold by the game: hint packs, remove ads and the mode unlocks.
/// Extra holds the hint count of a hint pack and the StageMode name of an unlock item.
/// </summary>
public class IAPItemMaster : ScriptableObject, IEnumerable<IAPItemMaster.ItemElement>
{
    [Serializable]
    public class ItemElement
    {
        public enum ItemCategory
        {
            Hint,
            RemoveAds,
            UnLockMode,
        }

        public ItemCategory Category;
        public string IdUnityIAP;
        public string LocalPrice;
        public string Name;
        public string Extra;

        public int ExtraAsInt()
        {
            return int.Parse(Extra);
        }

        public StageMode ExtraAsStageMode()
        {
            return (StageMode)Enum.Parse(typeof(StageMode), Extra);
        }
    }

    [SerializeField]
    private List<ItemElement> items = new List<ItemElement>();

    public IEnumerator<ItemElement> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
