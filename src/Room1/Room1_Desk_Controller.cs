/*
 * Drives the desk close-up, where clicks on named objects open the Memo view, try the drawer
 * handle, take the SmartPhone item or show a message for Phone. The drawer opens only once
 * SlideButtonPush has been set elsewhere; opening sets DeskSlideOpen, which shows the drawer and
 * the phone, and taking the phone sets ItemSmartPhoneGet, which hides it again. Each handler that
 * changes a flag ends with ChangeImagesByFlag, so the view follows the flags without a reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room1_Desk_Controller : L4_LayoutController
{
    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        Layout_Game.SetArrow("B");

        // クリックで詳細画面へ移行
        L4_ClickEvent.SetOnClickEvent(roomGO["Memo"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Memo")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["Handle"], () =>
            DeskSlideOpen()
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["SmartPhone"], () =>
            ItemSmartPhoneGet()
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["Phone"], () =>
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "電話は何処にもつながらない…何故？,,", clickWaitFlag = true },
            })
        );



        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if (UserData.flags["DeskSlideOpen"])
        {
            roomGO["DeskSlide"].SetActive(true);
            roomGO["SmartPhone"].SetActive(true);
        }
        // Checked after the drawer block so that, once the phone is taken, it stays hidden even
        // though DeskSlideOpen would show it.
        if (UserData.flags["ItemSmartPhoneGet"])
        {
            roomGO["SmartPhone"].SetActive(false);
        }
    }

    /// <summary>
    /// While SlideButtonPush is false this only shows a message and sets nothing.
    /// </summary>
    private void DeskSlideOpen()
    {
        if (!UserData.flags["SlideButtonPush"])
        {
            Layout_Game.StartEvent(new EventData[]
            {
               new EventData { data = "開かない…何かあるのだろうか？,,", clickWaitFlag = true },
            });
            return;
        }

        UserData.flags["DeskSlideOpen"] = true;
        L4_Sound.PlaySE("slide_door", 1);

        ChangeImagesByFlag();
    }

    private void ItemSmartPhoneGet()
    {
        // With a full inventory nothing is granted or flagged, so the phone stays clickable for a
        // later try.
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax(); 
            return;          
        }
        Layout_Game.GetItem(5);
        UserData.flags["ItemSmartPhoneGet"] = true;

        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "…自分の携帯だ！\n電源は入るが繋がらない,item_get,", clickWaitFlag = true },
        });

        ChangeImagesByFlag();
    }
}
