/*
 * Runs the wall-button detail view, which only works after R3_PlateQuestClear is set. On entry and
 * after each push, ChangeImagesByFlag picks the button sprite from the flags. Pushing once sets
 * WallButtonPush; the dresser view reads that flag to open its lower drawer. Later pushes do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4_Button_Controller : L4_LayoutController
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
        roomSpriteManager = L4_Asset.LoadPrefab("Room4DetailButtonSprite_SpriteManager").GetComponent<SpriteManager>();

        // 矢印設定
        Layout_Game.SetArrow("B");

        // バツ
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => { Layout_Game.ChangeRoom(UserData.nowRoom, "normal"); });

        // 壁のボタン
        L4_ClickEvent.SetOnClickEvent(roomGO["Button"], () => { WallButtonPush(); });

        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// フラグによる表示物の変更
    /// </summary>
    private void ChangeImagesByFlag()
    {
        // The order matters. If both flags are set, the later pushed sprite overwrites the blue
        // one. For example, with R3_PlateQuestClear and WallButtonPush both true, the button ends
        // up as ButtonBluePush.
        if (UserData.flags["R3_PlateQuestClear"])
        {
            roomGO["Button"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonBlue");
        }

        if (UserData.flags["WallButtonPush"])
        {
            roomGO["Button"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("ButtonBluePush");
        }

        // This class only reads ButtonBluePush and never sets it.
        if (UserData.flags["ButtonBluePush"])
        {
            roomGO["Number"].SetActive(true);
        }
    }

    /// <summary>
    /// 壁のスイッチを押したときの挙動
    /// </summary>
    private void WallButtonPush()
    {
        // フラグがアクティブでない → 画面遷移しない
        if (UserData.flags["R3_PlateQuestClear"] == false)
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "何も反応しないようだ,mono_in,", clickWaitFlag = true }
            );
        }
        else
        {
            // Returns silently once pushed, so the message and sprite change happen only on the
            // first push.
            if (UserData.flags["WallButtonPush"] == true)
            {
                return;
            }
            // フラグがアクティブ → 隠れているものを表示
            UserData.flags["WallButtonPush"] = true;

            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "…！どこかで音がした,mono_in,", clickWaitFlag = true }
            );

            ChangeImagesByFlag();
        }
    }
}
