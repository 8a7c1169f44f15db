/*
 * Checks stage 1. One long play-through follows the hints in order from a new game to the door of
 * room 5, taking items by their numbers and checking each message. The rule tests start instead
 * from a save made by ContinueWith or ContinueHolding, with only the flags and items they need.
 * They check moving between rooms, stories told once, a full bag, the driver's two uses and wrong
 * answers to each puzzle. Item numbers stay fixed throughout: 1 card key, 2 stick, 3 red ball, 4
 * key, 5 smartphone, 6 tansu handle, 7 loupe, 8 pen, 9 driver, 10 clock handle, 11 rope.
 */
using UnityEngine;
using Xunit;

// Stage 1, rooms 1–4, up to the door into room 5: rooms, a full bag, stories 2 and 3.
[Collection("Game")]
public class StageOneTests
{
	[Fact]
	public void StageOnePlaysThroughAsTheHintsTellToRoomFive()
	{
		Play.FromTitle();
		Play.NewGameThroughStory();
		// hint 1: the card key opens the card reader in room 3, its stick and the red ball make the lever
		Room.Take("CardKey", 1);
		// Two Rights lead from room 1 to room 3, where the card reader view opens.
		Play.Taps("Right", "Right", "CardReader");
		Room.Use(1, "CardReader1");
		Room.Says("ここの鍵だったのか…");
		// The card key is used up in the reader.
		Assert.False(Room.Holds(1));
		Play.Tap("CardReader2");
		Room.Take("Stick", 2);
		Play.Taps("Batsu", "Left");
		Room.Take("RedBall", 3);
		Play.Tap("LeverHole");
		// The stick alone only goes into the hole; the red ball on the stick makes the lever work.
		Room.Use(2, "LeverHole");
		Room.Says("穴には入ったが…");
		Room.Use(3, "LeverStick");
		Room.Says("これで操作ができるぞ！");
		// hints 2–3: up, up, left, left opens the drawer; its key opens the tansu; the handle goes to room 4
		Play.Taps("Button1", "Button1", "Button4", "Button4");
		Room.Says("！？下の引き出しが開いた");
		Play.Taps("Batsu", "SlideOpen");
		Room.Take("Key", 4);
		Play.Taps("Batsu", "Right", "Tansu", "HandleBottom");
		Room.Use(4, "KeyHole");
		Room.Says("鍵が開いた");
		Play.Taps("KeyHole", "TansuButton");
		Room.Says("どこかで鍵が開く音がした");
		// The handle is item 6, taken before the smartphone, item 5.
		Room.Take("TansuHandle", 6);
		// With the tansu open, the handle in room 1 now gives the smartphone, where before it only
		// said it would not open.
		Play.Taps("Batsu", "Left", "Left", "Phone", "Handle");
		Room.Take("SmartPhone", 5);
		Play.Taps("Back", "Right", "Right", "Right", "PlateBase");
		Room.Use(6, "PlateHole");
		Room.Says("隣の部屋から音がした");
		Play.Tap("Batsu");
		// Setting the handle in room 4's plate starts story 2.
		Play.ReadStory();
		// hints 4–5: the wall plate in room 3 turns the button in room 4 blue, which opens the tansu's top
		Play.Taps("Left", "Plate", "SquareButton3", "CircleButton1", "ButtonOK");
		Room.Says("合っていたようだ", "？どこかで電源が入ったような音がした");
		Play.Taps("Batsu", "Right", "ButtonBase", "Button");
		Room.Says("…！どこかで音がした");
		Play.Taps("Batsu", "Left", "Tansu", "HandleTop");
		Room.Take("Loupe", 7);
		// hints 6–7: the loupe on the yellow flower, 8791 in room 2, the pen on the memo, 9369 in room 1
		Play.Taps("Back", "Right", "Table", "FlowerPod");
		Room.Use(7, "FlowerHint");
		Room.Says("これは何だろう？");
		// FlowerNumber is the number the loupe shows on the flower.
		Assert.True(Play.Shows("FlowerNumber"));
		Play.Taps("Batsu", "Left", "Left", "PanelHole");
		// EnterCode presses each panel as many times as its digit, so panel 1 is pressed 8 times.
		Room.EnterCode(8, 7, 9, 1);
		Room.Says("よし、正解だ！");
		Room.Take("Pen", 8);
		Play.Taps("Batsu", "Left", "Phone", "Memo");
		Room.Use(8, "Memo");
		Room.Says("何の音だ？");
		// After the pen, the memo's sprite changes from Memo1 to Memo2.
		Assert.Equal("Memo2", Play.Sprite("Memo"));
		Play.Taps("Batsu", "WallPanelHole");
		Room.EnterCode(9, 3, 6, 9);
		Room.Says("正解みたいだ");
		Room.Take("Driver", 9);
		// hints 8–10: the driver on the lever and in room 4's wall, the switch, the clock hand, 0345 on the keypad
		Play.Taps("Batsu", "Right", "LeverHole");
		Room.Use(9, "ClickObject");
		Room.Says("外れた！");
		// The driver is kept after the lever and used up in room 4's wall; the rule test below
		// reverses this order.
		Assert.True(Room.Holds(9));
		Play.Tap("ButtonBlue");
		Room.Says("どこかで音がした…");
		Play.Taps("Batsu", "Right", "Right", "DriverHole");
		Room.Use(9, "Hole");
		Room.Says("ドライバーを差し込んだ");
		Assert.False(Room.Holds(9));
		Play.Tap("DriverCollider");
		Room.Says("スイッチを入れた", "どこかで物が引きずられるような音がした");
		Play.Taps("Batsu", "Left", "Left", "Shelf2", "ShelfCollider");
		Room.Take("ClockHandle", 10);
		Play.Taps("Batsu", "ClockObject");
		Room.Use(10, "ClockCollider");
		Room.Says("やはりここだったか");
		Play.Tap("Button");
		Play.Taps("Button_0", "Button_3", "Button_4", "Button_5", "Button_Finish");
		Room.Says("どこかで凄い音がした。");
		Play.Tap("Batsu");
		// Clearing the keypad starts story 3.
		Play.ReadStory();
		// hints 11–12: the loupe on the door knob, the pen on the white flower, 0/1/3 on the door panel, the rope on both handles
		Play.Taps("Right", "DoorKnob");
		Room.Use(7, "DoorKnobHint");
		// The knob hint is tapped again after the loupe to read its message.
		Play.Tap("DoorKnobHint");
		Room.Says("白い花はいらない、黒い花が好き…");
		Play.Taps("Batsu", "Right", "Table", "FlowerPod");
		Room.Use(8, "Flower");
		Room.Says("白い花を黒い花にして…", "あっ！一本折れてしまった");
		// The pen is used up on the flower.
		Assert.False(Room.Holds(8));
		Play.Taps("Batsu", "Left", "DoorPanelHole", "Button_2", "Button_3", "Button_3", "Button_3");
		Room.Says("合っていたようだ");
		Room.Take("Rope", 11);
		Play.Taps("Batsu", "Right", "PlateBase");
		Room.Use(11, "PlateHandle");
		Room.Says("これを結んで…");
		Play.Taps("Batsu", "Left", "DoorKnob");
		Room.Use(11, "DoorKnob");
		Room.Says("扉の開く音がした");
		// The rope is used up after its second handle, the door knob.
		Assert.False(Room.Holds(11));
		Play.Taps("Batsu", "DoorOpen");

		Assert.Equal("部屋5", Play.Text("RoomName"));
		Assert.Equal(5, UserData.nowRoom);
		// Reaching room 5 sets Stage2Visit.
		Assert.True(UserData.flags["Stage2Visit"]);
	}

}

