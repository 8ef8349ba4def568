// Stand-in for the Unity engine: Transform and RectTransform (hierarchy; local and world position, rotation, euler angles and scale).
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		// The euler angles last set, given back as set (0..360) so that one axis can be changed at a time.
		Vector3 m_EulerHint;
		bool m_HasHint;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		/// <summary>Moves under the new parent (null: to the root of its scene), keeping the world place unless worldPositionStays is false.</summary>
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(parent, m_Parent))
			{
				return;
			}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = LossyScale;
			string scene = Root.gameObject.m_Scene;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = parent;
			if (parent != null)
			{
				parent.m_Children.Add(this);
			}
			else
			{
				gameObject.m_Scene = scene;
			}
			if (worldPositionStays)
			{
				Vector3 ps = parent != null ? parent.LossyScale : Vector3.one;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				position = pos;
				rotation = rot;
			}
			gameObject.Refresh();
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.ToWorld(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set
			{
				m_LocalRotation = value;
				m_HasHint = false;
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_HasHint ? m_EulerHint : m_LocalRotation.eulerAngles; }
			set
			{
				m_LocalRotation = Quaternion.Euler(value);
				m_EulerHint = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
				m_HasHint = true;
			}
		}

		public Vector3 eulerAngles
		{
			get { return m_Parent == null ? localEulerAngles : rotation.eulerAngles; }
			set
			{
				if (m_Parent == null)
				{
					localEulerAngles = value;
				}
				else
				{
					rotation = Quaternion.Euler(value);
				}
			}
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1f, 0f, 0f); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			if (m_Parent != null)
			{
				position = m_Parent.InverseTransformPoint(position);
			}
			Vector3 p = Quaternion.Inverse(m_LocalRotation) * (position - m_LocalPosition);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		/// <summary>The old engine call for finding a child by name or path ("a/b"), inactive ones too.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.Find(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the children taken at this call, so children added, removed or
			// reparented inside a foreach loop do not change that loop. Unity's enumerator instead
			// reads the live child list by index at each step.
			return m_Children.ToArray().GetEnumerator();
		}

		internal Transform Root
		{
			get { return m_Parent == null ? this : m_Parent.Root; }
		}

		Vector3 LossyScale
		{
			get
			{
				Vector3 p = m_Parent != null ? m_Parent.LossyScale : Vector3.one;
				return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
			}
		}

		Vector3 ToWorld(Vector3 p)
		{
			p = m_LocalPosition + m_LocalRotation * new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
			return m_Parent == null ? p : m_Parent.ToWorld(p);
		}

		internal void CopyLocal(Transform t)
		{
			m_LocalPosition = t.m_LocalPosition;
			m_LocalRotation = t.m_LocalRotation;
			m_LocalScale = t.m_LocalScale;
			m_EulerHint = t.m_EulerHint;
			m_HasHint = t.m_HasHint;
		}

		// Hands place, parent and children over to the transform that replaces this one.
		internal void MoveTo(Transform t)
		{
			t.CopyLocal(this);
			t.m_Parent = m_Parent;
			if (m_Parent != null)
			{
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			}
			t.m_Children.AddRange(m_Children);
			foreach (Transform c in m_Children)
			{
				c.m_Parent = t;
			}
		}

		internal void Tree(List<GameObject> list)
		{
			list.Add(gameObject);
			foreach (Transform c in m_Children)
			{
				c.Tree(list);
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}
	}

	public sealed class RectTransform : Transform
	{
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}
	}
}
