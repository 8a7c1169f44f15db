// Stand-ins for Unity's static services: Time, Random, Debug, Application, Screen, PlayerPrefs, Caching, WWW,
// AssetBundle, SceneManager and the EventSystems pointer interfaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// deltaTime is fixed at one sixtieth of a second in this stub, whereas Unity reports the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	public static class Application
	{
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Screen size is fixed at 720 by 1280 here, unlike Unity, which reports the real display.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	/// <summary>Written through to one JSON file: PLAYERPREFS_FILE, or the user's config folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EscapeFromCrazyGirl2", "playerprefs.json");
				}
				return path;
			}
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		static void Write()
		{
			var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		/// <summary>
		/// Each set writes the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); Write(); }
		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); Write(); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) { Write(); } }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	/// <summary>No server here: every download ends at once with an error.</summary>
	public class WWW : IDisposable
	{
		public bool isDone { get { return true; } }
		public string error { get { return "no server"; } }
		public AssetBundle assetBundle { get { return null; } }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(); }
		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public Object[] LoadAllAssets(Type type) { return new Object[0]; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string active = string.Empty;
		public static Scene GetActiveScene() { return new Scene { name = active }; }
		/// <summary>Switches the active scene's name and destroys the roots not kept.</summary>
		public static void LoadScene(string sceneName)
		{
			// The switch takes effect at once here; Unity finishes the load in the next frame.
			active = sceneName;
			Engine.DestroyNotKept();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
