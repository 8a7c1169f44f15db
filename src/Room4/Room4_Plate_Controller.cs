/*
 * Runs the plate detail view. Using the dresser handle on the hole sets ItemHandleUse, which makes
 * PlateHandle appear. Using the rope on that handle sets ItemRopeUse_Handle and shows the rope.
 * The rope is consumed, with a door-open event, only when ItemRopeUse_DoorKnob was set first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_Plate_Controller : L4_LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // 画像オブジェクトの詳細表示フラグ
        UserData.IsDetail = false;

        // GameObjectの取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // 矢印設定
        Layout_Game.SetArrow("B");

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // 板の穴
        L4_ClickEvent.SetOnClickEvent(roomGO["PlateHole"], () => { ItemHandleUse(); });

        // 板から出ている取っ手
        L4_ClickEvent.SetOnClickEvent(roomGO["PlateHandle"], () => { ItemRopeUse_Handle(); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // PlateHandle only appears after the handle item is used, so the rope step can't be
        // reached before the handle step.
        if (UserData.flags["ItemHandleUse"])
        {
            roomGO["PlateHandle"].SetActive(true);
        }

        if (UserData.flags["ItemRopeUse_Handle"])
        {
            roomGO["Rope"].SetActive(true);
        }
    }

    /// <summary>
    /// アイテム：タンスの取っ手　使用時の挙動
    /// </summary>
    private void ItemHandleUse()
    {
        // タンスの取っ手以外を使用したときの挙動
        if (UserData.selectedItem != (int)Item.タンスの取っ手)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "2つの穴が開いている,,", clickWaitFlag = true }
            );
        }
        else
        {
            // The handle is removed from the inventory before the flag is set, and only when it is
            // the selected item.
            Layout_Game.UseItem((int)Item.タンスの取っ手);

            UserData.flags["ItemHandleUse"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "隣の部屋から音がした,mono_in,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// アイテム：縄　使用時の挙動
    /// </summary>
    private void ItemRopeUse_Handle()
    {
        // アイテムロープ以外を使用したときの挙動
        if (UserData.selectedItem != (int)Item.ロープ)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "取っ手には何かを縛った後がある,,", clickWaitFlag = true }
                );
        }
        else
        {
            // クリアイベント
            if (UserData.flags["ItemRopeUse_DoorKnob"] == true)
            {
                // The rope is consumed only if it is already tied to the door knob; otherwise it
                // stays in the inventory for that use.
                Layout_Game.UseItem((int)Item.ロープ);
                Layout_Game.StartEvent
                (
                    new EventData { data = "扉の開く音がした,door_open,", clickWaitFlag = true }
                );
            } else
            {
                Layout_Game.StartEvent
                (
                    new EventData { data = "これを結んで…,,", clickWaitFlag = true }
                );
            }
            // Set after either path, so the rope is drawn and the room view treats the handle as
            // tied in both cases.
            UserData.flags["ItemRopeUse_Handle"] = true;

            ChangeImagesByFlag();
        }
    }
}
