/*
 * Wires one button to switch to the title layout and another to open the store page, then ends any
 * blackout and runs the ad check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Layout_ClearKokonose: L4_LayoutController
{
	public override IEnumerator OnActiveLayout ()
	{
		L4_ClickEvent.SetOnPressEvent (transform.Find ("GoToTop"), () => {
			L4_LayoutController.ChangeLayout ("Layout_Title");
		});

		L4_ClickEvent.SetOnPressEvent (transform.Find ("Review"), () => {
			Application.OpenURL (URL.GetStoreURL ());
		});

		if (L4_BlackOutController.isBlackOuting) {
			L4_BlackOutController.FromBlack ();
		}
		AdController.Check ();

		// Yields once, so the coroutine completes right after this setup.
		yield return null;
	}
}
