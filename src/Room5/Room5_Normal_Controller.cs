/*
 * Runs room 5's main view. It collects the layout's objects by name, marks Stage2Visit, wires
 * clicks that open the ladder and picture close-ups or pick up items, and redraws the room from
 * saved flags. Most objects here appear only after actions in room 6 set a flag: ItemRibbonUse
 * reveals the key, and ButtonBluePush_R6 reveals the red ink. Each pickup method follows one
 * pattern: return on itemMax, grant an item id, set its flag, show the pickup event, then call
 * ChangeImagesByFlag so the object vanishes immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room5_Normal_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Source of the sprites for the lights and the floor picture. It is loaded in OnActiveLayout
    /// before ChangeImagesByFlag first runs, and ChangeImagesByFlag depends on it being set.
    /// </summary>
    SpriteManager roomSpriteManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room5NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("R");

        // Set on every activation, not only the first. This file only ever sets it to true, so
        // repeating it changes nothing.
        UserData.flags["Stage2Visit"] = true;

        L4_ClickEvent.SetOnClickEvent(roomGO["Hashigo"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "Hashigo");

        });
        L4_ClickEvent.SetOnClickEvent(roomGO["PictureDoor"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "PictureDoor");

        });
        L4_ClickEvent.SetOnClickEvent(roomGO["PictureFloor"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "PictureFloor");

        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Key"], () =>
        {
            ItemKeyGet2();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Wire"], () =>
        {
            ItemWireGet();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["InkRed"], () =>
        {
            ItemInkRedGet();
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Rope"], () =>
        {
            RopePull();
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () =>
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("扉は固くて開かない"),
            });
        });

        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Flags are checked in a fixed order, and later checks win. With ButtonGreenPush and
    /// ItemRibbonUse both true, Light1 is first set to LightRed and then replaced by LightHole. Key
    /// is shown by ItemRibbonUse and hidden again once ItemKeyGet2 is true. The same show-then-hide
    /// pairing applies to Wire, CardKey and InkRed, so a taken item stays hidden on every later
    /// visit.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ButtonGreenPush"])
        {
            roomGO["HashigoObject"].SetActive(true);
            roomGO["Light1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LightRed");
        }

        if (UserData.flags["ItemRibbonGet"])
        {
            roomGO["Ribbon"].SetActive(false);
        }

        if (UserData.flags["ItemRibbonUse"])
        {
            roomGO["Light1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LightHole");
            roomGO["Key"].SetActive(true);
        }

        if (UserData.flags["ItemKeyGet2"])
        {
            roomGO["Key"].SetActive(false);
        }

        if (UserData.flags["ItemSmartPhoneUse_Right"])
        {
            roomGO["Light5"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LightHole");
            roomGO["Wire"].SetActive(true);
        }

        if (UserData.flags["ItemWireGet"])
        {
            roomGO["Wire"].SetActive(false);
        }

        // Once the wire is used, the floor picture object is shown and the door picture is hidden.
        // This switches which picture close-up can be opened from here.
        if (UserData.flags["ItemWireUse"])
        {
            roomGO["PictureFloorObject"].SetActive(true);
            roomGO["PictureDoor"].SetActive(false);
        }

        if (UserData.flags["ReturnPicture"])
        {
            roomGO["PictureFloor"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("PictureFloorOutside");
            roomGO["CardKey"].SetActive(true);
        }

        if (UserData.flags["ItemCardKeyGet2"])
        {
            roomGO["CardKey"].SetActive(false);
        }

        if (UserData.flags["ButtonBluePush_R6"])
        {
            roomGO["Light2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LightHole");
            roomGO["InkRed"].SetActive(true);
        }
        if (UserData.flags["ItemInkRedGet"])
        {
            roomGO["InkRed"].SetActive(false);
        }
        if (UserData.flags["ItemInkRedUse"])
        {
            roomGO["TextObject"].SetActive(true);
        }

        if (UserData.flags["R6_PanelQuestClear"])
        {
            roomGO["Light3"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LightHole");
            roomGO["Rope"].SetActive(true);
        }
    }
    /// <summary>
    /// The item ids granted in this file are the same ids the room 6 controllers check: 13 at the
    /// steelyard keyhole, 14 at Hook3 and 16 at the steelyard cup.
    /// </summary>
    private void ItemKeyGet2()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem(13);
        UserData.flags["ItemKeyGet2"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("どこの鍵だろう？","item_get"),
            });
        ChangeImagesByFlag();
    }
    private void ItemWireGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem(14);
        UserData.flags["ItemWireGet"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("細い針金だな","item_get"),
            });
        ChangeImagesByFlag();
    }
    private void ItemInkRedGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem(16);
        UserData.flags["ItemInkRedGet"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("中身は赤いインクのようだ","item_get"),
            });
        ChangeImagesByFlag();
    }
    /// <summary>
    /// Only the first pull sets RopePull and plays the rumble event. Later pulls show a different
    /// message and change nothing. Room 6 reads RopePull to remove its shutter and to enable its
    /// elevator.
    /// </summary>
    private void RopePull()
    {
        if (UserData.flags["RopePull"])
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("何も起こらない"),
            });
            return;
        }
        UserData.flags["RopePull"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("隣で大きな音がした！","ground_rumble"),
            });
        ChangeImagesByFlag();
    }
}
