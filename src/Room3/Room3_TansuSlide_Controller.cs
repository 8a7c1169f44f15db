/*
 * Runs a dresser slide detail view that moves through a fixed chain of states held in UserData
 * flags. First the key is used (ItemKeyUse), then the slide opens (TansuSlideOpen), then its
 * button can be pushed (SlideButtonPush), and the handle can be taken (ItemHandleGet). Every state
 * change runs ChangeImagesByFlag, which redraws the base image, the button and the handle from
 * those flags. The same redraw runs on entry, so the view shows saved progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_TansuSlide_Controller : L4_LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private SpriteManager roomSpriteManager;

    public override IEnumerator OnActiveLayout()
    {
        // 画像オブジェクトの詳細表示フラグ
        UserData.IsDetail = false;

        // GameObjectの取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        // SpriteManagerの取得
        roomSpriteManager = L4_Asset.LoadPrefab("Room3DetailTansuSlideSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // キーホール
        L4_ClickEvent.SetOnClickEvent(roomGO["KeyHole"],
            () =>
            {
                // The first clicks try to unlock the keyhole. Once ItemKeyUse is set, each later
                // click opens the slide and plays the slide sound again.
                if (UserData.flags["ItemKeyUse"] == false)
                {
                    ItemKeyUse();
                }
                else
                {
                    // フラグアクティブ
                    UserData.flags["TansuSlideOpen"] = true;

                    // スライドが開く音を鳴らす
                    L4_Sound.PlaySE("slide_door", 1f);

                    // Shows the opened base sprite and ButtonObject right away.
                    ChangeImagesByFlag();
                }
            });

        // スライド収納ボタン
        L4_ClickEvent.SetOnClickEvent(roomGO["TansuButton"], () => { SlideButtonPush(); });

        // アイテム「たんすの取っ手」
        L4_ClickEvent.SetOnClickEvent(roomGO["TansuHandle"], () => { ItemHandleGet(); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // Opening swaps the base picture and only then shows ButtonObject, so the slide button
        // stays hidden while the slide is closed.
        if (UserData.flags["TansuSlideOpen"])
        {
            roomGO["DetailBase"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("TansuSlideOpen");
            roomGO["ButtonObject"].SetActive(true);
        }

        if (UserData.flags["SlideButtonPush"])
        {
            roomGO["TansuButton"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("TansuButtonON");
        }

        if (UserData.flags["ItemHandleGet"])
        {
            roomGO["TansuHandle"].SetActive(false);
        }
    }

    /// <summary>
    /// アイテム：鍵「たんすの鍵」使用時の挙動
    /// </summary>
    private void ItemKeyUse()
    {
        // 鍵以外を使用したときの挙動
        if (UserData.selectedItem != (int)Item.タンスの鍵)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "鍵がかかっている,,", clickWaitFlag = true }
            );
        }
        else
        {
            // The key is taken out of the inventory before the flag is set, and only when the
            // selected item is the dresser key.
            Layout_Game.UseItem((int)Item.タンスの鍵);

            UserData.flags["ItemKeyUse"] = true;

            // イベント（ドア開ける）
            Layout_Game.StartEvent
            (
                new EventData { data = "鍵が開いた,key_open,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }

    /// <summary>
    /// 取っ手を取るためのスライドのスイッチを押した時の挙動
    /// </summary>
    private void SlideButtonPush()
    {
        // A one-time switch: later pushes return without replaying the message.
        if (UserData.flags["SlideButtonPush"])
        {
            return;
        }

        UserData.flags["SlideButtonPush"] = true;

        // イベント（ドア開ける）
        Layout_Game.StartEvent
        (
            new EventData { data = "どこかで鍵が開く音がした,key_open,", clickWaitFlag = true }
        );

        ChangeImagesByFlag();
    }

    /// <summary>
    /// アイテム：たんすの取っ手 入手関連
    /// </summary>
    private void ItemHandleGet()
    {
        // アイテム最大数チェック
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
        }
        else
        {
            // アイテム入手処理
            Layout_Game.GetItem((int)Item.タンスの取っ手);

            // Setting this flag also hides the middle handle in the dresser view, whose
            // ChangeImagesByFlag reads the same flag.
            UserData.flags["ItemHandleGet"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "取っ手がとれてしまった…,item_get,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }
}
