/*
 * Controls the main view of room 3. It mostly sends clicks to close-up layouts through
 * Layout_Game.ChangeRoom and redraws objects from flags set in those close-ups. The plate leads to
 * "Plate" until R3_PlateQuestClear is set and to "Plate2" after that. ChangeImagesByFlag also
 * reads flags from other rooms, such as R2_KeypadQuestClear. The open door, shown once both rope
 * flags are set, moves the player to room 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_Normal_Controller : L4_LayoutController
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
        roomSpriteManager = L4_Asset.LoadPrefab("Room3NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印画像のセット
        Layout_Game.SetArrow("LR");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["CardReader"],            () => Layout_Game.ChangeRoom(UserData.nowRoom, "CardReader"));
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorKnob"],              () => Layout_Game.ChangeRoom(UserData.nowRoom, "DoorKnob"));
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorPanelHole"],         () => Layout_Game.ChangeRoom(UserData.nowRoom, "DoorPanel"));
        L4_ClickEvent.SetOnClickEvent(roomGO["Plate"],                 () =>
        {
            // The flag is read at click time, so clearing the plate puzzle changes the target
            // without re-entering this view.
            if (!UserData.flags["R3_PlateQuestClear"])
            {
                Layout_Game.ChangeRoom(UserData.nowRoom, "Plate");
            }
            else
            {
                Layout_Game.ChangeRoom(UserData.nowRoom, "Plate2");
            }
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Tansu"],                 () => Layout_Game.ChangeRoom(UserData.nowRoom, "Tansu"));
        // Spends Item.虫眼鏡, then sets nowRoom before ChangeRoom, so ChangeRoom receives 5 as the
        // room number.
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorOpen"],              () =>
      {
          Layout_Game.UseItem((int)Item.虫眼鏡);
          UserData.nowRoom = 5;
          Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
      });


        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Runs on every entry. Each check toggles objects for its own flag, so the view follows the
    /// flags whatever order they were set in.
    /// </summary>
    void ChangeImagesByFlag()
    {
        // Swaps the reader sprite once the card key has been used in the close-up.
        if (UserData.flags["ItemCardKeyUse"])
        {
            roomGO["CardReader"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CardReader2");
        }
        if (UserData.flags["ItemHandleGet"])
        {
            roomGO["TansuHandle"].SetActive(false);
        }
        if (UserData.flags["ItemHandleUse"])
        {
            roomGO["PlateObject"].SetActive(true);
        }
        if (UserData.flags["WallButtonPush"])
        {
            roomGO["TansuOpen"].SetActive(true);
        }
        if (UserData.flags["R3_PlateQuestClear"])
        {
            roomGO["AnswerObject"].SetActive(true);
        }
        if (UserData.flags["R3_PlateQuest2Clear"])
        {
            roomGO["AnswerObject2"].SetActive(true);
        }
        if (UserData.flags["ItemDiaGet"])
        {
            roomGO["Dia"].SetActive(false);
        }
        if (UserData.flags["R2_KeypadQuestClear"])
        {
            roomGO["TansuObject"].SetActive(false);
        }
        if (UserData.flags["R3_DoorPanelQuestClear"])
        {
            roomGO["DoorPanel"].SetActive(false);
        }
        if (UserData.flags["ItemRopeGet"])
        {
            roomGO["DoorRope"].SetActive(false);
        }

        // While only the knob is tied, the rope shows. Once the handle is tied as well, the rope
        // hides and DoorOpen appears, which makes the door-open click reachable.
        if (UserData.flags["ItemRopeUse_DoorKnob"])
        {
            if (UserData.flags["ItemRopeUse_Handle"])
            {
                roomGO["Rope"].SetActive(false);
                roomGO["DoorOpen"].SetActive(true);
            }
            else
            {
                roomGO["Rope"].SetActive(true);
            }
        }
    }
}
