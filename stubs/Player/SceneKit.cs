// The host's part: what the engine's scene files hold, made in code. A builder makes the scene's
// controllers on inactive objects, fills their serialized references with blank placeholders, then
// activates them together, so that Awake runs once the whole scene is there, as on the engine.
// A reference to a project component that a root holds (a controller made with Add) is that
// component; every other reference gets its own placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
	private static readonly List<GameObject> s_Roots = new List<GameObject>();
	private static readonly List<Component> s_Made = new List<Component>();

	/// <summary>A new inactive root object holding T, whose references Activate fills.</summary>
	public static T Add<T>(string name) where T : Component
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		s_Roots.Add(obj);
		return Keep<T>(AddWithRequired(obj, typeof(T)));
	}

	/// <summary>A new child of parent holding T, made and filled like a root's component (for what a scene holds several of).</summary>
	public static T Child<T>(Component parent, string name) where T : Component
	{
		return Keep<T>(AddWithRequired(Child(name, parent.gameObject), typeof(T)));
	}

	/// <summary>count children of parent, each holding its own T.</summary>
	public static T[] Children<T>(Component parent, string name, int count) where T : Component
	{
		T[] children = new T[count];
		for (int i = 0; i < count; i++)
		{
			children[i] = Child<T>(parent, name + i);
		}
		return children;
	}

	/// <summary>Adds T to the object that holds other.</summary>
	public static T On<T>(Component other) where T : Component
	{
		return Keep<T>(AddWithRequired(other.gameObject, typeof(T)));
	}

	/// <summary>Fills what the made components reference, then activates the scene's roots in order.</summary>
	public static void Activate()
	{
		for (int i = 0; i < s_Made.Count; i++)
		{
			Fill(s_Made[i], s_Made[i].gameObject, 0);
		}
		List<GameObject> roots = new List<GameObject>(s_Roots);
		s_Roots.Clear();
		s_Made.Clear();
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}

	/// <summary>The object's T, added (with what T requires) if it has none.</summary>
	private static Component AddWithRequired(GameObject obj, Type type)
	{
		return obj.GetComponent(type) ?? obj.AddComponent(type);
	}

	/// <summary>A component that the builder made, which Activate fills.</summary>
	private static T Keep<T>(Component component) where T : Component
	{
		s_Made.Add(component);
		return (T)component;
	}

	/// <summary>Gives every empty serialized reference of target a blank placeholder.</summary>
	public static void Fill(object target, GameObject owner, int depth)
	{
		for (Type type = target.GetType(); type != null && type.Assembly != typeof(GameObject).Assembly; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true) || field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly)
				{
					continue;
				}
				object value = field.GetValue(target);
				Type fieldType = field.FieldType;
				if (fieldType.IsArray && Placeable(fieldType.GetElementType()))
				{
					Array array = (Array)value ?? Array.CreateInstance(fieldType.GetElementType(), 1);
					for (int i = 0; i < array.Length; i++)
					{
						if (IsEmpty(array.GetValue(i)))
						{
							array.SetValue(Make(fieldType.GetElementType(), field.Name + i, owner, depth), i);
						}
					}
					field.SetValue(target, array);
				}
				else if (IsEmpty(value) && Placeable(fieldType))
				{
					field.SetValue(target, Make(fieldType, field.Name, owner, depth));
				}
				else if (value == null && (fieldType.IsArray || fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>)))
				{
					// The engine never leaves a serialized array or list null: it is empty.
					field.SetValue(target, fieldType.IsArray ? Array.CreateInstance(fieldType.GetElementType(), 0) : Activator.CreateInstance(fieldType));
				}
			}
		}
	}

	private static bool IsEmpty(object value)
	{
		UnityEngine.Object obj = value as UnityEngine.Object;
		return value == null || (obj is object && obj == null);
	}

	private static bool Placeable(Type type)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(type) || type == typeof(string) || type == typeof(AnimationCurve)
			|| (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type));
	}

	private static object Make(Type type, string name, GameObject owner, int depth)
	{
		if (type == typeof(string))
		{
			return "";
		}
		if (type == typeof(GameObject))
		{
			return Child(name, owner);
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			foreach (Component made in s_Made)
			{
				if (type.IsInstanceOfType(made) && made.gameObject != owner && s_Roots.Contains(made.gameObject) && type.Assembly != typeof(Component).Assembly)
				{
					return made;
				}
			}
			GameObject child = Child(name, owner);
			if (type == typeof(Transform))
			{
				return child.transform;
			}
			Component component = AddWithRequired(child, type == typeof(Renderer) ? typeof(MeshRenderer) : type);
			// Filled at once, a few levels deep: parts that point back at their owner (a player's
			// cursor) would otherwise make placeholders without end.
			if (depth < 3)
			{
				Fill(component, child, depth + 1);
			}
			return component;
		}
		object placeholder = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Placeholder(type);
		if (placeholder is UnityEngine.Object)
		{
			((UnityEngine.Object)placeholder).name = name;
		}
		if ((placeholder is ScriptableObject || !(placeholder is UnityEngine.Object)) && depth < 3 && placeholder != null)
		{
			Fill(placeholder, owner, depth + 1);
		}
		return placeholder;
	}

	private static GameObject Child(string name, GameObject owner)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(owner.transform, false);
		return child;
	}

	/// <summary>A blank piece of art or data: made with its plainest constructor.</summary>
	private static object Placeholder(Type type)
	{
		if (type == typeof(Material))
		{
			return new Material(Shader.Find("Placeholder"));
		}
		if (type == typeof(Texture2D) || type == typeof(Texture))
		{
			return new Texture2D(16, 16);
		}
		if (type == typeof(RenderTexture))
		{
			return new RenderTexture(16, 16, 0);
		}
		if (type == typeof(Sprite))
		{
			return Sprite.Create(new Texture2D(16, 16), new Rect(0, 0, 16, 16), new Vector2(0.5f, 0.5f));
		}
		return type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
	}
}
