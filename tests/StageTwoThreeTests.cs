/*
 * Tests drive the game from a save state made by ContinueHolding (item numbers held plus flags) or
 * ContinueWith (flags only), then tap named objects through Play and use numbered items through
 * Room. They check spoken lines, sprites, texts and UserData flags. Within a test the order of
 * taps matters, because each step reveals or unlocks what the next one taps. The Collection
 * attribute puts these tests in one xUnit collection, so they don't run in parallel against the
 * shared static game state.
 */
using UnityEngine;
using Xunit;

// Stage 2 from room 5 to room 7, both endings and the clear screens.
[Collection("Game")]
public class StageTwoThreeTests
{
	[Fact]
	public void StageTwoPlaysThroughAsTheHintsTellToRoomSevenAndStoryFourIsToldOnce()
	{
		// Starts in room 5 holding item 5 with only Stage2Visit set, so none of the room's puzzles
		// are solved yet.
		Play.ContinueHolding(new[] { 5 }, "Stage2Visit");
		Assert.Equal("部屋5", Play.Text("RoomName"));
		// hint 13: the green button brings the ladder and its ribbon, which goes on the leftmost hook
		Play.Taps("Right", "Hook", "ButtonGreen");
		Room.Says("…？隣の部屋から音が…");
		Play.Taps("Batsu", "Left", "Hashigo");
		// Take pairs the tapped object with the item number it adds, and Use refers to the item by
		// that number; here 12 goes on Hook1 two steps later.
		Room.Take("Ribbon", 12);
		Play.Taps("Batsu", "Right", "Hook");
		Room.Use(12, "Hook1");
		Room.Says("多分あってるはず…");
		// hints 14–15: the key opens the case, the smartphone goes on the right pan, the wire on a hook
		Play.Taps("Batsu", "Left");
		Room.Take("Key", 13);
		Play.Taps("Right", "Stand");
		Room.Use(13, "KeyHole");
		Room.Says("ケースを外した");
		// Item 5 is the one held from the start; using it on Right after the case comes off is the
		// right pan the hint mentions.
		Room.Use(5, "Right");
		Room.Says("あっていたようだ");
		Play.Taps("Batsu", "Left");
		Room.Take("Wire", 14);
		Play.Taps("Right", "Hook");
		Room.Use(14, "Hook3");
		Room.Says("これでいいんだよな？", "？");
		// hints 16–19: the card key behind the fallen picture, the blue button, the red ink, 6210, the rope, the elevator
		Play.Taps("Batsu", "Left", "PictureFloor", "Picture");
		Room.Take("CardKey", 15);
		Play.Taps("Batsu", "Right", "Stand");
		Room.Use(15, "CardReader");
		Room.Says("カードキーを差し込んだ", "近くで電源が入ったような音がした");
		Play.Taps("Batsu", "Hook", "ButtonBlue");
		Room.Says("あれっ？ボタンが青くなっている", "押せたぞ！");
		Play.Taps("Batsu", "Left");
		Room.Take("InkRed", 16);
		Play.Taps("Right", "Stand");
		Room.Use(16, "SteelyardCup");
		Room.Says("ここに流し込むのでは？", "!!");
		Play.Tap("SteelyardStand");
		// The code is entered as four separate digits in panel order.
		Room.EnterCode(6, 2, 1, 0);
		Room.Says("正解だ！");
		Play.Taps("Batsu", "Left", "Rope");
		Room.Says("隣で大きな音がした！");
		Play.Tap("Right");
		// The icon turning to IconSmartPhoneOn marks story 4 as pending, and ReadStory plays it
		// through.
		Assert.Equal("IconSmartPhoneOn", Play.Sprite("Icon"));
		Play.ReadStory();
		// Going left and back right again must not reopen the story window, which is how the test
		// checks story 4 is told once.
		Play.Taps("Left", "Right");
		Assert.False(Play.Shows("StoryTextWindow"));
		Assert.True(Play.Shows("Stand") == false && Play.Shows("ElevatorDoorLeft"));
		Play.Taps("ElevatorButton", "ElevatorHole");

		Assert.Equal("部屋7", Play.Text("RoomName"));
		// Entering room 7 sets Stage3Visit, and room 7 has neither a Left nor a Right arrow.
		Assert.True(UserData.flags["Stage3Visit"]);
		Assert.False(Play.Shows("Left") || Play.Shows("Right"));
	}

