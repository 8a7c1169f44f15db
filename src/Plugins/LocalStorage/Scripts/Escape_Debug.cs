/*
 * Filters log calls through a debug switch and mirrors each accepted message into a rolling buffer
 * of 15 lines, shown in an on-screen TextMesh window. Initialize has to run once before
 * ToggleDebugLogWindow, and later calls to it are ignored. Log, LogWarning and LogError first
 * write to Unity's console, then SetLogWindowText shifts the buffer and redraws it through
 * ViewLogText. ViewLogText does nothing while the window is null or inactive.
 */
using UnityEngine;

public class Escape_Debug {
	public static bool forceEnableAllPlatForm = false;
	public static bool forceDisableDebug = false;

	private static bool isInitialized;
	static GameObject debugLogWindow;
	static TextMesh debugLogtext;

	public static void Initialize(GameObject setDebugLogWindow, TextMesh setDebugLogtext) {
		if(Escape_Debug.isInitialized) {
			return;
		}

		Escape_Debug.debugLogWindow = setDebugLogWindow;
		Escape_Debug.debugLogtext = setDebugLogtext;
		Escape_Debug.isInitialized = true;
	}

	/// <summary>
	/// forceEnableAllPlatForm overrides everything. Otherwise logging needs a debug build, and
	/// forceDisableDebug can still turn it off there. The setter discards the assigned value.
	/// </summary>
	public static bool isEnableDebug {
		get {
			if(Escape_Debug.forceEnableAllPlatForm) {
				return true;
			}

			if(!Debug.isDebugBuild) {
				return false;
			}

			if(Escape_Debug.forceDisableDebug) {
				return false;
			}

			return true;
		}
		set {}
	}


	#region ログ記録
	//==================================================

	static string[] logStrings = new string[15];

	public static void Log(object message) {
		if(!Escape_Debug.isEnableDebug) {
			return;
		}
		Debug.Log(message);
		Escape_Debug.SetLogWindowText(message.ToString());
	}

	public static void LogWarning(object message) {
		if(!Escape_Debug.isEnableDebug) {
			return;
		}
		Debug.LogWarning(message);
		Escape_Debug.SetLogWindowText("[ffff00]" + message.ToString() + "[ffffff]");
	}

	public static void LogError(object message) {
		if(!Escape_Debug.isEnableDebug) {
			return;
		}
		Debug.LogError(message);
		Escape_Debug.SetLogWindowText("[ff6666]" + message.ToString() + "[ffffff]");
	}

	public static void ToggleDebugLogWindow() {
		Escape_Debug.debugLogWindow.SetActive(!Escape_Debug.debugLogWindow.activeSelf);
		Escape_Debug.ViewLogText();
	}

	static void SetLogWindowText(string newText) {
		// Drops index 0 and moves each entry down one slot, so the newest text sits at index 14.
		// Until 15 messages arrive, the leading slots stay null.
		for(int i = 0; i < Escape_Debug.logStrings.Length - 1; i++) {
			Escape_Debug.logStrings[i] = Escape_Debug.logStrings[i + 1];
		}
		Escape_Debug.logStrings[Escape_Debug.logStrings.Length - 1] = newText;
		Escape_Debug.ViewLogText();
	}

	static void ViewLogText() {
		if(Escape_Debug.debugLogWindow == null) {
			return;
		}
		if(!Escape_Debug.debugLogWindow.activeSelf) {
			return;
		}

		// The text is rebuilt from scratch on every call: the header, then the non-null entries
		// oldest first, separated by blank lines.
		Escape_Debug.debugLogtext.text = "※この機能は文章の折り返しがTODOです\n\n";
		for(int i = 0; i < Escape_Debug.logStrings.Length; i++) {
			if(Escape_Debug.logStrings[i] == null) {
				continue;
			}
			Escape_Debug.debugLogtext.text += Escape_Debug.logStrings[i] + "\n\n";
		}
	}
	#endregion
}
