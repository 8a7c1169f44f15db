/*
 * Easing curves stored as static delegates, each taking elapsed time, start value, total change
 * and duration and returning the eased value. Most curves divide elapsed time by duration, so t
 * runs from 0 to 1 and the result runs from startValue to startValue + changeInValue. A zero
 * duration makes that float division yield Infinity or NaN, not an exception. QuinticJump reuses
 * QuinticOut and QuinticIn.
 */
using UnityEngine;
using System;

/// <summary>
/// EasingScript
///  for AnimationModule
/// 
/// Easing用の関数登録スクリプトです
/// func<float, float, float, float, float> = 「現在時間」,「初期値」,「変化量(+-)」,「持続時間」,(func<float, return float>)
/// 区間関数return float = 「float, float : 現在時間」, 「（初期値 +　変更量)」,「初期値」,「変更量」,「持続時間」
/// </summary>
public class L4_Easing : MonoBehaviour {

	#region Linear

	public static Func<float, float, float, float, float> Linear = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		// Halfway through (currentTime = duration/2) this gives startValue + changeInValue/2.
		return changeInValue * currentTime / duration + startValue;
	};

	#endregion Linear

	#region Quadratic


	public static Func<float, float, float, float, float> QuadraticIn = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		return changeInValue * currentTime * currentTime + startValue;
	};

	public static Func<float, float, float, float, float> QuadraticOut = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		// Equivalent to c·t·(2 − t). At t = 0.5 it gives 0.75 of the change, so the motion
		// front-loads.
		return -changeInValue * currentTime * (currentTime - 2) + startValue;
	};

	public static Func<float, float, float, float, float> QuadraticInOut = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		// Time is scaled against half the duration, so t runs 0..2. The first half eases in over
		// c/2 and the second half eases out over the remaining c/2. At t = duration/4, t becomes
		// 0.5 and the result is b + c/2·0.25 = b + 0.125c.
		currentTime /= duration / 2;
		if (currentTime < 1) {
			return changeInValue / 2f * currentTime * currentTime + startValue;
		}else{
			currentTime --;
			return -changeInValue / 2f * (currentTime * (currentTime - 2) - 1) + startValue;
		}
	};

	#endregion Quadratic

	#region Quartic

	public static Func<float, float, float, float, float> QuarticIn = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		return changeInValue * currentTime * currentTime * currentTime * currentTime + startValue;
	};

	public static Func<float, float, float, float, float> QuarticOut = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		// Shifting t to run from −1 to 0 makes t⁴ go from 1 to 0, so the result goes from b to b +
		// c.
		currentTime --;
		return -changeInValue * (currentTime * currentTime *  currentTime * currentTime - 1) + startValue;
	};

	#endregion Quartic

	#region Quintic

	public static Func<float, float, float, float, float> QuinticIn = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		return changeInValue * currentTime * currentTime * currentTime * currentTime * currentTime + startValue;
	};

	public static Func<float, float, float, float, float> QuinticOut = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {
		currentTime /= duration;
		// Likewise t runs from −1 to 0, so t⁵ + 1 runs from 0 to 1.
		currentTime --;
		return changeInValue * (currentTime * currentTime * currentTime * currentTime * currentTime + 1) + startValue;
	};

	public static Func<float, float, float, float, float> QuinticJump = 
		delegate(float currentTime, float startValue, float changeInValue, float duration) {

		// Rises with QuinticOut over the full duration, then falls back with QuinticIn from b + c
		// toward b. At the midpoint both halves give b + 0.96875c, so the curve is continuous. It
		// ends at b when currentTime reaches duration.
		if (currentTime < duration / 2) {
			return QuinticOut(currentTime, startValue, changeInValue, duration);
		}else{
			return QuinticIn(currentTime, startValue + changeInValue, -changeInValue, duration);
		}
	};

	#endregion Quintic

}
