/*
 * Gives a clickable object scale feedback on press and release, and actionType picks the style.
 * Type 0 shrinks the uniform scale to base/1.1 over 0.1 s; type 1 squashes, narrowing X to 0.9×
 * and stretching Y to 1.15× with a jump easing over 0.2 s; type 2 grows to base/0.9. Each release
 * animates back to the base scale captured in Awake.
 */
using UnityEngine;


public class ButtonAction: L4_MonoBehaviour
{
	Transform TF;
	private float baseScale;
	private float baseScaleX;
	private float baseScaleY;

	public int actionType;

	/// <summary>
	/// actionType is read in Awake, so it must be set before the object wakes. Values other than 0,
	/// 1 and 2 register no feedback.
	/// </summary>
	void Awake ()
	{
		if (actionType == 0) {
			ActionType ();
		} else if (actionType == 1) {
			ActionType1 ();
		}

		if (actionType == 2) {
			ActionType2 ();
		}
	}

	void ActionType ()
	{
		TF = transform;
		baseScale = TF.localScale.x;

		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			StopAllAnimation ();
			// Example: a base scale of 1 shrinks to about 0.909 in 0.1 s, and release returns it
			// in 0.05 s.
			SetAnimation ("OnPress", 0, 0.1f, baseScale, baseScale / 1.1f, L4_Easing.Linear, null, (r, g) => {
				TF.localScale = new Vector3 (r, r, 1);
			}, null);
		}, false, 0);
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			StopAllAnimation ();
			SetAnimation ("OnPress", 0, 0.05f, TF.localScale.x, baseScale, L4_Easing.Linear, null, (r, g) => {
				TF.localScale = new Vector3 (r, r, 1);
			}, null);
		}, false, 0);
	}


	void ActionType1 ()
	{
		TF = transform;
		baseScaleX = TF.localScale.x;
		baseScaleY = TF.localScale.y;

		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			StopAllAnimation ();
			SetAnimation ("OnPressX", 0, 0.2f, baseScaleX, baseScaleX * 0.9f, L4_Easing.QuinticJump, null, (r, g) => {
				TF.localScale = new Vector3 (r, baseScaleY, 1);
			}, null);
			SetAnimation ("OnPressY", 0, 0.2f, baseScaleY, baseScaleY * 1.15f, L4_Easing.QuinticJump, null, (r, g) => {
				TF.localScale = new Vector3 (TF.localScale.x, r, 1);
			}, null);
		}, false, 0);
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			StopAllAnimation ();
			SetAnimation ("OnPress", 0, 0.1f, baseScaleX, baseScaleX / 1.05f, L4_Easing.Linear, null, (r, g) => {
				// Y follows X scaled by baseScaleY/baseScaleX to keep the original aspect.
				// Example: with a base of 2 by 1, r = 2 gives Y = 1.
				TF.localScale = new Vector3 (r, r * baseScaleY / baseScaleX, 1);
			}, null);
			SetAnimation ("OnPress", 0, 0.05f, TF.localScale.x, baseScaleX, L4_Easing.Linear, null, (r, g) => {
				TF.localScale = new Vector3 (r, r * baseScaleY / baseScaleX, 1);
			}, null);
		}, false, 0);
	}


	void ActionType2 ()
	{
		TF = transform;
		baseScale = TF.localScale.x;

		L4_ClickEvent.SetOnPressEvent (gameObject, () => {
			StopAllAnimation ();
			// Dividing by 0.9 enlarges the button: a base of 1 grows to about 1.111.
			SetAnimation ("OnPress", 0, 0.1f, baseScale, baseScale / 0.9f, L4_Easing.Linear, null, (r, g) => {
				TF.localScale = new Vector3 (r, r, 1);
			}, null);
		}, false, 0);
		L4_ClickEvent.SetOnReleaseEvent (gameObject, () => {
			StopAllAnimation ();
			SetAnimation ("OnPress", 0, 0.05f, TF.localScale.x, baseScale, L4_Easing.Linear, null, (r, g) => {
				TF.localScale = new Vector3 (r, r, 1);
			}, null);
		}, false, 0);
	}
}
