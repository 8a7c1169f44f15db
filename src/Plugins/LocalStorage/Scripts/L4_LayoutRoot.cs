/*
 * Awake stores this object and its transform in statics; any later Awake overwrites them.
 */
using UnityEngine;

public class L4_LayoutRoot : MonoBehaviour {
	public static GameObject GO;
	public static Transform TF;

	void Awake() {
		L4_LayoutRoot.GO = this.gameObject;
		L4_LayoutRoot.TF = this.transform;
	}
}
