// Stand-in for the Unity engine: GameObject, Component, Transform and RectTransform (a hierarchy without
// rotation; a RectTransform's anchored position is its local position, its pivot at the centre).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		// The scene of a root object (the children follow their root).
		internal SceneData ownScene;
		// A prefab root: in no scene, gets no messages, found by no lookup.
		internal bool asset;
		internal bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			ownScene = Engine.buildScene ?? Engine.active;
			transform = rect ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

		internal GameObject Root
		{
			get
			{
				Transform t = transform;
				while (t.parentT != null)
				{
					t = t.parentT;
				}
				return t.gameObject;
			}
		}

		internal bool IsAsset => Root.asset;

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
			{
				Engine.ActivationChanged(this, !was);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (components.Find(required.m_Type0.IsInstanceOfType) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			if (type == typeof(RectTransform))
			{
				if (!(transform is RectTransform))
				{
					ReplaceTransform();
				}
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.Added(mb);
			}
		}

		// A UI object's Transform becomes a RectTransform, keeping its place in the hierarchy.
		void ReplaceTransform()
		{
			Transform old = transform;
			var rect = new RectTransform { gameObject = this, parentT = old.parentT, localPos = old.localPos, localScl = old.localScl };
			rect.children.AddRange(old.children);
			foreach (Transform child in rect.children)
			{
				child.parentT = rect;
			}
			if (old.parentT != null)
			{
				old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
			}
			components[0] = rect;
			transform = rect;
			old.destroyed = true;
		}

		// Active objects only, as in Unity.
		public static GameObject Find(string name) => Engine.objects.Find(go => !go.destroyed && go.name == name && go.activeInHierarchy && !go.IsAsset);

		/// <summary>
		/// A tag that is not defined just gives an empty array in this stub, unlike Unity, which
		/// throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(go => !go.destroyed && go.tag == tag && go.activeInHierarchy && !go.IsAsset).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		[SerializeField]
		internal Vector3 localPos;
		[SerializeField]
		internal Vector3 localScl = new Vector3(1, 1, 1);

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 localPosition
		{
			get => localPos;
			set => localPos = value;
		}

		public Vector3 localScale
		{
			get => localScl;
			set => localScl = value;
		}

		public Vector3 lossyScale => parentT == null ? localScl : Mul(parentT.lossyScale, localScl);

		public Vector3 position
		{
			// The world position is the parent's position plus the parent's lossy scale times the
			// local position, with no rotation applied, unlike Unity, whose Transform also rotates
			// the local position by the parent's rotation.
			get => parentT == null ? localPos : parentT.position + Mul(parentT.lossyScale, localPos);
			set => localPos = parentT == null ? value : InverseTransform(parentT, value);
		}

		internal static Vector3 InverseTransform(Transform t, Vector3 world) => Div(world - t.position, t.lossyScale);

		public void SetParent(Transform parent) => SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			SceneData scene = go.Root.ownScene;
			Vector3 pos = position;
			Vector3 scale = lossyScale;
			Reparent(parent);
			if (parent == null)
			{
				go.ownScene = scene;
			}
			if (worldPositionStays)
			{
				position = pos;
				localScl = parent == null ? scale : Div(scale, parent.lossyScale);
			}
			if (was != go.activeInHierarchy)
			{
				Engine.ActivationChanged(go, !was);
			}
		}

		internal void Reparent(Transform parent)
		{
			parentT?.children.Remove(this);
			parentT = parent;
			parent?.children.Add(this);
		}

		static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField]
		internal Vector2 size;

		public Vector2 anchoredPosition
		{
			get => localPos;
			set => localPos = new Vector3(value.x, value.y, localPos.z);
		}

		public Vector2 sizeDelta
		{
			get => size;
			set => size = value;
		}

		public Vector2 offsetMin
		{
			get => anchoredPosition - size * 0.5f;
			set
			{
				Vector2 max = offsetMax;
				size = max - value;
				anchoredPosition = value + size * 0.5f;
			}
		}

		/// <summary>
		/// This stub has only a getter, unlike Unity, where offsetMax can also be set.
		/// </summary>
		public Vector2 offsetMax
		{
			get => anchoredPosition + size * 0.5f;
		}
	}
}
