/*
 * Sets up the first room's main view: it records the Start flag, applies progress flags to the
 * scene, shows the right arrow and links Phone, WallPanelHole and FootCollider to their close-up
 * views. Clicking CardKey grants Item.カードキー unless the inventory is full. ChangeImagesByFlag hides
 * or reveals objects from flags that other views set, such as the panel puzzle being cleared or
 * the driver being taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room1_Normal_Controller : L4_LayoutController
{
    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        // Set on every activation, not only the first.
        UserData.flags["Start"] = true;
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO; 

        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        Layout_Game.SetArrow("R");

        // クリックで詳細を表示
        L4_ClickEvent.SetOnClickEvent(roomGO["Phone"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Desk")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["WallPanelHole"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Panel")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["FootCollider"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "DeskFoot")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["CardKey"], () =>
            ItemCardKeyGet()
        );


        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemCardKeyGet"])
        {
            roomGO["CardKey"].SetActive(false);
        }
        if (UserData.flags["ItemPenGet"])
        {
            roomGO["WallPanelObject"].SetActive(true);
        }
        if (UserData.flags["R1_PanelQuestClear"])
        {
            roomGO["ClosePanelObject"].SetActive(false);
        }
        if (UserData.flags["ItemDriverGet"])
        {
            roomGO["Driver"].SetActive(false);
        }
    }

    /// <summary>
    /// With a full inventory it returns before granting, so ItemCardKeyGet stays false and the key
    /// stays visible.
    /// </summary>
    private void ItemCardKeyGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }
        Layout_Game.GetItem((int)Item.カードキー);
        UserData.flags["ItemCardKeyGet"] = true;

        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "カードキーだ,item_get,", clickWaitFlag = true },
        });
        ChangeImagesByFlag();
    }
}
