/*
 * Start-up tests run in two ways. RunPlayer launches a player with a prefs file and scripted
 * commands and returns its screen output, which is checked as text. FromTitle drives the game in
 * this process. NewPrefsFile gives each run its own temp JSON file, so only runs that share a path
 * see saved sound state, title visit count or game. VisitTitle re-enters the title layout and
 * waits one command's time, which counts as one title visit.
 */
using UnityEngine;
using Xunit;

// The start, the title and its prompts, a new game and its story, Continue.
[Collection("Game")]
public class StartTests
{
	static string NewPrefsFile()
	{
		// A new Guid in the name keeps each call's file distinct.
		return Path.Combine(Path.GetTempPath(), "efcg2-player-" + Guid.NewGuid() + ".json");
	}

	[Fact]
	public void ThePlayerBootsToTheTitle()
	{
		var screen = Play.RunPlayer(NewPrefsFile());

		// The screen starts with the layout name in a banner and lists the tappable objects in
		// order.
		Assert.StartsWith("== Layout_Title ==", screen);
		Assert.Contains("taps: Start Continue SoundSwitch", screen);
	}

	[Fact]
	public void SoundSwitchTurnsSoundOffAndOnAndIsKeptAfterARestart()
	{
		Play.FromTitle();
		Play.Tap("SoundSwitch");
		// The switch sets AudioListener.volume to 0 or 1 and changes its own sprite to match.
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("ButtonOff", Play.Sprite("SoundSwitch"));
		Play.Tap("SoundSwitch");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("ButtonOn", Play.Sprite("SoundSwitch"));

		var prefs = NewPrefsFile();
		// Both runs share one prefs file, so the second starts with sound off as the first left
		// it.
		Assert.Contains("SoundSwitch=ButtonOff", Play.LastScreen(Play.RunPlayer(prefs, "tap SoundSwitch")));
		// sound stayed off, so the first tap after the restart turns it on
		Assert.Contains("SoundSwitch=ButtonOn", Play.LastScreen(Play.RunPlayer(prefs, "tap SoundSwitch")));
	}

	[Fact]
	public void EveryThirdTitleVisitAsksForAReview()
	{
		var prefs = NewPrefsFile();
		// With a fresh file the first two runs show no review prompt; the third shows it, and
		// tapping ButtonEvaluation opens the store and closes the prompt.
		Assert.DoesNotContain("ButtonLater", Play.RunPlayer(prefs));
		Assert.DoesNotContain("ButtonLater", Play.RunPlayer(prefs));
		var third = Play.RunPlayer(prefs, "tap ButtonEvaluation");
		Assert.Contains("taps: Start Continue SoundSwitch BackAlpha ButtonLater ButtonNotShow ButtonEvaluation", third);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2", third);
		Assert.DoesNotContain("ButtonLater", Play.LastScreen(third));

		// Two more visits bring the prompt up, Later hides it, and three visits bring it back;
		// after NotShow it stays hidden for the next three visits, which would otherwise be the
		// next third.
		Play.FromTitle();
		VisitTitle();
		VisitTitle();
		Play.Tap("ButtonLater");
		Assert.False(Play.Shows("ButtonLater"));
		VisitTitle();
		VisitTitle();
		VisitTitle();
		Play.Tap("ButtonNotShow");
		Assert.False(Play.Shows("ButtonNotShow"));
		for (int i = 0; i < 3; i++)
		{
			VisitTitle();
			Assert.False(Play.Shows("ButtonLater"));
		}
	}

	static void VisitTitle()
	{
		L4_LayoutController.ChangeLayout("Layout_Title");
		Host.RunSeconds(Player.SecondsPerCommand);
	}

