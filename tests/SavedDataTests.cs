/*
 * Checks how saved values reach PlayerPrefs. Globals' Savable types write one PlayerPrefs key per
 * entry and clear only their own keys. L4_PlayerPrefs escapes its separators when serializing, and
 * it loads the "UserData" string back through two Blowfish layers. Parallel tests are turned off
 * because all of these share static PlayerPrefs state.
 */
using System.Runtime.CompilerServices;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestPrefs
{
	/// <summary>Every test run writes its PlayerPrefs to a fresh file of its own.</summary>
	[ModuleInitializer]
	internal static void UseFreshFile()
	{
		// A Guid in the file name gives every run its own file. The module initializer sets this
		// before any test touches PlayerPrefs.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "efcg2-tests-" + Guid.NewGuid() + ".json"));
	}
}

// Globals' savable values and L4_PlayerPrefs' saved UserData string.
public class SavedDataTests
{
	[Fact]
	public void SavableValuesAreWrittenToPlayerPrefsAndDeleteAllClearsOnlyTheirOwnKeys()
	{
		var flags = Globals.SavableBool.GetInstance("testFlags");
		var counts = Globals.SavableInt.GetInstance("testCounts");
		var names = Globals.SavableString.GetInstance("testNames");
		var other = Globals.SavableInt.GetInstance("testOther");
		flags["open"] = true;
		flags[3] = true;
		counts["steps"] = 7;
		names[2] = "愛里";
		other["kept"] = 5;
		PlayerPrefs.SetString("unrelated", "stays");

		// The key shape is "LS_", then the type, the instance name, the indexer kind and the key;
		// a true bool is stored as the int 1.
		Assert.Equal(1, PlayerPrefs.GetInt("LS_SavableBool_testFlags_StringIndexer_open"));
		Assert.Equal(1, PlayerPrefs.GetInt("LS_SavableBool_testFlags_IntIndexer_3"));
		Assert.Equal(7, PlayerPrefs.GetInt("LS_SavableInt_testCounts_StringIndexer_steps"));
		Assert.Equal("愛里", PlayerPrefs.GetString("LS_SavableString_testNames_IntIndexer_2"));

		flags.DeleteAll();
		counts.DeleteAll();
		names.DeleteAll();

		Assert.False(flags["open"]);
		Assert.False(flags[3]);
		Assert.Equal(0, counts["steps"]);
		Assert.Equal(string.Empty, names[2]);
		// The default of -1 tells a deleted key apart from a stored 0.
		Assert.Equal(-1, PlayerPrefs.GetInt("LS_SavableBool_testFlags_StringIndexer_open", -1));
		Assert.Equal(-1, PlayerPrefs.GetInt("LS_SavableInt_testCounts_StringIndexer_steps", -1));
		// Another instance and a key set outside the Savable types survive the three DeleteAll
		// calls.
		Assert.Equal(5, other["kept"]);
		Assert.Equal("stays", PlayerPrefs.GetString("unrelated"));
	}

	[Fact]
	public void SavableIndexerRefusesTheSeparator()
	{
		var flags = Globals.SavableBool.GetInstance("testCaret");
		flags["a^b"] = true;
		// "^" is refused as a key: nothing is stored, and the list of string keys stays empty.
		Assert.False(flags["a^b"]);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("LS_SavableBool_testCaret_ExistStringIndexer"));
	}

	[Fact]
	public void SerializeEscapesItsSeparators()
	{
		L4_PlayerPrefs.Initialize(true);
		L4_PlayerPrefs.DeleteAll();
		L4_PlayerPrefs.SetString("a;b", "c:d\\e");

		// Worked example: the key a;b becomes a\;b and the value c:d\e becomes c\:d\\e. The record
		// reads "key : value : Type ; ", so the backslash itself is escaped too.
		Assert.Equal("a\\;b : c\\:d\\\\e : String ; ", L4_PlayerPrefs.UnitTest_Serialize());
	}

	[Fact]
	public void SavedUserDataStringLoadsBackThroughBothKeys()
	{
		L4_PlayerPrefs.Initialize(true);
		var plain = "name : 愛\\;里 : String ; coins : 42 : Long ; rate : 1.5 : Double ; ";
		// The text is encrypted with key 1 and then key 2, so loading must undo key 2 first.
		PlayerPrefs.SetString("UserData", Encrypt(Encrypt(plain, "PLAYERPREFS_ENCODE_KEY_1"), "PLAYERPREFS_ENCODE_KEY_2"));

		L4_PlayerPrefs.UnitTest_Load();

		Assert.Equal("愛;里", L4_PlayerPrefs.GetString("name"));
		Assert.Equal(42L, L4_PlayerPrefs.GetLong("coins"));
		Assert.Equal(1.5, L4_PlayerPrefs.GetDouble("rate"));
		Assert.Equal(string.Empty, L4_PlayerPrefs.GetString("missing"));
		// The key is removed so no later test loads this save.
		PlayerPrefs.DeleteKey("UserData");
	}

	/// <summary>Blowfish ECB under the key's UTF-8 bytes, zero padded, as Base64.</summary>
	static string Encrypt(string text, string key)
	{
		var engine = new BlowfishEngine();
		engine.Init(true, new KeyParameter(Encoding.UTF8.GetBytes(key)));
		var data = Encoding.UTF8.GetBytes(text);
		// The length is rounded up to whole 8-byte blocks: 13 bytes give (13 + 7) / 8 * 8 = 16,
		// with 3 zero bytes at the end.
		var padded = new byte[(data.Length + 7) / 8 * 8];
		Array.Copy(data, padded, data.Length);
		// In ECB each block is encrypted on its own, in place.
		for (int i = 0; i < padded.Length; i += 8) { engine.ProcessBlock(padded, i, padded, i); }
		return Convert.ToBase64String(padded);
	}
}
