// Stand-in for the Unity engine: object model, components, coroutines, the frame driver, scenes, time and input.
using System;
namespace UnityEngine
{
	public class Object { }
	public class Component : Object { }
	public class Transform : Component { }
	public class RectTransform : Transform { }
	public class GameObject : Object { }
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class ScriptableObject : Object { }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	public class PropertyAttribute : Attribute { }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public class MinAttribute : PropertyAttribute { public MinAttribute(float min) { } }
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { public WaitForSeconds(float s) { } }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class CustomYieldInstruction { }
	public class WaitUntil : CustomYieldInstruction { public WaitUntil(Func<bool> p) { } }
	public class WaitWhile : CustomYieldInstruction { public WaitWhile(Func<bool> p) { } }
	public class Coroutine : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { }
	public struct Resolution { }
	public static class Time { }
	public static class Input { }
	public static class Screen { }
	public static class Cursor { }
	public enum KeyCode { None }
	public enum Space { World, Self }
	public enum HideFlags { None }
}
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
	public struct Scene { }
	public enum LoadSceneMode { Single, Additive }
}
