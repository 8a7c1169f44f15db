/*
 * Runs the clock close-up. Clicking ClockCollider with Item.時計の針 selected consumes it and sets
 * ItemClockHandleUse, which shows Handle and a Button leading to the KeyPad view; with any other
 * item the click only shows a message. Once the keypad puzzle is solved, that Button is hidden
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room2_Clock_Controller : L4_LayoutController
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

        // 押せたら移動させる物
        L4_ClickEvent.SetOnClickEvent(roomGO["Button"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "KeyPad")
        );

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );

        // 時計にハンドルを取り付け
        L4_ClickEvent.SetOnClickEvent(roomGO["ClockCollider"], () =>
            ItemClockHandleUse()
        );



        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemClockHandleUse"])
        {
            roomGO["Handle"].SetActive(true);
            roomGO["Button"].SetActive(true);
        }

        // Checked second, so R2_KeypadQuestClear overrides the earlier SetActive(true) and the
        // keypad link is gone after the puzzle is solved.
        if (UserData.flags["R2_KeypadQuestClear"])
        {
            roomGO["Button"].SetActive(false);
        }
    }
    private void ItemClockHandleUse()
    {
        if (UserData.selectedItem != (int)Item.時計の針)
        {
            Layout_Game.StartEvent(new EventData[]
           {
               new EventData { data = "文字盤のようだ,,", clickWaitFlag = true },
           });
            return;
        }
        else 
        {
            // The item is consumed before the flag is set, and the view is refreshed last so
            // Handle and Button appear at once.
            Layout_Game.UseItem((int)Item.時計の針);
            UserData.flags["ItemClockHandleUse"] = true;

            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "やはりここだったか,mono_in,", clickWaitFlag = true },
            });

            ChangeImagesByFlag();
        }

    }
}
