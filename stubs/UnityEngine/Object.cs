// Stand-in for the Unity engine: Object (a destroyed object equals null), Instantiate as a deep copy of a
// hierarchy, Destroy at the frame's end, DontDestroyOnLoad, ScriptableObject and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

		// Takes effect at the end of the frame (after t seconds, if given).
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj != null)
			{
				Engine.destroyQueue.Add((obj, Engine.Now + t));
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				// The root of the hierarchy is kept even when target is a child, whereas Unity's
				// DontDestroyOnLoad works only for root GameObjects and warns otherwise.
				go.Root.ownScene = Engine.kept;
			}
		}

		// A copy of the whole hierarchy of a GameObject (or of a component's GameObject, returning the copied
		// component): fresh components (field initializers run) with their serialized fields copied, references
		// inside the copied hierarchy pointing at the copies.
		static Object Clone(Object original)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			// An Object that is neither a GameObject nor a Component, such as a ScriptableObject,
			// fails this cast, unlike Unity's Instantiate, which copies it.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool defer = Engine.Deferring;
			int mark = Engine.pending.Count;
			Engine.deferDepth++;
			try
			{
				GameObject root = CloneTree(source, map);
				foreach (var pair in map)
				{
					if (pair.Key is Component)
					{
						CopyFields(pair.Key, pair.Value, map, 0);
					}
				}
				root.name = source.name + "(Clone)";
			}
			finally
			{
				Engine.deferDepth--;
			}
			if (!defer)
			{
				Engine.Flush(mark);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform is RectTransform);
			go.tag = source.tag;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					var copy = (Component)Create(c.GetType());
					go.Attach(copy);
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, map).transform.Reparent(go.transform);
			}
			return go;
		}

		static object Create(Type type)
		{
			return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
		}

		// Unity's rule: public fields and [SerializeField] non-public ones, not readonly, not [NonSerialized],
		// of a type Unity serializes.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
					}
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(t.GetGenericArguments()[0]);
			}
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array)
			{
				var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					result.SetValue(CopyValue(array.GetValue(i), map, depth), i);
				}
				return result;
			}
			if (value is IList list)
			{
				var result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					result.Add(CopyValue(item, map, depth));
				}
				return result;
			}
			// Unity serializes plain classes ten levels deep at most.
			if (depth >= 10)
			{
				return null;
			}
			object plain = Create(value.GetType());
			CopyFields(value, plain, map, depth + 1);
			return plain;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only the constructor runs here, unlike Unity, where CreateInstance also calls the
		/// instance's Awake and OnEnable.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}
}
