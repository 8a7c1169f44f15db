/*
 * Runs the hook close-up in room 6, where items from room 5 are applied and two buttons are
 * pressed. Clicks go to small methods that check the selected item or a one-time flag, set a flag,
 * show an event and redraw via ChangeImagesByFlag. The flags they set are ButtonGreenPush,
 * ItemRibbonUse, ItemWireUse and ButtonBluePush_R6, and the room 5 and room 6 main views read
 * these to reveal new objects. The blue button is shown only once ItemCardKeyUse2 is true, which
 * the steelyard view sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room6_Hook_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    SpriteManager roomSpriteManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room6DetailHookSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        //×文字
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonGreen"], () =>
        {
            ButtonGreenPush();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Hook1"], () =>
        {
            ItemRibbonUse();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Hook3"], () =>
        {
            ItemWireUse();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonBlue"], () =>
        {
            ButtonBluePush();
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Ribbon"], () =>
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("赤いリボンが結ばれている"),
            });
        });

        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Most blocks only add a change, so their order mostly does not matter. The exception is
    /// ItemCardKeyUse2, which hides the green button and shows the blue one, so only the blue
    /// button can then be clicked.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        //緑ボタン押したとき
        if (UserData.flags["ButtonGreenPush"])
        {
            roomGO["ButtonGreen"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonGreenPush");

        }
        if (UserData.flags["ItemRibbonUse"])
        {
            roomGO["Ribbon"].SetActive(true);

        }
        if (UserData.flags["ItemWireUse"])
        {
            roomGO["Wire"].SetActive(true);
            roomGO["Hook2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Hook_2_2");
            roomGO["Hook4"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Hook_2_4");
        }
        if (UserData.flags["ItemCardKeyUse2"])
        {
            roomGO["ButtonGreen"].SetActive(false);
            roomGO["ButtonBlue"].SetActive(true);
        }
        if (UserData.flags["ButtonBluePush_R6"])
        {
            roomGO["ButtonBlue"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonBluePush");
        }
    }


    /// <summary>
    /// Works once. The first press sets ButtonGreenPush, which room 5 uses to show the ladder
    /// object and turn Light1 red; later presses only show a message.
    /// </summary>
    private void ButtonGreenPush()
    {
        if (UserData.flags["ButtonGreenPush"])
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("何も反応しない"),
            });
            return;
        }
        UserData.flags["ButtonGreenPush"] = true;
        Layout_Game.StartEvent(new EventData[]{
            new EventData("…？隣の部屋から音が…","object"),
        });
        ChangeImagesByFlag();

    }
    /// <summary>
    /// Does nothing unless item id 12 is selected, the id the ribbon pickup in room 5 grants. With
    /// it selected, the item is passed to UseItem and ItemRibbonUse is set.
    /// </summary>
    private void ItemRibbonUse()
    {
        if (UserData.selectedItem != 12) return;
        Layout_Game.UseItem(12);
        UserData.flags["ItemRibbonUse"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("多分あってるはず…","object_down"),
        });
        ChangeImagesByFlag();
    }
    /// <summary>
    /// Same pattern with item id 14, the one granted by the wire pickup. ItemWireUse also swaps the
    /// Hook2 and Hook4 sprites here and reveals the floor picture in room 5.
    /// </summary>
    private void ItemWireUse()
    {
        if (UserData.selectedItem != 14) return;
        Layout_Game.UseItem(14);
        UserData.flags["ItemWireUse"] = true;
        Layout_Game.StartEvent(new EventData[]{
            new EventData("これでいいんだよな？","picture"),
            new EventData("？"),
        });
        ChangeImagesByFlag();
    }
    /// <summary>
    /// Works once, like the green button. ButtonBluePush_R6 makes room 5 light Light2 and show the
    /// red ink.
    /// </summary>
    private void ButtonBluePush()
    {
        if (UserData.flags["ButtonBluePush_R6"])
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("また何も反応しなくなった…"),
            });
            return;
        }
        UserData.flags["ButtonBluePush_R6"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("あれっ？ボタンが青くなっている","object_down"),
             new EventData("押せたぞ！"),
            });
        ChangeImagesByFlag();
    }
}
