/*
 * Passes pointer-down events to MainAction, so presses go through its tap gates.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class L4_OnPointerPress : L4_ClickEventBase, UnityEngine.EventSystems.IPointerDownHandler {

	//==================================================

	public void OnPointerDown(PointerEventData eventData) {
		MainAction(eventData);
	}
}
