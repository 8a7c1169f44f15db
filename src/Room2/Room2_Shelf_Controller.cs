/*
 * Shows a shelf close-up. Clicking ShelfCollider opens the shelf once: it sets ShelfSlideOpen,
 * plays a sound and swaps the base sprite, which reveals ClockHandle. Clicking the handle grants
 * Item.時計の針 and hides it. ChangeImagesByFlag redraws from flags on each layout entry and after
 * each action, so the picture is rebuilt from UserData.flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room2_Shelf_Controller : L4_LayoutController
{
    SpriteManager roomSpriteManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room2DetailShelfSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"],         () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));
        L4_ClickEvent.SetOnClickEvent(roomGO["ShelfCollider"], () => ShelfSlideOpen());
        L4_ClickEvent.SetOnClickEvent(roomGO["ClockHandle"],   () => ItemClockHandleGet());

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Order matters here. ShelfSlideOpen shows ClockHandle first, and ItemClockHandleGet then
    /// hides it again, so a handle already taken stays hidden.
    /// </summary>
    void ChangeImagesByFlag()
    {
        if (UserData.flags["ShelfSlideOpen"])
        {
            roomGO["Base"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ShelfOpen");
            roomGO["ClockHandle"].SetActive(true);
        }

        if (UserData.flags["ItemClockHandleGet"])
        {
            roomGO["ClockHandle"].SetActive(false);
        }
    }

    void ShelfSlideOpen()
    {
        if (UserData.flags["ShelfSlideOpen"])//既に開いていたら何もしない
        {
            return;
        }

        // The flag is set before ChangeImagesByFlag so that the redraw picks up the open shelf.
        UserData.flags["ShelfSlideOpen"] = true;
        L4_Sound.PlaySE("slide_door");
        ChangeImagesByFlag();
    }

    void ItemClockHandleGet()
    {
        // With a full inventory only the message runs, and the handle stays in place for later.
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem((int)Item.時計の針);
        UserData.flags["ItemClockHandleGet"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "これは何だ…？,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }
}
