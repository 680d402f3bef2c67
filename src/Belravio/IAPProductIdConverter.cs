/*
 * Converts in both directions between IAPProduct values and store product ID strings using one
 * static table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belravio
{
    public class IAPProductIdConverter
    {
        static Dictionary<IAPProduct, string> dict = new Dictionary<IAPProduct, string>
        {
            {IAPProduct.Hint5, "hint_5"},
            {IAPProduct.Hint12, "hint_12"},
            {IAPProduct.Hint30, "hint_30"},
            {IAPProduct.RemoveAds, "remove_ads"},
            {IAPProduct.UnlockExpert, "unlock_expert"},
            {IAPProduct.UnlockProfessional, "unlock_professional"},
            {IAPProduct.UnlockMaster, "unlock_master"},
        };

        public static string ToProductIdString(IAPProduct p)
        {
            // The indexer throws KeyNotFoundException for a product that is not in the table, such
            // as IAPProduct.None.
            return dict[p];
        }

        public static IAPProduct ToIAPProduct(string productId)
        {
            // A linear reverse search with an exact, case-sensitive match. For example, "hint_12"
            // gives Hint12, while "Hint_12" gives None.
            foreach (var kv in dict)
            {
                if (kv.Value==productId)
                {
                    return kv.Key;
                }
            }

            return IAPProduct.None;
        }
    }
}
