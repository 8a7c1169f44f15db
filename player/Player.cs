// The start: does the Unity player's part as a console program (DESIGN.md, "The player").
// It boots the game's "BootScene", reads one command a line from stdin, runs 1.5 s of frames after each
// and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	public const float SecondsPerCommand = 1.5f;

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Boot();
		Host.RunSeconds(SecondsPerCommand);
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Run(line.Trim())) { break; }
			Console.WriteLine(Screen());
		}
		Host.Quit();
	}

	/// <summary>Loads the boot scene: one GameObject holding Initializer and BootSceneController.</summary>
	public static void Boot()
	{
		SceneManager.LoadScene("BootScene");
		var boot = new GameObject("BootScene");
		boot.AddComponent<Initializer>();
		boot.AddComponent<BootSceneController>();
	}

	/// <summary>Runs one command and 1.5 s of frames; false on quit.</summary>
	public static bool Run(string command)
	{
		var words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		var verb = words.Length > 0 ? words[0] : string.Empty;
		var argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		float seconds;
		switch (verb)
		{
			case "": return true;
			case "quit": return false;
			case "tap":
				var target = Find(argument);
				if (target == null) { Console.WriteLine("no active object named " + argument); return true; }
				Host.Tap(target);
				break;
			case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
				Host.RunSeconds(seconds);
				break;
			case "pause": Host.Pause(); break;
			case "offline": Host.SetNetwork(false); break;
			case "online": Host.SetNetwork(true); break;
			default: Console.WriteLine("unknown command: " + command); return true;
		}
		Host.RunSeconds(SecondsPerCommand);
		return true;
	}

	/// <summary>The active object named NAME (or PARENT/NAME): one that takes taps first, then the last drawn.</summary>
	public static GameObject Find(string path)
	{
		var parts = path.Split('/');
		var name = parts[parts.Length - 1];
		var parent = parts.Length > 1 ? parts[parts.Length - 2] : null;
		var matches = Host.AllObjects().Where(g => g.activeInHierarchy && g.name == name
			&& (parent == null || (g.transform.parent != null && g.transform.parent.gameObject.name == parent))).ToList();
		return matches.Where(Host.TakesTaps).LastOrDefault() ?? matches.LastOrDefault();
	}

	/// <summary>The screen as text: the layout, the active texts, what takes taps and the sprites shown.</summary>
	public static string Screen()
	{
		var active = Host.AllObjects().Where(g => g.activeInHierarchy).ToList();
		var text = new StringBuilder();
		text.AppendLine("== " + L4_LayoutController.activeLayoutName + " ==");
		foreach (var g in active)
		{
			var shown = g.GetComponent<TMPro.TextMeshPro>()?.text ?? g.GetComponent<TextMesh>()?.text;
			if (!string.IsNullOrEmpty(shown)) { text.AppendLine(g.name + ": \"" + shown.Replace("\n", "\\n") + "\""); }
		}
		text.AppendLine("taps: " + string.Join(" ", active.Where(Host.TakesTaps).Select(g => g.name)));
		text.Append("sprites: " + string.Join(" ", active.Select(g => g.GetComponent<SpriteRenderer>())
			.Where(r => r != null && r.sprite != null).Select(r => r.gameObject.name + "=" + r.sprite.name)));
		return text.ToString();
	}
}
