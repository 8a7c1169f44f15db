/*
 * Keeps typed settings (strings, longs and doubles) in three static in-memory tables, each value
 * wrapped in an L4_EVariable type, and restores them from a single Unity PlayerPrefs entry.
 * Initialize must run before any Get or Set call, because it either loads stored data or creates
 * empty tables; until then the tables are null. Loading reads the stored text, removes two
 * L4_Blowfish layers, and passes the result to DeSerialize, which rebuilds all three tables.
 * Serialize produces the same text format, escaping separators inside keys and values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class L4_PlayerPrefs {

	/// <summary>
	/// Guards Initialize, so a second call leaves the loaded tables untouched.
	/// </summary>
	private static bool Initialized = false;
	private static string firstEncodeKey = "PLAYERPREFS_ENCODE_KEY_1";
	private static string secondEncodeKey = "PLAYERPREFS_ENCODE_KEY_2";
	private static string[] seperators = { L4_PlayerPrefs.PARAMETERS_SEPERATOR, L4_PlayerPrefs.KEY_VALUE_SEPERATOR };

	private static Dictionary<string, L4_EVariable.EString> stringValue;
	private static Dictionary<string, L4_EVariable.ELong> longValue;
	private static Dictionary<string, L4_EVariable.EDouble> doubleValue;

	private const string PARAMETERS_SEPERATOR = ";";
	private const string KEY_VALUE_SEPERATOR = ":";

	/// <summary>
	/// With unitTest true, the stored entry is not read and the tables start empty; once the flag
	/// is set, any later call does nothing.
	/// </summary>
	public static void Initialize(bool unitTest = false) {
		if (Initialized) { return; }
		if (!unitTest) {
			Load();
		} else {
			Reset();
		}
		Initialized = true;
	}

	/// <summary>
	/// An existing wrapper is updated in place through Value rather than replaced. The three tables
	/// are separate, so one key may hold a string, a long and a double at the same time.
	/// </summary>
	public static void SetString(string key, string value) {
		if (!stringValue.ContainsKey(key)) {
			stringValue[key] = new L4_EVariable.EString(value);
		}else{
			stringValue[key].Value = value;
		}
	}

	public static void SetLong(string key, long value) {
		if (!longValue.ContainsKey(key)) {
			longValue[key] = new L4_EVariable.ELong(value);
		}else{
			longValue[key].Value = value;
		}
	}

	public static void SetDouble(string key, double value) {
		if (!doubleValue.ContainsKey(key)) {
			doubleValue[key] = new L4_EVariable.EDouble(value);
		}else{
			doubleValue[key].Value = value;
		}
	}

	/// <summary>
	/// A missing key yields string.Empty here and 0 in GetLong and GetDouble, so a stored empty or
	/// zero value looks the same as an absent one.
	/// </summary>
	public static string GetString(string key) {
		if (!stringValue.ContainsKey(key)) {
			return string.Empty;
		}
		return stringValue[key].Value;
	}

	public static long GetLong(string key) {
		if (!longValue.ContainsKey(key)) {
			return 0;
		}
		return longValue[key].Value;
	}

	public static double GetDouble(string key) {
		if (!doubleValue.ContainsKey(key)) {
			return 0;
		}
		return doubleValue[key].Value;
	}

	/// <summary>
	/// Replaces all three tables with new empty ones; it is also the recovery step after a failed
	/// load.
	/// </summary>
	private static void Reset() {
		stringValue = new Dictionary<string, L4_EVariable.EString>();
		longValue = new Dictionary<string, L4_EVariable.ELong>();
		doubleValue = new Dictionary<string, L4_EVariable.EDouble>();
	}

	public static void Save() {
	}

	static string output_Encode;
	static string realSaveData;

	static StreamWriter fileWriter;

	static string loadData;
	static string decodeData;
	static string decodeData2;

	/// <summary>
	/// An empty or missing entry gives empty tables. Decoding runs from the outside in: first the
	/// layer for the second key, then the layer for the first. Any exception, including a parse
	/// error, goes to CatchException.
	/// </summary>
	private static void Load() {
		try {
			loadData = LoadFromStrage();
			if (string.IsNullOrEmpty(loadData)) {
				Reset();
				return;
			}
			decodeData = L4_Blowfish.GetWebclapBlowfishDecodedText(loadData, secondEncodeKey);
			decodeData2 = L4_Blowfish.GetWebclapBlowfishDecodedText(decodeData, firstEncodeKey);
			DeSerialize(decodeData2);
		} catch (System.Exception e) {
			CatchException(e);
		}
	}

	private static string LoadFromStrage() {
		return PlayerPrefs.GetString("UserData");
	}

	/// <summary>
	/// Entries are written strings first, then longs, then doubles, each as key, value and type
	/// name joined by " : " and closed by " ; ". For example, key name with value a;b becomes "name
	/// : a\;b : String ; ".
	/// </summary>
	private static string Serialize() {
		string saveData = string.Empty;
		string KVS = " ; ";
		string PS = " : ";
		foreach (KeyValuePair<string, L4_EVariable.EString> kvp in stringValue) {
			saveData += EscapeNonSeperators(kvp.Key) + PS + EscapeNonSeperators(kvp.Value.Value) + PS + "String" + KVS;
		}
		foreach (KeyValuePair<string, L4_EVariable.ELong> kvp in longValue) {
			saveData += EscapeNonSeperators(kvp.Key) + PS + EscapeNonSeperators(string.Empty + kvp.Value.Value) + PS + "Long" + KVS;
		}
		foreach (KeyValuePair<string, L4_EVariable.EDouble> kvp in doubleValue) {
			saveData += EscapeNonSeperators(kvp.Key) + PS + EscapeNonSeperators(string.Empty + kvp.Value.Value) + PS + "Double" + KVS;
		}
		return saveData;
	}

	/// <summary>
	/// Backslashes are doubled first, so that an escape added before a separator can be told apart
	/// from a backslash already in the text. The inserted backslash also breaks the " ; " and " : "
	/// patterns that DeSerialize splits on.
	/// </summary>
	private static string EscapeNonSeperators(string target) {
		target = target.Replace("\\", "\\\\");
		foreach (string seperator in seperators) {
			target = target.Replace(seperator, "\\" + seperator);
		}
		return target;
	}



	/// <summary>
	/// Rebuilds the tables from scratch. An unknown type name is skipped, and long.Parse or
	/// double.Parse throws on text that is not a number.
	/// </summary>
	private static void DeSerialize(string dataString) {
		Reset();
		string PS = " : ";
		string KVS = " ; ";
		string[] datas = dataString.Split(new string[] {KVS}, StringSplitOptions.RemoveEmptyEntries);
		foreach (string data in datas) {
			string[] keyAndValue = data.Split(new string[] { PS }, StringSplitOptions.RemoveEmptyEntries);
			// "k :  : String" splits into only k and String because the empty value is dropped;
			// this line puts an empty middle field back. An entry with a single field throws here
			// at keyAndValue[1].
			if (keyAndValue.Length <= 2) {
				keyAndValue = new string[]{keyAndValue[0], string.Empty, keyAndValue[1]};
			}
			switch (keyAndValue[2]) {
			case "String":
				stringValue[DeEscapeNonSeperators(keyAndValue[0])] = new L4_EVariable.EString(DeEscapeNonSeperators(keyAndValue[1]));
				break;
			case "Long":
				longValue[DeEscapeNonSeperators(keyAndValue[0])] = new L4_EVariable.ELong(long.Parse(DeEscapeNonSeperators(keyAndValue[1])));
				break;
			case "Double":
				doubleValue[DeEscapeNonSeperators(keyAndValue[0])] = new L4_EVariable.EDouble(double.Parse(DeEscapeNonSeperators(keyAndValue[1])));
				break;
			}
		}
	}

	/// <summary>
	/// Undoes EscapeNonSeperators in reverse order: escaped separators first, then doubled
	/// backslashes.
	/// </summary>
	private static string DeEscapeNonSeperators(string target) {
		foreach (string seperator in seperators) {
			target = target.Replace("\\" + seperator, seperator);
		}
		target = target.Replace("\\\\", "\\");
		return target;
	}

	/// <summary>
	/// Empties the in-memory tables, then calls Save.
	/// </summary>
	public static void DeleteAll() {
		Reset();
		Save();
	}

	/// <summary>
	/// Logs a warning, empties the tables, calls Save and rethrows, so the class stays usable after
	/// a failed load while the caller still receives the error.
	/// </summary>
	private static void CatchException(System.Exception e) {
		Debug.LogWarning("L4_PlayerPrefs : 例外をキャッチ！");
		Reset();
		Save();
		throw e;
	}

	#region UnitTest

	/// <summary>
	/// Expose private steps to tests; UnitTest_Load reads storage even after Initialize(true).
	/// </summary>
	public static string UnitTest_Serialize() {
		return Serialize();
	}

	public static string UnitTest_LoadFromStrage() {
		return LoadFromStrage();
	}

	public static void UnitTest_Load() {
		Load();
	}

	#endregion UnitTest
}
