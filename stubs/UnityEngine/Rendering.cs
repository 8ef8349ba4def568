// Stand-in for the Unity engine: the renderer side, UI, audio and the other engine parts (plain: nothing is drawn or heard).
using System;
namespace UnityEngine
{
	public class Material : Object { }
	public class Shader : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Texture3D : Texture { }
	public class RenderTexture : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class MeshFilter : Component { }
	public class Renderer : Component { }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class Camera : Behaviour { }
	public class Light : Behaviour { }
	public class ParticleSystem : Component { public struct Particle { } }
	public class Animator : Behaviour { }
	public class Animation : Behaviour { }
	public class Terrain : Behaviour { }
	public class TerrainData : Object { }
	public class Rigidbody : Component { }
	public class Font : Object { }
	public class GUISkin : ScriptableObject { }
	public class GUIStyle { }
	public static class GL { }
	public static class Graphics { }
	public static class GUI { }
	public static class GUILayout { }
	public static class Gizmos { }
	public static class RenderSettings { }
	public static class SystemInfo { }
	public class Display { }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { }
	public enum RenderTextureFormat { }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum DepthTextureMode { None }
	public enum LightType { }
	public enum TextAnchor { }
}
namespace UnityEngine.Rendering
{
	public class CommandBuffer { }
	public enum BlendMode { }
	public enum CameraEvent { }
	public enum ShadowCastingMode { }
}
