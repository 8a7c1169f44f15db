/*
 * Sets up the second room's main view. Clicks on named objects open the Clock, Lever, Panel, Shelf
 * and Slide close-ups, a click on RedBall grants item id 3 unless the inventory is full, and
 * Shelf1 only shows a message. ChangeImagesByFlag mirrors progress that other views record in
 * UserData.flags, such as the stick and item 3 used on the lever, the cleared lever puzzle opening
 * the slide and the clock hand being fitted. Story 3 opens once, on the first visit after the
 * keypad puzzle is solved.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room2_Normal_Controller : L4_LayoutController
{
    private SpriteManager roomSpriteManager;
    /// <summary>部屋内のゲームオブジェクト、ステータス</summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    /// <summary>シーン起動時(毎回)</summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.IsDetail = false;
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;
        // Loaded before ChangeImagesByFlag, which needs its Lever sprite once ItemRedBallUse is
        // set.
        roomSpriteManager = L4_Asset.LoadPrefab("Room2NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        Layout_Game.SetArrow("LR");

        // クリックで部屋の移動    
        L4_ClickEvent.SetOnClickEvent(roomGO["ClockObject"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Clock")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["LeverHole"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Lever")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["PanelHole"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Panel")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["Shelf2"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Shelf")
        );

        // The SlideOpen link is registered on every visit, but the object is shown only once
        // R2_leverQuestionClear is set.
        L4_ClickEvent.SetOnClickEvent(roomGO["SlideOpen"], () =>
            Layout_Game.ChangeRoom(UserData.nowRoom, "Slide")
        );

        L4_ClickEvent.SetOnClickEvent(roomGO["RedBall"], () =>
            ItemRedBallGet()
        );

        // ShowStory3 is set right after the story opens, so later visits skip it even though the
        // keypad flag stays true.
        if(UserData.flags["R2_KeypadQuestClear"] && !UserData.flags["ShowStory3"])
        {
            Layout_Game.OpenStory(3);
            UserData.flags["ShowStory3"] = true;
        }
        L4_ClickEvent.SetOnClickEvent(roomGO["Shelf1"], () => Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "鉄板のようだ…,,", clickWaitFlag = true },
        })
        );

        // フラグによって出現･移動する物
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>フラグによって変更する</summary>
    private void ChangeImagesByFlag()
    {
        if(UserData.flags["ItemRedBallGet"])
        {
            roomGO["RedBall"].SetActive(false);
        }
        // Placed before the sprite swap, so the lever is active when ItemRedBallUse changes its
        // image.
        if(UserData.flags["ItemStickUse"])
        {
            roomGO["Lever"].SetActive(true);
        }
        if(UserData.flags["ItemRedBallUse"])
        {
            roomGO["Lever"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("Lever");
        }
        if(UserData.flags["R2_leverQuestionClear"])
        {
            roomGO["SlideClose"].SetActive(false);
            roomGO["SlideOpen"].SetActive(true);
            roomGO["LeverLamp"].SetActive(true);
        }
        if(UserData.flags["WallButtonPush"])
        {
            roomGO["WallPanelObject"].SetActive(true);
        }
        if(UserData.flags["R2_PanelQuestClear"])
        {
            roomGO["ClosePanelObject"].SetActive(false);
        }
        if(UserData.flags["ItemPenGet"])
        {
            roomGO["Pen"].SetActive(false);
        }
        if (UserData.flags["ItemDriverUse_Lever"])
        {
            roomGO["LeverCloseObject"].SetActive(false);
        }
        // Swaps Shelf1 for Shelf2, the object wired to open the Shelf view, so that close-up is
        // reachable only once DriverSwitchOn is set.
        if(UserData.flags["DriverSwitchOn"])
        {
            roomGO["Shelf1"].SetActive(false);
            roomGO["Shelf2"].SetActive(true);
        }
        if(UserData.flags["ItemClockHandleUse"])
        {
            roomGO["ClockHandle"].SetActive(true);
        }
    }

    private void ItemRedBallGet()
    {
        if (UserData.flags["itemMax"])
        {
            Layout_Game.IsItemMax();
            return;
        }
        Layout_Game.GetItem(3);
        UserData.flags["ItemRedBallGet"] = true;

        Layout_Game.StartEvent(new EventData[]
        {
           new EventData { data = "鉄の玉だ,item_get,", clickWaitFlag = true },
        });
        ChangeImagesByFlag();
    }
}
