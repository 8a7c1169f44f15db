/*
 * Shows an envelope close-up from which item 17 can be taken once. Activation gathers the named
 * objects, binds the close button and the item, and hides the item if ItemMatchGet is already set.
 * While itemMax is set, taking the item is refused with the full-inventory notice. Otherwise the
 * item is added, the flag is set, a line plays and the view redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Room7_Envelope_Controller : L4_LayoutController {
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public Room7_Envelope_Controller() {

    }
    /// <summary>
    /// レイアウトをアクティブにしたときに呼び出されるメソッドです
    /// </summary>
    public override IEnumerator OnActiveLayout() {
        //大文字画面にしない
        UserData.IsDetail = false;
        //オブジェクトの文字列を全て取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        //矢印を表示
        Layout_Game.SetArrow("B");

        //戻るボタンを押したときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });
        //マッチを手に入れる
        L4_ClickEvent.SetOnClickEvent(roomGO["Match"], () => {
            ItemMatchGet();
        });
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag() {
        //マッチが手に入っているか
        if (UserData.flags["ItemMatchGet"]) {
            roomGO["Match"].SetActive(false);
        }
    }

    //マッチを手に入れる
    void ItemMatchGet() {
        // This check comes before GetItem, so a full inventory leaves both the item and
        // ItemMatchGet untouched and the player can take the item later.
        if (UserData.flags["itemMax"]) {
            //所持アイテム数がいっぱいだったら
            Layout_Game.IsItemMax();
            return;
        }
        //アイテム「マッチ」を獲得する
        Layout_Game.GetItem(17);

        //フラグを立てる
        UserData.flags["ItemMatchGet"] = true;

        Layout_Game.StartEvent(new EventData[] {
            new EventData(){ data = "マッチだ！,item_get,", clickWaitFlag = true }
        });

        ChangeImagesByFlag();
    }
}
