/*
 * Sets up the title screen. It loads the title sprites and wires the Start, Continue and sound
 * buttons. It also counts openings to show a review request, then fades in from black and runs the
 * ad check.
 */
using System.Collections.Generic;
using UnityEngine;

public class Layout_Title : L4_LayoutController
{
    /// <summary>
    /// Static and filled at the start of OnActiveLayout. SoundSwitchChange reads it, which is safe
    /// only because the handler is registered after the load.
    /// </summary>
    public static SpriteManager spriteManager;

    public override System.Collections.IEnumerator OnActiveLayout()
    {
        spriteManager = (L4_Asset.Load("TitleSprite_SpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();
        L4_ClickEvent.SetOnPressEvent(transform.Find("Start"), () =>
        {
            // 初回起動であるかを見る
            if (!UserData.flags["isTutorial"])
            {
                ChangeLayout("Layout_Game");
            }
            else
            {
                Popup_Continue.View();
            }
        });
        L4_ClickEvent.SetOnPressEvent(transform.Find("Continue"), () =>
        {
            ChangeLayout("Layout_Game");
        });

        L4_ClickEvent.SetOnPressEvent(transform.Find("SoundSwitch"), () =>
        {
            SoundSwitchChange();
        });

        // Once NotShow is set by the review popup's ButtonNotShow, counting stops for good.
        if (!UserData.flags["NotShow"])
        {
            UserData.setting["StartCount"]++;
            // The counter resets to 0 when it reaches 3, so the review popup appears on the 3rd,
            // 6th and 9th opening, and so on.
            if (UserData.setting["StartCount"] == 3)
            {
                Popup_Review.View();
                UserData.setting["StartCount"] = 0;
            }
        }

        if (L4_BlackOutController.isBlackOuting)
        {
            L4_BlackOutController.FromBlack ();
        }

        AdController.Check ();

        yield return null;
    }

    /// <summary>
    /// Flips the sound state and swaps the switch sprite to match the new state, either ButtonOn or
    /// ButtonOff.
    /// </summary>
    private void SoundSwitchChange()
    {
        if (!L4_Sound.isEnable)
        {
            L4_Sound.SetSoundEnable();
            transform.Find("SoundSwitch").GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("ButtonOn");
        }
        else
        {
            L4_Sound.SetSoundDisable();
            transform.Find("SoundSwitch").GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("ButtonOff");
        }
    }

}
