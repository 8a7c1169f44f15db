/*
 * Asks the player to rate the game, with at most one instance shown at a time. Later or the
 * backdrop just close it. Not Show sets the flag that stops Layout_Title counting openings.
 * Evaluation opens the store page, then closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Review : L4_LayoutController
{
    private static GameObject popupGO;

    public static void View()
    {
        if (popupGO != null)
        {
            return;
        }

        popupGO = L4_Asset.Instantiate("Popup_Review");
        popupGO.transform.parent = L4_LayoutRoot.TF;
    }

    private void Hide()
    {
        if (popupGO == null)
        {
            return;
        }

        Destroy(popupGO);
    }

    public override System.Collections.IEnumerator OnActiveLayout()
    {
        L4_ClickEvent.SetOnClickEvent(Find("BackAlpha"), () =>
        {
            Hide();
        });

        L4_ClickEvent.SetOnClickEvent(Find("ButtonLater"), () =>
        {
            Hide();
        });

        L4_ClickEvent.SetOnClickEvent(Find("ButtonNotShow"), () =>
        {
            // Setting NotShow makes Layout_Title skip its StartCount check on later openings.
            UserData.flags["NotShow"] = true;
            Hide();
        });

        L4_ClickEvent.SetOnClickEvent(Find("ButtonEvaluation"), () =>
        {
            Debug.Log("url" + URL.GetStoreURL());
            // Opens the store page from URL.GetStoreURL, then closes the popup.
            Application.OpenURL(URL.GetStoreURL());
            Hide();
        });

        yield return null;
    }
}
