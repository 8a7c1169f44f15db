/*
 * Runs the flower-pot detail view. With the loupe selected, the hint area jumps to the Flower
 * view; with the black pen selected, the flower turns black. ItemPenUse_Flower controls the redraw
 * here, in the table view and in the room view. Whether the pen leaves the inventory depends on
 * ItemPenUse_Memo already being set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_FlowerPod_Controller : L4_LayoutController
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
        roomSpriteManager = L4_Asset.LoadPrefab("Room4DetailFlowerPodSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // 花ヒント
        L4_ClickEvent.SetOnClickEvent(roomGO["FlowerHint"], () =>
        {
            // 虫眼鏡以外を使用したときの挙動
            if (UserData.selectedItem != (int)Item.虫眼鏡)
            {
                // With any other item selected the hint does nothing at all, and no message is
                // shown.
                return;
            }
            else
            {
                // With the loupe selected, the Flower layout is requested first and the monologue
                // event is started after it.
                Layout_Game.ChangeRoom(UserData.nowRoom, "Flower");
            }
            // イベント（何だろう）
            Layout_Game.StartEvent
            (
            new EventData { data = "これは何だろう？,,", clickWaitFlag = true }
            );
        });

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // 花
        L4_ClickEvent.SetOnClickEvent(roomGO["Flower"], () => { ItemPenUse_Flower(); });

        // 下の花
        L4_ClickEvent.SetOnClickEvent(roomGO["FlowerOther"],
            () =>
            {
                Layout_Game.StartEvent
                (
                    new EventData { data = "花が綺麗にかざられている,,", clickWaitFlag = true }
                );
            });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // Swaps in the black flower sprite and hides FlowerOther; the table view applies the same
        // change from the same flag.
        if (UserData.flags["ItemPenUse_Flower"])
        {
            roomGO["Flower"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("FlowerBlack");
            roomGO["FlowerOther"].SetActive(false);
        }
    }

    /// <summary>
    /// アイテム：黒いペン 使用時の挙動
    /// </summary>
    private void ItemPenUse_Flower()
    {
        // 黒いペン以外を使用したときの挙動
        if (UserData.selectedItem != (int)Item.黒いペン)
        {
            return;
        }
        else
        {
            // ＜エラー回避＞もし贋作手紙に使用済みだったら
            if(UserData.flags["ItemPenUse_Memo"])
            {
                Layout_Game.UseItem((int)Item.黒いペン);
            }

            // The flag is set whether or not the pen was consumed.
            UserData.flags["ItemPenUse_Flower"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "白い花を黒い花にして…,polishing,", clickWaitFlag = true },
                new EventData { data = "あっ！一本折れてしまった,,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }
}
