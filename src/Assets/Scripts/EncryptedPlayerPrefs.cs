using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

// PlayerPrefs whose values are saved with a salted hash of key and value:
// a value edited outside this class no longer matches its hash and reads back as the default.
public static class EncryptedPlayerPrefs
{
	private const string SALT = "b7Qe2#Lk9vZ!";
	private const string CHECK_SUFFIX = "_chk";

	private static string check(string key, string value)
	{
		using (MD5 md5 = MD5.Create())
		{
			return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(SALT + key + "|" + value)));
		}
	}

	private static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + CHECK_SUFFIX, check(key, value));
	}

	public static string GetString(string key, string defaultValue)
	{
		string value = PlayerPrefs.GetString(key, string.Empty);
		if (PlayerPrefs.GetString(key + CHECK_SUFFIX, string.Empty) != check(key, value))
		{
			return defaultValue;
		}
		return value;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		if (!int.TryParse(GetString(key, null), out value))
		{
			return defaultValue;
		}
		return value;
	}
}
