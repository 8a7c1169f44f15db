/*
 * Drives the ladder close-up of room 5. It gathers the layout's objects by name, wires clicks for
 * leaving, taking the ribbon and inspecting the ladder, then matches visibility to saved flags.
 * Taking the ribbon sets ItemRibbonGet, which hides the ribbon here and enables the ladder's
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room5_Hashigo_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();


    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;

        Layout_Game.SetArrow("B");

        //×文字
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });

        L4_ClickEvent.SetOnClickEvent(roomGO["Ribbon"], () =>
        {
            ItemRibbonGet();
        });
        L4_ClickEvent.SetOnClickEvent(roomGO["Hashigo"], () =>
        {
            // Until the ribbon has been taken, the ladder click does nothing.
            if (!UserData.flags["ItemRibbonGet"])
            {
                return;
            }
            Layout_Game.StartEvent(new EventData[]{
             new EventData("普通のはしごのようだ"),
            });
        });
        ChangeImagesByFlag();
        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemRibbonGet"])
        {
            roomGO["Ribbon"].SetActive(false);
        }
    }
    /// <summary>
    /// Refuses with IsItemMax when itemMax is set. Otherwise it grants item id 12, records the
    /// pickup and redraws at once, so the ribbon disappears without leaving the view.
    /// </summary>
    private void ItemRibbonGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem(12);
        UserData.flags["ItemRibbonGet"] = true;
        Layout_Game.StartEvent(new EventData[]{
             new EventData("赤いリボンだ","item_get"),
            });
        ChangeImagesByFlag();
    }
}
