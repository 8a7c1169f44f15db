/*
 * Runs room 6's main view. Clicks open the hook and steelyard close-ups, press the elevator button
 * or enter the elevator, and the scene is redrawn from flags set in the close-ups and in room 5.
 * RopePull, set by the rope in room 5, gates the later steps here: it removes the shutter and
 * steelyard object, enables the elevator button, and triggers story 4 once on the next activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room6_Normal_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    SpriteManager roomSpriteManager;
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room6NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("L");

        L4_ClickEvent.SetOnClickEvent(roomGO["Hook"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "Hook");

        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Stand"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "Steelyard");

        });

        // Entering needs ElevatorDoorOpen. nowRoom is set to 7 before ChangeRoom, whereas the
        // other handlers pass the current room and only switch layout.
        L4_ClickEvent.SetOnClickEvent(roomGO["ElevatorHole"], () =>
        {
            if (!UserData.flags["ElevatorDoorOpen"])
            {
                return;
            }
            UserData.nowRoom = 7;
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");

        });

        L4_ClickEvent.SetOnClickEvent(roomGO["ElevatorButton"], () =>
        {
            ElevatorDoorOpen();

        });


        L4_ClickEvent.SetOnClickEvent(roomGO["Shutter"], () =>
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("シャッターが閉まっている"),
            });

        });
        L4_ClickEvent.SetOnClickEvent(roomGO["ElevatorDoorLeft"], () =>
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("扉は閉まっている"),
            });

        });


        // ShowStory4 is set right after OpenStory, so the story opens only once and later
        // activations skip it.
        if (UserData.flags["RopePull"] && !UserData.flags["ShowStory4"])
        {
            Layout_Game.OpenStory(4);
            UserData.flags["ShowStory4"] = true;
        }
        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// For the Steelyard sprite, later checks win: with ItemKeyUse2 and ItemSmartPhoneUse_Right
    /// both true, it ends as SteelyardRight. ItemCardKeyUse2 swaps the green button for the blue
    /// one here, as the hook view also does.
    /// </summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemRibbonUse"])
        {
            roomGO["Ribbon"].SetActive(true);
        }
        if (UserData.flags["ItemKeyUse2"])
        {
            roomGO["Steelyard"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SteelyardFront");
        }
        if (UserData.flags["ItemSmartPhoneUse_Right"])
        {
            roomGO["Steelyard"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SteelyardRight");
        }
        if (UserData.flags["ItemWireUse"])
        {
            roomGO["Wire"].SetActive(true);
            roomGO["Hook"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Hook2");
        }

        if (UserData.flags["ItemCardKeyUse2"])
        {
            roomGO["ButtonGreen"].SetActive(false);
            roomGO["ButtonBlue"].SetActive(true);
            roomGO["CardReader"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CardReader2");
        }
        if (UserData.flags["ItemInkRedUse"])
        {
            roomGO["SteelyardInk"].SetActive(true);
            roomGO["SteelyardNumberBase"].SetActive(true);

        }
        if (UserData.flags["RopePull"])
        {
            roomGO["SteelyardObject"].SetActive(false);
            roomGO["Shutter"].SetActive(false);
        }
        if (UserData.flags["ElevatorDoorOpen"])
        {
            roomGO["ElevatorDoorLeft"].SetActive(false);
            roomGO["ElevatorDoorRight"].SetActive(false);
        }

    }




    /// <summary>
    /// Without RopePull the button only shows a message. With it, ElevatorDoorOpen is set and the
    /// redraw hides both doors at once, which lets ElevatorHole clicks go through.
    /// </summary>
    private void ElevatorDoorOpen()
    {
        if (!UserData.flags["RopePull"])
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("反応しないようだ"),
            });
            return;
        }

        UserData.flags["ElevatorDoorOpen"] = true;

        L4_Sound.PlaySE("elevator");
        ChangeImagesByFlag();
    }
}
