/*
 * Passes pointer clicks to MainAction, so click actions go through its tap gates.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class L4_OnPointerClick : L4_ClickEventBase, UnityEngine.EventSystems.IPointerClickHandler {

	//==================================================
	public void OnPointerClick(PointerEventData eventData) {
		MainAction(eventData);
	}
}
