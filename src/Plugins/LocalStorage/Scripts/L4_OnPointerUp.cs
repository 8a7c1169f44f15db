/*
 * Passes pointer-up events to MainAction, so releases go through its tap gates.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class L4_OnPointerUp : L4_ClickEventBase, UnityEngine.EventSystems.IPointerUpHandler {

	//==================================================

	public void OnPointerUp(PointerEventData eventData) {
		MainAction(eventData);
	}
}
