// Stand-in for the Unity engine's renderer side: materials, shaders, textures, meshes and renderers keep
// the values set on them; GL, Graphics and CommandBuffer draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;
namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<int, object> m_Values = new Dictionary<int, object>();
		public int renderQueue = -1;
		public Material() { }
		/// <summary>
		/// The shader is dropped and the class has no shader property, whereas Unity's constructor
		/// sets the material's shader.
		/// </summary>
		public Material(Shader shader) { }
		public Material(Material source)
		{
			m_Values = new Dictionary<int, object>(source.m_Values);
			renderQueue = source.renderQueue;
			name = source.name;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { set { SetTextureScale("_MainTex", value); } }
		public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int id, float value) { m_Values[id] = value; }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public void SetInt(int id, int value) { SetFloat(id, value); }
		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int id, Color value) { m_Values[id] = value; }
		public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
		public void SetVector(int id, Vector4 value) { m_Values[id] = value; }
		public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
		public void SetTexture(int id, Texture value) { m_Values[id] = value; }
		public void SetMatrix(int id, Matrix4x4 value) { m_Values[id] = value; }
		public Color GetColor(string name) { return Get<Color>(name); }
		// A texture's scale and offset live in "<name>_ST" (scale xy, offset zw), (1, 1, 0, 0) until set.
		public Vector4 GetVector(string name)
		{
			return m_Values.ContainsKey(Shader.PropertyToID(name)) || !name.EndsWith("_ST") ? Get<Vector4>(name) : new Vector4(1f, 1f, 0f, 0f);
		}
		public Vector2 GetTextureOffset(string name) { Vector4 st = GetVector(name + "_ST"); return new Vector2(st.z, st.w); }
		public void SetTextureOffset(string name, Vector2 value) { Vector4 st = GetVector(name + "_ST"); SetVector(name + "_ST", new Vector4(st.x, st.y, value.x, value.y)); }
		public void SetTextureScale(string name, Vector2 value) { Vector4 st = GetVector(name + "_ST"); SetVector(name + "_ST", new Vector4(value.x, value.y, st.z, st.w)); }
		/// <summary>
		/// Keywords are not recorded, unlike Unity, where IsKeywordEnabled and shaderKeywords
		/// reflect these calls.
		/// </summary>
		public void EnableKeyword(string keyword) { }
		public void DisableKeyword(string keyword) { }
		/// <summary>
		/// This always reports success, while Unity returns false when the pass cannot be set.
		/// </summary>
		public bool SetPass(int pass) { return true; }
		T Get<T>(string name)
		{
			object value;
			return m_Values.TryGetValue(Shader.PropertyToID(name), out value) ? (T)value : default(T);
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		static readonly Dictionary<int, object> s_Globals = new Dictionary<int, object>();
		/// <summary>
		/// This always returns a new shader, even for an unknown name, where Unity returns null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_Ids.TryGetValue(name, out id))
			{
				id = s_Ids.Count + 1;
				s_Ids.Add(name, id);
			}
			return id;
		}
		public static void SetGlobalColor(string name, Color value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(string name, Vector4 value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalMatrix(string name, Matrix4x4 value) { s_Globals[PropertyToID(name)] = value; }
		public static void SetGlobalTexture(string name, Texture value) { s_Globals[PropertyToID(name)] = value; }
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels = new Color[0];
		public TextureFormat format { get; private set; }
		public Texture2D() { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			m_Pixels = new Color[width * height];
		}
		// Coordinates out of the texture are clamped or repeated by wrapMode; a blank texture reads clear.
		public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? new Color() : m_Pixels[i]; }
		public void SetPixel(int x, int y, Color color)
		{
			int i = Index(x, y);
			if (i >= 0)
			{
				m_Pixels[i] = color;
			}
		}
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
				}
			}
		}
		public void Apply(bool updateMipmaps = true) { }
		int Index(int x, int y)
		{
			if (m_Pixels.Length == 0)
			{
				return -1;
			}
			if (wrapMode == TextureWrapMode.Clamp)
			{
				return Math.Min(Math.Max(y, 0), m_Height - 1) * m_Width + Math.Min(Math.Max(x, 0), m_Width - 1);
			}
			return (y % m_Height + m_Height) % m_Height * m_Width + (x % m_Width + m_Width) % m_Width;
		}
	}

	public class Texture3D : Texture
	{
		Color[] m_Pixels;
		public Texture3D(int width, int height, int depth, TextureFormat format, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[width * height * depth];
		}
		public void SetPixels(Color[] colors) { colors.CopyTo(m_Pixels, 0); }
		public void Apply(bool updateMipmaps = true) { }
	}

	public class RenderTexture : Texture
	{
		bool m_Created;
		public static RenderTexture active { get; set; }
		public bool useMipMap;
		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
		}
		public bool Create() { return m_Created = true; }
		public bool IsCreated() { return m_Created; }
		public void Release() { m_Created = false; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		/// <summary>
		/// The pivot is kept as passed; in Unity it is given relative to the rect, and Sprite.pivot
		/// reads it back in pixels.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// These public arrays hand out the stored data itself, whereas Unity's vertices, uv and
		/// triangles getters return copies.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		/// <summary>
		/// Bounds stay as set; Unity recalculates them when triangles are assigned.
		/// </summary>
		public Bounds bounds;
		public Mesh() { }
		internal Mesh(Mesh source)
		{
			vertices = (Vector3[])source.vertices.Clone();
			uv = (Vector2[])source.uv.Clone();
			triangles = (int[])source.triangles.Clone();
			bounds = source.bounds;
			name = source.name;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh m_Own;
		public Mesh mesh { get { return Renderer.OwnCopy(ref sharedMesh, ref m_Own, m => m == null ? new Mesh() : new Mesh(m)); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool receiveShadows = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		[SerializeField] Material m_Material;
		[NonSerialized] Material m_Own;
		public Material material
		{
			get { return OwnCopy(ref m_Material, ref m_Own, m => m == null ? new Material() : new Material(m)); }
			set { m_Material = value; }
		}
		// The object's own copy of a shared asset, made on first access and whenever another asset was assigned since.
		internal static T OwnCopy<T>(ref T shared, ref T own, Func<T, T> copy) where T : Object
		{
			if (shared == null || shared != own)
			{
				shared = own = copy(shared);
			}
			return shared;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public static class GL
	{
		public const int TRIANGLES = 4;
		public const int TRIANGLE_STRIP = 5;
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		// Drawing into a render texture creates it, as on first use in the engine.
		public static void Blit(Texture source, RenderTexture dest, Material mat = null)
		{
			if (dest != null)
			{
				dest.Create();
			}
		}
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat) { }
		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix) { }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Every format is reported as supported, where Unity answers for the actual hardware.
		/// </summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}

	public enum FilterMode { Point, Bilinear }
	public enum TextureFormat { ARGB32, RGB24 }
	public enum RenderTextureFormat { ARGBHalf }
	public enum TextureWrapMode { Repeat, Clamp }
	[Flags] public enum DepthTextureMode { None, Depth }
}
namespace UnityEngine.Rendering
{
	public class CommandBuffer
	{
		public string name;
		public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) { }
		public void ReleaseTemporaryRT(int nameID) { }
		public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat, int pass) { }
		public void SetGlobalVector(string name, Vector4 value) { }
		public void SetGlobalTexture(string name, RenderTargetIdentifier value) { }
	}
	public struct RenderTargetIdentifier
	{
		/// <summary>
		/// The id is dropped, so all identifiers are alike, unlike Unity, which keeps the id or
		/// built-in type.
		/// </summary>
		public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(); }
		public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(); }
	}
	public enum BuiltinRenderTextureType { CurrentActive = 1 }
	public enum BlendMode { Zero = 0, One = 1, SrcColor = 3, SrcAlpha = 5, OneMinusSrcAlpha = 10 }
	public enum CameraEvent { BeforeForwardOpaque }
	public enum ShadowCastingMode { Off, On }
}
