/*
 * Handles the poster close-up, where item 17 can be used once to set the poster alight. Activation
 * gathers the named objects, binds the close button and the poster, and shows the fire if
 * ItemMatchUse is already set. The main view reads the same flag to show the fire that burns the
 * poster away.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Room7_Poster_Controller : L4_LayoutController {
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public Room7_Poster_Controller() {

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

        //ポスターを燃やす
        L4_ClickEvent.SetOnClickEvent(roomGO["Poster"], () => {
            ItemMatchUse();
        });
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag() {
        //ポスターにマッチが使われているかどうか
        if (UserData.flags["ItemMatchUse"]) {
            //燃えている演出を表示
            roomGO["Fire"].SetActive(true);
        }
    }

    void ItemMatchUse() {
        // There are three outcomes. A wrong item before use shows a puzzled line. Any click after
        // use does nothing. Item 17 before use is consumed, sets the flag, plays two lines and
        // shows the fire.
        if (UserData.selectedItem != 17 && !UserData.flags["ItemMatchUse"]) {
            //アイテムが合ってなくて、フラグが立っていなかったら
            Layout_Game.StartEvent(new EventData[] {
                    new EventData(){ data = "いったい何なんだ…,,", clickWaitFlag = true },
                });
            //それ以上処理せずreturn
            return;
        }
        if (UserData.flags["ItemMatchUse"]) {
            //フラグが立ったていたら処理しない
            return;
        }

        //アイテム「マッチ」を使用
        Layout_Game.UseItem(17);

        //フラグを立てる
        UserData.flags["ItemMatchUse"] = true;

        Layout_Game.StartEvent(new EventData[] {
            new EventData(){ data = "燃やしてやる！,fire,", clickWaitFlag = true },
            new EventData(){ data = "…　…　…,,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }
}
