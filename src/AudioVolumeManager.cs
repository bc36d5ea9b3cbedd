/*
 * Keeps the master volume as an integer position from 0 to 1000. It is loaded from and saved to
 * PlayerPrefs only when a key is set. The position is mapped onto AudioListener.volume along an
 * exponential curve.
 */
using UnityEngine;

//	値保存にPrefsキーが要る

public class AudioVolumeManager : MonoBehaviour
{
	public string itsPrefsKey;

	//	Default
	public int itsDefaultPosition;
	int itsCurrentPosition;

	void Awake ()
	{
		//	BGM Volume
		if (0 < itsPrefsKey.Length) {
			itsCurrentPosition
					= Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
		} else {
			itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
		}
		SetAudioVolume(itsCurrentPosition);
	}

	public void SetVolumePosition (int thePosition)
	{
		itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
		SetAudioVolume(itsCurrentPosition);
	}

	public int LinearToPosition (float theLinearPosition)
	{
		// Inverts the curve used in SetAudioVolume: a linear volume of 0.5 gives log base 101 of
		// 51, about 0.852, so position 852.
		return Mathf.RoundToInt(Mathf.Log(theLinearPosition * 100f + 1, 101) * 1000);
	}

	public int RefVolumePosition ()
	{
		return itsCurrentPosition;
	}

	public void SavePrefs ()
	{
		//  Save
		if (0 < itsPrefsKey.Length) {
			PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
		}
	}

	void SetAudioVolume (int thePosition)
	{
		// Position 500 gives (101^0.5 - 1) / 100, about 0.09. Position 0 gives 0 and position 1000
		// gives 1.
		AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101, thePosition*0.001f) - 1) / 100);
	}
}
