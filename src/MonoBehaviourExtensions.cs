/*
 * Toggles a component's GameObject, doing nothing when the component is null or destroyed.
 */
using UnityEngine;

public static class MonoBehaviourExtensions {
    public static void SetActive(this MonoBehaviour monoBehaviour, bool active) {
        if (monoBehaviour == null) {
            return;
        }
        monoBehaviour.gameObject.SetActive(active);
    }
}
