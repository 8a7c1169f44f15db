/*
 * Runs a plate puzzle of four square and four circle toggle buttons. Their state is kept in two
 * bool arrays and drawn as white or black sprites. ButtonOK judges the pattern: the right one sets
 * R3_PlateQuestClear and shows two messages, and a wrong one turns every button back to white.
 * After clearing, the toggles ignore clicks and ButtonOK returns to the normal view instead. The
 * state belongs to this instance and OnActiveLayout does not reset it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_Plate_Controller : L4_LayoutController
{
    SpriteManager roomSpriteManager;

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// Slots 1 to 4 are used, and true means black; slot 0 is not used.
    /// </summary>
    bool[] squareButton = new bool[5];
    bool[] circleButton = new bool[5];


    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;
        roomSpriteManager = L4_Asset.LoadPrefab("Room3DetailPlateSprite_SpriteManager").GetComponent<SpriteManager>();


        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"],          () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));

        for (int i = 1; i <= 4; i++)
        {
            int i_copy = i;//複製しないと正しい情報をラムダ式に渡せない
            L4_ClickEvent.SetOnClickEvent(roomGO["SquareButton" + i_copy], () =>
            {
                // The flag is read at click time, not at registration, so the buttons lock as soon
                // as the puzzle clears.
                if (!UserData.flags["R3_PlateQuestClear"])
                {
                    PlateQuestClickSquareButton(i_copy);
                }
            }, true);
        }

        for (int j = 1; j <= 4; j++)
        {
            int j_copy = j;//複製しないと正しい情報をラムダ式に渡せない
            L4_ClickEvent.SetOnClickEvent(roomGO["CircleButton" + j_copy], () =>
            {
                if (!UserData.flags["R3_PlateQuestClear"])
                {
                    PlateQuestClickCircleButton(j_copy);
                }
            }, true);
        }

        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOK"], () =>
        {
            // The same button confirms the answer before clearing and acts as an exit after it.
            if (UserData.flags["R3_PlateQuestClear"])
            {
                Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
            }
            else
            {
                ClearJudge_PlateQuest();
            }
        }, true);

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Has no checks, so this view draws nothing from flags.
    /// </summary>
    void ChangeImagesByFlag()
    {

    }

    void SetImage_Button()
    {
        // Resets state and sprites together so the arrays and pictures stay in step, for example
        // "SquareWhite3" for square 3.
        for (int i = 1; i <= 4; i++)
        {
            squareButton[i] = false;
            circleButton[i] = false;
            roomGO["SquareButton" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SquareWhite" + i);
            roomGO["CircleButton" + i].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CircleWhite" + i);
        }
    }

    void PlateQuestClickSquareButton(int squareNumber)
    {
        // Flips between white and black. The sprite name is shape, colour and index, for example
        // "SquareBlack2".
        if (!squareButton[squareNumber])
        {
            roomGO["SquareButton" + squareNumber].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SquareBlack" + squareNumber);
            squareButton[squareNumber] = true;
        }
        else
        {
            roomGO["SquareButton" + squareNumber].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SquareWhite" + squareNumber);
            squareButton[squareNumber] = false;
        }
    }

    void PlateQuestClickCircleButton(int circleNumber)
    {
        // Same toggle as the squares, using "CircleBlack" and "CircleWhite" names.
        if (!circleButton[circleNumber])
        {
            roomGO["CircleButton" + circleNumber].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CircleBlack" + circleNumber);
            circleButton[circleNumber] = true;
        }
        else
        {
            roomGO["CircleButton" + circleNumber].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("CircleWhite" + circleNumber);
            circleButton[circleNumber] = false;
        }
    }

    void ClearJudge_PlateQuest()
    {
        // Only square 3 and circle 1 may be black, and the other six must be white, so any extra
        // black button fails.
        if (!squareButton[1] && !squareButton[2] && squareButton[3] && !squareButton[4] && circleButton[1] && !circleButton[2] && !circleButton[3] && !circleButton[4])
        {
            // This view's pictures do not change. Room3_Normal_Controller shows AnswerObject and
            // sends later plate clicks to "Plate2".
            UserData.flags["R3_PlateQuestClear"] = true;
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "合っていたようだ,answer,", clickWaitFlag = true },
                new EventData() { data = "？どこかで電源が入ったような音がした,,", clickWaitFlag = true },
            });
        }
        else
        {
            // Clears both arrays and all eight sprites before the failure message, so the next try
            // starts from all white.
            SetImage_Button();

            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "違ったようだ,hazure,", clickWaitFlag = true },
            });
        }
    }
}
