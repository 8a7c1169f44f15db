/*
 * Runs the wall-hole detail view. Inserting the screwdriver sets ItemDriverUse_WallHole and shows
 * the Driver object. Clicking the driver then sets DriverSwitchOn once and swaps its sprite. The
 * screwdriver leaves the inventory here only if ItemDriverUse_Lever is already set. Both flags are
 * redrawn on entry, so progress carries over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_WallHole_Controller : L4_LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private SpriteManager roomSpriteManager;

    public override IEnumerator OnActiveLayout()
    {
        // 画像オブジェクトの詳細表示フラグ
        UserData.IsDetail = false;

        // GameObjectの取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // SpriteManagerの取得
        roomSpriteManager = L4_Asset.LoadPrefab("Room4DetailWallHoleSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // 壁の穴
        L4_ClickEvent.SetOnClickEvent(roomGO["Hole"], () => { ItemDriverUse_WallHole(); });

        // ドライバー
        L4_ClickEvent.SetOnClickEvent(roomGO["DriverCollider"], () => { DriverSwitchOn(); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // Driver is shown first and then given the switched-on sprite, so with both flags set it
        // appears already pushed in.
        if (UserData.flags["ItemDriverUse_WallHole"])
        {
            roomGO["Driver"].SetActive(true);
        }

        if (UserData.flags["DriverSwitchOn"])
        {
            roomGO["Driver"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("driverONpng");
        }
    }

    /// <summary>
    /// アイテム：ドライバー　使用時の挙動
    /// </summary>
    private void ItemDriverUse_WallHole()
    {
        // ドライバー以外を使用したときの挙動
        if (UserData.selectedItem != (int)Item.ドライバー)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "小さな穴が開いている,,", clickWaitFlag = true }
            );
        }
        else
        {
            // ＜エラー回避＞もしレバーに使用済みだったら
            if(UserData.flags["ItemDriverUse_Lever"])
            {
                Layout_Game.UseItem((int)Item.ドライバー);
            }
            UserData.flags["ItemDriverUse_WallHole"] = true;

            // クリアイベント
            Layout_Game.StartEvent
            (
                new EventData { data = "ドライバーを差し込んだ,mono_in,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// ドライバーを押し込んだ時の挙動
    /// </summary>
    private void DriverSwitchOn()
    {
        // 既に押し込み済み
        if (UserData.flags["DriverSwitchOn"])
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "ドライバーが壁に突き刺さっている,,", clickWaitFlag = true }
            );
        }
        else
        {
            // フラグがアクティブ → 隠れているものを表示
            UserData.flags["DriverSwitchOn"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "スイッチを入れた,stone_door,", clickWaitFlag = true },
                new EventData { data = "どこかで物が引きずられるような音がした,,", clickWaitFlag = true }
            );

            // Applies the switched-on sprite right away.
            ChangeImagesByFlag();
        }
    }
}
