/*
 * Shows a close-up holding a key. Clicking Key grants Item.タンスの鍵, sets ItemKeyGet and shows a
 * pickup message, after which ChangeImagesByFlag hides the key. On later entries the same flag
 * keeps it hidden, and Batsu returns to the normal view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room2_Slide_Controller : L4_LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;

        //必要な初期化処理
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        roomGO = Layout_Game.roomGO;

        //矢印画像のセット
        Layout_Game.SetArrow("B");

        //ルーム画像にクリックイベントを登録
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"], () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));
        L4_ClickEvent.SetOnClickEvent(roomGO["Key"], () => ItemKeyGet());

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemKeyGet"])
        {
            roomGO["Key"].SetActive(false);
        }
    }

    void ItemKeyGet()
    {
        // While itemMax is set only IsItemMax runs and no flag changes, so the key can still be
        // taken later.
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem((int)Item.タンスの鍵);
        UserData.flags["ItemKeyGet"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "どこの鍵だろう？,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }

}
