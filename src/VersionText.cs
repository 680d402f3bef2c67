/*
 * Would show the app version and build number in the attached Text, but Awake destroys its own
 * game object as soon as it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Version text.
/// </summary>
[RequireComponent(typeof(Text))]
public class VersionText : MonoBehaviour
{
    Text text;

    private void Awake()
    {
        // Bowerのみで使うオブジェクトなので除外する.
        Destroy(gameObject);
    }

    private void Start()
    {
        text.text = string.Format("{0} ({1})", Belravio.NativeUtilsPlugin.GetVersion(), Belravio.NativeUtilsPlugin.GetBuildNumber());
    }
}
