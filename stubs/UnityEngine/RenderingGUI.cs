// Stand-in for the Unity engine's immediate-mode GUI and gizmos: styles and skins hold their values;
// GUI and GUILayout keep the texts that they draw for the frame (the Player prints them); Gizmos draw nothing.
using System.Collections.Generic;
namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin s_Skin;
		// What the OnGUI pass of this frame drew; the frame driver clears it before the pass.
		internal static readonly List<string> s_Texts = new List<string>();
		public static Color color = Color.white;
		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
				{
					s_Skin = new GUISkin();
				}
				return s_Skin;
			}
			set { s_Skin = value; }
		}
		public static void Label(Rect position, string text) { Keep(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Keep(text); }
		public static void Box(Rect position, string text) { Keep(text); }
		internal static void Keep(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				s_Texts.Add(text);
			}
		}
	}

	public static class GUILayout
	{
		public static void Label(string text) { GUI.Keep(text); }
		public static void Space(float pixels) { }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!m_Styles.TryGetValue(styleName, out style))
			{
				m_Styles.Add(styleName, style = new GUIStyle());
			}
			return style;
		}
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			fontSize = other.fontSize;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			normal.textColor = other.normal.textColor;
			padding.top = other.padding.top;
			padding.bottom = other.padding.bottom;
		}
		// Without font metrics a line is as tall as the font size.
		public float lineHeight { get { return fontSize; } }
	}
	public class GUIStyleState
	{
		public Color textColor;
	}
	public class RectOffset
	{
		public int top;
		public int bottom;
	}
	public class Font : Object { }
	public enum TextAnchor { UpperLeft }
}
