using System.Diagnostics;
using UnityEngine;
using Xunit;

/// <summary>Boots the game once per test run, as the player boots it.</summary>
public class BootedGame
{
	/// <summary>
	/// Built once for the "Game" collection, so every test in it shares one booted game and its
	/// static state.
	/// </summary>
	public BootedGame()
	{
		Player.Boot();
		Host.RunSeconds(Player.SecondsPerCommand);
	}
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<BootedGame> { }

/// <summary>Drives the booted game as a player does: taps by name, reads texts and sprites.</summary>
static class Play
{
	/// <summary>Back to the title with a fresh save.</summary>
	public static void FromTitle()
	{
		// Statics outlive a single test because the game boots only once, so each of them is reset
		// here.
		UserData.ResetAllData();
		Layout_Game.showHint = false;
		Layout_HintList.page = 1;
		Maio.canShow = true;
		Host.SetNetwork(true);
		L4_LayoutController.ChangeLayout("Layout_Title");
		Host.RunSeconds(Player.SecondsPerCommand);
	}

	public static void Tap(string name, float seconds = Player.SecondsPerCommand)
	{
		var target = Player.Find(name);
		Assert.True(target != null, "no active object named " + name);
		Host.Tap(target);
		Host.RunSeconds(seconds);
	}

	/// <summary>Taps each name in turn.</summary>
	public static void Taps(params string[] names)
	{
		foreach (var name in names) { Tap(name); }
	}

	public static bool Shows(string name)
	{
		return Player.Find(name) != null;
	}

	/// <summary>The text of the active object whose name starts with name (the story renames its parts).</summary>
	public static string Text(string name)
	{
		// When several active objects match, the last one in Host.AllObjects wins.
		var g = Host.AllObjects().LastOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name) && o.GetComponent<TMPro.TextMeshPro>() != null);
		return g == null ? null : g.GetComponent<TMPro.TextMeshPro>().text;
	}

	public static string Sprite(string name)
	{
		var g = Host.AllObjects().LastOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name) && o.GetComponent<SpriteRenderer>() != null);
		// Null when nothing matches or the renderer has no sprite.
		return g?.GetComponent<SpriteRenderer>().sprite?.name;
	}

	/// <summary>Starts a new game and reads story 1 to its end, closing the tutorial.</summary>
	public static void NewGameThroughStory()
	{
		Tap("Start");
		ReadStory();
		Tap("BackAlpha");
	}

	/// <summary>From the title, Continue a game saved with these flags set (as the game saves them).</summary>
	public static void ContinueWith(params string[] flags)
	{
		ContinueHolding(new int[0], flags);
	}

	/// <summary>The same, with these items in the bag.</summary>
	public static void ContinueHolding(int[] items, params string[] flags)
	{
		FromTitle();
		// Bag slots start at 1, so items[0] goes to slot 1. At most 6 items fit the slots the Room
		// helpers read.
		for (int i = 0; i < items.Length; i++) { UserData.itemBag[i + 1] = items[i]; }
		UserData.flags["isTutorial"] = true;
		foreach (var flag in flags) { UserData.flags[flag] = true; }
		Tap("Continue");
	}

	/// <summary>Taps the story's Background until it is gone.</summary>
	public static void ReadStory()
	{
		// Capped at 60 taps of 0.7 s, so a story that never ends fails the assertion instead of
		// looping.
		for (int i = 0; i < 60 && Shows("StoryTextWindow"); i++) { Tap("Background", 0.7f); }
		Host.RunSeconds(Player.SecondsPerCommand);
		Assert.False(Shows("StoryTextWindow"));
	}

	/// <summary>What the code prints to stdout (ads, URLs) while action runs.</summary>
	public static string Output(Action action)
	{
		var saved = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		// Console.Out is restored even when the action throws.
		try { action(); } finally { Console.SetOut(saved); }
		return writer.ToString();
	}

	/// <summary>Runs the player process itself on prefsFile with these commands; its stdout.</summary>
	public static string RunPlayer(string prefsFile, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "player.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
		};
		start.Environment["PLAYERPREFS_FILE"] = prefsFile;
		using var process = Process.Start(start);
		// Stderr is drained asynchronously so the child cannot block on a full stderr pipe while
		// stdout is read to its end.
		process.ErrorDataReceived += (sender, e) => { };
		process.BeginErrorReadLine();
		foreach (var command in commands) { process.StandardInput.WriteLine(command); }
		// Closing stdin ends the command stream, letting the player finish so ReadToEnd returns.
		process.StandardInput.Close();
		var output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	/// <summary>The last screen the player printed.</summary>
	public static string LastScreen(string output)
	{
		// Throws ArgumentOutOfRangeException when no "== " was printed.
		return output.Substring(output.LastIndexOf("== "));
	}
}

/// <summary>Room helpers: take an item, use one, read a message.</summary>
static class Room
{
	/// <summary>Taps a pick-up and closes its Popup_GetItem.</summary>
	public static void Take(string name, int item)
	{
		Play.Tap(name);
		Assert.Equal(Layout_Game.itemName[item], Play.Text("Name"));
		Play.Tap("BackAlpha");
	}

	/// <summary>Selects the bag slot holding item, then taps target.</summary>
	public static void Use(int item, string target)
	{
		// First throws InvalidOperationException when no slot 1..6 holds the item.
		int slot = Enumerable.Range(1, 6).First(i => UserData.itemBag[i] == item);
		Play.Tap("ItemBase_" + slot);
		Play.Tap(target);
	}

	/// <summary>Reads each line of the message shown, tapping on after each.</summary>
	public static void Says(params string[] lines)
	{
		foreach (var line in lines)
		{
			Assert.Equal(line, Play.Text("TapText2"));
			Play.Tap("TapTextClickTarget");
		}
		// The area must be gone after the last line, so lines has to list the whole message.
		Assert.False(Play.Shows("TapTextArea"));
	}

	public static bool Holds(int item)
	{
		return Enumerable.Range(1, 6).Any(i => UserData.itemBag[i] == item);
	}

	/// <summary>Sets the four panels Panel_1..4 to digits, then taps ButtonOK.</summary>
	public static void EnterCode(params int[] digits)
	{
		// Needs at least 4 digits. Each panel is tapped digit times, e.g. 8,7,9,1 taps Panel_1
		// eight times, assuming the panels start at 0.
		for (int i = 0; i < 4; i++) { Press("Panel_" + (i + 1), digits[i]); }
		Play.Tap("ButtonOK");
	}

	/// <summary>Taps name count times, quickly.</summary>
	public static void Press(string name, int count)
	{
		for (int i = 0; i < count; i++) { Play.Tap(name, 0.1f); }
		// One wait after the burst of quick taps.
		Host.RunSeconds(0.5f);
	}
}
