/*
 * Runs a card reader in two stages. Using the selected card key on CardReader1 consumes it and
 * sets ItemCardKeyUse, which swaps in CardReader2. Clicking CardReader2 or CardReaderClose then
 * sets CardReaderOpen and reveals the open reader, where Stick can be picked up. Each step only
 * sets a flag and calls ChangeImagesByFlag, which maps flags to what is visible, so the same
 * picture is rebuilt on every entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3_CardReader_Controller : L4_LayoutController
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
        L4_ClickEvent.SetOnClickEvent(roomGO["Batsu"],          () => Layout_Game.ChangeRoom(UserData.nowRoom, "normal"));
        L4_ClickEvent.SetOnClickEvent(roomGO["CardReader1"],    () => ItemCardKeyUse());
        L4_ClickEvent.SetOnClickEvent(roomGO["CardReader2"],    () => CardReaderOpen());
        // Two objects share one handler, so the reader opens from either of them.
        L4_ClickEvent.SetOnClickEvent(roomGO["CardReaderClose"],() => CardReaderOpen());
        L4_ClickEvent.SetOnClickEvent(roomGO["Stick"],          () => ItemStickGet());

        //flagによって、ルーム画像を変更する
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
        if (UserData.flags["ItemCardKeyUse"])//カードキーをかざした後
        {
            roomGO["CardReader1"].SetActive(false);
            roomGO["CardReader2"].SetActive(true);
        }

        if (UserData.flags["CardReaderOpen"])//閉じているカードリーダーを開いた後
        {
            roomGO["CardReaderCloseObject"].SetActive(false);
            roomGO["CardReaderOpen"].SetActive(true);
        }

        if (UserData.flags["ItemStickGet"])
        {
            roomGO["Stick"].SetActive(false);
        }
    }

    void ItemCardKeyUse()
    {
        // Any other selected item does nothing and shows no message.
        if (UserData.selectedItem != (int)Item.カードキー)
        {
            return;
        }

        // After this CardReader1 is hidden, so the card key cannot be used here a second time.
        Layout_Game.UseItem((int)Item.カードキー);
        UserData.flags["ItemCardKeyUse"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "ここの鍵だったのか…,key_open,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }

    void CardReaderOpen()
    {
        // Until the card key is used, the reader stays shut, only a message is shown and no flag
        // changes.
        if (!UserData.flags["ItemCardKeyUse"])
        {
            Layout_Game.StartEvent(new EventData[]
            {
                new EventData() { data = "開かない,,", clickWaitFlag = true },
            });
            return;
        }

        // The flag is set first, so the redraw below hides CardReaderCloseObject and shows
        // CardReaderOpen.
        UserData.flags["CardReaderOpen"] = true;
        L4_Sound.PlaySE("door_open");
        ChangeImagesByFlag();
    }

    void ItemStickGet()
    {
        // While itemMax is set the stick is not granted and stays visible.
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }

        Layout_Game.GetItem((int)Item.棒);
        UserData.flags["ItemStickGet"] = true;
        Layout_Game.StartEvent(new EventData[]
        {
            new EventData() { data = "何の変哲もない棒のようだ,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }
}
