/*
 * Runs the table detail view: the vase leads to the FlowerPod layout, and the close button returns
 * to the normal view. The flower is redrawn from ItemPenUse_Flower exactly as in the flower-pot
 * view, so both views stay consistent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_Table_Controller : L4_LayoutController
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
        roomSpriteManager = L4_Asset.LoadPrefab("Room4DetailTableSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // 花瓶
        L4_ClickEvent.SetOnClickEvent(roomGO["FlowerPod"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "FlowerPod"); });

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // Uses the same sprite name and object changes as the flower-pot view.
        if (UserData.flags["ItemPenUse_Flower"])
        {
            roomGO["Flower"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("FlowerBlack");
            roomGO["FlowerOther"].SetActive(false);
        }
    }
}
