// Stand-in for the Unity engine: vectors, quaternions, colours, rects, matrices, Mathf, Random and AnimationCurve.
using System;
namespace UnityEngine
{
	public struct Vector2 { }
	public struct Vector3 { }
	public struct Vector4 { }
	public struct Quaternion { }
	public struct Color { }
	public struct Color32 { }
	public struct Rect { }
	public struct Matrix4x4 { }
	public struct Bounds { }
	public struct LayerMask { }
	public static class Mathf { }
	public static class Random { }
	public class AnimationCurve { }
	public struct Keyframe { }
}
