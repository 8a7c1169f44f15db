/*
 * Shows a single connecting popup under the layout root. Tapping its backdrop removes it and
 * returns to the title layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_Connecting : L4_LayoutController
{
    private static GameObject popupGO;

    public static void View()
    {
        // A live popupGO means one is already shown, so a second View does nothing. After Destroy,
        // Unity's null check treats the object as null, so View can create it again.
        if (popupGO != null)
        {
            return;
        }

        popupGO = L4_Asset.Instantiate("Popup_Connecting");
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
            ChangeLayout("Layout_Title");
        });

        yield return null;
    }
}
