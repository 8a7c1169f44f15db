/*
 * Handles the door knob close-up. The hint spot opens the DoorKnobUp view only while Item.虫眼鏡 is
 * selected, and the knob reacts to Item.ロープ. Tying the rope sets ItemRopeUse_DoorKnob and shows
 * Rope. If ItemRopeUse_Handle is already set, the rope is consumed and the door-open message plays
 * instead of the tying one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_DoorKnob_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;

        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorKnobHint"], () =>
        {
            // Clicks made with any other item selected are silently ignored.
            if (UserData.selectedItem != (int)Item.虫眼鏡)
            {
                return;
            }

            Layout_Game.ChangeRoom(UserData.nowRoom, "DoorKnobUp");
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"],          () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorKnob"],       () => ItemRopeUse_DoorKnob());

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemRopeUse_DoorKnob"])
        {
            roomGO["Rope"].SetActive(true);
        }
    }

    void ItemRopeUse_DoorKnob()
    {
        // Without the rope selected, two messages play in sequence and no flag changes.
        if (UserData.selectedItem != (int)Item.ロープ)
        {
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "扉はしっかりと閉まっている,,", clickWaitFlag = true },
            new EventData() { data = "鍵は…かかっていないようだ,,", clickWaitFlag = true },
            });
            return;
        }

        // The rope is consumed here only when the handle side is already tied; otherwise it stays
        // in the inventory.
        if (UserData.flags["ItemRopeUse_Handle"])
        {
            Layout_Game.UseItem((int)Item.ロープ);
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "扉の開く音がした,door_open,", clickWaitFlag = true },
            });
        }
        else
        {
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "これを結んで…,,", clickWaitFlag = true },
            });

        }
        // Set in both branches. Room3_Normal_Controller uses it together with ItemRopeUse_Handle
        // to choose between showing the rope and showing the open door.
        UserData.flags["ItemRopeUse_DoorKnob"] = true;
        ChangeImagesByFlag();
    }
}
