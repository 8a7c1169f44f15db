/*
 * Runs a puzzle detail view with four square and four circle tiles that the player toggles between
 * white and black, then checks the pattern with an OK button. OnActiveLayout collects the layout's
 * objects by name, wires every click handler, draws the tiles and applies saved flags. The
 * squareButton and circleButton arrays hold the tile state; the click handlers and the judge all
 * read them, and SetImage_Button rebuilds them. A correct pattern sets R3_PlateQuest2Clear, which
 * reveals HoleObject, freezes the tiles and turns the OK button into a way back. The Dia object
 * gives one item, tracked by ItemDiaGet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_Plate2_Controller : L4_LayoutController
{
    /// <summary>
    /// Name-to-object lookup for this layout; it is only filled after OnActiveLayout runs, so no
    /// handler may read it before then.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private SpriteManager roomSpriteManager;

    // 四角マスの点灯状態
    private bool[] squareButton;

    // 丸マスの点灯状態
    private bool[] circleButton;

    public override IEnumerator OnActiveLayout()
    {
        // 画像オブジェクトの詳細表示フラグ
        UserData.IsDetail = false;

        // GameObjectの取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        // The dictionary is only read back after GetAllGameObject has run on this layout, so every
        // later name lookup resolves to this layout's objects.
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // SpriteManagerの取得
        roomSpriteManager = L4_Asset.LoadPrefab("Room3DetailPlateSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // 四角マス
        for (int i = 1; i <= 4; i++)
        {
            // A C# for loop shares one variable across all iterations, so without this copy every
            // lambda would see the final value 5 and index past the tiles.
            int i_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["SquareButton" + i_copy],
                () =>
                {
                    // After the clear flag is set, tile clicks are ignored, so the solved pattern
                    // stays on screen.
                    if (!UserData.flags["R3_PlateQuest2Clear"])
                    {
                        PlateQuestClickSquareButton(i_copy);
                    }
                }, true);
        }

        // 丸マス
        for (int i = 1; i <= 4; i++)
        {
            int j_copy = i;
            L4_ClickEvent.SetOnClickEvent(roomGO["CircleButton" + j_copy],
                () =>
                {
                    if (!UserData.flags["R3_PlateQuest2Clear"])
                    {
                        PlateQuestClickCircleButton(j_copy);
                    }
                }, true);
        }

        // 確定ボタン
        L4_ClickEvent.SetOnClickEvent(roomGO["ButtonOK"],
            () =>
            {
                // The same OK button first judges the pattern and, once solved, only leaves the
                // view.
                if (UserData.flags["R3_PlateQuest2Clear"])    // クリア後→部屋遷移
                {
                    Layout_Game.ChangeRoom(UserData.nowRoom, "normal");
                }
                else    // クリア前は正解判定をする
                {
                    ClearJudge_PlateQuest();
                }
            }, true);

        // アイテム「赤い宝石」
        L4_ClickEvent.SetOnClickEvent(roomGO["Dia"], () => { ItemDiaGet(); });

        // ボタン画像設定
        SetImage_Button();

        // Must run after SetImage_Button so that a saved clear or item pickup shows up as soon as
        // the view opens.
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["R3_PlateQuest2Clear"])
        {
            roomGO["HoleObject"].SetActive(true);
        }

        if (UserData.flags["ItemDiaGet"])
        {
            roomGO["Dia"].SetActive(false);
        }
    }

    /// <summary>
    /// アイテム：赤い宝石 入手関連
    /// </summary>
    private void ItemDiaGet()
    {
        // アイテム最大数チェック
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
        }
        else
        {
            // アイテム入手処理
            Layout_Game.GetItem(18);

            // Set before ChangeImagesByFlag so the gem object hides right away and stays hidden on
            // later visits.
            UserData.flags["ItemDiaGet"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "ダイヤが何故こんな所に？,item_get,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// ボタン画像の状態を変更
    /// </summary>
    private void SetImage_Button()
    {
        // Starting pattern: only square 4 and circle 2 are black. A wrong answer brings the tiles
        // back to exactly this state.
        squareButton = new bool[] { false, false, false, true, false };
        circleButton = new bool[] { false, true, false, false, false };
        // クリア後は正解の状態を表示する
        if (UserData.flags["R3_PlateQuest2Clear"])
        {
            // Solved pattern: squares 1, 2 and 4 plus circles 2, 3 and 4 are black. These are the
            // same values ClearJudge_PlateQuest checks for.
            squareButton = new bool[] { false, true, true, false, true };
            circleButton = new bool[] { false, false, true, true, true };
        }

        // Each tile gets a White or Black sprite depending on its state, with the tile number
        // added to the sprite name. For example, square 4 starting as true gets SquareBlack4.
        for (int i = 1; i <= 4; i++)
        {
            // 四角マス
            if (squareButton[i] == false)
            {
                roomGO["SquareButton" + i].GetComponent<SpriteRenderer>().sprite =
                    roomSpriteManager.GetSprite("SquareWhite" + i);
            }
            else
            {
                roomGO["SquareButton" + i].GetComponent<SpriteRenderer>().sprite =
                    roomSpriteManager.GetSprite("SquareBlack" + i);
            }

            // 丸マス
            if (circleButton[i] == false)
            {
                roomGO["CircleButton" + i].GetComponent<SpriteRenderer>().sprite =
            roomSpriteManager.GetSprite("CircleWhite" + i);
            }
            else
            {
                roomGO["CircleButton" + i].GetComponent<SpriteRenderer>().sprite =
            roomSpriteManager.GetSprite("CircleBlack" + i);
            }
        }
    }

    /// <summary>
    /// 四角ボタンクリック時の挙動
    /// </summary>
    /// <param name="squareNumber"></param>
    private void PlateQuestClickSquareButton(int squareNumber)
    {
        // Flips one tile's state and its sprite together, so the array and the picture never
        // disagree.
        if (squareButton[squareNumber] == false) // 白 → 黒
        {
            roomGO["SquareButton" + squareNumber].GetComponent<SpriteRenderer>().sprite =
                roomSpriteManager.GetSprite("SquareBlack" + squareNumber);
            squareButton[squareNumber] = true;
        }
        else       // 黒 → 白
        {
            roomGO["SquareButton" + squareNumber].GetComponent<SpriteRenderer>().sprite =
                roomSpriteManager.GetSprite("SquareWhite" + squareNumber);
            squareButton[squareNumber] = false;
        }
    }

    /// <summary>
    /// 丸ボタンクリック時の挙動
    /// </summary>
    /// <param name="circleNumber"></param>
    private void PlateQuestClickCircleButton(int circleNumber)
    {
        if (circleButton[circleNumber] == false) // 白 → 黒
        {
            roomGO["CircleButton" + circleNumber].GetComponent<SpriteRenderer>().sprite =
                roomSpriteManager.GetSprite("CircleBlack" + circleNumber);
            circleButton[circleNumber] = true;
        }
        else       // 黒 → 白
        {
            roomGO["CircleButton" + circleNumber].GetComponent<SpriteRenderer>().sprite =
                roomSpriteManager.GetSprite("CircleWhite" + circleNumber);
            circleButton[circleNumber] = false;
        }
    }

    /// <summary>
    /// クリア判定
    /// </summary>
    private void ClearJudge_PlateQuest()
    {
        // クリア条件：1 - Square, 2 - Square, 3 - null, 4 - Square, 1 - null, 2 - Circle, 3 - Circle, 4 - Circle
        if (squareButton[1] == true && squareButton[2] == true && squareButton[3] == false && squareButton[4] == true &&
            circleButton[1] == false && circleButton[2] == true && circleButton[3] == true && circleButton[4] == true)
        {
            // クリアフラグ
            UserData.flags["R3_PlateQuest2Clear"] = true;

            // The tiles are not redrawn on success; they already show the winning pattern. Only
            // HoleObject needs to appear.
            ChangeImagesByFlag();

            // クリアイベント
            Layout_Game.StartEvent
            (
                new EventData { data = "合っていたようだ,answer,", clickWaitFlag = true }
            );
        }
        else // クリア失敗
        {
            // クリア失敗処理
            SetImage_Button();

            // 不正解時のイベント
            Layout_Game.StartEvent
            (
                new EventData { data = "違ったようだ,hazure,", clickWaitFlag = true }
            );
        }
    }
}
