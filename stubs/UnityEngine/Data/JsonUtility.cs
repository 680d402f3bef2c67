// Stand-in for the Unity engine: JsonUtility and ISerializationCallbackReceiver, handing the work to Newtonsoft.Json
// under Unity's rules (fields only: public ones and [SerializeField] ones of serializable types; a UnityEngine.Object
// field holds the asset's Resources path).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContractResolver(),
			ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
		};

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? string.Empty : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}

		/// <summary>
		/// Unity throws here when T derives from UnityEngine.Object or is not an object type (an
		/// array, a primitive); this stub has no such check and hands any type to Newtonsoft.
		/// </summary>
		public static T FromJson<T>(string json)
		{
			return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, settings);
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, settings);
		}

		class UnityContractResolver : DefaultContractResolver
		{
			static readonly BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			static readonly ObjectPathConverter pathConverter = new ObjectPathConverter();

			static bool IsEngineObject(Type type) => typeof(Object).IsAssignableFrom(type);

			protected override JsonContract CreateContract(Type objectType)
			{
				return IsEngineObject(objectType) ? CreateObjectContract(objectType) : base.CreateContract(objectType);
			}

			static Type ElementType(Type type)
			{
				if (type.IsArray)
				{
					return type.GetArrayRank() == 1 ? type.GetElementType() : null;
				}
				return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			}

			static bool IsSerializableValue(Type type)
			{
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || IsEngineObject(type)
					|| (type.IsValueType && type.Namespace == "UnityEngine")
					|| (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && type.Assembly != typeof(object).Assembly);
			}

			static bool IsSerializableField(FieldInfo field)
			{
				if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute))
					|| !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
				{
					return false;
				}
				var element = ElementType(field.FieldType);
				return element != null ? IsSerializableValue(element) && ElementType(element) == null : IsSerializableValue(field.FieldType);
			}

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var members = new List<MemberInfo>();
				// The engine's own base classes (Object, ScriptableObject, MonoBehaviour...) add nothing.
				for (var type = objectType; type != null && !(IsEngineObject(type) && type.Namespace == "UnityEngine"); type = type.BaseType)
				{
					members.InsertRange(0, type.GetFields(Fields).Where(IsSerializableField));
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				var type = ((FieldInfo)member).FieldType;
				property.PropertyName = member.Name;
				property.Readable = property.Writable = true;
				property.Ignored = false;
				if (IsEngineObject(type))
				{
					property.Converter = pathConverter;
				}
				else if (ElementType(type) != null)
				{
					property.ObjectCreationHandling = ObjectCreationHandling.Replace;
					if (IsEngineObject(ElementType(type)))
					{
						property.ItemConverter = pathConverter;
					}
				}
				return property;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				var contract = base.CreateObjectContract(objectType);
				// Like Unity, a type without a parameterless constructor is made without running one.
				if (!objectType.IsValueType && !objectType.IsAbstract
					&& objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null)
				{
					contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
					contract.DefaultCreatorNonPublic = false;
				}
				if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
				{
					contract.OnSerializingCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
					contract.OnDeserializedCallbacks.Add((o, c) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
				}
				return contract;
			}
		}

		class ObjectPathConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				return reader.Value is string path && path.Length > 0 ? Resources.Load(path, objectType) : null;
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				writer.WriteValue(Resources.PathOf((Object)value));
			}
		}
	}
}
