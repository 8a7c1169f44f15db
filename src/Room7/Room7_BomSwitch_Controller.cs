/*
 * Runs the close-up of a switch box that takes one item and has ON and OFF buttons. Activation
 * gathers the layout's named objects, loads its sprites, and binds the close button, the item hole
 * and both buttons. Each handler changes shared UserData flags and then calls ChangeImagesByFlag,
 * which redraws the screen from those flags. Using item 18 on the hole sets ItemDiaUse, which
 * shows the inserted item and hides the cover. The buttons toggle kokonoseEnd, and each acts only
 * when the flag is in the opposite state; the room's main view reads the same flag to decide
 * whether its door opens.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Collections;

public class Room7_BomSwitch_Controller : L4_LayoutController {
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    SpriteManager roomSpriteManager;

    public Room7_BomSwitch_Controller() {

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

        roomSpriteManager = L4_Asset.LoadPrefab("Room7DetailBomSwitchSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印を表示
        Layout_Game.SetArrow("B");

        //戻るボタンを押したときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });

        //スイッチにアイテムを使用
        L4_ClickEvent.SetOnClickEvent(roomGO["DiaHole"], () => {
            ItemDiaUse();
        });

        //スイッチを押す
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOn"], () => {
            SwitchOn();
        });

        //スイッチを戻す
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOff"], () => {
            SwitchOff();
        });
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Works only from flags, so it is called both on entry and after every change. The item branch
    /// only ever shows the item and hides the cover and never reverses that.
    /// </summary>
    void ChangeImagesByFlag() {
        //スイッチにアイテムが使われているかどうか
        if (UserData.flags["ItemDiaUse"]) {
            roomGO["Dia"].SetActive(true);
            roomGO["Cover"].SetActive(false);
        }

        //スイッチの状態
        if (!UserData.flags["kokonoseEnd"]) {
            // With kokonoseEnd false, the OFF button gets the "OffPush" sprite; after SwitchOff
            // sets the flag true, the ON button gets the "OnPush" sprite instead.
            roomGO["ButtonOff"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Room7_DetailButtonOffPush");
            roomGO["ButtonOn"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Room7_DetailButtonOn");
        } else {
            roomGO["ButtonOff"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Room7_DetailButtonOff");
            roomGO["ButtonOn"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Room7_DetailButtonOnPush");
        }
        Debug.Log("kokonose\n" + UserData.flags["kokonoseEnd"]);
    }

    //ダイヤを刺す演出
    void ItemDiaUse() {
        // Any selected item other than 18 ends here. The hint line plays only while the hole is
        // still empty, so clicks after the item is inserted stay silent.
        if (UserData.selectedItem != 18) {
            if (!UserData.flags["ItemDiaUse"]) {
                Layout_Game.StartEvent(new EventData[] {
                    new EventData(){ data = "これは何だろう？,,", clickWaitFlag = true }
                });
            }
            return;
        }

        //アイテム「ダイヤ」を使用
        Layout_Game.UseItem(18);

        //フラグを立てる
        UserData.flags["ItemDiaUse"] = true;

        Layout_Game.StartEvent(new EventData[] {
            new EventData(){ data = "何か出てきたぞ！,mono_in,", clickWaitFlag = true }
        });

        ChangeImagesByFlag();
    }

    //スイッチを「ON」にする
    void SwitchOn() {
        // ON acts only while kokonoseEnd is true, so repeated presses do not replay the message or
        // redraw.
        if (!UserData.flags["kokonoseEnd"]) {
            //フラグがまだ立っていなかったら処理終了
            return;
        }

        //フラグ反転
        UserData.flags["kokonoseEnd"] = false;

        //演出を変える
        ChangeImagesByFlag();

        Layout_Game.StartEvent(new EventData[] {
            new EventData(){ data = "何のスイッチ何だろう？,mono_in,", clickWaitFlag = true }
        });
    }

    //スイッチを「OFF」にする
    void SwitchOff() {
        // This mirrors SwitchOn: it acts only while kokonoseEnd is false and sets it to true.
        if (UserData.flags["kokonoseEnd"]) {
            //フラグが既に立っていたら処理終了
            return;
        }

        //フラグ反転
        UserData.flags["kokonoseEnd"] = true;

        //演出を変える
        ChangeImagesByFlag();

        Layout_Game.StartEvent(new EventData[] {
            new EventData(){ data = "何のスイッチ何だろう？,mono_in,", clickWaitFlag = true }
        });
    }
}
