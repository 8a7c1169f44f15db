/*
 * Runs the full dresser view. It links to the slide and memo detail views, handles the lower
 * drawer and gives out the loupe. The flags it reads are ItemHandleGet, set by taking the handle
 * in the slide view, and WallButtonPush, set by the wall button in Room4. These hide the middle
 * handle and reveal TansuOpenObject. The drawer only reacts after WallButtonPush, and the loupe
 * can be taken once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_Tansu_Controller : L4_LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // 画像オブジェクトの詳細表示フラグ
        UserData.IsDetail = false;

        // GameObjectの取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // 矢印設定
        Layout_Game.SetArrow("B");

        // 上の取っ手
        L4_ClickEvent.SetOnClickEvent(roomGO["HandleBottom"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "TansuSlide"); });

        // たんすの棚
        L4_ClickEvent.SetOnClickEvent(roomGO["TansuOpenMemo"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "TansuMemo"); });

        // 下の取っ手
        L4_ClickEvent.SetOnClickEvent(roomGO["HandleTop"], () => { TansuTopOpen(); });

        // アイテム「虫眼鏡」
        L4_ClickEvent.SetOnClickEvent(roomGO["Loupe"], () => { ItemLoupeGet(); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // Each flag is checked on its own, so any mix of saved progress is drawn correctly on
        // entry.
        if (UserData.flags["ItemHandleGet"])
        {
            roomGO["HandleMiddle"].SetActive(false);
        }

        if (UserData.flags["WallButtonPush"])
        {
            roomGO["TansuOpenObject"].SetActive(true);
        }

        if (UserData.flags["ItemLoupeGet"])
        {
            roomGO["Loupe"].SetActive(false);
        }
    }

    /// <summary>
    /// たんす下の取っ手を開く時の挙動
    /// </summary>
    private void TansuTopOpen()
    {
        // フラグがアクティブでない → 画面遷移しない
        if (UserData.flags["WallButtonPush"] == false)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "何故か開かない,,", clickWaitFlag = true }
            );
        }
        else
        {
            // Guards against replaying the drawer sound; the drawer flag and sound happen only
            // once.
            if (UserData.flags["TansuTopOpen"] == true)
            {
                return;
            }
            // フラグがアクティブ → 隠れているものを表示
            UserData.flags["TansuTopOpen"] = true;

            // 下たんすが開く音を流す
            L4_Sound.PlaySE("small_door", 1f);

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// アイテム：虫眼鏡 入手関連
    /// </summary>
    private void ItemLoupeGet()
    {
        // アイテム最大数チェック
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
        }
        else
        {
            // アイテム入手処理
            Layout_Game.GetItem((int)Item.虫眼鏡);

            // The flag is set before the redraw so the loupe disappears at once and stays gone on
            // revisits.
            UserData.flags["ItemLoupeGet"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "虫眼鏡を手に入れた,item_get,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }
}
