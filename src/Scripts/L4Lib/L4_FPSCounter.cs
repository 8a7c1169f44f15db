/*
 * Displays frames per second on two TextMesh children when debug mode is on, and otherwise
 * destroys its own object on enable.
 */
using UnityEngine;
using System.Collections;

public class L4_FPSCounter : MonoBehaviour {

	void OnEnable() {
		if (!L4.isDebugMode) {
			Destroy(gameObject);
			return;
		}
		StartCoroutine(FPS());
	}

	IEnumerator FPS()
	{
		int count = -1;
		float timeCount = 1;
		var text1 = transform.Find("Text").GetComponent<TextMesh>();
		var text2 = transform.Find("Text2").GetComponent<TextMesh>();
		while (true)
		{
			yield return null;
			timeCount -= Time.deltaTime;
			count ++;
			// Once a second of deltaTime has passed, both texts show the frame tally and the
			// counters reset.
			if (timeCount <= 0) {
				text1.text = string.Empty + count;
				text2.text = string.Empty + count;
				timeCount = 1;
				count = -1;
			}
		}
	}
}
