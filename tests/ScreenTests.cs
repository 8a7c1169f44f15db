/*
 * Checks the room 1 game screen through the shared "Game" collection, so the game is booted only
 * once. Each test first returns to the title with a fresh save and starts a new game, or goes
 * offline. It then taps objects by name and reads texts, sprites and the active layout. Ads are
 * checked by capturing what the ad stubs print while the taps run.
 */
using UnityEngine;
using Xunit;

// Items, messages, hints, ads and the offline popup, on the game screen of room 1.
[Collection("Game")]
public class ScreenTests
{
	[Fact]
	public void ThePickedUpCardKeyIsShownSelectedDescribedAndDeselected()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();

		Play.Tap("CardKey");
		Assert.Equal("カードキー", Play.Text("Name"));
		Assert.Equal("ItemGet_1", Play.Sprite("ItemImage"));
		Assert.Equal("カードキーだ", Play.Text("TapText2"));
		Play.Taps("TapTextClickTarget", "BackAlpha");
		Assert.False(Play.Shows("ItemImage"));
		Assert.False(Play.Shows("CardKey"));
		// The card key is no longer in the room and now fills bag slot 1.
		Assert.Equal("Item_1", Play.Sprite("Item_1"));

		// A first tap selects the slot, and tapping the selected slot again shows the item's name
		// and description. Tapping another slot, here the empty slot 2, clears the selection back
		// to 0.
		Play.Tap("ItemBase_1");
		Assert.True(Play.Shows("ItemSelect_1"));
		Assert.Equal(1, UserData.selectedItem);
		Play.Tap("ItemBase_1");
		Assert.Equal("カードキー", Play.Text("Name"));
		Assert.Equal("カードキーだ", Play.Text("TapText2"));
		Play.Taps("TapTextClickTarget", "BackAlpha", "ItemBase_2");
		Assert.False(Play.Shows("ItemSelect_1"));
		Assert.Equal(0, UserData.selectedItem);
	}

	[Fact]
	public void AMessageShowsLineByLineAndCloses()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();

		// This event is started directly rather than by a tap. Its second line carries the sound
		// "answer", which plays when that line is shown.
		Layout_Game.StartEvent(new EventData("一行目"), new EventData("二行目", "answer"));
		Host.RunSeconds(Player.SecondsPerCommand);
		Assert.Equal("一行目", Play.Text("TapText2"));
		Play.Tap("TapTextClickTarget");
		Assert.Equal("二行目", Play.Text("TapText2"));
		// Host.SoundsPlayed holds the clip name of each AudioSource.Play call.
		Assert.Equal("answer", Host.SoundsPlayed.Last());
		Play.Tap("TapTextClickTarget");
		Assert.False(Play.Shows("TapTextArea"));
		Assert.False(Play.Shows("TapText2"));
	}

	[Fact]
	public void HarmlessMistakesInRoom1SaySo()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();

		// Before the tansu is opened, the handle only gives a message and no phone.
		Play.Taps("Phone", "Handle");
		Assert.Equal("開かない…何かあるのだろうか？", Play.Text("TapText2"));
		Assert.False(Play.Shows("SmartPhone"));
		Play.Taps("TapTextClickTarget", "Memo", "Memo");
		Assert.Equal("この文章は…？", Play.Text("TapText2"));
		Assert.Equal("Memo1", Play.Sprite("Memo"));
		// Batsu closes the memo view; the card key is still in the room.
		Play.Taps("TapTextClickTarget", "Batsu");
		Assert.True(Play.Shows("CardKey"));
	}

	[Fact]
	public void AHintIsUnlockedByAMovieAndReadInBothDetails()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();

		Play.Tap("HintButton");
		Assert.Equal("Layout_HintList", L4_LayoutController.activeLayoutName);
		Assert.Equal("1. 始めにやること", Player.Find("Hint1").transform.Find("ListText").GetComponent<TMPro.TextMeshPro>().text);
		// The list shows seven hints a page. Three Rights reach page 4, whose first hint is (4 -
		// 1) * 7 + 1 = 22; hint 15 is on page 3, and the last page shows no Right.
		Assert.True(Play.Shows("Hint7") && !Play.Shows("Hint8") && !Play.Shows("Left"));
		Play.Taps("Right", "Right", "Right");
		Assert.True(Play.Shows("Hint22") && !Play.Shows("Hint15") && !Play.Shows("Right"));
		Play.Taps("Left", "Left", "Left");
		Assert.True(Play.Shows("Hint1") && !Play.Shows("Left"));

		// Both ButtonCancel and BackAlpha close the movie popup without unlocking, so the lock
		// stays on Hint1.
		Play.Taps("Hint1", "ButtonCancel");
		Assert.False(Play.Shows("ButtonShowMovie"));
		Play.Taps("Hint1", "BackAlpha");
		Assert.False(Play.Shows("ButtonShowMovie"));
		Assert.True(Play.Shows("Hint1/ListRock"));

		// The maio stub prints this line when a movie plays.
		var output = Play.Output(() => Play.Taps("Hint1", "ButtonShowMovie"));
		Assert.Contains("[ad] movie played", output);
		Assert.False(Play.Shows("Hint1/ListRock"));
		Assert.Equal("ListAfter", Player.Find("Hint1").transform.Find("List").GetComponent<SpriteRenderer>().sprite.name);

		Play.Tap("Hint1");
		Assert.Equal("Layout_Hint", L4_LayoutController.activeLayoutName);
		Assert.Equal("始めにやること", Play.Text("HintListNameText"));
		Assert.Equal(HintSetting.GetHintData(1).hintDetail, Play.Text("HintBodyText"));
		// The more-detailed hint costs one more movie on the first visit; the second visit below
		// opens it with no movie.
		Play.Taps("ButtonShowMoreHint", "ButtonShowMovie");
		Assert.Equal("Layout_HintMore", L4_LayoutController.activeLayoutName);
		Assert.Equal(HintSetting.GetHintData(1).hintMoreDetail, Play.Text("HintBodyText"));

		Play.Tap("ButtonHintBack");
		Assert.Equal("Layout_Hint", L4_LayoutController.activeLayoutName);
		Play.Tap("ButtonShowMoreHint");
		Assert.Equal("Layout_HintMore", L4_LayoutController.activeLayoutName);
		Play.Tap("ButtonListBack");
		Assert.Equal("Layout_HintList", L4_LayoutController.activeLayoutName);
		Play.Tap("HeaderButtonBack");
		Assert.Equal("Layout_Game", L4_LayoutController.activeLayoutName);

		// With no movie to show, Popup_NoMovie opens, the hint stays locked, and BackAlpha closes
		// the popup.
		Maio.canShow = false;
		Play.Taps("HintButton", "Hint2", "ButtonShowMovie");
		Assert.Equal("Popup_NoMovie", Play.Sprite("Window"));
		Assert.False(UserData.flags["HintOpen_2"]);
		Play.Tap("BackAlpha");
		Assert.False(Play.Shows("BackAlpha"));
	}

	[Fact]
	public void BannerOnTheGameScreenAndInterstitialsAfterThreeHintVisitsAndAfterPause()
	{
		Play.FromTitle();
		Assert.Contains("[ad] banner shown", Play.Output(Play.NewGameThroughStory));

		// Two hint visits show no interstitial, the third shows one, and the count returns to 0.
		Assert.DoesNotContain("interstitial", Play.Output(() => Play.Taps("HintButton", "HeaderButtonBack", "HintButton", "HeaderButtonBack")));
		Assert.Contains("[ad] interstitial shown", Play.Output(() => Play.Taps("HintButton", "HeaderButtonBack")));
		Assert.Equal(0, UserData.setting["showHintCount"]);

		// A pause gives one interstitial; the following frames show no second one.
		Assert.Contains("[ad] interstitial shown", Play.Output(() => { Host.Pause(); Host.RunSeconds(0.5f); }));
		Assert.DoesNotContain("interstitial", Play.Output(() => Host.RunSeconds(0.5f)));
	}

	[Fact]
	public void OfflineEachScreenOpensPopupConnectingWhichReturnsToTheTitle()
	{
		Play.FromTitle();
		Host.SetNetwork(false);
		// Offline, Start still changes to Layout_Game but opens Popup_Connecting.
		Play.Tap("Start");
		Assert.Equal("Layout_Game", L4_LayoutController.activeLayoutName);
		Assert.Equal("Popup_Connecting", Play.Sprite("Window"));

		// Back at the title the popup opens again while offline, and it stays closed once the
		// network is back.
		Play.Tap("BackAlpha");
		Assert.Equal("Layout_Title", L4_LayoutController.activeLayoutName);
		Assert.Equal("Popup_Connecting", Play.Sprite("Window"));
		Host.SetNetwork(true);
		Play.Tap("BackAlpha");
		Assert.Equal("Layout_Title", L4_LayoutController.activeLayoutName);
		Assert.NotEqual("Popup_Connecting", Play.Sprite("Window"));
	}
}
