/*
 * Plays one clip on a fresh AudioSource, scaled by L4_Sound.masterVolume. Non-looping sounds
 * destroy their object once playback stops; FadeOut destroys it when its animation completes.
 */
using UnityEngine;
using System.Collections;

public class L4_SoundPlayer : L4_MonoBehaviour {
	private AudioSource audioSource;
	public void Play(AudioClip clip, float volume, bool isLoop) {
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.loop = isLoop;
		audioSource.clip = clip;
		audioSource.volume = L4_Sound.masterVolume * volume;
		audioSource.Play();
		if (!isLoop) {
			StartCoroutine(AutoDestroy());
		}
	}
	public void FadeOut(float fadeTime) {
		// Hands the current volume and 0 to SetAnimation with linear easing. The step callback
		// writes each value it receives into the volume, and the completion callback destroys the
		// object.
		SetAnimation("FadeOut", 0, fadeTime, audioSource.volume, 0, L4_Easing.Linear,
		             null,
		             (float x, float f) => {
			audioSource.volume = x;
		},() => {
			Destroy(gameObject);
		});
	}

	private IEnumerator AutoDestroy() {
		// Checks every half second, using one WaitForSeconds shared by all players. When the clip
		// stops, it clears the lip-animation flag and destroys the object.
		while (audioSource.isPlaying) {
			yield return autoDestroyWait;
		}
		L4_Sound.isLipAnimation = false;
		Destroy(gameObject);
	}
	private static WaitForSeconds autoDestroyWait = new WaitForSeconds(0.5f);
}
