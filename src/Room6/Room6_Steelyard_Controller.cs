/*
 * Runs the steelyard close-up in room 6, where item ids 13, 5, 15 and 16 are applied. Each click
 * handler compares UserData.selectedItem with the id it expects, passes that id to UseItem, sets a
 * flag and redraws. The flags then drive this view as well as the room 6 and room 5 main views.
 * Item 5 can be placed on the left or right side, and the two side handlers keep the left and
 * right flags from both being true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room6_Steelyard_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    SpriteManager roomSpriteManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room6DetailSteelyardSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        //×文字
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });

        // Opens the SteelyardUp view only after the ink has been poured and before the panel is
        // cleared. At any other time the click is ignored.
        L4_ClickEvent.SetOnClickEvent(roomGO["SteelyardStand"], () =>
        {
            if (!UserData.flags["ItemInkRedUse"])
            {
                return;
            }
            if (UserData.flags["R6_PanelQuestClear"])
            {
                return;
            }
            Layout_Game.ChangeRoom(UserData.nowRoom, "SteelyardUp");
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["KeyHole"], () =>
        {
            ItemKeyUse2();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Left"], () =>
        {
            ItemSmartPhoneUse_Left();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Right"], () =>
        {
            ItemSmartPhoneUse_Right();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["CardReader"], () =>
        {
            ItemCardKeyUse2();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["SteelyardCup"], () =>
        {
            ItemInkRedUse();
        });

        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemKeyUse2"])
        {
            roomGO["SteelyardGrass"].SetActive(false);
            roomGO["SteelyardObject"].SetActive(true);
        }

        // Each side handler clears the other side's flag, so at most one is true. Both false shows
        // the front sprite. If both were true, the left check comes first and would win.
        if (!UserData.flags["ItemSmartPhoneUse_Left"] &&
             !UserData.flags["ItemSmartPhoneUse_Right"])
        {
            roomGO["Steelyard"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SteelyardFront");
        }
        else if (UserData.flags["ItemSmartPhoneUse_Left"])
        {
            roomGO["Steelyard"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SteelyardLeft");
        }
        else if (UserData.flags["ItemSmartPhoneUse_Right"])
        {
            roomGO["Steelyard"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SteelyardRight");
        }

        if (UserData.flags["ItemCardKeyUse2"])
        {
            roomGO["CardReader"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CardReader2");
        }
        if (UserData.flags["ItemInkRedUse"])
        {
            roomGO["SteelyardInk"].SetActive(true);
            roomGO["PanelObject"].SetActive(true);
        }
        // Once R6_PanelQuestClear is true, fixed digit sprites are shown in the four panels.
        if (UserData.flags["R6_PanelQuestClear"])
        {
            roomGO["Panel_1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_6");
            roomGO["Panel_2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_2");
            roomGO["Panel_3"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_1");
            roomGO["Panel_4"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_0");
        }
    }




    /// <summary>
    /// Without item 13 selected, the keyhole shows a locked message, or stays silent if the case is
    /// already open. With item 13 selected, the key is used and ItemKeyUse2 is set, which hides the
    /// grass and shows the steelyard object.
    /// </summary>
    private void ItemKeyUse2()
    {
        if (UserData.selectedItem != 13)
        {
            if (UserData.flags["ItemKeyUse2"])
            {
                return;
            }
            Layout_Game.StartEvent(new EventData[]{
             new EventData("鍵がかかっている"),
            });
            return;
        }
        Layout_Game.UseItem(13);
        UserData.flags["ItemKeyUse2"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("ケースを外した","key_open"),
            });
        ChangeImagesByFlag();
    }
    /// <summary>
    /// With item 5 selected, it is used, the left flag is set and the right flag is cleared. If
    /// item 5 is already on the left and anything else is selected, GetItem(5) gives it back and
    /// the left flag is cleared. In every other case the method only redraws.
    /// </summary>
    private void ItemSmartPhoneUse_Left()
    {
        if (UserData.selectedItem == 5)
        {
            Layout_Game.UseItem(5);
            UserData.flags["ItemSmartPhoneUse_Left"] = true;
            UserData.flags["ItemSmartPhoneUse_Right"] = false;
        }
        else if (UserData.selectedItem != 5 && UserData.flags["ItemSmartPhoneUse_Left"])
        {
            Layout_Game.GetItem(5);//戻す
            UserData.flags["ItemSmartPhoneUse_Left"] = false;
            Layout_Game.StartEvent(new EventData[]{
             new EventData("何か違うな…","mono_in"),});
        }
        ChangeImagesByFlag();

    }
    /// <summary>
    /// Accepts only item 5: it is used, the right flag is set and the left flag is cleared. Room 5
    /// checks this right-side flag to reveal the wire, and nothing in this view gives item 5 back
    /// from the right side.
    /// </summary>
    private void ItemSmartPhoneUse_Right()
    {
        if (UserData.selectedItem != 5)
        {
            return;
        }
        Layout_Game.UseItem(5);
        UserData.flags["ItemSmartPhoneUse_Left"] = false;
        UserData.flags["ItemSmartPhoneUse_Right"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("あっていたようだ","answer"),
            });
        ChangeImagesByFlag();

    }
    /// <summary>
    /// Mirrors ItemKeyUse2 with item 15: a hint message before the card is inserted, silence
    /// afterwards.
    /// </summary>
    private void ItemCardKeyUse2()
    {
        if (UserData.selectedItem != 15)
        {
            if (UserData.flags["ItemCardKeyUse2"])
            {
                return;
            }
            Layout_Game.StartEvent(new EventData[]{
             new EventData("何か差し込めそうだ"),
            });
            return;
        }
        Layout_Game.UseItem(15);
        UserData.flags["ItemCardKeyUse2"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("カードキーを差し込んだ","mono_in"),
             new EventData("近くで電源が入ったような音がした"),
        });
        ChangeImagesByFlag();
    }
    /// <summary>
    /// With the wrong item selected, this handler is silent before the ink is poured and describes
    /// the poured ink afterwards, the reverse of the other handlers. Selecting item 16 uses it and
    /// sets ItemInkRedUse, which shows the panels here and enables the SteelyardStand click.
    /// </summary>
    private void ItemInkRedUse()
    {
        if (UserData.selectedItem != 16)
        {
            if (!UserData.flags["ItemInkRedUse"])
            {
                return;
            }
            Layout_Game.StartEvent(new EventData[]{
             new EventData("赤インクが注がれている"),
            });

            return;
        }
        Layout_Game.UseItem(16);
        UserData.flags["ItemInkRedUse"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("ここに流し込むのでは？","water_drop"),
             new EventData("!!"),
        });
        ChangeImagesByFlag();
    }
}