[Collection("Game")]
public class StageOneRuleTests
{
	[Fact]
	public void ArrowsMoveBetweenRoomsOneToFourAndDetailViewsClose()
	{
		// With no flags, the save starts in room 1 with the tutorial done.
		Play.ContinueWith();
		Assert.Equal("部屋1", Play.Text("RoomName"));
		Assert.False(Play.Shows("Left"));
		Play.Tap("Right");
		Assert.Equal("部屋2", Play.Text("RoomName"));
		Play.Tap("Right");
		Assert.Equal("部屋3", Play.Text("RoomName"));
		Play.Tap("Right");
		Assert.Equal("部屋4", Play.Text("RoomName"));
		// Room 1 has no Left and room 4 has no Right.
		Assert.False(Play.Shows("Right"));

		Play.Tap("Table");
		// A detail view hides the arrows and is closed with Batsu.
		Assert.True(Play.Shows("FlowerPod") && Play.Shows("Batsu") && !Play.Shows("Left"));
		Play.Tap("Batsu");
		Assert.False(Play.Shows("FlowerPod"));
		Play.Taps("Left", "Tansu");
		// The tansu view closes with Back instead, and returns to room 3.
		Assert.True(Play.Shows("HandleBottom") && Play.Shows("Back"));
		Play.Tap("Back");
		Assert.False(Play.Shows("HandleBottom"));
		Assert.Equal("部屋3", Play.Text("RoomName"));
		Play.Taps("Left", "Left");
		Assert.Equal("部屋1", Play.Text("RoomName"));
	}

	[Fact]
	public void StoriesTwoAndThreeAreToldOnce()
	{
		// ItemHandleUse alone is enough for story 2 to start on entering room 4.
		Play.ContinueWith("ItemHandleUse");
		Play.Taps("Right", "Right", "Right");
		Assert.Equal("IconSmartPhoneOn", Play.Sprite("Icon"));
		Assert.Equal("『～♪゛』", Play.Text("StoryText_Icon"));
		Play.Tap("Background");
		Play.Tap("Background");
		// The story opens on the phone icon, and two taps reach the first named speaker.
		Assert.Equal("心瀬 奏", Play.Text("StoryName"));
		Play.ReadStory();
		Assert.True(UserData.flags["ShowStory2"]);
		Play.Taps("Left", "Right");
		// Once ShowStory2 is set, going back into room 4 tells no story.
		Assert.False(Play.Shows("StoryTextWindow"));

		// With this flag set directly, story 3 starts on reaching room 2.
		UserData.flags["R2_KeypadQuestClear"] = true;
		Play.Taps("Left", "Left");
		Assert.True(Play.Shows("StoryTextWindow"));
		Play.Tap("Background");
		Play.Tap("Background");
		Assert.Equal("天宮 愛里", Play.Text("StoryName"));
		Play.ReadStory();
		Play.Taps("Left", "Right");
		Assert.False(Play.Shows("StoryTextWindow"));
	}

