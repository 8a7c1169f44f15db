/*
 * Runs a four-digit number panel. Each click on Panel_1 to Panel_4 moves that digit through 0 to 9
 * and redraws all four panels from the sprite manager, and ButtonOK checks the code.
 * OnActiveLayout must run first, because it fills roomGO and loads roomSpriteManager, which the
 * handlers use. A right answer sets R2_PanelQuestClear and hides the panel. A wrong answer sets
 * every digit back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room2_Panel_Controller : L4_LayoutController
{
    SpriteManager roomSpriteManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Digits live in slots 1 to 4, and slot 0 is never read. The values belong to this instance,
    /// and OnActiveLayout does not reset them.
    /// </summary>
    int[] panel = new int[5];

    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        // A fresh shared dictionary is created before GetAllGameObject runs on this layout's root,
        // and the static roomGO then points to it. Each roomGO[...] lookup below needs its key
        // present, or the dictionary throws KeyNotFoundException.
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room2DetailPanelSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"],          () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));

        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;//複製しないと正しい情報をラムダ式に渡せない
            L4_ClickEvent.SetOnClickEvent(roomGO["Panel_" + i_copy], () => ClickPanel(i_copy), true);
        }

        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => ClearJudge_R2_Panel());
        L4_ClickEvent.SetOnClickEvent(roomGO["Pen"], () => ItemPenGet());

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Only hides objects and never shows them, so it is safe to call again after any flag change.
    /// </summary>
    void ChangeImagesByFlag()
    {
        if (UserData.flags["R2_PanelQuestClear"])
        {
            roomGO["PanelObject"].SetActive(false);
        }

        if (UserData.flags["ItemPenGet"])
        {
            roomGO["Pen"].SetActive(false);
        }
    }

    void ItemPenGet()
    {
        // While itemMax is set, no item is granted, no flag changes and the pen stays visible.
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem((int)Item.黒いペン);
        UserData.flags["ItemPenGet"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "黒いマジックだ,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }

    void ResetPanel()
    {
        panel[1] = 0;
        panel[2] = 0;
        panel[3] = 0;
        panel[4] = 0;
        SetPanelImage();
    }

    void ClickPanel(int panelNumber)
    {
        // Wraps after 9, so a panel showing 9 goes to 10 and then back to 0.
        panel[panelNumber]++;
        if (panel[panelNumber] > 9)
        {
            panel[panelNumber] = 0;
        }
        SetPanelImage();
    }

    void SetPanelImage()
    {
        // The sprite name is built from the digit, so panel[1] == 8 gives "Number_8".
        roomGO["Panel_1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[1]);
        roomGO["Panel_2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[2]);
        roomGO["Panel_3"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[3]);
        roomGO["Panel_4"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[4]);

    }

    void ClearJudge_R2_Panel()
    {
        // Only the code 8-7-9-1 in panels 1 to 4 is accepted.
        if (panel[1] == 8 && panel[2] == 7 && panel[3] == 9 && panel[4] == 1)
        {
            UserData.flags["R2_PanelQuestClear"] = true;
            // Room3_DoorPanel_Controller makes the mirror check, so whichever of the two puzzles
            // is solved second spends Item.虫眼鏡.
            if (UserData.flags["R3_DoorPanelQuestClear"])//ドアを開ける為のパネル二つともクリアに必要
            {
                Layout_Game.UseItem((int)Item.虫眼鏡);
            }
            Layout_Game.StartEvent(new EventData[] { new EventData() { data = "よし、正解だ！,answer,", clickWaitFlag = true } });
            ChangeImagesByFlag();
        }
        else
        {
            Layout_Game.StartEvent(new EventData[] { new EventData() { data = "間違っているようだ,hazure,", clickWaitFlag = true } });
            // Resets after starting the failure message, so the panels show 0 again.
            ResetPanel();
        }
    }
}
