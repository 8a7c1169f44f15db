/*
 * Runs the memo close-up: besides the back link, clicking the memo with Item.黒いペン selected marks
 * it as written on, and ChangeImagesByFlag then swaps its sprite to Memo2 from the sprite set
 * loaded on each activation. Any other click on the memo, including one after the pen has been
 * used, only shows a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room1_Memo_Controller : L4_LayoutController
{
    private SpriteManager roomSpriteManager;
    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;
        // Loaded before ChangeImagesByFlag runs below, since that method reads from it when
        // ItemPenUse_Memo is already set.
        roomSpriteManager = L4_Asset.LoadPrefab("Room1DetailMemoSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["Memo"], () =>
            ItemPenUse_Memo()
        );


        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemPenUse_Memo"])
        {
            roomGO["Memo"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Memo2");
        }
    }
    private void ItemPenUse_Memo()
    {
        if (UserData.selectedItem != (int)Item.黒いペン || UserData.flags["ItemPenUse_Memo"])
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "この文章は…？,,", clickWaitFlag = true },
            });
            return;
        }
        else
        {
            // The pen leaves the inventory only if ItemPenUse_Flower is already set; otherwise it
            // is kept for that other use.
            if (UserData.flags["ItemPenUse_Flower"])
            {
                Layout_Game.UseItem((int)Item.黒いペン);
            }
            UserData.flags["ItemPenUse_Memo"] = true;
               Layout_Game.StartEvent(new EventData[]
                {
                new EventData { data = "何の音だ？,polishing,", clickWaitFlag = true },
                });
               
            ChangeImagesByFlag();
        }
    }
}
