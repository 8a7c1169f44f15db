/*
 * Runs a keypad where the ten digit buttons fill four slots in press order and show each digit on
 * ClockNumber_1 to ClockNumber_4. The back button clears the entry, and the finish button, ignored
 * once the puzzle is solved, checks the slots against two accepted codes, 0345 and 1545. A match
 * sets R2_KeypadQuestClear; a miss shows a message and clears the entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyPadController : L4_LayoutController
{
    private SpriteManager roomSpriteManager;

    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Number of digits pressed since the last reset; it keeps rising past 4, and those extra
    /// presses write nothing.
    /// </summary>
    private int count_click;

    /// <summary>
    /// Slots 1 to 4 hold entered digits; -1 marks an empty slot, so a check with fewer than four
    /// digits never matches.
    /// </summary>
    private int[] answer = { 0, -1, -1, -1, -1 };

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("KeyPadSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );

      
        L4_ClickEvent.SetOnClickEvent(roomGO["Button_Finish"], () =>
        {
            if (!UserData.flags["R2_KeypadQuestClear"])
            {
                ClearJudge_Keypad();
            }
        }, true);

        L4_ClickEvent.SetOnClickEvent(roomGO["Button_Back"], () => SetImage_Keypad(), true);

        for (int i = 0; i <= 9; i++)
        {
            int i_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["Button_" + i_copy], () => ClickKeypad(i_copy), true);
        }
       

        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
       
    }

    /// <summary>
    /// Resets the count and all four slots and shows Number_0 on each display, although the slots
    /// themselves read -1 until a digit is pressed.
    /// </summary>
    private void SetImage_Keypad()
    {
        for (int i = 1; i <= 4; i++)
        {
            count_click = 0;
            answer[i] = -1;
            roomGO["ClockNumber_" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_0");
        }
    }


    /// <summary>
    /// Example: pressing 3 as the second key makes count_click 2, so answer[2] becomes 3 and
    /// ClockNumber_2 shows Number_3.
    /// </summary>
    private void ClickKeypad(int keypadNumber)
    {
        count_click++;
      
        for (int i = 1; i <= 4; i++)
        {
            if (count_click == i)
            {
                answer[count_click] = keypadNumber;
                roomGO["ClockNumber_" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_"+ keypadNumber);
            }
        }
    
    }

    private void ClearJudge_Keypad()
    {
        if((answer[1] == 0 && answer[2] == 3 && answer[3] == 4 && answer[4] == 5) || (answer[1] == 1 && answer[2] == 5 && answer[3] == 4 && answer[4] == 5))
        {
            UserData.flags["R2_KeypadQuestClear"] = true;
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "どこかで凄い音がした。,ground_rumble,", clickWaitFlag = true },
            });
        }
        else
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "間違っていた,hazure,", clickWaitFlag = true },
            });
            SetImage_Keypad();
        }
    }

}
