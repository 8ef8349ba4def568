/*
 * Keeps the latest maxLines log messages and draws them at the top left on each GUI pass, followed
 * by a rotating spinner character. Awake installs a ScreenLogHandler that sends Unity's debug log
 * into Add, and OnDestroy restores the previous handler. Add flattens each message to one line, so
 * every entry takes exactly one line height.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenLog : MonoBehaviour {
	public int maxLines = 20;
	public bool enableOutline = false;
	public Font font = null;
	/// <summary>
	/// This is the number of OnGUI passes that each spinner character stays on screen.
	/// </summary>
	private const int _spinnerTime = 20;

	private ScreenLogHandler _logHandler;
	private List<string> _messages;
	private int _spinnerCount = 0;
	private readonly string[] _spinners = new string[]{"|", "/", "-", "\\"};

	void Awake() {
		_messages = new List<string>();
		_logHandler = new ScreenLogHandler(this);
		_logHandler.Enable();
	}
	public void Start() {
	}
	private void OnDestroy() {
		_logHandler.Disable();
		_logHandler = null;
	}
	void Update() {
	}


	private void OnGUI() {
		GUIStyle logStyle = new GUIStyle(GUI.skin.GetStyle("Label"));
		logStyle.fontSize = 16;
		logStyle.alignment = TextAnchor.UpperLeft;
		logStyle.wordWrap = false;
		if (font != null) {
			logStyle.font = font;
		}

		GUIStyle logBlackStyle = new GUIStyle(logStyle);
		logBlackStyle.normal.textColor = Color.black;

		// Each entry plus the spinner adds one line height, so h fits the text exactly.
		float lineHeight = logStyle.lineHeight + logStyle.padding.top + logStyle.padding.bottom;
		int w = Screen.width;
		float h = 0f;

		string message = string.Empty;
		foreach (string m in _messages) {
			message += m;
			message += "\n";
			h += lineHeight;
		}
		// The count divided by 20 picks the character: counts 0 to 19 show "|" and counts 20 to 39
		// show "/". The modulo below wraps the count at 80 back to the first character.
		message += _spinners[_spinnerCount / _spinnerTime];
		h += lineHeight;
		_spinnerCount = (_spinnerCount + 1) % (_spinners.Length * _spinnerTime);

		// The outline is the black copy drawn one pixel off in each of four directions, beneath
		// the normal text.
		if (enableOutline) {
			GUI.Label(new Rect(-1,0,w,h), message, logBlackStyle);
			GUI.Label(new Rect(1,0,w,h), message, logBlackStyle);
			GUI.Label(new Rect(0,-1,w,h), message, logBlackStyle);
			GUI.Label(new Rect(0,1,w,h), message, logBlackStyle);
		}
		GUI.Label(new Rect(0,0,Screen.width-1,h), message, logStyle);
	}

	public void Add(string msg) {
		string buf = msg.Replace("\r", " ");
		buf = buf.Replace("\n", " ");
		_messages.Add(buf);
		// Drops the oldest entry once the list grows past maxLines, keeping a rolling window.
		if (_messages.Count > maxLines) {
			_messages.RemoveAt(0);
		}
	}
}
