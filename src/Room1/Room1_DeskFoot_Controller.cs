/*
 * Sets up the under-desk close-up view: it rebuilds the shared name-to-object table from this
 * layout, shows the back arrow and wires the Batsu object to return to the room's normal view. Its
 * flag hook is empty, so nothing here changes with game progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room1_DeskFoot_Controller : L4_LayoutController
{
    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        Layout_Game.SetArrow("B");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );



        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
    }
}
