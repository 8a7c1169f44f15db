/*
 * Runs the door picture close-up in room 5. The cross returns to the room's normal layout, and
 * clicking the picture only shows a line of text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room5_PictureDoor_Controller : L4_LayoutController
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

        L4_ClickEvent.SetOnClickEvent(roomGO["Picture"], () =>
        {
            Layout_Game.StartEvent(new EventData[]{
             new EventData("何だこの絵は？"),
            });
        });
        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Has no flag-driven changes, so the call in OnActiveLayout leaves the view as laid out.
    /// </summary>
    private void ChangeImagesByFlag()
    {
    }
}
