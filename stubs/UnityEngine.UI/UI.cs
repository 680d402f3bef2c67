// Stand-in for Unity's UnityEngine.UI: the uGUI components the scripts use (no rendering, no layout pass).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            // Null is stored as given here, while Unity's setter turns null into an empty string.
            set { m_Text = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class RawImage : Graphic
    {
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>
        /// Unity's version also returns false when a parent CanvasGroup blocks interaction; this
        /// stub checks only the flag.
        /// </summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField]
        private float m_PreferredWidth = -1;

        public virtual float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { m_PreferredWidth = value; }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField]
        private Vector2 m_ReferenceResolution = new Vector2(800, 600);

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }
    }

    // Clamped scrolling without inertia. Sizes come from sizeDelta: the content's, and the viewport's
    // (or this object's RectTransform when no viewport is set); a drag moves the content with the pointer.
    public class ScrollRect : UIBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private RectTransform m_Viewport;

        private Vector2 dragStartContent;
        private Vector2 dragStartPointer;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        // How far the content can move on each axis.
        private Vector2 Scrollable
        {
            get
            {
                RectTransform view = m_Viewport != null ? m_Viewport : transform as RectTransform;
                Vector2 viewSize = view != null ? view.sizeDelta : Vector2.zero;
                return new Vector2(Math.Max(0, m_Content.sizeDelta.x - viewSize.x), Math.Max(0, m_Content.sizeDelta.y - viewSize.y));
            }
        }

        // x: 0 shows the left edge, 1 the right; y: 1 shows the top, 0 the bottom.
        public Vector2 normalizedPosition
        {
            get
            {
                Vector2 range = Scrollable;
                Vector2 pos = m_Content.anchoredPosition;
                return new Vector2(range.x > 0 ? -pos.x / range.x : 0, range.y > 0 ? 1 - pos.y / range.y : 0);
            }
            set
            {
                Vector2 range = Scrollable;
                Vector2 pos = m_Content.anchoredPosition;
                if (range.x > 0)
                {
                    pos.x = -value.x * range.x;
                }
                if (range.y > 0)
                {
                    pos.y = (1 - value.y) * range.y;
                }
                m_Content.anchoredPosition = pos;
            }
        }

        /// <summary>
        /// Unity's ScrollRect ignores a drag by a button other than the left one, or while it is
        /// inactive; this stub records the start for any drag.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            dragStartContent = m_Content.anchoredPosition;
            dragStartPointer = eventData.position;
        }

        /// <summary>
        /// This stub has no horizontal or vertical switches like Unity's: each axis moves whenever
        /// its content is larger than the view.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 range = Scrollable;
            Vector2 pos = dragStartContent + eventData.position - dragStartPointer;
            pos.x = range.x > 0 ? Math.Clamp(pos.x, -range.x, 0) : dragStartContent.x;
            pos.y = range.y > 0 ? Math.Clamp(pos.y, 0, range.y) : dragStartContent.y;
            m_Content.anchoredPosition = pos;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
