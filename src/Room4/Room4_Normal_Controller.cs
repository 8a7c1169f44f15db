/*
 * Runs the main view of room 4, linking its clickable areas to the Button, Plate, Table and
 * WallHole detail layouts. On entry it unlocks story 2 once ItemHandleUse is set.
 * ChangeImagesByFlag then draws the plate, handle, button colour, driver, number, flower and rope
 * from flags that the detail views set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_Normal_Controller : L4_LayoutController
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
        roomSpriteManager = L4_Asset.LoadPrefab("Room4NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("L");

        // ボタンのある板
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonBase"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "Button"); });

        // スマートフォンを挟んだ板
        L4_ClickEvent.SetOnClickEvent(roomGO["PlateBase"], () =>
        {
            // Once both ropes are tied (handle and door knob), the plate no longer opens its
            // detail view.
            if (UserData.flags["ItemRopeUse_Handle"] && UserData.flags["ItemRopeUse_DoorKnob"])
            {
                return;
            }
            Layout_Game.ChangeRoom(UserData.nowRoom, "Plate");
        });

        // テーブル
        L4_ClickEvent.SetOnClickEvent(roomGO["Table"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "Table"); });

        // 壁の穴
        L4_ClickEvent.SetOnClickEvent(roomGO["DriverHole"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "WallHole"); });

        // The story opens at most once. ShowStory2 is set right after OpenStory(2), so re-entering
        // the room skips it.
        if (UserData.flags["ItemHandleUse"])
        { // 物語の解放
            if (UserData.flags["ShowStory2"] == false)
            {
                Layout_Game.OpenStory(2);
                UserData.flags["ShowStory2"] = true;
            }
        }
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemSmartPhoneGet"])
        {
            roomGO["PlateObject"].SetActive(true);
        }

        if (UserData.flags["ItemHandleUse"])
        {
            roomGO["PlateHandle"].SetActive(true);
        }

        if (UserData.flags["R3_PlateQuestClear"])
        {
            roomGO["Button"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonBlue");
        }

        // One flag reveals both DriverObject and Number.
        if (UserData.flags["ButtonBluePush"])
        {
            roomGO["DriverObject"].SetActive(true);
            roomGO["Number"].SetActive(true);
        }

        if (UserData.flags["ItemDriverUse_WallHole"])
        {
            roomGO["Driver"].SetActive(true);
        }

        if (UserData.flags["ItemPenUse_Flower"])
        {
            roomGO["Flower"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Flower2");
        }

        // Rope state: with only the handle tied, Rope1 shows. With both tied, Rope1 is hidden and
        // Rope2 shown instead. For example, handle true and door knob false shows Rope1 alone.
        if (UserData.flags["ItemRopeUse_Handle"])
        {
            if (UserData.flags["ItemRopeUse_DoorKnob"])
            {
                roomGO["Rope1"].SetActive(false);
                roomGO["Rope2"].SetActive(true);
            } else {
                roomGO["Rope1"].SetActive(true);
            }
        }
    }
}
