/*
 * Runs a three-row lamp puzzle. Each of Button_1 to Button_3 lights the next of its row's three
 * Panel_<row>_<n> lamps in that row's colour, and a fourth press turns the row back to grey. After
 * every press ClearJudge_DoorPanel compares the three counts. The right counts set
 * R3_DoorPanelQuestClear, hide the panel cover and lock the buttons, and solving also spends
 * Item.虫眼鏡 when R2_PanelQuestClear is set. A rope lying here can be taken once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_DoorPanel_Controller : L4_LayoutController
{
    SpriteManager roomSpriteManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Lamp counts per row, kept in slots 1 to 3 with values 0 to 3; slot 0 is not used.
    /// </summary>
    int[] count_lamp = new int[4];
    /// <summary>
    /// Indexed by button number for that row's lit colour (1 White, 2 Black, 3 Yellow), with slot 0
    /// as the unlit sprite. The "Panel" prefix is added, for example "PanelBlack".
    /// </summary>
    string[] imageName = new string[] { "Glay", "White", "Black", "Yellow" };

    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room3DetailDoorPanelSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));

        for (int i = 1; i <= 3; i++)
        {
            int i_copy = i;//複製しないと正しい情報をラムダ式に渡せない
            L4_ClickEvent.SetOnClickEvent(roomGO["Button_" + i_copy], () => ClickButton_DoorPanel(i_copy), true);
        }

        L4_ClickEvent.SetOnClickEvent(roomGO["Rope"], () => ItemRopeGet());

        // Called on every entry, so all counts and lamps start from zero each time the layout is
        // shown.
        SetImage_DoorPanel();

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
        if (UserData.flags["R3_DoorPanelQuestClear"])
        {
            roomGO["PanelCloseObject"].SetActive(false);
        }

        if (UserData.flags["ItemRopeGet"])
        {
            roomGO["Rope"].SetActive(false);
        }
    }

    void ItemRopeGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem((int)Item.ロープ);
        UserData.flags["ItemRopeGet"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "丈夫なロープだ,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }

    void SetImage_DoorPanel()
    {
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                count_lamp[i] = 0;
                roomGO["Panel_" + i + "_" + j].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Panel" + imageName[0]);
            }
        }
    }

    void ClickButton_DoorPanel(int buttonNumber)
    {
        // Once the puzzle is solved, presses change nothing, so the solved pattern is kept.
        if (UserData.flags["R3_DoorPanelQuestClear"])
        {
            return;
        }

        // Example: row 2 at count 1 becomes 2, and Panel_2_2 gets "PanelBlack". At count 3 the
        // next press takes the else branch.
        if (count_lamp[buttonNumber] < 3)
        {
            count_lamp[buttonNumber]++;
            roomGO["Panel_" + buttonNumber + "_" + count_lamp[buttonNumber]].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Panel" + imageName[buttonNumber]);
        }
        else
        {
            // The count is now 0, so imageName[0] turns all three lamps of the row grey.
            count_lamp[buttonNumber] = 0;
            for (int i = 1; i <= 3; i++)
            {
                roomGO["Panel_" + buttonNumber + "_" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Panel" + imageName[count_lamp[buttonNumber]]);
            }
        }

        // Checked after every press, so the puzzle clears as soon as the counts match, with no
        // confirm button.
        ClearJudge_DoorPanel();
    }

    void ClearJudge_DoorPanel()
    {
        // Row 1 empty, row 2 with one lamp and row 3 full. From a fresh start, that is one press
        // of Button_2 and three of Button_3.
        if (count_lamp[1] == 0 && count_lamp[2] == 1 && count_lamp[3] == 3)
        {
            UserData.flags["R3_DoorPanelQuestClear"] = true;
            // This is the mirror of the check in Room2_Panel_Controller, so Item.虫眼鏡 is spent by
            // whichever puzzle is solved second.
            if (UserData.flags["R2_PanelQuestClear"])
            {
                Layout_Game.UseItem((int)Item.虫眼鏡);
            }
            ChangeImagesByFlag();

            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "合っていたようだ,answer,", clickWaitFlag = true },
            });
        }
    }
}
