/*
 * Passes pointer-exit events to MainAction, so they go through its tap gates.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class L4_OnPointerExit : L4_ClickEventBase, UnityEngine.EventSystems.IPointerExitHandler {

	//==================================================

	public void OnPointerExit(PointerEventData eventData) {
		MainAction(eventData);
	}
}
