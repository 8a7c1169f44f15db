/*
 * Shows a zoomed-in door knob. Apart from Batsu, its only action is a hint message on
 * DoorKnobHint. Room3_DoorKnob_Controller opens this view only while Item.虫眼鏡 is selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_DoorKnobUp_Controller : L4_LayoutController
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
        // The message is shown on every click, and no flag is read or set.
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorKnobHint"], () =>
        {
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "白い花はいらない、黒い花が好き…,,", clickWaitFlag = true },
            });
        });

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Has no checks, so nothing in this view depends on UserData.flags.
    /// </summary>
    void ChangeImagesByFlag()
    {

    }
}
