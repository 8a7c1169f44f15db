/*
 * Runs tagged tweens as coroutines on this component, each moving a value from a start to an end
 * value over a duration through an easing function. SetAnimation starts a coroutine and stores it
 * under its tag. The coroutine keeps the per-tag playing flag that IsPlaying and StopAnimation
 * consult. The running callback receives both the current value and the change since the previous
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class L4_MonoBehaviour : MonoBehaviour
{
	private Dictionary<string, bool> isAnimating = new Dictionary<string, bool>();
	private Dictionary<string, Coroutine> animations = new Dictionary<string, Coroutine>();

	public bool IsPlaying(string tag)
	{
		// A tag counts as playing only while its coroutine has set the flag and not yet reached
		// its end or been stopped.
		if (isAnimating.ContainsKey(tag) && isAnimating[tag] && animations[tag] != null)
		{
			return true;
		}

		return false;
	}

	public void SetAnimation(string tag = "", float waitTime = 0f, float duration = 0f, float startValue = 0f, float endValue = 0f, Func<float, float, float, float, float> animationFunc = null, Action firstAction = null, Action<float, float> runningAction = null, Action finishAction = null)
	{
		if (animationFunc == null)
		{
			animationFunc = L4_Easing.Linear;
		}
		if (firstAction == null)
		{
			firstAction = () => { };
		}
		if (runningAction == null)
		{
			runningAction = (r, g) => { };
		}
		if (finishAction == null)
		{
			finishAction = () => { };
		}

		if (IsPlaying(tag))
		{
			StopCoroutine(animations[tag]);
			Debug.LogWarning("tag:[" + tag + "]の再生中に同じタグがセットされました。危険な設計の可能性があります。");
		}

		// Starting an animation under a tag that is already playing stops the earlier one first,
		// and the new coroutine replaces it.
		animations[tag] = StartCoroutine(AnimationCoroutine(tag, waitTime, duration, startValue, endValue, animationFunc, firstAction, runningAction, finishAction));
	}

	private IEnumerator AnimationCoroutine(string tag, float waitTime, float duration, float startValue, float endValue, Func<float, float, float, float, float> animationFunc, Action firstAction, Action<float, float> runningAction, Action finishAction)
	{
		isAnimating[tag] = true;

		if (waitTime > 0f)
		{
			yield return new WaitForSeconds(waitTime);
		}

		firstAction();



		var startTime = Time.time;
		var beforValue = startValue;
		var nowValue = startValue;
		var changeValue = endValue - startValue;

		// With a duration of zero or less the loop is skipped, so only the final call below runs.
		while (Time.time < (startTime + duration))
		{
			nowValue = animationFunc(Time.time - startTime, startValue, changeValue, duration);
			runningAction(nowValue, nowValue - beforValue);
			beforValue = nowValue;
			yield return null;
		}

		// Evaluating at exactly the duration makes the last value the eased end value. The deltas
		// passed to runningAction therefore add up to endValue minus startValue (for example 0 to
		// 10 gives a total of 10).
		nowValue = animationFunc(duration, startValue, changeValue, duration);
		runningAction(nowValue, nowValue - beforValue);

		finishAction();

		isAnimating[tag] = false;
	}

	public void StopAnimation(string tag)
	{
		if (IsPlaying(tag) == false)
		{
			return;
		}

		// Stopping skips finishAction, and the last value passed may fall short of the end value.
		StopCoroutine(animations[tag]);
		isAnimating[tag] = false;
	}

	public void StopAllAnimation()
	{
		foreach (var val in animations)
		{
			StopAnimation(val.Key);
		}
	}

}
