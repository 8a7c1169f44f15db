/*
 * Serves as the base for pointer-event components. MainAction runs every Action in action, but
 * only when four gates are open: a 0.3 s wait after each enable, a 1 s lock after each accepted
 * event unless enableChainClick is set, a three-frame lock after each accepted event, and
 * L4_BlackOutController.isBlackOuting being false. Coroutines set and clear the flags behind these
 * gates. OnDisable stops those coroutines and clears the flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.EventSystems;

public class L4_ClickEventBase : MonoBehaviour {
	// 連続タップ防止
	public bool enableChainClick;
	public bool antiChainClick = false;
	static WaitForSeconds antiChainClickWait = new WaitForSeconds(1f);
	Coroutine antiChainClickCoroutine;
	// 復帰直後や初期化直後のタップ防止
	static WaitForSeconds firstClickWaitWait = new WaitForSeconds(0.3f);
	bool firstClickWait = false;
	Coroutine firstClickWaitCoroutine;
	// オーバーラップするとき（イベント系）用の制御
	public Dictionary<int, System.Action> action = new Dictionary<int, System.Action>();

	// 高速タップ防止
	bool antiHighSpeedClick = false;
	Coroutine antiHighSpeedClickCoroutine;

	//==================================================

	public void MainAction(PointerEventData eventData) {
		// 初期タップウェイト
		if(this.firstClickWait) {
			Debug.LogWarning("初期タップウェイト");
			return;
		}

		// 連続タップ防止
		if(this.antiChainClick) {
			Debug.LogWarning("連続タップ防止");
			return;
		}

		// 高速タップ防止
		if(this.antiHighSpeedClick) {
			Debug.LogWarning("高速タップ防止");
			return;
		}

		// ブラックアウト中のタップ防止
		if(L4_BlackOutController.isBlackOuting) {
			Debug.LogWarning("ブラックアウト中のタップ防止");
			return;
		}

		// 連続タップ防止を入れる
		if(!this.enableChainClick) {
			// Both locks start before the actions run, so a second event raised by an action is
			// rejected.
			this.antiChainClickCoroutine = StartCoroutine(this.AntiChainClick());
		}

		this.antiHighSpeedClickCoroutine = StartCoroutine(this.AntiHighSpeedClick());

		// Iterates over a copy so that actions can add or remove entries in action without the
		// foreach throwing. The call order is the dictionary's enumeration order, not key order.
		Dictionary<int, System.Action> actionTmp = new Dictionary<int, System.Action>();
		foreach(KeyValuePair<int, System.Action> pair in this.action) {
			actionTmp[pair.Key] = pair.Value;
		}
		foreach(KeyValuePair<int, System.Action> pair in actionTmp) {
			pair.Value();
		}
	}

	void OnEnable() {
		this.firstClickWaitCoroutine = StartCoroutine(this.FirstClickWait());
	}
	void OnDisable() {
		if(this.antiChainClickCoroutine != null) {
			this.StopCoroutine(this.antiChainClickCoroutine);
		}
		if(this.antiHighSpeedClickCoroutine != null) {
			this.StopCoroutine(this.antiHighSpeedClickCoroutine);
		}
		if(this.firstClickWaitCoroutine != null) {
			this.StopCoroutine(this.firstClickWaitCoroutine);
		}
		// Cleared by hand because a stopped coroutine never reaches its own reset line, which
		// would leave the object locked once re-enabled.
		antiChainClick = false;
		antiHighSpeedClick = false;
		firstClickWait = false;
	}

	IEnumerator AntiChainClick() {
		this.antiChainClick = true;
		yield return antiChainClickWait;
		this.antiChainClick = false;
	}

	/// <summary>
	/// Three yields of null hold the lock for three frames, whatever their length.
	/// </summary>
	IEnumerator AntiHighSpeedClick() {
		this.antiHighSpeedClick = true;
		yield return null;
		yield return null;
		yield return null;
		this.antiHighSpeedClick = false;
	}

	IEnumerator FirstClickWait() {
		this.firstClickWait = true;
		yield return firstClickWaitWait;
		this.firstClickWait = false;
	}
}
