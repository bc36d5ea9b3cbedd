using UnityEngine;
using System;

/// <summary>
/// Keeps one block of bytes across runs under a Prefs key; ReadBytes gives null until something is
/// written.
/// </summary>
public class UserDataManager : MonoBehaviour
{
	public string itsPrefsKey;

	public byte[] ReadBytes ()
	{
		string theText = PlayerPrefs.GetString(itsPrefsKey, "");
		return (0 < theText.Length) ? Convert.FromBase64String(theText) : null;
	}

	public void WriteBytes (byte[] theBytes)
	{
		PlayerPrefs.SetString(itsPrefsKey, Convert.ToBase64String(theBytes));
	}
}
