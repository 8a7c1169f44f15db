/*
 * Three nested classes store string, int and bool values in PlayerPrefs, grouped by a tag, and
 * GetInstance hands out one shared instance per tag. Each class has a string-keyed indexer and an
 * int-keyed indexer, which map to keys of the form "LS_SavableX_<tag>_StringIndexer_<key>" or
 * "_IntIndexer_<key>". A getter loads a value once and then serves it from an in-memory
 * dictionary. A setter writes to PlayerPrefs and to that dictionary, then appends the key to a
 * '^'-separated list. DeleteAll reads that list to remove each recorded key, then empties the list
 * and the dictionaries.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public static class Globals {
	//==================================================
	#region +++ 保存パラメータ +++

	#region ■ SavableString : 端末上に保存できる文字列

	public class SavableString {
		/// <summary>
		/// Part of every PlayerPrefs key this instance touches, so two instances with the same tag
		/// would share storage. GetInstance hands out only one instance per tag.
		/// </summary>
		string tag;
		/// <summary>
		/// Caches values per key. Once a key is cached it is never reread from PlayerPrefs, so
		/// changes made to those keys by other code stay unseen until DeleteAll replaces the
		/// dictionaries.
		/// </summary>
		Dictionary<string, string> valuesStringIndexer = new Dictionary<string, string>();
		Dictionary<int, string> valuesIntIndexer = new Dictionary<int, string>();

		/// <summary>
		/// Private, so instances come only from GetInstance.
		/// </summary>
		private SavableString(string tagString) {
			this.tag = tagString;
			if (tag == null) {
				throw new UnityException("LS.Globals.SavableString タグ名が未設定です");
			}
		}

		/// <summary>
		/// Static and keyed by tag, so repeated GetInstance("x") calls return the same object with
		/// the same caches.
		/// </summary>
		static Dictionary<string, Globals.SavableString> singleton = new Dictionary<string, Globals.SavableString>();
		public static SavableString GetInstance(string tag) {
			if(!Globals.SavableString.singleton.ContainsKey(tag)) {
				Globals.SavableString.singleton[tag] = new Globals.SavableString(tag);
			}
			return Globals.SavableString.singleton[tag];
		}

		public string this[string indexer] {
			get {
				if(!this.valuesStringIndexer.ContainsKey(indexer)) {
					// Example: tag "save" and key "name" read
					// "LS_SavableString_save_StringIndexer_name". If that key is absent,
					// string.Empty is returned and cached.
					this.valuesStringIndexer[indexer] = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_StringIndexer_" + indexer, string.Empty);
				}
				return this.valuesStringIndexer[indexer];
			}
			set {
				// '^' separates the entries of the key list, so a key containing it would split
				// into the wrong pieces and DeleteAll would miss it. Such a set is logged and
				// skipped, leaving both storage and cache unchanged.
				if(indexer.Contains("^")) {
					Debug.LogError("LS.Globals.SavableString : インデクサに ^ を使うことはできません！");
					return;
				}
				PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_StringIndexer_" + indexer, value);
				this.valuesStringIndexer[indexer] = value;
				// The key list starts empty. Setting "a" and then "b" stores "^a^b", which splits
				// into "", "a" and "b"; the leading empty piece is why DeleteAll skips
				// string.Empty. Setting "a" again finds it and leaves the list as it is.
				string exists = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_ExistStringIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				if (Array.IndexOf(existArray, indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_ExistStringIndexer",  exists + "^" + indexer);
				}
			}
		}

		/// <summary>
		/// Uses its own "_IntIndexer_" keys and its own list, so this[1] and this["1"] are separate
		/// values.
		/// </summary>
		public string this[int indexer] {
			get {
				if(!this.valuesIntIndexer.ContainsKey(indexer)) {
					this.valuesIntIndexer[indexer] = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_IntIndexer_" + indexer, string.Empty);
				}
				return this.valuesIntIndexer[indexer];
			}
			set {
				// No '^' check is needed here because an int's text form never contains that
				// character.
				PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_IntIndexer_" + indexer, value);
				this.valuesIntIndexer[indexer] = value;
				string exists = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_ExistIntIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				// Compares the decimal text of the key, so -3 is listed as "-3".
				if (Array.IndexOf(existArray, "" + indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_ExistIntIndexer",  exists + "^" + indexer);
				}
			}
		}

		/// <summary>
		/// 保存内容をすべて削除
		/// </summary>
		public void deleteAll() {
			// Lower-case alias that forwards to DeleteAll.
			this.DeleteAll();
		}
		public void DeleteAll() {
			// Removes only the keys recorded by the setters. A key that was read but never set was
			// not written, so there is nothing to delete for it.
			string[] exists = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_ExistStringIndexer", string.Empty).Split('^');
			for(int i = 0; i < exists.Length; i++) {
				if(exists[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableString_" + this.tag + "_StringIndexer_" + exists[i]);
			}
			PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_ExistStringIndexer", string.Empty);
			this.valuesStringIndexer = new Dictionary<string, string>();

			string[] existsInt = PlayerPrefs.GetString("LS_SavableString_" + this.tag + "_ExistIntIndexer", string.Empty).Split('^');
			for(int i = 0; i < existsInt.Length; i++) {
				if(existsInt[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableString_" + this.tag + "_IntIndexer_" + existsInt[i]);
			}
			PlayerPrefs.SetString("LS_SavableString_" + this.tag + "_ExistIntIndexer", string.Empty);
			this.valuesIntIndexer = new Dictionary<int, string>();
		}
	}
	#endregion

	#region ■ SavableInt : 端末上に保存できる整数値

	/// <summary>
	/// Same storage and key-list scheme as SavableString, with the "LS_SavableInt_" prefix and int
	/// values.
	/// </summary>
	public class SavableInt {
		string tag;
		Dictionary<string, int> valuesStringIndexer = new Dictionary<string, int>();
		Dictionary<int, int> valuesIntIndexer = new Dictionary<int, int>();

		private SavableInt(string tagString) {
			this.tag = tagString;
			if (tag == null) {
				throw new UnityException("LS.Globals.SavableInt タグ名が未設定です");
			}
		}

		static Dictionary<string, Globals.SavableInt> singleton = new Dictionary<string, Globals.SavableInt>();
		public static SavableInt GetInstance(string tag) {
			if(!Globals.SavableInt.singleton.ContainsKey(tag)) {
				Globals.SavableInt.singleton[tag] = new Globals.SavableInt(tag);
			}
			return Globals.SavableInt.singleton[tag];
		}
		public int this[string indexer] {
			get {
				if(!this.valuesStringIndexer.ContainsKey(indexer)) {
					// PlayerPrefs.GetInt without a default returns 0 for an absent key, and that 0
					// is cached.
					this.valuesStringIndexer[indexer] = PlayerPrefs.GetInt("LS_SavableInt_" + this.tag + "_StringIndexer_" + indexer);
				}
				return this.valuesStringIndexer[indexer];
			}
			set {
				if(indexer.Contains("^")) {
					Debug.LogError("LS.Globals.SavableInt : インデクサに ^ を使うことはできません！");
					return;
				}
				PlayerPrefs.SetInt("LS_SavableInt_" + this.tag + "_StringIndexer_" + indexer, value);
				this.valuesStringIndexer[indexer] = value;
				string exists = PlayerPrefs.GetString("LS_SavableInt_" + this.tag + "_ExistStringIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				if (Array.IndexOf(existArray, indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableInt_" + this.tag + "_ExistStringIndexer",  exists + "^" + indexer);
				}
			}
		}

		public int this[int indexer] {
			get {
				if(!this.valuesIntIndexer.ContainsKey(indexer)) {
					this.valuesIntIndexer[indexer] = PlayerPrefs.GetInt("LS_SavableInt_" + this.tag + "_IntIndexer_" + indexer);
				}
				return this.valuesIntIndexer[indexer];
			}
			set {
				PlayerPrefs.SetInt("LS_SavableInt_" + this.tag + "_IntIndexer_" + indexer, value);
				this.valuesIntIndexer[indexer] = value;
				string exists = PlayerPrefs.GetString("LS_SavableInt_" + this.tag + "_ExistIntIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				if (Array.IndexOf(existArray, "" + indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableInt_" + this.tag + "_ExistIntIndexer",  exists + "^" + indexer);
				}
			}
		}

		/// <summary>
		/// 保存内容をすべて削除
		/// </summary>
		public void deleteAll() {
			this.DeleteAll();
		}
		public void DeleteAll() {
			string[] exists = PlayerPrefs.GetString("LS_SavableInt_" + this.tag + "_ExistStringIndexer", string.Empty).Split('^');
			for(int i = 0; i < exists.Length; i++) {
				if(exists[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableInt_" + this.tag + "_StringIndexer_" + exists[i]);
			}
			PlayerPrefs.SetString("LS_SavableInt_" + this.tag + "_ExistStringIndexer", string.Empty);
			this.valuesStringIndexer = new Dictionary<string, int>();

			string[] existsInt = PlayerPrefs.GetString("LS_SavableInt_" + this.tag + "_ExistIntIndexer", string.Empty).Split('^');
			for(int i = 0; i < existsInt.Length; i++) {
				if(existsInt[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableInt_" + this.tag + "_IntIndexer_" + existsInt[i]);
			}
			PlayerPrefs.SetString("LS_SavableInt_" + this.tag + "_ExistIntIndexer", string.Empty);
			this.valuesIntIndexer = new Dictionary<int, int>();
		}

	}
	#endregion

	#region ■ SavableBool : 端末上に保存できるbool値
	/// <summary>
	/// Same scheme again with the "LS_SavableBool_" prefix, storing true as 1 and false as 0.
	/// </summary>
	public class SavableBool {
		string tag;
		Dictionary<string, bool> valuesStringIndexer = new Dictionary<string, bool>();
		Dictionary<int, bool> valuesIntIndexer = new Dictionary<int, bool>();

		private SavableBool(string tagString) {
			this.tag = tagString;
			if (tag == null) {
				throw new UnityException("LS.Globals.SavableBool タグ名が未設定です");
			}
		}

		static Dictionary<string, Globals.SavableBool> singleton = new Dictionary<string, Globals.SavableBool>();
		public static SavableBool GetInstance(string tag) {
			if(!Globals.SavableBool.singleton.ContainsKey(tag)) {
				Globals.SavableBool.singleton[tag] = new Globals.SavableBool(tag);
			}
			return Globals.SavableBool.singleton[tag];
		}
		public bool this[string indexer] {
			get {
				if(!this.valuesStringIndexer.ContainsKey(indexer)) {
					// Only a stored 1 reads as true. An absent key, which gives the default 0, or
					// any other int reads as false.
					this.valuesStringIndexer[indexer] = PlayerPrefs.GetInt("LS_SavableBool_" + this.tag + "_StringIndexer_" + indexer, 0) == 1 ? true : false;
				}
				return this.valuesStringIndexer[indexer];
			}
			set {
				if(indexer.Contains("^")) {
					Debug.LogError("LS.Globals.SavableBool : インデクサに ^ を使うことはできません！");
					return;
				}
				PlayerPrefs.SetInt("LS_SavableBool_" + this.tag + "_StringIndexer_" + indexer, value ? 1 : 0);
				this.valuesStringIndexer[indexer] = value;
				string exists = PlayerPrefs.GetString("LS_SavableBool_" + this.tag + "_ExistStringIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				if (Array.IndexOf(existArray, indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableBool_" + this.tag + "_ExistStringIndexer",  exists + "^" + indexer);
				}
			}
		}

		public bool this[int indexer] {
			get {
				if(!this.valuesIntIndexer.ContainsKey(indexer)) {
					this.valuesIntIndexer[indexer] = PlayerPrefs.GetInt("LS_SavableBool_" + this.tag + "_IntIndexer_" + indexer, 0) == 1 ? true : false;
				}
				return this.valuesIntIndexer[indexer];
			}
			set {
				PlayerPrefs.SetInt("LS_SavableBool_" + this.tag + "_IntIndexer_" + indexer, value ? 1 : 0);
				this.valuesIntIndexer[indexer] = value;
				string exists = PlayerPrefs.GetString("LS_SavableBool_" + this.tag + "_ExistIntIndexer", string.Empty);
				string[] existArray = exists.Split('^');

				if (Array.IndexOf(existArray, "" + indexer) == -1) {
					PlayerPrefs.SetString("LS_SavableBool_" + this.tag + "_ExistIntIndexer",  exists + "^" + indexer);
				}
			}
		}

		/// <summary>
		/// 保存内容をすべて削除
		/// </summary>
		public void deleteAll() {
			this.DeleteAll();
		}
		public void DeleteAll() {
			string[] exists = PlayerPrefs.GetString("LS_SavableBool_" + this.tag + "_ExistStringIndexer", string.Empty).Split('^');
			for(int i = 0; i < exists.Length; i++) {
				if(exists[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableBool_" + this.tag + "_StringIndexer_" + exists[i]);
			}
			PlayerPrefs.SetString("LS_SavableBool_" + this.tag + "_ExistStringIndexer", string.Empty);
			this.valuesStringIndexer = new Dictionary<string, bool>();

			string[] existsInt = PlayerPrefs.GetString("LS_SavableBool_" + this.tag + "_ExistIntIndexer", string.Empty).Split('^');
			for(int i = 0; i < existsInt.Length; i++) {
				if(existsInt[i] == string.Empty) {
					continue;
				}
				PlayerPrefs.DeleteKey("LS_SavableBool_" + this.tag + "_IntIndexer_" + existsInt[i]);
			}
			PlayerPrefs.SetString("LS_SavableBool_" + this.tag + "_ExistIntIndexer", string.Empty);
			this.valuesIntIndexer = new Dictionary<int, bool>();
		}

	}
	#endregion

	#endregion
}
