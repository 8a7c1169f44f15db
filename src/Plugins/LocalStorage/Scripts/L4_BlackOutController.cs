/*
 * Static calls fade a full-screen sprite overlay: ToBlack raises its alpha and then runs a
 * callback, FromBlack lowers it and hides the object, and ForceDisable stops either fade. All
 * state lives in statics filled by Awake, so an instance must have woken before any call.
 */
using UnityEngine;
using System;
using System.Collections;

public class L4_BlackOutController : MonoBehaviour {
	
	static GameObject GO = null;
	static SpriteRenderer SR;
	static L4_BlackOutController blackOutController;

	/// <summary>
	/// Each instance that wakes overwrites the statics, so the last one to wake serves every call,
	/// and the overlay starts hidden.
	/// </summary>
	void Awake() {
		L4_BlackOutController.GO = this.gameObject;
		L4_BlackOutController.SR = this.GetComponent<SpriteRenderer>();
		L4_BlackOutController.blackOutController = this.GetComponent<L4_BlackOutController>();

		L4_BlackOutController.GO.SetActive(false);
	}

	const float fadeFrameCount = 14f;

	static Coroutine blackOutCoroutine;
	public static void ToBlack(Action finishAction) {
		L4_BlackOutController.SR.color = new Color(1, 1, 1, 0);
		L4_BlackOutController.GO.SetActive(true);
		L4_BlackOutController.blackOutCoroutine = L4_BlackOutController.blackOutController.StartCoroutine(
			L4_BlackOutController.blackOutController.BlackOutCoroutine(finishAction)
		);
	}
	/// <summary>
	/// Set when a fade to black starts, and cleared only at the end of BlackInCoroutine or by
	/// ForceDisable.
	/// </summary>
	public static bool isBlackOuting = false;
	IEnumerator BlackOutCoroutine(Action finishAction) {
		L4_BlackOutController.isBlackOuting = true;
		// Alpha runs 1/14, 2/14 up to 14/14, one step per frame, so the overlay is fully opaque on
		// the 14th frame and the callback runs right after.
		for(float i = 1f; i <= fadeFrameCount; i++) {
			L4_BlackOutController.SR.color = new Color(1, 1, 1, i / fadeFrameCount);
			yield return null;
		}
		finishAction();
	}

	public static void DirectBlack() {
		L4_BlackOutController.SR.color = new Color(1, 1, 1, 1);
		L4_BlackOutController.GO.SetActive(true);
		L4_BlackOutController.isBlackOuting = true;
	}


	static Coroutine blackInCoroutine;
	public static void FromBlack() {
		L4_BlackOutController.SR.color = new Color(1, 1, 1, 1);
		L4_BlackOutController.GO.SetActive(true);
		L4_BlackOutController.blackInCoroutine = L4_BlackOutController.blackOutController.StartCoroutine(
			L4_BlackOutController.blackOutController.BlackInCoroutine()
		);
	}
	IEnumerator BlackInCoroutine() {
		// The overlay holds full opacity for three frames, then alpha drops from 13/14 to 0 over
		// 14 frames.
		yield return null;
		yield return null;
		yield return null;
		for(int i = 1; i <= fadeFrameCount; i++) {
			L4_BlackOutController.SR.color = new Color(1, 1, 1, 1f - i / fadeFrameCount);
			yield return null;
		}
		L4_BlackOutController.isBlackOuting = false;
		L4_BlackOutController.GO.SetActive(false);
	}

	public static void ForceDisable() {
		if(L4_BlackOutController.blackOutCoroutine != null) {
			L4_BlackOutController.blackOutController.StopCoroutine(L4_BlackOutController.blackOutCoroutine);
		}
		if(L4_BlackOutController.blackInCoroutine != null) {
			L4_BlackOutController.blackOutController.StopCoroutine(L4_BlackOutController.blackInCoroutine);
		}
		L4_BlackOutController.isBlackOuting = false;
		L4_BlackOutController.GO.SetActive(false);
	}
}
