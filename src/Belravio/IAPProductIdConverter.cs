using System.Collections.Generic;
using UnityEngine;

namespace Belravio
{
    public class IAPProductIdConverter
    {
        /// <summary>
        /// The map starts out empty, so ToProductIdString throws for every product until entries
        /// are added.
        /// </summary>
        static Dictionary<IAPProduct, string> dict = new Dictionary<IAPProduct, string>();

        public static string ToProductIdString(IAPProduct p)
        {
            return dict[p];
        }

        public static IAPProduct ToIAPProduct(string productId)
        {
            // A linear search for the first matching value. Duplicate ids resolve to whichever
            // entry is found first, and an unknown id returns None.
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
