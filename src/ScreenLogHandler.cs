/*
 * Replaces Unity's global debug log handler so that formatted messages and exceptions are added to
 * a ScreenLog. Enable saves the previous handler, and Disable restores it only while this handler
 * is still the active one.
 */
using UnityEngine;
using System;

public class ScreenLogHandler : ILogHandler {
	private ScreenLog _log;
	private ILogHandler _origLogHandler;

	public ScreenLogHandler(ScreenLog log) {
		_log = log;
		_origLogHandler = null;
	}
	~ScreenLogHandler() {
		Disable();
	}

	public void Enable() {
		// This message still goes to the previous handler; the one after the switch reaches the
		// ScreenLog.
		Debug.Log("デバッグログ出力をScreenLogへ切り替えます。");
		_origLogHandler = Debug.logger.logHandler;
		Debug.logger.logHandler = this;
		Debug.Log("デバッグログ出力をScreenLogへ切り替えました。");
	}
	public void Disable() {
		// The second check avoids overwriting a handler that was installed after this one.
		if (_origLogHandler != null && Debug.logger.logHandler == this) {
			Debug.Log("デバッグログ出力を元に戻します。");
			Debug.logger.logHandler = _origLogHandler;
			_origLogHandler = null;
			Debug.Log("デバッグログ出力を元に戻しました。");
		}
	}

	public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args) {
		// The log type and context are dropped; only the formatted text is kept.
		_log.Add(String.Format(format, args));
	}
	public void LogException(Exception exception, UnityEngine.Object context) {
		_log.Add(exception.ToString());
	}
}
