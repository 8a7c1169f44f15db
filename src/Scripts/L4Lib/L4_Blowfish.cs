/*
 * Decrypts Base64 text block by block with BouncyCastle's Blowfish engine, keyed by the key's
 * UTF-8 bytes, then strips trailing zero bytes.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

public class L4_Blowfish {

	/// <summary>
	/// Base64の暗号文を Blowfish(ECB) で復号し、末尾のゼロ埋めを除いた UTF-8 文字列を返す。
	/// </summary>
	public static string GetWebclapBlowfishDecodedText(string text, string key) {
		byte[] data = Convert.FromBase64String(text);
		BlowfishEngine engine = new BlowfishEngine();
		engine.Init(false, new KeyParameter(Encoding.UTF8.GetBytes(key)));
		byte[] decoded = new byte[data.Length];
		// Data whose length is not a multiple of 8 bytes makes the last ProcessBlock throw.
		for (int i = 0; i < data.Length; i += engine.GetBlockSize()) {
			engine.ProcessBlock(data, i, decoded, i);
		}
		return Encoding.UTF8.GetString(decoded).TrimEnd('\0');
	}
}
