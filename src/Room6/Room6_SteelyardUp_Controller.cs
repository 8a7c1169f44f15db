/*
 * Drives a four-digit panel puzzle screen. On activation it collects the layout's child objects by
 * name, loads the digit sprites, and binds the close button, the four panels and the OK button.
 * Each panel click cycles its digit from 0 to 9 and redraws all four panels from the shared panel
 * array. OK compares the digits with a fixed combination: a match sets a persistent clear flag and
 * plays a success line, and a mismatch plays a failure line and resets every digit to zero. Once
 * the clear flag is set, OK only returns to the room's normal view.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Collections;

public class Room6_SteelyardUp_Controller : L4_LayoutController {
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    SpriteManager roomSpriteManager;
    /// <summary>
    /// Indexed by panel number 1 to 4, so slot 0 is never read or written, and each value stays
    /// within 0 to 9.
    /// </summary>
    int[] panel = new int[5];

    public Room6_SteelyardUp_Controller() {

    }
    /// <summary>
    /// レイアウトをアクティブにしたときに呼び出されるメソッドです
    /// </summary>
    public override IEnumerator OnActiveLayout() {
        //大文字画面にしない
        UserData.IsDetail = false;
        //オブジェクトの文字列を全て取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // This must be loaded before any panel click, because SetPanelImage looks up its "Number_"
        // sprites through it.
        roomSpriteManager = L4_Asset.LoadPrefab("Room6DetailSteelyardUpSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印を表示
        Layout_Game.SetArrow("B");

        //戻るボタンを押したときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () =>
        {
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
        });

        //台車のパネルを押したときの処理
        for (int i = 1; i <= 4; i++) {
            // The copy gives each handler its own panel number; a C# for loop shares one variable,
            // so capturing i directly would leave every handler holding 5 and indexing past the
            // array.
            int i_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["Panel_" + i_copy], () => {
                ClickPanel(i_copy);
            }, true);
        }

        //OKボタンを押したときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () => {
            ClearJudge_R6_Panel();
        }, true);

        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag() {

    }

    void ResetPanel() {
        panel[1] = 0;
        panel[2] = 0;
        panel[3] = 0;
        panel[4] = 0;
        SetPanelImage();
    }

    void ClickPanel(int panelNumber) {
        // Wraps after 9: a panel showing 9 becomes 10 here and is then set back to 0, so clicks
        // cycle 0, 1, …, 9, 0.
        panel[panelNumber]++;
        if (panel[panelNumber] > 9) {
            panel[panelNumber] = 0;
        }
        SetPanelImage();
    }

    void SetPanelImage() {
        roomGO["Panel_1"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[1]);
        roomGO["Panel_2"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[2]);
        roomGO["Panel_3"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[3]);
        roomGO["Panel_4"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Number_" + panel[4]);
    }

    void ClearJudge_R6_Panel() {
        if (UserData.flags["R6_PanelQuestClear"]) {
            //既にクリアしていたら家具画面戻る
            Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
            return;
        }
        // Panels are read in order from 1 to 4, and all four must match at once.
        if (panel[1] == 6 && panel[2] == 2 && panel[3] == 1 && panel[4] == 0) {
            //Correct
            UserData.flags["R6_PanelQuestClear"] = true;
            Layout_Game.StartEvent(new EventData[] {
                new EventData(){ data = "正解だ！,answer,", clickWaitFlag = true },
            });
            ChangeImagesByFlag();
        } else {
            //Incorrect
            Layout_Game.StartEvent(new EventData[] {
                new EventData(){ data = "間違っていたようだ…,hazure,", clickWaitFlag = true },
            });
            // Only a wrong answer clears the digits and redraws them; after a correct answer the
            // entered digits stay on screen.
            ResetPanel();
        }
    }
}
