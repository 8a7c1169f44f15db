/*
 * Shows a shelf-memo detail view in which clicking the memo plays one short monologue line; no
 * flags are read or written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_TansuMemo_Controller : L4_LayoutController
{
    /// <summary>
    /// Filled from the shared lookup during OnActiveLayout before the memo handler is wired.
    /// </summary>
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

        // 棚のメモ
        L4_ClickEvent.SetOnClickEvent(roomGO["MemoCollider"], () =>
        {
            // イベント
            Layout_Game.StartEvent
            (
                new EventData { data = "何のことだ？,,", clickWaitFlag = true }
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
    }
}
