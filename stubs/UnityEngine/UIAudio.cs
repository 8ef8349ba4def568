// Stand-in for the Unity engine: UI and audio components, which hold values (nothing is shown or heard);
// the event system clicks the selected button on Submit and moves the selection on Up/Down (UnityEvent for the click).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }
	public enum AudioClipLoadType { DecompressOnLoad, CompressedInMemory, Streaming }

	/// <summary>A blank clip: one second long, its data always there.</summary>
	public class AudioClip : Object
	{
		public float length
		{
			get { return 1f; }
		}

		public AudioClipLoadType loadType
		{
			get { return AudioClipLoadType.DecompressOnLoad; }
		}

		public AudioDataLoadState loadState
		{
			get { return AudioDataLoadState.Loaded; }
		}

		public bool LoadAudioData()
		{
			return true;
		}
	}

	/// <summary>Plays on the unscaled clock: it is playing from Play until the clip's length has passed, unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		private bool m_Started;
		private bool m_Paused;
		private float m_StartTime;
		private float m_PauseTime;

		public AudioClip clip { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; }
		public int priority { get; set; } = 128;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float panStereo { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		private float Elapsed
		{
			get { return (m_Paused ? m_PauseTime : Time.unscaledTime) - m_StartTime; }
		}

		/// <summary>The play position in seconds: it wraps when looping and is 0 once the clip has ended.</summary>
		public float time
		{
			get
			{
				if (!m_Started || clip == null)
				{
					return 0f;
				}
				float elapsed = Elapsed;
				if (loop)
				{
					return elapsed % clip.length;
				}
				return elapsed < clip.length ? elapsed : 0f;
			}
		}

		public void Play()
		{
			m_Started = true;
			m_Paused = false;
			m_StartTime = Time.unscaledTime;
		}

		public void Pause()
		{
			if (m_Started && !m_Paused)
			{
				m_Paused = true;
				m_PauseTime = Time.unscaledTime;
			}
		}

		public void UnPause()
		{
			if (m_Paused)
			{
				m_Paused = false;
				m_StartTime += Time.unscaledTime - m_PauseTime;
			}
		}
	}

	public class Canvas : Behaviour
	{
	}
}
namespace UnityEngine.Audio
{
	/// <summary>Its groups are the paths that its asset file lists ("Master/BGM"); exposed values are kept by name.</summary>
	public class AudioMixer : Object
	{
		[SerializeField] private string[] m_Groups = new string[0];
		private AudioMixerGroup[] m_GroupObjects;
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		/// <summary>The groups whose path holds subPath; an empty one matches all.</summary>
		public AudioMixerGroup[] FindMatchingGroups(string subPath)
		{
			if (m_GroupObjects == null)
			{
				m_GroupObjects = m_Groups.Select(path => new AudioMixerGroup { name = path.Substring(path.LastIndexOf('/') + 1) }).ToArray();
			}
			return m_GroupObjects.Where((group, i) => m_Groups[i].Contains(subPath)).ToArray();
		}

		public bool SetFloat(string name, float value)
		{
			m_Floats[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value)
		{
			return m_Floats.TryGetValue(name, out value);
		}
	}

	public class AudioMixerGroup : Object
	{
	}
}
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		private static Material s_DefaultMaterial;
		private Material m_Material;

		public Color color { get; set; } = Color.white;

		/// <summary>The material set on it, else the shared default UI material.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null)
				{
					return m_Material;
				}
				if (s_DefaultMaterial == null)
				{
					s_DefaultMaterial = new Material(Shader.Find("UI/Default"));
				}
				return s_DefaultMaterial;
			}
			set { m_Material = value; }
		}

		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>(); }
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Slider : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
	}
}
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction m_Calls;

		public void AddListener(UnityAction call)
		{
			m_Calls += call;
		}

		public void Invoke()
		{
			if (m_Calls != null)
			{
				m_Calls();
			}
		}
	}
}
namespace UnityEngine.EventSystems
{
	/// <summary>With its input module: the first selected object once it runs, Submit clicks the selected button, Up/Down select the next active button among its siblings.</summary>
	public class EventSystem : MonoBehaviour
	{
		private bool m_Moved;
		private bool m_Activated;

		public GameObject firstSelectedGameObject { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}

		private void Update()
		{
			// The input module, on its first frame, selects the first object if nothing is.
			if (!m_Activated && currentSelectedGameObject == null)
			{
				currentSelectedGameObject = firstSelectedGameObject;
			}
			m_Activated = true;
			GameObject selected = currentSelectedGameObject;
			float move = Input.GetAxis("Vertical");
			if (selected != null && Input.GetButtonDown("Submit") && selected.GetComponent<UI.Button>() != null)
			{
				selected.GetComponent<UI.Button>().onClick.Invoke();
			}
			else if (selected != null && selected.transform.parent != null && move != 0f && !m_Moved)
			{
				// Down is the next sibling, Up the one before, around the ends.
				List<Transform> siblings = selected.transform.parent.m_Children;
				int index = siblings.IndexOf(selected.transform);
				for (int i = 1; i < siblings.Count; i++)
				{
					GameObject next = siblings[(index + (move < 0f ? i : siblings.Count - i)) % siblings.Count].gameObject;
					if (next.activeInHierarchy && next.GetComponent<UI.Button>() != null)
					{
						currentSelectedGameObject = next;
						break;
					}
				}
			}
			m_Moved = move != 0f;
		}
	}
}
