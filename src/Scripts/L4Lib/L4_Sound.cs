/*
 * Plays music, sound effects and voice clips, each as an L4_SoundPlayer component on its own
 * GameObject under one persistent parent, and tracks them in three dictionaries keyed by file name
 * (music and effects) or by character name (voices). Initialize must run first to create the
 * parent and the dictionaries; it also applies the stored on/off flag by muting AudioListener.
 * Starting an effect stops every voice, and starting a voice stops all other voices, so at most
 * one voice entry exists at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class L4_Sound {

	private static Transform parent;

	private static Dictionary<string, L4_SoundPlayer> BGM;
	private static Dictionary<string, L4_SoundPlayer> SE;
	private static Dictionary<string, L4_SoundPlayer> Voice;

	/// <summary>
	/// Set to true by PlayVoice and to false whenever a voice is stopped; this class only writes
	/// it.
	/// </summary>
	public static bool isLipAnimation;

	public static float masterVolume = 1;

	/// <summary>
	/// Reflects the flag read in Initialize and the most recent SetSoundEnable or SetSoundDisable
	/// call.
	/// </summary>
	public static bool isEnable { get{ return _isEnable; } }
	private static bool _isEnable = true;

	private static bool isInitialized = false;

	public static void Initialize() {
		if (isInitialized) {return;}
		GameObject go = new GameObject("L4_Sound");
		parent = go.transform;
		L4.DontDestroyOnLoad(go);
		BGM = new Dictionary<string, L4_SoundPlayer>();
		SE = new Dictionary<string, L4_SoundPlayer>();
		Voice = new Dictionary<string, L4_SoundPlayer>();
		// A missing key defaults to 1, so sound is on unless it was disabled before.
		_isEnable = PlayerPrefs.GetInt("L4_Sound_enable", 1) == 1 ? true : false;
		if (!_isEnable) {
			AudioListener.volume = 0;
		}
		isInitialized = true;
	}

	/// <summary>
	/// A file already in the BGM table keeps playing. Otherwise the current music fades out over
	/// 0.2 s while the new clip starts, so the two overlap briefly. BGM passes true as Play's third
	/// argument, where effects and voices pass false.
	/// </summary>
	public static void PlayBGM(string fileName, float volume = 1) {
		if (BGM.ContainsKey(fileName)) {return;}
		StopBGM(0.2f);
		GameObject bgm = new GameObject("BGM_" + fileName);
		bgm.transform.parent = parent;
		BGM[fileName] = bgm.AddComponent<L4_SoundPlayer>();
		BGM[fileName].Play(L4_Asset.Load(fileName, typeof(AudioClip)) as AudioClip, volume, true);
	}

	/// <summary>
	/// Fade-outs start on every player before the table is replaced, so a later PlayBGM of the same
	/// file starts a new player.
	/// </summary>
	public static void StopBGM(float fadeTime = 1.5f) {
		foreach (KeyValuePair<string, L4_SoundPlayer> kvp in BGM) {
			kvp.Value.FadeOut(fadeTime);
		}
		BGM = new Dictionary<string, L4_SoundPlayer>();
	}

	/// <summary>
	/// Only one effect per file name: playing a file again cuts the earlier instance with a
	/// zero-length fade.
	/// </summary>
	public static void PlaySE(string fileName, float volume = 1) {
		StopSE(fileName);
		StopAllVoice();
		GameObject se = new GameObject("SE_" + fileName);
		se.transform.parent = parent;
		SE[fileName] = se.AddComponent<L4_SoundPlayer>();
		SE[fileName].Play(L4_Asset.Load(fileName, typeof(AudioClip)) as AudioClip, volume, false);
	}

	public static void StopSE(string fileName) {
		if (!SE.ContainsKey(fileName)) {return;}
		// A destroyed UnityEngine.Object compares equal to null, so players that are already gone
		// are skipped while their entries are still removed.
		if (SE[fileName] != null) {
			SE[fileName].FadeOut(0);
		}
		SE.Remove(fileName);
	}

	public static void StopAllSE() {
		foreach (KeyValuePair<string, L4_SoundPlayer> kvp in SE) {
			if (kvp.Value == null) {continue;}
			kvp.Value.FadeOut(0);
		}
		SE = new Dictionary<string, L4_SoundPlayer>();
	}

	/// <summary>
	/// Voices are keyed by character name, but StopAllVoice runs first, so a new voice cuts off any
	/// voice of any character.
	/// </summary>
	public static void PlayVoice(string characterName, string fileName, float volume = 1) {
		StopAllVoice();
		GameObject voice = new GameObject("Voice_" + fileName);
		voice.transform.parent = parent;
		Voice[characterName] = voice.AddComponent<L4_SoundPlayer>();
		Voice[characterName].Play(L4_Asset.Load(fileName, typeof(AudioClip)) as AudioClip, volume, false);
		isLipAnimation = true;
	}

	/// <summary>
	/// Clears isLipAnimation only when the character had an entry.
	/// </summary>
	public static void StopVoice(string characterName) {
		if (!Voice.ContainsKey(characterName)) {return;}
		if (Voice[characterName] != null) {
			Voice[characterName].FadeOut(0);
		}
		Voice.Remove(characterName);
		isLipAnimation = false;
	}

	public static void StopAllVoice() {
		foreach (KeyValuePair<string, L4_SoundPlayer> kvp in Voice) {
			if (kvp.Value == null) {continue;}
			kvp.Value.FadeOut(0);
		}
		Voice = new Dictionary<string, L4_SoundPlayer>();
		isLipAnimation = false;
	}

	public static void StopAllSound() {
		StopBGM();
		StopAllSE();
		StopAllVoice();
	}

	/// <summary>
	/// Unmutes everything through AudioListener and stores 1, so the next Initialize keeps sound
	/// on; SetSoundDisable mirrors this with 0.
	/// </summary>
	public static void SetSoundEnable() {
		_isEnable = true;
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("L4_Sound_enable", 1);
	}

	public static void SetSoundDisable() {
		_isEnable = false;
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("L4_Sound_enable", 0);
	}
}
