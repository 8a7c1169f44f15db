/*
 * Keeps a persistent table of scheduled local notifications, each with an integer key, a due time
 * in Unix seconds and a text. Initialize creates one persistent GameObject that carries this
 * component, then loads the table from PlayerPrefs. The two setters reach Initialize first, store
 * the entry, and save the whole table back as a JSON list of string maps. Load drops entries whose
 * time has already passed. The component's pause and quit callbacks walk the table at those
 * moments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0618

public class L4_LocalNotificationController : MonoBehaviour
{
	/// <summary>
	/// Static flag that lets Initialize create the host object and load the table only once per
	/// process.
	/// </summary>
	static bool isInitialized = false;


	/// <summary>
	/// Entries are keyed by primaryKey, so setting the same key again replaces the earlier entry.
	/// </summary>
	static Dictionary<int, Notification> notificationList = new Dictionary<int, Notification>();

	private class Notification
	{
		public int unixTime;
		public string text;
	}

	public static void Initialize()
	{
		if (isInitialized)
		{
			return;
		}

		var g = new GameObject("L4_LocalNotificationController");

		g.AddComponent<L4_LocalNotificationController>();

		DontDestroyOnLoad(g);

		Load();

		foreach (var kvp in notificationList)
		{
		}

		isInitialized = true;
	}


	/// <summary>
	/// ローカル通知をセット。
	/// primaryKeyは現在は他に影響しない。
	/// </summary>
	public static void SetLocalNotificationByAfterTime(int setAfterTimeSecond, int primaryKey, string setString)
	{
		Initialize();

		var epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Example: setAfterTimeSecond 60 at Unix time 1000 stores 1060, with the int cast
		// truncating fractional seconds; a negative offset stores a past time.
		var timeSpan = (DateTime.UtcNow.AddSeconds(setAfterTimeSecond) - epochStart);

		notificationList[primaryKey] = new Notification() { unixTime = (int)timeSpan.TotalSeconds, text = setString };
		Save();

		Debug.Log("ローカル通知をセット " + setAfterTimeSecond + "秒後 " + timeSpan.TotalSeconds + " " + setString);

	}

	public static void SetLocalNotificationByUnixTime(int unixTime, int primaryKey, string setString)
	{
		var epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		// Turns the absolute time into an offset from now, e.g. unixTime 1060 at now 1000 gives
		// 60, which the setter adds back to the current time.
		int afterTime = unixTime - (int)((DateTime.UtcNow - epochStart).TotalSeconds);

		SetLocalNotificationByAfterTime(afterTime, primaryKey, setString);
	}

	public static void CancelAllLocalNotification()
	{
		// Replaces the table with an empty one and saves it, so an empty list is persisted.
		notificationList = new Dictionary<int, Notification>();
		Save();
	}

	public void OnApplicationPause(bool isPause)
	{
		if (isPause == false)
		{
			foreach (var kvp in notificationList)
			{
			}
		}
		else
		{
			AndroidSet();
		}
	}

	public void OnApplicationQuit()
	{
		AndroidSet();
	}

	private void AndroidSet()
	{
		var epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		int currentUnixTime = (int)((DateTime.UtcNow - epochStart).TotalSeconds);

		foreach (var kvp in notificationList)
		{
			if (kvp.Value.unixTime <= currentUnixTime)
			{
				continue;
			}
		}
	}

	private void iOSSet()
	{

	}

	private static void Load()
	{
		// Starts from an empty table, so a missing or unreadable string leaves no entries.
		notificationList = new Dictionary<int, Notification>();
		var loadString = PlayerPrefs.GetString("L4_LocalNotificationController", string.Empty);

		var epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		int currentUnixTime = (int)((DateTime.UtcNow - epochStart).TotalSeconds);

		try
		{
			// Any failure in the parse, the casts or int.Parse below lands in the catch, and
			// entries added before it are kept.
			var json = MiniJSON.Json.Deserialize(loadString) as List<object>;
			foreach (var o in json)
			{
				var dict = o as Dictionary<string, object>;
				// Save writes every value as a string, hence the string casts and int.Parse;
				// entries due at or before now are skipped.
				if (int.Parse((string)dict["unixTime"]) <= currentUnixTime)
				{
					continue;
				}

				notificationList[int.Parse((string)dict["primaryKey"])] = new Notification() { unixTime = int.Parse((string)dict["unixTime"]), text = (string)dict["text"] };
			}
		}
		catch (Exception)
		{
			// 変な値が入っていた
		}
	}

	private static void Save()
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

		foreach (var kvp in notificationList)
		{
			list.Add(new Dictionary<string, string>() { { "unixTime", "" + kvp.Value.unixTime }, { "primaryKey", "" + kvp.Key }, { "text", kvp.Value.text } });
		}

		// Rewrites the whole table under the same PlayerPrefs key that Load reads.
		PlayerPrefs.SetString("L4_LocalNotificationController", MiniJSON.Json.Serialize(list));
	}


}
