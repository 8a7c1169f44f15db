/*
 * Sets the game up from the boot scene. In Awake, PlayerPrefs, L4 and the asset registry are
 * initialized first, and then every asset the game loads by name is registered from the fixed
 * lists below, each list under its own Resources folder. Voice files come from the story settings
 * rather than a list. Last, one AdController object is created and kept, and the isInitialized
 * flag is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームの初期化。ブートシーンでBootSceneControllerと同じGameObjectに置き、
/// L4の初期化、名前で読み込むアセットの登録、広告の準備を行う
/// </summary>
public class Initializer : MonoBehaviour
{
	/// <summary>
	/// This stays false until Awake has finished every step below, ad object included.
	/// </summary>
	public static bool isInitialized = false;

	static readonly string[] layouts = {
		"Layout_Title", "Layout_Game", "Layout_HintList", "Layout_Hint", "Layout_HintMore",
		"Layout_Clear", "Layout_ClearKokonose", "Story",
	};

	static readonly string[] popups = {
		"Popup_Connecting", "Popup_Continue", "Popup_GetItem", "Popup_ItemMax",
		"Popup_NoMovie", "Popup_Review", "Popup_ShowMovie", "Popup_Tutorial",
	};

	static readonly string[] rooms = {
		"Room1_Normal", "Room1_Desk", "Room1_DeskFoot", "Room1_Memo", "Room1_Panel",
		"Room2_Normal", "Room2_Clock", "Room2_Lever", "Room2_Panel", "Room2_Shelf", "Room2_Slide", "KeyPad",
		"Room3_Normal", "Room3_CardReader", "Room3_DoorKnob", "Room3_DoorKnobUp", "Room3_DoorPanel", "Room3_Plate",
		"Room3_Plate2", "Room3_Tansu", "Room3_TansuMemo", "Room3_TansuSlide",
		"Room4_Normal", "Room4_Button", "Room4_Plate", "Room4_Table", "Room4_WallHole", "Room4_FlowerPod", "Room4_Flower",
		"Room5_Normal", "Room5_Hashigo", "Room5_PictureDoor", "Room5_PictureFloor",
		"Room6_Normal", "Room6_Hook", "Room6_Steelyard", "Room6_SteelyardUp",
		"Room7_Normal", "Room7_Envelope", "Room7_Poster", "Room7_BomSwitch",
	};

	/// <summary>
	/// Awake registers each entry with the suffix "_SpriteManager" under the folder
	/// "SpriteManager", so "TitleSprite" is added as "TitleSprite_SpriteManager".
	/// </summary>
	static readonly string[] spriteManagers = {
		"TitleSprite", "GameSprite", "HintSprite", "Character1Sprite", "Character2Sprite", "UISprite", "KeyPadSprite",
		"Room1DetailMemoSprite", "Room1DetailPanelSprite",
		"Room2NormalSprite", "Room2DetailLeverSprite", "Room2DetailPanelSprite", "Room2DetailShelfSprite",
		"Room3NormalSprite", "Room3DetailDoorPanelSprite", "Room3DetailPlateSprite", "Room3DetailTansuSlideSprite",
		"Room4NormalSprite", "Room4DetailButtonSprite", "Room4DetailTableSprite", "Room4DetailWallHoleSprite", "Room4DetailFlowerPodSprite",
		"Room5NormalSprite", "Room5DetailPictureFloorSprite",
		"Room6NormalSprite", "Room6DetailHookSprite", "Room6DetailSteelyardSprite", "Room6DetailSteelyardUpSprite",
		"Room7NormalSprite", "Room7DetailBomSwitchSprite",
	};

	static readonly string[] sprites = { "Black", "Airi_Body", "Kokonose_Body" };

	static readonly string[] soundEffects = {
		"answer", "door_open", "elevator", "fire", "ground_rumble", "hazure", "item_get", "key_open", "mono_in",
		"object", "object_down", "picture", "polishing", "slide_door", "small_door", "stone_door", "tel", "vibe", "water_drop",
	};

	void Awake ()
	{
		// These run before any Add call below, so L4_Asset is initialized before anything is
		// registered in it.
		L4_PlayerPrefs.Initialize ();
		L4.Initialize ();
		L4_Asset.Initialize ();

		// Each name keeps its own spelling and only gets a folder: "Popup_Connecting" goes under
		// "Popup", and "door_open" later goes under "Sound/SE".
		AddAll (layouts, "Layout");
		AddAll (popups, "Popup");
		AddAll (rooms, "Room");
		foreach (string spriteManager in spriteManagers) {
			L4_Asset.Add (spriteManager + "_SpriteManager", L4_Asset.AssetType.Resources, "SpriteManager");
		}
		AddAll (sprites, "Sprite");
		AddAll (soundEffects, "Sound/SE");
		//ボイスはストーリーの設定から登録
		foreach (Dictionary<int, Story.StoryLineSetting> story in Story_Controller.storySetting.storyData.Values) {
			foreach (Story.StoryLineSetting line in story.Values) {
				// Lines with no voice are skipped, and the IsAdded check registers a file named by
				// more than one line only once.
				if (line.voiceFileName != string.Empty && !L4_Asset.IsAdded (line.voiceFileName)) {
					L4_Asset.Add (line.voiceFileName, L4_Asset.AssetType.Resources, "Sound/Voice");
				}
			}
		}

		//広告はシーンを跨いで使う
		GameObject adController = new GameObject ("AdController");
		adController.AddComponent<AdController> ();
		L4.DontDestroyOnLoad (adController);

		// This is raised only after the ad object exists, as the very last step.
		isInitialized = true;
	}

	/// <summary>
	/// Registers every name in assetNames as a Resources asset under the one folder target; an
	/// empty array adds nothing.
	/// </summary>
	static void AddAll (string[] assetNames, string target)
	{
		foreach (string assetName in assetNames) {
			L4_Asset.Add (assetName, L4_Asset.AssetType.Resources, target);
		}
	}
}
