/*
 * Adds in-place swapping, debug string joining and random picking to any IList.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ListExtensions {
    /// <summary>
    /// 引数で指定した要素に因るリストの入れ替え
    /// </summary>
    public static IList<T> Swap<T>(this IList<T> list, int source, int target) {
        T tmp = list[target];
        list[target] = list[source];
        list[source] = tmp;
        // The same list is returned after being changed in place, so calls can be chained.
        return list;
    }
        
    /// <summary>
    /// 文字列へ変換（主にDebug用）
    /// </summary>
    public static string JoinToString<T>(this IList<T> list) {
        var sb = new StringBuilder ();
        for (int i = 0; i < list.Count; i++) {
            // Every element is followed by ", ", so the result ends with a trailing separator; an
            // empty list gives "".
            sb.Append (list [i]).Append (", ");
        }
        return sb.ToString ();
    }
        
    public static T Random<T>(this IList<T> list) {
        if (list.Count == 0) {
            throw new System.IndexOutOfRangeException ("List is Empty");
        }
        if (list.Count == 1) {
            return list [0];
        }
        // The integer overload of Range excludes its upper bound, so the index is in 0..Count-1.
        return list [UnityEngine.Random.Range (0, list.Count)];
    }
        
    public static T RandomOrDefault<T>(this IList<T> list) {
        if (list.Count == 0) {
            // Unlike Random, an empty list gives default(T) and does not throw.
            return default(T);
        }
        return list.Random ();
    }
}
