// Stand-in for the Unity engine: the base Object (life, null checks, Instantiate with the copy of serialized fields, Destroy, find), ScriptableObject, HideFlags and the script attributes.
#pragma warning disable CS0660, CS0661
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
	public class Object
	{
		static readonly ConditionalWeakTable<Object, object> s_Live = new ConditionalWeakTable<Object, object>();
		string m_Name = "";
		internal bool m_Dying;
		internal bool m_Destroyed;

		public Object()
		{
			s_Live.Add(this, null);
		}

		public string name
		{
			get
			{
				Component c = this as Component;
				return c != null && c.m_GameObject != null ? c.m_GameObject.name : m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && c.m_GameObject != null)
				{
					c.m_GameObject.name = value;
				}
				else
				{
					m_Name = value;
				}
			}
		}

		public HideFlags hideFlags { get; set; }

		/// <summary>Every Object made and not yet destroyed (for Resources.FindObjectsOfTypeAll).</summary>
		internal static IEnumerable<Object> AllLive()
		{
			List<Object> list = new List<Object>();
			foreach (KeyValuePair<Object, object> kv in (IEnumerable<KeyValuePair<Object, object>>)s_Live)
			{
				list.Add(kv.Key);
			}
			return list;
		}

		internal virtual void Kill()
		{
			m_Destroyed = true;
			s_Live.Remove(this);
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a;
			bool bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, position, rotation);
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				Engine.s_Destroy.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			GameObject go = obj as GameObject;
			MonoBehaviour b = obj as MonoBehaviour;
			Component c = obj as Component;
			if (!obj || obj.m_Dying || c != null && c.gameObject.m_Dying)
			{
				return;
			}
			if (go != null)
			{
				go.DestroyNow();
			}
			else if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else
			{
				obj.m_Dying = true;
				if (b != null && b.m_Awoken)
				{
					if (b.enabled && b.gameObject.m_LiveActive)
					{
						b.Send("OnDisable");
					}
					b.Send("OnDestroy");
				}
				if (c != null)
				{
					c.gameObject.m_Components.Remove(c);
				}
				obj.Kill();
			}
		}

		/// <summary>Keeps the object's root (with all below it) across Single scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject go = c != null ? c.gameObject : target as GameObject;
			if (go != null)
			{
				// A child object moves its whole root into the kept scene here, while Unity
				// accepts only root objects (or components on them) and warns otherwise.
				go.transform.Root.gameObject.m_Scene = SceneManagement.SceneManager.DontDestroyScene;
			}
		}

		/// <summary>Components (or GameObjects) of the given type on active objects, as an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					list.Add(go);
				}
				foreach (Component c in go.m_Components)
				{
					if (type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				a.SetValue(list[i], i);
			}
			return (Object[])a;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return (T[])FindObjectsOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_Dying = copy.m_Destroyed = false;
				s_Live.Add(copy, null);
				CopyFields(original, copy, original.GetType(), map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root;
			Engine.s_Defer++;
			try
			{
				root = CloneTree(go, map);
				foreach (KeyValuePair<Object, Object> kv in map)
				{
					Behaviour b = kv.Key as Behaviour;
					if (b != null)
					{
						((Behaviour)kv.Value).m_Enabled = b.m_Enabled;
					}
					if (kv.Key is Component)
					{
						CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
					}
				}
				root.name = go.name + "(Clone)";
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			finally
			{
				Engine.s_Defer--;
			}
			root.Refresh();
			return comp != null ? map[comp] : root;
		}

		// New objects and components for the whole hierarchy (constructed anew, no messages yet).
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.m_Active = src.m_Active;
			g.hideFlags = src.hideFlags;
			if (src.transform is RectTransform)
			{
				g.AddComponent(typeof(RectTransform));
			}
			Transform st = src.transform;
			Transform gt = g.transform;
			gt.CopyLocal(st);
			map[src] = g;
			map[st] = gt;
			foreach (Component c in src.m_Components)
			{
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					g.Attach(n);
					map[c] = n;
				}
			}
			foreach (Transform child in st.m_Children)
			{
				CloneTree(child.gameObject, map).transform.SetParent(gt, false);
			}
			return g;
		}

		// Serialized fields: public or [SerializeField], not [NonSerialized] or readonly; every field of an engine type.
		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					{
						continue;
					}
					object v;
					if (CopyValue(f.GetValue(src), engine, map, depth, out v))
					{
						f.SetValue(dst, v);
					}
				}
			}
		}

		// Objects inside the clone map to their clones, other Objects are shared; arrays, lists and [Serializable] classes are copied deep.
		static bool CopyValue(object v, bool shallowOk, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType)
			{
				return true;
			}
			Object o = v as Object;
			if (o != null)
			{
				Object c;
				if (map.TryGetValue(o, out c))
				{
					result = c;
				}
				return true;
			}
			Type t = v.GetType();
			if (depth > 10)
			{
				return false;
			}
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (CopyValue(a.GetValue(i), shallowOk, map, depth + 1, out e))
					{
						n.SetValue(e, i);
					}
				}
				result = n;
				return true;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && shallowOk))
			{
				IList list = v as IList;
				IDictionary dict = v as IDictionary;
				object n = Activator.CreateInstance(t);
				if (list != null)
				{
					foreach (object e in list)
					{
						object c;
						CopyValue(e, shallowOk, map, depth + 1, out c);
						((IList)n).Add(c);
					}
				}
				else
				{
					foreach (DictionaryEntry e in dict)
					{
						((IDictionary)n)[e.Key] = e.Value;
					}
				}
				result = n;
				return true;
			}
			// The copy takes the value's own runtime type, and a null field stays null; Unity
			// serializes such a field by its declared type and fills a null one with a new
			// instance.
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, t, map, depth + 1);
				result = n;
				return true;
			}
			return shallowOk;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			// This only constructs the object, so no Awake or OnEnable runs, unlike Unity's
			// CreateInstance, which calls both.
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	[Flags]
	public enum HideFlags
	{
		/// <summary>
		/// Unity's HideInInspector, DontSaveInEditor, NotEditable, DontSaveInBuild and
		/// DontUnloadUnusedAsset members are absent, though DontSave and HideAndDontSave keep
		/// Unity's combined values.
		/// </summary>
		None = 0,
		HideInHierarchy = 1,
		DontSave = 52,
		HideAndDontSave = 61
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// This takes one type only; Unity also has two- and three-type constructors, which fill
		/// m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class RangeAttribute : PropertyAttribute
	{
		/// <summary>
		/// The bounds are dropped, whereas Unity's attribute keeps them in its min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}
}
