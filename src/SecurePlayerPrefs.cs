using UnityEngine;

/// <summary>
/// Saved values, kept in PlayerPrefs under the same key.
/// </summary>
public class SecurePlayerPrefs
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static float GetFloat(string key)
	{
		return PlayerPrefs.GetFloat (key);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
	}
}
