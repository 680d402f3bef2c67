// Stand-in for the Unity engine: UnityEngine.Assertions (only named by a using; nothing in it is called).
namespace UnityEngine.Assertions
{
}
