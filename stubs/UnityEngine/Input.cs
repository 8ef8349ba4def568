// Stand-in for the Unity engine: Input (set from outside by Input.Set), KeyCode, Screen, Resolution and Cursor.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	/// <summary>Buttons, axes and keys by name, as set with Input.Set; Down means held this frame and not the one before.</summary>
	public static class Input
	{
		static Dictionary<string, float> s_Set = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, float> s_Now = new Dictionary<string, float>();
		static Dictionary<string, float> s_Prev = new Dictionary<string, float>();

		/// <summary>The host's one input call: a button or axis name ("Submit", "Horizontal", "P1 RR") or a KeyCode name ("Space", "Z"); 0 releases.
		/// "Joysticks" is the number of game pads plugged in.</summary>
		public static void Set(string name, float value)
		{
			if (value == 0f)
			{
				s_Set.Remove(name);
			}
			else
			{
				s_Set[name] = value;
			}
		}

		internal static void NextFrame()
		{
			s_Prev = s_Now;
			s_Now = new Dictionary<string, float>(s_Set, StringComparer.OrdinalIgnoreCase);
		}

		static float Value(Dictionary<string, float> state, string name)
		{
			float v;
			state.TryGetValue(name, out v);
			return v;
		}

		public static float GetAxis(string axisName)
		{
			return Value(s_Now, axisName);
		}

		public static bool GetButton(string buttonName)
		{
			return Value(s_Now, buttonName) != 0f;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return GetButton(buttonName) && Value(s_Prev, buttonName) == 0f;
		}

		public static bool GetKey(KeyCode key)
		{
			return GetButton(key.ToString());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetButtonDown(key.ToString());
		}

		public static string[] GetJoystickNames()
		{
			string[] names = new string[(int)Value(s_Now, "Joysticks")];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = "Joystick " + (i + 1);
			}
			return names;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Space = 32,
		Quote = 39,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59,
		Equals = 61,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		PageUp = 280,
		PageDown = 281
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	/// <summary>Holds the window size and mode (nothing is shown).</summary>
	public static class Screen
	{
		public static int width { get; private set; } = 1920;

		public static int height { get; private set; } = 1080;

		public static bool fullScreen { get; private set; }

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}

		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					new Resolution { width = 960, height = 540 },
					new Resolution { width = 1280, height = 720 },
					new Resolution { width = 1920, height = 1080 }
				};
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}
}
