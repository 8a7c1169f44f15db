/*
 * Offers to show a movie ad, using the same single-instance View and Hide pattern as the other
 * popups. Show Movie closes the popup and starts the ad, while Cancel or the backdrop only close
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Popup_ShowMovie : L4_LayoutController
{
    private static GameObject popupGO;

    public static void View(int hintNumber)
    {
        if (popupGO != null)
        {
            return;
        }

        popupGO = L4_Asset.Instantiate("Popup_ShowMovie");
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
        // Logs the current hint list index when the popup opens.
        Debug.Log ("listNumber\n" + Layout_HintList.listNumber);

        L4_ClickEvent.SetOnClickEvent(Find("BackAlpha"), () =>
        {
            Hide();
        });

        L4_ClickEvent.SetOnClickEvent(Find("ButtonShowMovie"), () =>
        {
            // The popup is scheduled for removal before the ad is requested.
            Hide();
            AdController.ShowMovieAd();
        });

        L4_ClickEvent.SetOnClickEvent(Find("ButtonCancel"), () =>
        {
            Hide ();
        });

        yield return null;
    }
}
