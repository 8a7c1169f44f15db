/*
 * Swaps a button's sprite to a pushed image on press and back on release, with actionType picking
 * the sprite set and naming scheme. The plain type uses the object's name with "Push" appended.
 * The door-panel type builds the name from a prefix and a color index taken from the object name.
 * The wall-button type uses fixed red images and registers nothing once R3_PlateQuestClear is set.
 */
using UnityEngine;

public class ButtonPush: L4_MonoBehaviour
{
	public	int				actionType;
	private SpriteManager	roomSpriteManager;

	void Awake ()
	{
		if (actionType == 0) {
			ActionType ();
		} else if (actionType == 1) {
			ActionType_DoorPanel ();
		} else if (actionType == 2) {
			ActionType_WallButton ();
		}
	}

	void ActionType ()
	{
		roomSpriteManager = L4_Asset.LoadPrefab ("KeyPadSprite_SpriteManager").GetComponent<SpriteManager> ();
		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite (name + "Push");
		});
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite (name);
		});
	}

	void ActionType_DoorPanel ()
	{
		roomSpriteManager = L4_Asset.LoadPrefab ("Room3DetailDoorPanelSprite_SpriteManager").GetComponent<SpriteManager> ();
		string[] buttonColor = { "", "White", "Black", "Yellow" };
		// Example: an object named "Panel_2" splits into "Panel" and "2", which selects
		// "PanelBlack" and "PanelBlackPush". Index 0 maps to no color, and the suffix must parse
		// as an integer from 0 to 3.
		string[] splited = name.Split ('_');
		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			this.GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite (splited [0] + buttonColor [int.Parse (splited [1])] + "Push");
		});
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			this.GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite (splited [0] + buttonColor [int.Parse (splited [1])]);
		});
	}

	void ActionType_WallButton ()
	{
		// The flag is checked once in Awake; setting it later does not remove handlers already
		// registered.
		if (UserData.flags ["R3_PlateQuestClear"]) {
			return;
		}

		roomSpriteManager = L4_Asset.LoadPrefab ("Room4DetailButtonSprite_SpriteManager").GetComponent<SpriteManager> ();
		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite ("ButtonRedPush");
		});
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			GetComponent<SpriteRenderer> ().sprite = roomSpriteManager.GetSprite ("ButtonRed");
		});
	}
}
