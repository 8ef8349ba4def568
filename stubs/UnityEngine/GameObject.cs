// Stand-in for the Unity engine: GameObject (components, activation with its messages, find by name or path, destruction of a hierarchy).
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		// The activation state that the components were last told about (Awake/OnEnable/OnDisable).
		internal bool m_LiveActive;
		internal string m_Scene;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Scene = SceneManagement.SceneManager.TargetScene;
			m_LiveActive = Engine.s_Defer == 0;
			Engine.s_Objects.Add(this);
			Attach(new Transform());
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		/// <summary>
		/// Any string is kept as the tag here. Unity rejects a tag that is not defined in the
		/// project's tag list, so setting an unknown tag succeeds in this stub where Unity throws.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return m_Active; }
		}

		public bool activeInHierarchy
		{
			get { return m_Active && !m_Dying && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_Active != value)
			{
				m_Active = value;
				Refresh();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the components that the type requires, then the component; Awake and OnEnable run at once on an active object.</summary>
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(m_Transform is RectTransform))
				{
					RectTransform r = new RectTransform();
					r.m_GameObject = this;
					m_Transform.MoveTo(r);
					m_Components[0] = r;
					m_Transform.Kill();
					m_Transform = r;
				}
				return m_Transform;
			}
			// Only m_Type0 of each RequireComponent is checked and added here. Unity adds every
			// type that the attribute names, up to three, before adding the component.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null)
				{
					AddComponent(req.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && m_LiveActive)
			{
				b.Activate();
			}
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
			Transform t = c as Transform;
			MonoBehaviour b = c as MonoBehaviour;
			if (t != null)
			{
				m_Transform = t;
			}
			else if (b != null)
			{
				Engine.s_Behaviours.Add(b);
			}
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Gather(list, includeInactive);
			return list.ToArray();
		}

		void Gather<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				child.gameObject.Gather(list, includeInactive);
			}
		}

		/// <summary>The first active object with that name, or at the end of that path ("a/b"; "/a/b" from a root); null for null.</summary>
		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				Transform t = go.m_Transform;
				int i = path.Length - 1;
				for (; i >= 0 && path[i].Length > 0 && t != null && t.name == path[i]; i--)
				{
					t = t.m_Parent;
				}
				if (i < 0 || (i == 0 && path[0].Length == 0 && t == null))
				{
					return go;
				}
			}
			return null;
		}

		// Sends Awake/OnEnable or OnDisable where the activation of this object or one below it has changed.
		internal void Refresh()
		{
			if (Engine.s_Defer > 0 && !m_Dying || m_Destroyed)
			{
				return;
			}
			bool now = activeInHierarchy;
			if (now != m_LiveActive)
			{
				m_LiveActive = now;
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (m_LiveActive != now)
					{
						break;
					}
					if (b == null || b.m_Dying || b.m_Destroyed)
					{
						continue;
					}
					if (now)
					{
						b.Activate();
					}
					else
					{
						b.Deactivate();
					}
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.gameObject.Refresh();
			}
		}

		// OnDisable and OnDestroy for the whole hierarchy, then it is gone.
		internal void DestroyNow()
		{
			if (m_Dying || m_Destroyed)
			{
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			m_Transform.Tree(tree);
			foreach (GameObject g in tree)
			{
				g.m_Dying = true;
			}
			Refresh();
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.m_Awoken && !b.m_Destroyed)
					{
						b.Send("OnDestroy");
					}
				}
			}
			if (m_Transform.m_Parent != null)
			{
				m_Transform.m_Parent.m_Children.Remove(m_Transform);
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
				{
					c.Kill();
				}
				g.Kill();
			}
		}
	}
}
