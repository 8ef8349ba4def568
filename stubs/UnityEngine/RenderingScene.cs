// Stand-in for the Unity engine's scene components: cameras, lights, particles, animation, terrain and
// rigid bodies hold the values set on them; nothing is rendered, simulated or played.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Every camera made, for the frame driver's render messages.
		internal static readonly List<Camera> s_All = new List<Camera>();
		public delegate void CameraCallback(Camera cam);
		public static CameraCallback onPreRender;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public bool hdr;
		public DepthTextureMode depthTextureMode;
		// Set only while the frame driver sends a camera's render messages.
		internal static Camera s_Current;
		public static Camera current { get { return s_Current; } }
		// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera cam in FindObjectsOfType<Camera>())
				{
					if (cam.enabled && cam.gameObject.activeInHierarchy && cam.gameObject.tag == "MainCamera")
					{
						return cam;
					}
				}
				return null;
			}
		}
		public Camera()
		{
			s_All.Add(this);
		}
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
		// Orthographic, between the engine's default clip planes 0.3 and 1000.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				const float Near = 0.3f, Far = 1000f;
				return Matrix4x4.TRS(new Vector3(0f, 0f, -(Far + Near) / (Far - Near)), Quaternion.identity,
					new Vector3(1f / (orthographicSize * aspect), 1f / orthographicSize, -2f / (Far - Near)));
			}
		}
		// Camera space looks down -z.
		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1f, 1f, -1f)).inverse; } }
		public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
		public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) { }
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1f;
	}
	public enum LightType { Directional, Point }

	// Not simulated: the particles are the ones last given to SetParticles.
	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Vector3 velocity;
			public Color32 startColor;
		}
		public struct EmitParams
		{
			public float startLifetime;
		}
		public struct EmissionModule
		{
			ParticleSystem m_System;
			internal EmissionModule(ParticleSystem system) { m_System = system; }
			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
		}
		Particle[] m_Particles = new Particle[0];
		bool m_EmissionEnabled = true;
		public int maxParticles = 1000;
		public bool loop = true;
		public float duration = 5f;
		public float playbackSpeed = 1f;
		public float startSpeed = 5f;
		public ParticleSystemSimulationSpace simulationSpace;
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public void Emit(int count) { }
		// Plays from the start, as with play on awake.
		public bool isPlaying { get; private set; } = true;
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Pause(bool withChildren = true) { isPlaying = false; }
		public int GetParticles(Particle[] particles)
		{
			int count = Math.Min(particles.Length, m_Particles.Length);
			Array.Copy(m_Particles, particles, count);
			return count;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			m_Particles = new Particle[size];
			Array.Copy(particles, m_Particles, size);
		}
	}
	public enum ParticleSystemSimulationSpace { Local, World }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
	}
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}
	public class AnimationClip : Object
	{
		public float length;
	}
	public class Animation : Behaviour
	{
		public void Rewind() { }
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public static Terrain[] activeTerrains { get { return Array.FindAll(FindObjectsOfType<Terrain>(), t => t.enabled); } }
		// No heightmap is kept, so the ground is flat at the terrain's own height.
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}
	public class TerrainData : Object
	{
		public Vector3 size;
		public int alphamapWidth;
		public int alphamapHeight;
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
		// The layers' weights per alphamap cell ([y, x, layer]) that SetAlphamaps painted over the whole map; unpainted, every weight is 0.
		float[,,] m_Alphamaps;
		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			float[,,] map = new float[height, width, splatPrototypes.Length];
			for (int j = 0; m_Alphamaps != null && j < height; j++)
			{
				for (int i = 0; i < width; i++)
				{
					for (int k = 0; k < map.GetLength(2); k++)
					{
						map[j, i, k] = m_Alphamaps[y + j, x + i, k];
					}
				}
			}
			return map;
		}
		public void SetAlphamaps(int x, int y, float[,,] map) { m_Alphamaps = (float[,,])map.Clone(); }
	}
	public class SplatPrototype
	{
		public Texture2D texture;
	}

	public class Rigidbody : Component
	{
		bool m_Sleeping;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool IsSleeping() { return m_Sleeping; }
		public void Sleep()
		{
			m_Sleeping = true;
			velocity = angularVelocity = Vector3.zero;
		}
		public void WakeUp() { m_Sleeping = false; }
	}
}
