/*
 * Stores ints and strings in PlayerPrefs with both key and value run through DES encryption, so
 * every lookup encrypts the plain key first; GetInt falls back to the default when the key is
 * missing or its decrypted value does not parse.
 */
using UnityEngine;

/// <summary>
/// Encrypted saves: each key and value goes into PlayerPrefs through StringEncryption's DES.
/// </summary>
public static class CryptoPrefs
{
	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(StringEncryption.EncryptDES(key));
	}

	public static int GetInt(string key, int defaultValue)
	{
		string hidekey = StringEncryption.EncryptDES(key);
		if (!PlayerPrefs.HasKey(hidekey)) {
			return defaultValue;
		}
		int value;
		return int.TryParse(StringEncryption.DecryptDES(PlayerPrefs.GetString(hidekey)), out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(StringEncryption.EncryptDES(key), StringEncryption.EncryptDES(value));
	}
}
