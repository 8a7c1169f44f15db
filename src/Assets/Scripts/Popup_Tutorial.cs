/*
 * Shows the tutorial popup once per View, with at most one instance at a time. Opening it marks
 * the tutorial as seen, and a backdrop tap closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Tutorial : L4_LayoutController
{
    private static GameObject popupGO;

    public static void View()
    {
        if (popupGO != null)
        {
            return;
        }

        popupGO = L4_Asset.Instantiate("Popup_Tutorial");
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
        // Set as soon as the popup opens, not when it closes. From then on, Layout_Title's Start
        // button shows Popup_Continue.
        UserData.flags["isTutorial"] = true;

        L4_ClickEvent.SetOnClickEvent(Find("BackAlpha"), () =>
        {
            Hide();
        });

        yield return null;
    }
}
