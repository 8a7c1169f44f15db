/*
 * Runs the lever close-up of the second room, which is built up in stages by items. Using Item.棒
 * on LeverHole shows LeverStick, item id 3 on LeverStick makes the full Lever usable, and
 * Item.ドライバー on ClickObject removes LeverCloseObject. Once the lever is usable, the four direction
 * buttons record up to four presses in order, lighting one lamp per press, and the fourth press
 * triggers AnswerCheck against Up, Up, Left, Left. Press and release events only swap lever and
 * button sprites, and ButtonBlue sets its own flag once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room2_Lever_Controller : L4_LayoutController
{
    private SpriteManager roomSpriteManager;

    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Presses recorded since the last reset, from 0 to 4; reaching 4 also stops the press and
    /// release sprite swaps.
    /// </summary>
    private int count_lever;

    /// <summary>
    /// Indexes 1 to 4 hold the button numbers pressed in order; 0 means no press, so order[4]
    /// becoming nonzero marks a full entry.
    /// </summary>
    private int[] order = new int[5];

    /// <summary>
    /// Maps button numbers 1 to 4 to the direction part of sprite names; index 0 is unused. For
    /// button 2 the pressed sprites are LeverRight and ButtonRightPush.
    /// </summary>
    private string[] leverDirection = { string.Empty, "Up", "Right", "Down", "Left" };
    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room2DetailLeverSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["LeverHole"], () =>
            ItemStickUse()
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["LeverStick"], () =>
            ItemRedBallUse()
        );

        // The click, press and release loops each copy i, so every handler keeps its own button
        // number instead of the shared loop variable.
        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["Button" + i_copy], () => ClickLever(i_copy), true);
        }

        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;
            L4_ClickEvent.SetOnPressEvent(roomGO["Button" + i_copy], () => ButtonPress(i_copy), true);
        }
        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;
            L4_ClickEvent.SetOnReleaseEvent(roomGO["Button" + i_copy], () => ButtonRelease(i_copy), true);
        }

        L4_ClickEvent.SetOnClickEvent(roomGO["ClickObject"], () => 
            ItemDriverUse_Lever()
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonBlue"], () =>
            ButtonBluePush()
        );

        // Clears the lamps and the entry only while the puzzle is unsolved; when it is solved,
        // ChangeImagesByFlag turns all four lamps on instead.
        if (!UserData.flags["R2_leverQuestionClear"])
        {
            SetImage_Lever();
        }
        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemStickUse"])
        {
            roomGO["LeverStick"].SetActive(true);
        }
        // Placed after the stick block so that the full Lever replaces LeverStick even though
        // ItemStickUse is also true.
        if (UserData.flags["ItemRedBallUse"])
        {
            roomGO["LeverStick"].SetActive(false);
            roomGO["Lever"].SetActive(true);
        }
        if(UserData.flags["R2_leverQuestionClear"])
        {
            for(int i=1; i<=4; i++)
            {
                roomGO["LeverLamp" + i].SetActive(true);
            }
        }
        
        if(UserData.flags["ItemDriverGet"])
        {
            roomGO["ClickObject"].SetActive(true);
        }
        if(UserData.flags["ItemDriverUse_Lever"])
        {
            roomGO["LeverCloseObject"].SetActive(false);
        }

        if(UserData.flags["ButtonBluePush"])
        {
            roomGO["ButtonBlue"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonBluePush");
        }

    }
    private void ItemStickUse()
    {
        if (UserData.selectedItem != (int)Item.棒)
        {
            // After ItemRedBallUse is set, a click here without the stick selected returns with no
            // message.
            if(!UserData.flags["ItemRedBallUse"])
            {
                Layout_Game.StartEvent(new EventData[]
                {
                 new EventData { data = "この穴は何だろう？,,", clickWaitFlag = true },
                });
            }
          return;   
        }
        else
        {
            Layout_Game.UseItem((int)Item.棒);
            UserData.flags["ItemStickUse"] = true;

            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "穴には入ったが…,mono_in,", clickWaitFlag = true },
            });

            ChangeImagesByFlag();
        }
    }

    private void ItemRedBallUse()
    {
        // Item id 3 is the id that Room2_Normal_Controller grants when the RedBall object is
        // picked up.
        if (UserData.selectedItem != 3)
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "取っ手が短くてうまく持てない,,", clickWaitFlag = true },
            });

            return;            
        }
        else
        {
            Layout_Game.UseItem(3);
            UserData.flags["ItemRedBallUse"] = true;

            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "これで操作ができるぞ！,mono_in,", clickWaitFlag = true },
            });

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// With any item other than the driver the click does nothing. The driver leaves the inventory
    /// only if ItemDriverUse_WallHole is already set, so it is kept until both uses are done.
    /// </summary>
    private void ItemDriverUse_Lever()
    {
        if (UserData.selectedItem != (int)Item.ドライバー)
        {
            return;
        }
        
        if(UserData.flags["ItemDriverUse_WallHole"])
        {
            Layout_Game.UseItem((int)Item.ドライバー);
        }
        UserData.flags["ItemDriverUse_Lever"] = true;

        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "外れた！,mono_in,", clickWaitFlag = true },
        });
        ChangeImagesByFlag();
    }

    /// <summary>
    /// Runs once: later clicks return at the flag check, and the pressed sprite is applied through
    /// ChangeImagesByFlag, also on later visits.
    /// </summary>
    private void ButtonBluePush()
    {
        if(UserData.flags["ButtonBluePush"])
        {
            return;
        }
        UserData.flags["ButtonBluePush"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "どこかで音がした…,object,", clickWaitFlag = true },
        });
        ChangeImagesByFlag();

    }


    /// <summary>パズルのリセット</summary>
    private void SetImage_Lever()
    {
        if (UserData.flags["R2_leverQuestionClear"])
        {
            return;
        }
        for (int i = 1; i <= 4; i++)
        {
            count_lever = 0;
            order[i] = 0;
            roomGO["LeverLamp" + i].SetActive(false);
        }
    }

    private void ClickLever(int leverNumber)
    {
        if(!UserData.flags["ItemRedBallUse"])
        {
            return;
        }
        if (UserData.flags["R2_leverQuestionClear"])
        {
            return;
        }
        for (int i = 1; i <= 4; i++)
        {
            if (leverNumber == i)
            {
                // When four presses are already recorded, further clicks are ignored until the
                // entry is reset.
                if (count_lever >= 4)
                {
                    return; 
                }
                count_lever++;
                order[count_lever] = leverNumber;
                roomGO["LeverLamp" + count_lever].SetActive(true);
            }
        }

        // Example: presses on buttons 1, 1, 4, 4 fill order with 1, 1, 4, 4 and light LeverLamp1
        // to LeverLamp4; the fourth press makes order[4] nonzero and calls AnswerCheck.
        if(order[4] != 0)
        {
          AnswerCheck();
        }
    }

    /// <summary>
    /// Gated like ClickLever, so sprites move only while the lever is usable, the puzzle is
    /// unsolved and the entry is not full.
    /// </summary>
    private void ButtonPress(int leverNumber)
    {
        if (!UserData.flags["ItemRedBallUse"])
        {
            return;
        }
        if(UserData.flags["R2_leverQuestionClear"])
        {
            return;
        }
        if (count_lever >= 4)
        {
            return;
        }

        roomGO["Lever"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Lever" + leverDirection[leverNumber]);

        for (int i = 1; i <= 4; i++)
        {
            if (leverNumber == i)
            {
                roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Button" + leverDirection[leverNumber] + "Push");
            }
        }
    }
    private void ButtonRelease(int leverNumber)
    {
        if (!UserData.flags["ItemRedBallUse"])
        {
            return;
        }
        if (UserData.flags["R2_leverQuestionClear"])
        {
            return;
        }
        if (count_lever >= 4)
        {
            return;
        }
        roomGO["Lever"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("LeverCenter");

        for (int i = 1; i <= 4; i++)
        {
            if (leverNumber == i)
            {
                roomGO["Button" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Button" + leverDirection[leverNumber]);
            }
        }
    }
    private void AnswerCheck()
    {
        // Button 1 is Up and button 4 is Left in leverDirection, so the answer is Up, Up, Left,
        // Left; any other sequence resets through SetImage_Lever.
        if((order[1] ==1) && (order[2] == 1) && (order[3] == 4) && (order[4] == 4))
        {
            UserData.flags["R2_leverQuestionClear"] = true;
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "！？下の引き出しが開いた,answer,", clickWaitFlag = true },
            });

            ChangeImagesByFlag();
        }
        else
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "間違っているようだ,hazure,", clickWaitFlag = true },
            });
            SetImage_Lever();
        }
    }

}
