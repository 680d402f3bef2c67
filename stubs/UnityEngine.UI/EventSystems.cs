// Stand-in for Unity's UnityEngine.EventSystems: the UI component base and the pointer data of a drag.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    // Positions are screen pixels; the stand-in canvas maps one pixel to one canvas unit.
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
