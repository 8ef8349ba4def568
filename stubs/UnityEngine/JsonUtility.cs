// Stand-in for the Unity engine: JsonUtility (serialized fields to and from JSON) and ISerializationCallbackReceiver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	/// <summary>
	/// Serialized fields (public or [SerializeField], not static, readonly or [NonSerialized]) of primitives, strings,
	/// enums (as numbers), arrays and lists, [Serializable] classes and the engine's structs.
	/// An engine object reference is written as its name and read back as Resources.Load of that path.
	/// </summary>
	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteObject(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		/// <summary>Sets the fields that the JSON names; the others keep their values.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			ReadObject(JsonNode.Parse(json).AsObject(), objectToOverwrite);
		}

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			// Fields of the scripts' own base classes come first; the engine's and the framework's have none.
			if (type.BaseType != null && type.BaseType.Assembly != typeof(object).Assembly && type.BaseType.Assembly != typeof(Object).Assembly)
			{
				foreach (FieldInfo field in Fields(type.BaseType))
				{
					yield return field;
				}
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && Serializable(field.FieldType, true))
				{
					yield return field;
				}
			}
		}

		private static bool Serializable(Type type, bool listAllowed)
		{
			if (type.IsPrimitive || type == typeof(string) || type.IsEnum || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}
			if (IsList(type))
			{
				return listAllowed && Serializable(ElementType(type), false);
			}
			// Plain classes and structs of the scripts, and the engine's own structs (Vector3, Color...).
			bool own = type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly;
			return !type.IsAbstract && !type.IsGenericType && (own || type.IsValueType && type.Namespace == "UnityEngine");
		}

		private static bool IsList(Type type)
		{
			return type.IsArray && type.GetArrayRank() == 1 || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		private static Type ElementType(Type type)
		{
			return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
		}

		private static void WriteObject(Utf8JsonWriter writer, object obj)
		{
			ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnBeforeSerialize();
			}
			writer.WriteStartObject();
			foreach (FieldInfo field in Fields(obj.GetType()))
			{
				writer.WritePropertyName(field.Name);
				WriteValue(writer, field.GetValue(obj), field.FieldType);
			}
			writer.WriteEndObject();
		}

		private static void WriteValue(Utf8JsonWriter writer, object value, Type type)
		{
			Object asset = value as Object;
			if (value == null || asset is object && asset == null)
			{
				writer.WriteNullValue();
			}
			else if (asset is object)
			{
				writer.WriteStringValue(asset.name);
			}
			else if (type.IsEnum)
			{
				writer.WriteNumberValue(Convert.ToInt64(value));
			}
			else if (IsList(type))
			{
				writer.WriteStartArray();
				foreach (object item in (IList)value)
				{
					WriteValue(writer, item, ElementType(type));
				}
				writer.WriteEndArray();
			}
			else if (type.IsPrimitive || type == typeof(string))
			{
				JsonSerializer.Serialize(writer, value, type, s_Options);
			}
			else
			{
				WriteObject(writer, value);
			}
		}

		private static void ReadObject(JsonObject json, object obj)
		{
			foreach (FieldInfo field in Fields(obj.GetType()))
			{
				JsonNode node;
				if (json.TryGetPropertyValue(field.Name, out node))
				{
					field.SetValue(obj, ReadValue(node, field.FieldType, field.GetValue(obj)));
				}
			}
			ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnAfterDeserialize();
			}
		}

		/// <summary>The value that node gives a field of this type; a class already there is filled in place.</summary>
		private static object ReadValue(JsonNode node, Type type, object current)
		{
			if (node == null)
			{
				return type.IsValueType ? current : null;
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, node.GetValue<long>());
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				return Resources.Load(node.GetValue<string>(), type);
			}
			if (IsList(type))
			{
				JsonArray array = node.AsArray();
				Type elementType = ElementType(type);
				IList list = type.IsArray ? Array.CreateInstance(elementType, array.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < array.Count; i++)
				{
					object item = ReadValue(array[i], elementType, null);
					if (type.IsArray)
					{
						list[i] = item;
					}
					else
					{
						list.Add(item);
					}
				}
				return list;
			}
			if (type.IsPrimitive || type == typeof(string))
			{
				return node.Deserialize(type, s_Options);
			}
			object obj = current ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
			ReadObject(node.AsObject(), obj);
			return obj;
		}
	}
}
