// Replacement for the ZPlayerPrefs plugin: its calls over PlayerPrefs, without encryption.
using UnityEngine;

public static class ZPlayerPrefs
{
	private const string ProtectedKeyMarker = "zpp:";

	/// <summary>
	/// The password and salt are ignored here, whereas the plugin uses them to encrypt what it
	/// stores.
	/// </summary>
	public static void Initialize(string pPassword, string pSalt)
	{
	}

	public static bool HasKey(string pKey)
	{
		return HasKey(pKey, true);
	}

	public static bool HasKey(string pKey, bool pProtected)
	{
		return PlayerPrefs.HasKey(StoredKey(pKey, pProtected));
	}

	public static int GetInt(string pKey)
	{
		return PlayerPrefs.GetInt(StoredKey(pKey, true));
	}

	public static float GetFloat(string pKey)
	{
		return PlayerPrefs.GetFloat(StoredKey(pKey, true));
	}

	public static string GetString(string pKey)
	{
		return GetString(pKey, true);
	}

	public static string GetString(string pKey, bool pProtected)
	{
		return PlayerPrefs.GetString(StoredKey(pKey, pProtected));
	}

	public static void SetInt(string pKey, int pValue)
	{
		PlayerPrefs.SetInt(StoredKey(pKey, true), pValue);
	}

	public static void SetFloat(string pKey, float pValue)
	{
		PlayerPrefs.SetFloat(StoredKey(pKey, true), pValue);
	}

	public static void SetString(string pKey, string pValue)
	{
		PlayerPrefs.SetString(StoredKey(pKey, true), pValue);
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	private static string StoredKey(string pKey, bool pProtected)
	{
		return pProtected ? ProtectedKeyMarker + pKey : pKey;
	}
}