	[Fact]
	public void NewGameTellsStoryOneThenTheTutorial()
	{
		Play.FromTitle();
		Host.SoundsPlayed.Clear();
		Play.Tap("Start", 2f);
		Assert.Equal("Layout_Game", L4_LayoutController.activeLayoutName);
		Assert.Equal("部屋1", Play.Text("RoomName"));
		Assert.Equal("『メッセージを\u3000再生します』…", Play.Text("StoryText_Icon"));
		Assert.Equal("IconPhone", Play.Sprite("Icon"));

		// After 0.2 s the second line is still typing, so the shown text is a strict prefix of
		// storyData[1][2].
		Play.Tap("Background", 0.2f);
		var line2 = Story_Controller.storySetting.storyData[1][2].mainText;
		Assert.NotEqual(line2, Play.Text("StoryText"));
		Assert.StartsWith(Play.Text("StoryText"), line2);
		Assert.Equal("天宮 愛里", Play.Text("StoryName"));
		Assert.StartsWith("Airi_Normal_Lip", Play.Sprite("Lip"));
		Assert.Contains("A_1", Host.SoundsPlayed);

		// A tap while the line is typing completes it instead of moving on.
		Play.Tap("Background", 0.2f);
		Assert.Equal(line2, Play.Text("StoryText"));
		Play.Tap("Background", 0.2f);
		Play.Tap("Background", 0.2f);
		Assert.Equal("「重大発表でーす！」", Play.Text("StoryText"));
		Assert.StartsWith("Airi_Warai_Eye", Play.Sprite("Eye"));
		Assert.Contains("A_2", Host.SoundsPlayed);

		// the phone's last line types into its own box from its first letter
		for (int line = 4; line <= 10; line++) { Play.Tap("Background", 2.5f); }
		Play.Tap("Background", 0.02f);
		// After 0.02 s only the first character of the phone's last line is in its own box.
		Assert.Equal("『", Play.Text("StoryText_Icon"));
		// a tap during the last fade doesn't start it again
		Play.Tap("Background", 2f);
		Play.Tap("Background", 0.3f);
		var window = Host.AllObjects().First(o => o.name.StartsWith("Window")).GetComponent<SpriteRenderer>();
		var alpha = window.color.a;
		Play.Tap("Background", 0.02f);
		// Alpha keeps falling after the extra tap, so the fade was not started again.
		Assert.True(window.color.a < alpha);

		Play.ReadStory();
		Assert.True(Play.Shows("BackAlpha"));
		Assert.True(UserData.flags["isTutorial"]);
		// The tutorial flag is saved to PlayerPrefs as 1 under that key.
		Assert.Equal(1, PlayerPrefs.GetInt("LS_SavableBool_flags_StringIndexer_isTutorial"));
		Play.Tap("BackAlpha");
		Assert.False(Play.Shows("BackAlpha"));

		// a delayed action with no easing still runs
		var waiter = new GameObject("Waiter");
		var finished = false;
		// SetAnimation is given no easing; running 1 s covers the 0.5 s wait, so finishAction must
		// have run.
		waiter.AddComponent<L4_MonoBehaviour>().SetAnimation("wait", 0.5f, finishAction: () => finished = true);
		Host.RunSeconds(1f);
		GameObject.Destroy(waiter);
		Assert.True(finished);
	}

	[Fact]
	public void StartAfterAGameWasBegunAsksBeforeWipingIt()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();
		// Taking the card key puts one in item slot 1, which marks the game as begun.
		Play.Tap("CardKey");
		L4_LayoutController.ChangeLayout("Layout_Title");
		Host.RunSeconds(Player.SecondsPerCommand);

		// ButtonNo and BackAlpha both cancel, so the title stays and the item is kept.
		Play.Taps("Start", "ButtonNo");
		Assert.Equal("Layout_Title", L4_LayoutController.activeLayoutName);
		Play.Taps("Start", "BackAlpha");
		Assert.Equal("Layout_Title", L4_LayoutController.activeLayoutName);
		Assert.Equal(1, UserData.itemBag[1]);

		// ButtonYes wipes the save: slot 1 is back to 0, the new-game story opens, and the card
		// key is in the room again.
		Play.Taps("Start", "ButtonYes");
		Assert.Equal("Layout_Game", L4_LayoutController.activeLayoutName);
		Assert.Equal(0, UserData.itemBag[1]);
		Assert.True(Play.Shows("StoryTextWindow"));
		Assert.True(Play.Shows("CardKey"));
	}

	[Fact]
	public void ContinueOpensTheSavedGameAfterARestart()
	{
		var prefs = NewPrefsFile();
		var commands = new List<string> { "tap Start" };
		// Twenty-four background taps read through the opening story; then the tutorial is closed,
		// the card key taken, and the player quits to save.
		commands.AddRange(Enumerable.Repeat("tap Background", 24));
		commands.AddRange(new[] { "tap BackAlpha", "tap CardKey", "quit" });
		Play.RunPlayer(prefs, commands.ToArray());

		var screen = Play.LastScreen(Play.RunPlayer(prefs, "tap Continue"));
		Assert.StartsWith("== Layout_Game ==", screen);
		Assert.Contains("RoomName: \"部屋1\"", screen);
		// After Continue the bag shows item 1, the card key is gone from the room, and no story
		// text is shown.
		Assert.Contains("Item_1=Item_1", screen);
		Assert.DoesNotContain("CardKey", screen);
		Assert.DoesNotContain("StoryText", screen);
	}
}