	[Fact]
	public void TheSwitchOffWithTheDiamondLeadsThroughStoryFiveToKokonosesEnding()
	{
		// the diamond lies under room 3's second plate, which stays solved when looked at again
		Play.ContinueWith("ItemHandleUse", "R3_PlateQuestClear");
		// The plate is solved by tapping the four square buttons and then the four circle buttons
		// in order.
		Play.Taps("Right", "Right", "Plate", "SquareButton1", "SquareButton2", "SquareButton3", "SquareButton4");
		Play.Taps("CircleButton1", "CircleButton2", "CircleButton3", "CircleButton4", "ButtonOK");
		Room.Says("合っていたようだ");
		// Reopening the plate must keep the solved sprites instead of resetting them, and only
		// then does the diamond appear.
		Play.Taps("Batsu", "Plate");
		Assert.Equal("SquareBlack1", Play.Sprite("SquareButton1"));
		Assert.Equal("CircleWhite1", Play.Sprite("CircleButton1"));
		Room.Take("Dia", 18);

		// A fresh save holding only the diamond, item 18, with both stage flags set, opens
		// straight into room 7.
		Play.ContinueHolding(new[] { 18 }, "Stage2Visit", "Stage3Visit");
		Assert.Equal("部屋7", Play.Text("RoomName"));
		Play.Tap("Envelope");
		Room.Take("Match", 17);
		Play.Taps("Batsu", "Poster");
		Room.Use(17, "Poster");
		Room.Says("燃やしてやる！", "…　…　…");
		Play.Taps("Batsu", "Fire");
		// After the fire, the poster is no longer shown.
		Assert.False(Play.Shows("Poster"));
		Play.Tap("SwitchBase");
		Room.Use(18, "DiaHole");
		Room.Says("何か出てきたぞ！");
		Play.Tap("ButtonOff");
		Room.Says("何のスイッチ何だろう？");
		// Tapping the off button leaves the on button in its pushed sprite, and that switch state
		// decides the ending.
		Assert.Equal("Room7_DetailButtonOnPush", Play.Sprite("ButtonOn"));
		Play.Taps("Batsu", "DoorClose", "DoorOpen");
		Assert.Equal("心瀬 奏", Play.Text("StoryName"));
		Play.ReadStory();

		// With the switch set, the door leads through story 5 to the Kokonose clear layout.
		Assert.Equal("Layout_ClearKokonose", L4_LayoutController.activeLayoutName);
		Assert.True(UserData.flags["ShowStory5"]);
	}

	[Fact]
	public void TheDoorWithoutTheSwitchShowsThreeEndingTextsThenStorySixAndAirisEnding()
	{
		Play.ContinueWith("Stage2Visit", "Stage3Visit");
		Play.Tap("Background");
		// A background tap before the door shows no ending text, so the texts start only from the
		// door.
		Assert.False(Play.Shows("EndingText1"));
		Play.Tap("DoorClose");
		Assert.True(Play.Shows("EndingText1"));
		Play.Tap("Background");
		// Each background tap advances one ending-text flag: after the first, flag 1 is set and
		// flag 2 is not, and two more taps set flag 3.
		Assert.True(UserData.flags["AiriEndText1"] && !UserData.flags["AiriEndText2"]);
		Play.Tap("Background");
		Play.Tap("Background");
		Assert.True(UserData.flags["AiriEndText3"]);
		Assert.False(Play.Shows("StoryTextWindow"));
		// Only the tap after the third text sets ShowStory6 and opens story 6.
		Play.Tap("Background");
		Assert.True(UserData.flags["ShowStory6"]);
		Assert.Equal("天宮 愛里", Play.Text("StoryName"));
		Play.ReadStory();
		Assert.False(L4_Sound.isLipAnimation);

		Assert.Equal("Layout_Clear", L4_LayoutController.activeLayoutName);
	}

	[Fact]
	public void ClearScreensGoBackToTheTitleAndOpenTheStore()
	{
		foreach (var layout in new[] { "Layout_Clear", "Layout_ClearKokonose" })
		{
			Play.FromTitle();
			L4_LayoutController.ChangeLayout(layout);
			// Waits one command's time so the layout has come up before Review is tapped.
			Host.RunSeconds(Player.SecondsPerCommand);
			// Review must log an OpenURL for whatever URL.GetStoreURL returns.
			Assert.Contains("OpenURL " + URL.GetStoreURL(), Play.Output(() => Play.Tap("Review")));
			Play.Tap("GoToTop");
			Assert.Equal("Layout_Title", L4_LayoutController.activeLayoutName);
		}
	}

	[Fact]
	public void HarmlessMistakesInStagesTwoAndThreeSaySo()
	{
		// Key and red ink are already marked used, so the steelyard code panel can be reached
		// directly.
		Play.ContinueHolding(new[] { 5 }, "Stage2Visit", "ItemKeyUse2", "ItemInkRedUse");
		Play.Taps("Right", "Stand", "SteelyardStand");
		Room.EnterCode(1, 2, 3, 4);
		Room.Says("間違っていたようだ…");
		// A wrong code puts the first panel back to 0 and leaves R6_PanelQuestClear unset.
		Assert.Equal("Number_0", Play.Sprite("Panel_1"));
		Assert.False(UserData.flags["R6_PanelQuestClear"]);

		Play.Taps("Batsu", "Stand");
		// The phone on the left pan leaves the bag and sets a flag; tapping that pan and then
		// BackAlpha gives it back and clears the flag.
		Room.Use(5, "Left");
		Assert.False(Room.Holds(5));
		Assert.True(UserData.flags["ItemSmartPhoneUse_Left"]);
		Play.Tap("Left");
		Play.Tap("BackAlpha");
		Assert.True(Room.Holds(5));
		Assert.False(UserData.flags["ItemSmartPhoneUse_Left"]);

		Play.ContinueWith("Stage2Visit", "Stage3Visit");
		// Without the match, tapping the poster twice only gets a line and never starts the fire.
		Play.Taps("Poster", "Poster");
		Room.Says("いったい何なんだ…");
		Assert.False(Play.Shows("Fire"));
	}
}
