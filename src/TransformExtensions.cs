using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// 子要素を全て破棄する
    /// </summary>
    public static void DestroyChildren(this Transform transform)
    {
        // Counted before the loop. Destroy is deferred to the end of the frame, so the indices
        // stay valid while looping.
        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++) {
            Object.Destroy (transform.GetChild (i).gameObject);
        }
    }

    /// <summary>
    /// Changes the local x.
    /// </summary>
    /// <param name="transform">Transform.</param>
    /// <param name="x">The x coordinate.</param>
    public static Transform SetLocalX(this Transform transform, float x)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.x = x;
        transform.localPosition = tempPosition;
        return transform;
    }

    /// <summary>
    /// Changes the local y.
    /// </summary>
    /// <param name="transform">Transform.</param>
    /// <param name="y">The y coordinate.</param>
    public static Transform SetLocalY(this Transform transform, float y)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.y = y;
        transform.localPosition = tempPosition;
        return transform;
    }

    /// <summary>
    /// Changes the local xy.
    /// </summary>
    /// <param name="transform">Transform.</param>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public static Transform SetLocalXY(this Transform transform, float x, float y)
    {
        Vector3 tempPosition = transform.localPosition;
        tempPosition.x = x;
        tempPosition.y = y;
        transform.localPosition = tempPosition;
        return transform;
    }
}
