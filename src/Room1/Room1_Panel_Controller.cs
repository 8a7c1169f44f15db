/*
 * Runs the four-digit panel puzzle of the first room. Each of the four panel objects counts from 0
 * to 9 on click, SetPanelImage redraws all four from the panel array, and the OK button compares
 * the digits with 9, 3, 6, 9. A match sets R1_PanelQuestClear, which hides PanelBase here and
 * ClosePanelObject in the normal view, while a miss zeroes all digits. Item.ドライバー can be picked up
 * here as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room1_Panel_Controller : L4_LayoutController
{
    private SpriteManager roomSpriteManager;

    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Digits live at indexes 1 to 4 to match the Panel_1 to Panel_4 names; index 0 is unused.
    /// Values stay between 0 and 9.
    /// </summary>
    private int[] panel = new int[5];

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room1DetailPanelSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("B");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal")
        );

        // Each lambda captures its own i_copy; capturing i would leave every handler with the
        // loop's final value 5.
        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["Panel_" + i_copy], () => ClickPanel(i_copy), true);
        }

        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => 
            ClearJudge_R1_Panel(), true
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["Driver"], () => 
            ItemDriverGet()
        );

        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["R1_PanelQuestClear"])
        {
            roomGO["PanelBase"].SetActive(false);
        }
        if (UserData.flags["ItemDriverGet"])
        {
            roomGO["Driver"].SetActive(false);
        }
    }

    private void ItemDriverGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }
        Layout_Game.GetItem((int)Item.ドライバー);
        UserData.flags["ItemDriverGet"] = true;
     
        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "ドライバーだ,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }

    /// <summary>パズルのリセット</summary>
    private void ResetPanel()
    {
        // パズルの値の更新
        panel[1] = 0;
        panel[2] = 0;
        panel[3] = 0;
        panel[4] = 0;
        SetPanelImage();
    }

    /// <summary>
    /// Example: a panel at 8 goes to 9 on one click and back to 0 on the next, since 10 is over 9.
    /// </summary>
    private void ClickPanel(int panelNumber)
    {
        // パネルの値の更新
        panel[panelNumber]++;

        if (panel[panelNumber] > 9)
        {
            panel[panelNumber] = 0;
        }

        // パネルの画像を変更
        SetPanelImage();
    }

    private void SetPanelImage()
    {
        roomGO["Panel_1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[1]);
        roomGO["Panel_2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[2]);
        roomGO["Panel_3"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[3]);
        roomGO["Panel_4"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[4]);
    }

    /// <summary>
    /// Only the digits at the moment of the click count: 9, 3, 6, 9 sets the flag and hides the
    /// panel, and any other combination shows a message and resets through ResetPanel.
    /// </summary>
    private void ClearJudge_R1_Panel()
    {
        // 正解
        if (panel[1] == 9 && panel[2] == 3 && panel[3] == 6 && panel[4] == 9)
        {
            UserData.flags["R1_PanelQuestClear"] = true;
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "正解みたいだ,answer,", clickWaitFlag = true },
            });

            ChangeImagesByFlag();
        }
        // 不正解
        else
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "間違っているようだ,hazure,", clickWaitFlag = true },
            });

            ResetPanel();
        }
    }
}
