/*
 * Waits one second through an animation, then destroys its own object.
 */
using UnityEngine;

public class TapEffectController : L4_MonoBehaviour
{
	void Start ()
	{
		SetAnimation ("wait", 1f, 0, 0, 0, null, () => {
		}, null,
		() => {
			Destroy (this.gameObject);
		});
	}
}
