/*
 * Runs the main game screen. On activation it indexes every descendant object by name into GO and
 * wires the arrow, hint, tap-text and six item-slot buttons. It then loads the starting room
 * prefab under the Room object and shows ads. Nearly all state is static, so ChangeRoom, GetItem,
 * UseItem, SetArrow and StartEvent can be called from elsewhere, but they depend on OnActiveLayout
 * having filled GO, parent, the text fields and spriteManager first. Items sit in UserData.itemBag
 * slots 1 to 6, where 0 means empty. Tap text runs as a queued EventData sequence that clicks
 * advance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One line of tap text. data holds comma-separated fields that SetTapText reads as text,
/// sound-effect name and a third field that picks the text box. clickWaitFlag holds the sequence
/// until TapTextClickTarget is clicked.
/// </summary>
public class EventData
{
	public	string	data;
	public	bool	clickWaitFlag;

	public EventData ()
	{
	}

	public EventData (string text, string se = "")
	{
		// Example: ("Hello", "se1") gives "Hello,se1,", which splits into ["Hello", "se1", ""];
		// the empty third field sends the text to TapText2.
		data = text + "," + se + ",";
		clickWaitFlag = true;
	}
}


public class Layout_Game : L4_LayoutController
{
	//エントリーする部屋番号を記録
	string			firstRoom;

	static Transform parent;
	static TMPro.TextMeshPro	tap1TM;
	static TMPro.TextMeshPro	tap2TM;
	static TMPro.TextMeshPro	roomTM;
	static SpriteRenderer	characterSR;

	public static SpriteManager spriteManager;
	//このスクリプトで使っているゲームオブジェクトを参照します
	public static Dictionary<string,GameObject>	GO = new Dictionary<string,GameObject> ();

	//ルーム内のオブジェクトを参照します
	public static Dictionary<string,GameObject>	roomGO = new Dictionary<string,GameObject> ();

	//ヒントを表示させるかどうか
	public static bool	showHint = false;

	//取得したアイテム名(ポップアップ表示の時に参照)
	public static int					popItemNumber = 0;

	//チュートリアルのイベントを格納する変数
	static EventData[]			allEventData;
	/// <summary>
	/// Index into allEventData of the line now shown; StartEvent resets it to 0 and each step adds
	/// one.
	/// </summary>
	static int					eventStep;

	//アイテム名テキストデータ
	public static Dictionary<int, string> itemName = new Dictionary<int, string> {
		{ 1, "カードキー" },
		{ 2, "棒" },
		{ 3, "赤い玉" },
		{ 4, "鍵" },
		{ 5, "スマホ" },
		{ 6, "取っ手" },
		{ 7, "虫眼鏡" },
		{ 8, "マジック" },
		{ 9, "ドライバー" },
		{ 10, "鉄の板" },
		{ 11, "ロープ" },
		{ 12, "リボン" },
		{ 13, "鍵" },
		{ 14, "針金" },
		{ 15, "カードキー" },
		{ 16, "インク" },
		{ 17, "マッチ" },
		{ 18, "ダイヤ" }

	};

	//取得時のテキストデータ
	public static Dictionary<int, string> itemText = new Dictionary<int, string> {
		{ 1, "カードキーだ" },
		{ 2, "鉄の棒だ" },
		{ 3, "玉には穴が開いている" },
		{ 4, "何処の鍵だろうか？" },
		{ 5, "何故か発信ができない…" },
		{ 6, "タンスの取手だ" },
		{ 7, "虫眼鏡なんて何に使うんだ？" },
		{ 8, "普通の黒マジックのようだ" },
		{ 9, "ドライバーだ。" },
		{ 10, "これは…" },
		{ 11, "丈夫なロープだ" },
		{ 12, "可愛らしいリボンだ" },
		{ 13, "何処の鍵だろうか？" },
		{ 14, "針金だ" },
		{ 15, "カードキーだ" },
		{ 16, "中身は赤いインクのようだ" },
		{ 17, "マッチは湿気っていないようだ" },
		{ 18, "ダイヤだ" }
	};

	// オブジェクトの子孫をすべてroomGOに格納する静的メソッド
	public static void GetAllGameObject(GameObject target)
	{
		// GetComponentInChildren checks the object itself first, so this is target's own
		// Transform. Enumerating it yields direct children only, and the recursion reaches deeper
		// levels. Objects that share a name overwrite earlier entries.
		Transform TFs = target.GetComponentInChildren< Transform >();

		if( TFs.childCount == 0 ) return;

		foreach( Transform oneTF in TFs )
		{
			roomGO[oneTF.name] = oneTF.gameObject;
			GetAllGameObject(oneTF.gameObject);
		}
	}

	public override IEnumerator OnActiveLayout ()
	{
		// After this call GO and roomGO refer to the same dictionary, so every later lookup by
		// name goes through one shared table.
		GetAllGameObject(this.gameObject);
		// GOディレクトリに新しく格納
		GO = roomGO;

		// Room prefabs, item popups and the story screen are all parented here, and ChangeRoom
		// clears it before loading a view.
		parent = Find ("Room").transform;
		tap1TM = GO ["TapText1"].GetComponent<TMPro.TextMeshPro> ();
		tap2TM = GO ["TapText2"].GetComponent<TMPro.TextMeshPro> ();
		roomTM = GO ["RoomName"].GetComponent<TMPro.TextMeshPro> ();
		spriteManager = L4_Asset.LoadPrefab ("GameSprite_SpriteManager").GetComponent<SpriteManager> ();
        
		//チュートリアルの最初にストーリー画面を安全に表示できるのは今のところここだけ

		if (!UserData.flags ["isTutorial"]) {
			// The story screen opens only while the isTutorial flag is false.
			OpenStory (1);
		}

		// Left and Right move nowRoom by one, and the new number goes straight into the room
		// prefab name that ChangeRoom loads.
		L4_ClickEvent.SetOnClickEvent (GO ["Left"], () => {
			UserData.nowRoom--;
			ChangeRoom (UserData.nowRoom);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["Right"], () => {
			UserData.nowRoom++;
			ChangeRoom (UserData.nowRoom);
		});
		// Back reloads the current room's plain view, which drops any detail overlay that
		// ChangeRoom had added.
		L4_ClickEvent.SetOnClickEvent (GO ["Back"], () => {
			ChangeRoom (UserData.nowRoom);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["HintButton"], () => {
			L4_LayoutController.ChangeLayout ("Layout_HintList");
		});

		L4_ClickEvent.SetOnClickEvent (GO ["TapTextClickTarget"], () => {
			OnClickEvent ();
		});

		// Each slot button passes its fixed index 1 to 6 into OnClickItemBag.
		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_1"], () => {
			OnClickItemBag (1);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_2"], () => {
			OnClickItemBag (2);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_3"], () => {
			OnClickItemBag (3);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_4"], () => {
			OnClickItemBag (4);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_5"], () => {
			OnClickItemBag (5);
		});

		L4_ClickEvent.SetOnClickEvent (GO ["ItemBase_6"], () => {
			OnClickItemBag (6);
		});
		//各フラグの状態から表示する部屋を決める
		SetRoom ();
		SetItemBagImage ();


		//広告を使うならActiveされたタイミングで呼び出す
		//※あらかじめ広告は読み込んでおいて、使いたいタイミングで呼び出すのがベター
		AdController.ShowBanner ();

        
		//ここでも、広告表示の処理を入れる
		if (UserData.setting ["showHintCount"] == 3) {
			// Once showHintCount has reached 3, an interstitial is shown and the counter is set
			// back to 0.
			AdController.ShowAdXInterstitial (null);
			UserData.setting ["showHintCount"] = 0;
		}
        
		yield return null;
	}

	void Update ()
	{
		// Each frame checks the pause flag; when set, one interstitial is shown and the flag is
		// cleared so it does not repeat.
		if(UserData.flags["pause"]){//フラグによっては、ポーズ等の処理をする
			AdController.ShowAdXInterstitial (null);
			UserData.flags["pause"] = false;
		}
	}

	/// <summary>
	/// Picks the start room from the visit flags: room 1 before Stage2Visit, room 5 after
	/// Stage2Visit but before Stage3Visit, and room 7 once Stage3Visit is set. In the first two
	/// cases nowRoom is kept as it was when showHint is true.
	/// </summary>
	void SetRoom ()
	{
		//まだ2、3に行っていないなら
		if (!UserData.flags ["Stage2Visit"]) {
			if (!showHint) {
				UserData.nowRoom = 1;
				showHint = false;
			}
		} else if (UserData.flags ["Stage2Visit"] && !UserData.flags ["Stage3Visit"]) {
			//一回目の2ステージ目(ヒントを見た場合は表示させない)
			if (!showHint) {
				UserData.nowRoom = 5;
				showHint = false;
			}
		} else if (UserData.flags ["Stage3Visit"]) {
			UserData.nowRoom = 7;
		}

		//文字列で部屋の名前を連結
		firstRoom = "Room" + UserData.nowRoom + "_Normal";
		roomTM.text = "部屋" + UserData.nowRoom;

		// Example: nowRoom 5 loads prefab "Room5_Normal" and labels the screen "部屋5".
		GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab (firstRoom));
		go.transform.parent = parent;

		// The tap-text area starts hidden until StartEvent shows a line.
		GO ["TapTextArea"].gameObject.SetActive (false);

		L4_BlackOutController.FromBlack ();
		AdController.Check ();
	}

	public static void ChangeRoom (int roomNumber, string detailName = "normal")
	{
		// The room is swapped while the screen is black, and FromBlack fades back in once the new
		// prefabs are in place.
		L4_BlackOutController.ToBlack (() => {
			for (int i = 0; i < parent.childCount; i++) {
				// Destroy takes effect after the frame, so childCount stays fixed while this loop
				// runs and every old child is removed.
				GameObject.Destroy (parent.GetChild (i).gameObject);
			}
            
			if (detailName == "normal") {
				GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab ("Room" + roomNumber + "_Normal"));
				go.transform.parent = parent;
			} else if (detailName == "KeyPad") {
				GameObject room = GameObject.Instantiate (L4_Asset.LoadPrefab ("Room" + roomNumber + "_Normal"));
				room.transform.parent = parent;

				GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab (detailName));
				go.transform.parent = parent;
			} else {
				GameObject normalObject = GameObject.Instantiate (L4_Asset.LoadPrefab ("Room" + roomNumber + "_Normal"));
				normalObject.transform.parent = parent;

				// Example: ChangeRoom(3, "Desk") loads "Room3_Normal" and then "Room3_Desk" over
				// it.
				GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab ("Room" + roomNumber + "_" + detailName));
				go.transform.parent = parent;
			}

			// The label reads UserData.nowRoom, not roomNumber.
			roomTM.text = "部屋" + UserData.nowRoom;

			L4_BlackOutController.FromBlack ();
			AdController.Check ();
		});
	}


	/// <summary>
	/// Code letters: L is left, R is right, B is back and N is none. Any other string leaves the
	/// three arrows as they were, and the Button object is set active in every case.
	/// </summary>
	public static void SetArrow (string arrow)
	{
		switch (arrow) {
		case "L":
			GO ["Left"].SetActive (true);
			GO ["Right"].SetActive (false);
			GO ["Back"].SetActive (false);
			break;
		case "R":
			GO ["Left"].SetActive (false);
			GO ["Right"].SetActive (true);
			GO ["Back"].SetActive (false);
			break;
		case "LR":
			GO ["Left"].SetActive (true);
			GO ["Right"].SetActive (true);
			GO ["Back"].SetActive (false);
			break;
		case "BL":
			GO ["Left"].SetActive (true);
			GO ["Right"].SetActive (false);
			GO ["Back"].SetActive (true);
			break;
		case "BR":
			GO ["Left"].SetActive (false);
			GO ["Right"].SetActive (true);
			GO ["Back"].SetActive (true);
			break;
		case "B":
			GO ["Left"].SetActive (false);
			GO ["Right"].SetActive (false);
			GO ["Back"].SetActive (true);
			break;
		case "N":
			GO ["Left"].SetActive (false);
			GO ["Right"].SetActive (false);
			GO ["Back"].SetActive (false);
			break;
		}

		GO ["Button"].SetActive (true);
	}


	//アイテムの追加
	public static void GetItem (int itemNumber)
	{
		// Stores the id in the first empty slot, opens the pickup popup and marks that slot's
		// itemBox flag. If all six slots are full, nothing is stored and no popup opens.
		popItemNumber = itemNumber;
		//アイテムのIDを格納
		for(int i = 1; i <= 6; i++){
			//アイテムボックスが空だったらアイテムIDを追加
			if(UserData.itemBag[i] == 0){


				UserData.itemBag[i] = itemNumber;

				OpenPopup(itemNumber);
				SetItemBagImage ();
				//アイテムボックスを満たしたフラグ管理
				UserData.flags["itemBox" + i] = true;
				break;
			}
		}

		// itemMax turns on only when all six itemBox flags are set.
		if(UserData.flags["itemBox1"] && UserData.flags["itemBox2"] && 
			UserData.flags["itemBox3"] && UserData.flags["itemBox4"] && UserData.flags["itemBox5"] && UserData.flags["itemBox6"]){
			UserData.flags["itemMax"] = true;
		}
	}


	public static void IsItemMax ()
	{
		Popup_ItemMax.View ();
	}

	/// <summary>
	/// Does nothing unless an item is selected. It empties only the first slot holding itemNumber,
	/// and it clears the selection even when no slot matched.
	/// </summary>
	public static void UseItem (int itemNumber)
	{
		if (UserData.selectedItem == 0) {
			return;
		}

		for (int i = 1; i <= 6; i++) {
			if (UserData.itemBag [i] == itemNumber) {
				UserData.itemBag [i] = 0;

				//空になったので、アイテムボックスを満たしていないフラグにする
				UserData.flags ["itemBox" + i] = false;



				UserData.flags ["itemMax"] = false;
				break;
			}
		}

		//アイテムを振り終えたら選択解除を行う
		UserData.selectedItem = 0;
		SetItemBagImage ();
	}


	/// <summary>
	/// Empty slots hide both the icon and the highlight. Filled slots show the sprite "Item_" plus
	/// the item id (e.g. "Item_7"), and the highlight appears on each slot whose id equals
	/// selectedItem.
	/// </summary>
	static void SetItemBagImage ()
	{
		for (int i = 1; i <= 6; i++) {
			if (UserData.itemBag [i] == 0) {
				GO ["Item_" + i].SetActive (false);
				GO ["ItemSelect_" + i].SetActive (false);
			} else {
				//スプライトアニメーションの最初の画像
				GO ["Item_" + i].GetComponent<SpriteRenderer> ().sprite = spriteManager.GetSprite ("Item_" + UserData.itemBag [i]);
				GO ["Item_" + i].SetActive (true);

				// Two slots holding the same id would both be highlighted, because the match is by
				// id, not by slot.
				if (UserData.itemBag [i] == UserData.selectedItem) {
					GO ["ItemSelect_" + i].SetActive (true);
				} else {
					GO ["ItemSelect_" + i].SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// A tap on an empty slot clears the selection. A tap on the already selected item reopens its
	/// popup and shows its text. Any other tap selects that slot's item.
	/// </summary>
	static void OnClickItemBag (int number)
	{
		//アイテムが何もないものを選んで選択解除
		if (UserData.itemBag [number] == 0) {
			UserData.selectedItem = 0;
			SetItemBagImage ();
			return;
		}

		//選択済みアイテムを再度選択するとアイテム取得ポップアップが立ち上がる
		if (UserData.itemBag [number] == UserData.selectedItem) {
			popItemNumber = UserData.selectedItem;
			OpenPopup (popItemNumber);
			// The data ends in ",,", so it splits into [text, "", ""]: no sound plays and the text
			// goes to TapText2.
			StartEvent (new EventData[] {
				new EventData () { data = itemText [popItemNumber] + ",,", clickWaitFlag = true }
			});

		} else {
			UserData.selectedItem = UserData.itemBag [number];
		}
		SetItemBagImage ();
	}

	public static void OpenPopup (int itemNumber)
	{
		GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab ("Popup_GetItem"));
		go.transform.parent = parent;
	}

	/// <summary>
	/// ストーリー画面を呼び出し
	/// </summary>
	public static void OpenStory (int storyNumber)
	{
		Story_Controller.storyNumber = storyNumber;
		GameObject go = GameObject.Instantiate (L4_Asset.LoadPrefab ("Story"));
		go.transform.parent = parent;
	}

	/// <summary>
	/// Expects at least three fields. The third field picks TapText1 when it is non-empty and
	/// TapText2 otherwise, and the second field names a sound effect that plays only when it is
	/// non-empty.
	/// </summary>
	public static void SetTapText (string[] splited)
	{
		if (splited [2] != string.Empty) {
			tap1TM.text = splited [0];
			GO ["TapText1"].SetActive (true);
		} else {
			tap2TM.text = splited [0];
			GO ["TapText2"].SetActive (true);
		}

		if (splited [1] != string.Empty) {          //SEが入っていた場合は再生
			L4_Sound.PlaySE (splited [1], 1);
		}

		GO ["TapTextArea"].SetActive (true);
	}



	/// <summary>
	/// チュートリアルの処理開始
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public static void StartEvent (params EventData[] eventData)
	{
		// Needs at least one entry, since index 0 is shown at once.
		eventStep = 0;
		allEventData = eventData;

		EventOneLine (eventData [0]);
	}

	static void EventOneLine (EventData oneLineEventData)
	{
		string[] splited = oneLineEventData.data.Split (',');

		SetTapText (splited);

		// A line that waits enables the click target and stops. A line that does not wait advances
		// at once, so a run of non-waiting lines is shown in one call, each later line overwriting
		// the earlier text.
		if (oneLineEventData.clickWaitFlag) {
			GO ["TapTextClickTarget"].SetActive (true);
		} else {
			eventStep++;

			if (IsEventEnd ()) {
				return;
			}

			EventOneLine (allEventData [eventStep]);
		}
	}

	/// <summary>
	/// Called by the TapTextClickTarget handler; it advances one line or ends the sequence.
	/// </summary>
	void OnClickEvent ()
	{
		eventStep++;

		if (IsEventEnd ()) {
			return;
		}

		EventOneLine (allEventData [eventStep]);
	}

	static bool IsEventEnd ()
	{
		// The sequence is over once eventStep reaches the array length. Example: with one line,
		// the first click makes eventStep 1, and 1 + 1 > 1 hides the text area and both text
		// boxes.
		if (eventStep + 1 > allEventData.Length) {
			GO ["TapTextArea"].SetActive (false);

			GO ["TapText1"].SetActive (false);
			GO ["TapText2"].SetActive (false);
			return true;
		}

		return false;
	}



	public static void SetTutorial ()
	{
		Popup_Tutorial.View ();
	}
}
