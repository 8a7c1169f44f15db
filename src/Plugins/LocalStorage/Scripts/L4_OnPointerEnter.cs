/*
 * Passes pointer-enter events to MainAction, so they go through its tap gates.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class L4_OnPointerEnter : L4_ClickEventBase, UnityEngine.EventSystems.IPointerEnterHandler {

	//==================================================

	public void OnPointerEnter(PointerEventData eventData) {
		MainAction(eventData);
	}
}
