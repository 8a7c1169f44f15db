/*
 * Runs the floor picture close-up in room 5, which room 5's main view makes reachable once
 * ItemWireUse is set. Clicking the picture sets ReturnPicture, which swaps its sprite and shows
 * the card key. Taking the card key grants item id 15 and sets ItemCardKeyGet2, which hides the
 * card key again. Both flags are read on each activation, so the view reopens in its last state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room5_PictureFloor_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    SpriteManager roomSpriteManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room5DetailPictureFloorSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        //×文字
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");

        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Picture"], () =>
        {
            ReturnPicture();

        });

        L4_ClickEvent.SetOnClickEvent(roomGO["CardKey"], () =>
        {
            ItemCardKeyGet2();

        });
        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // ReturnPicture is checked before ItemCardKeyGet2, so a card key that has been taken is
        // hidden again after the first block shows it.
        if (UserData.flags["ReturnPicture"])
        {
            roomGO["Picture"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("PictureOutside");
            roomGO["CardKey"].SetActive(true);

        }
        if (UserData.flags["ItemCardKeyGet2"])
        {
            roomGO["CardKey"].SetActive(false);
        }
    }
    /// <summary>
    /// Can be clicked any number of times; each click only sets the flag to true again and redraws.
    /// </summary>
    private void ReturnPicture()
    {
        UserData.flags["ReturnPicture"] = true;
        ChangeImagesByFlag();
    }
    private void ItemCardKeyGet2()
    {

        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }
        Layout_Game.GetItem(15);
        UserData.flags["ItemCardKeyGet2"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("カードキーだ","item_get"),
            });
        ChangeImagesByFlag();
    }
}