	[Fact]
	public void AFullBagOpensPopupItemMaxAndTakesNothing()
	{
		// Items 2 to 7 fill all six slots.
		Play.ContinueHolding(new[] { 2, 3, 4, 5, 6, 7 }, "itemMax");
		Play.Tap("CardKey");
		Assert.Equal("Popup_ItemMax", Play.Sprite("Window"));
		// The card key stays in the room and the bag is unchanged.
		Assert.True(Play.Shows("CardKey"));
		Assert.False(Room.Holds(1));
		Play.Tap("BackAlpha");
		Assert.False(Play.Shows("Window"));
	}

	[Fact]
	public void TheDriverIsUsedUpAtItsSecondUseWhenTheWallComesFirst()
	{
		Play.ContinueHolding(new[] { 9 }, "ItemDriverGet", "ButtonBluePush");
		Play.Taps("Right", "Right", "Right", "DriverHole");
		Room.Use(9, "Hole");
		Room.Says("ドライバーを差し込んだ");
		// Used in the wall first, the driver is kept; the lever then uses it up.
		Assert.True(Room.Holds(9));
		Play.Taps("Batsu", "Left", "Left", "LeverHole");
		Room.Use(9, "ClickObject");
		Room.Says("外れた！");
		Assert.False(Room.Holds(9));
	}

	[Fact]
	public void WrongAnswersSaySoAndResetThePuzzle()
	{
		// These flags put the save just ahead of each puzzle below.
		Play.ContinueWith("ItemStickUse", "ItemRedBallUse", "ItemPenGet", "ItemClockHandleUse", "ItemHandleUse", "ShowStory2");
		Play.Tap("WallPanelHole");
		// Panel 1 set to 2 and the rest at 0 is wrong, and panel 1 goes back to Number_0.
		Room.Press("Panel_1", 2);
		Play.Tap("ButtonOK");
		Room.Says("間違っているようだ");
		Assert.Equal("Number_0", Play.Sprite("Panel_1"));
		Assert.False(UserData.flags["R1_PanelQuestClear"]);

		Play.Taps("Batsu", "Right", "LeverHole", "Button2", "Button1", "Button4", "Button4");
		Room.Says("間違っているようだ");
		// A wrong first button turns off every lamp. Three right presses after that light
		// LeverLamp3 but not LeverLamp4.
		Assert.False(Play.Shows("LeverLamp1"));
		Play.Taps("Button1", "Button1", "Button4");
		Assert.True(Play.Shows("LeverLamp3") && !Play.Shows("LeverLamp4"));

		Play.Taps("Batsu", "ClockObject", "Button", "Button_1", "Button_2", "Button_3", "Button_4", "Button_Finish");
		Room.Says("間違っていた");
		// The wrong code 1234 resets the clock digits and leaves the keypad uncleared.
		Assert.Equal("Number_0", Play.Sprite("ClockNumber_1"));
		Assert.False(UserData.flags["R2_KeypadQuestClear"]);

		Play.Taps("Batsu", "Right", "Plate", "SquareButton1", "CircleButton1", "ButtonOK");
		Room.Says("違ったようだ");
		// A wrong pair turns both buttons back to white.
		Assert.Equal("SquareWhite1", Play.Sprite("SquareButton1"));
		Assert.Equal("CircleWhite1", Play.Sprite("CircleButton1"));

		Play.Taps("Batsu", "DoorPanelHole");
		Room.Press("Button_1", 3);
		// Three presses of Button_1 make Panel_1_3 white; a fourth makes Panel_1_1 grey, and the
		// puzzle stays uncleared.
		Assert.Equal("PanelWhite", Play.Sprite("Panel_1_3"));
		Room.Press("Button_1", 1);
		Assert.Equal("PanelGlay", Play.Sprite("Panel_1_1"));
		Assert.False(UserData.flags["R3_DoorPanelQuestClear"]);

		Play.Taps("Batsu", "DoorKnob", "DoorKnobHint");
		// Without the loupe the knob hint gives no message. Batsu's parent shows the door knob
		// view is still open.
		Assert.False(Play.Shows("TapTextArea"));
		Assert.True(Play.Shows("DoorKnob"));
		Assert.Equal("Room3_DoorKnob(Clone)", Player.Find("Batsu").transform.parent.gameObject.name);
	}
}
