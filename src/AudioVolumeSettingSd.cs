/*
 * Drives the AudioVolumeManager on the same object from a slider. A slider change sets a target
 * position. A coroutine moves the applied volume toward that target while a LoopAudio test sound
 * plays. It keeps going while the left mouse button is held or the target is unmet. After a 0.1 s
 * pause it saves the value to prefs and fades the test sound out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AudioVolumeSettingSd : MonoBehaviour
{
	public Slider itsAudioVolumeSlider;
	public Text itsAudioVolumeDisplay;	//Optional : 表示が不要ならNull

	public bool isSelfAvail;	//初期化情報

	AudioVolumeManager itsAudioVolumeManager;
	LoopAudio itsLoopAudio;

	float itsTargetPosition, itsCurrentPosition;
	bool isOperationAvail;
	bool isAudioTestOn;

	void Awake ()
	{
		itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
		itsLoopAudio = GetComponent<LoopAudio>();
	}

	void Start ()
	{
		//  Init
		//	初期位置
		itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
		itsCurrentPosition = itsTargetPosition;
		itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);
		if (itsAudioVolumeDisplay) {
			// Positions 0 to 1000 are shown as 0 to 100.
			itsAudioVolumeDisplay.text = (itsCurrentPosition / 10).ToString("N0");
		}

		//	操作可能性
		SetOperationAvail(isSelfAvail);
	}

	public void SetOperationAvail ( bool theValue ) {
		isOperationAvail = theValue;
		itsAudioVolumeSlider.interactable = theValue;
	}

	public void ChangeAudioVolume (float theValue)
	{
		if (isOperationAvail) {
			// Only the first change of a test starts the sound and the coroutine; later changes
			// just move the target.
			if (! isAudioTestOn) {
				itsLoopAudio.PlayAudio(0.25f);
				isAudioTestOn = true;
				StartCoroutine("AudioTestSequence");
			}
			itsTargetPosition = theValue;
			if (itsAudioVolumeDisplay) {
				itsAudioVolumeDisplay.text = Mathf.RoundToInt(theValue / 10 ).ToString();
			}
		}
	}

	IEnumerator AudioTestSequence ()
	{
		while (Input.GetMouseButton(0) || (itsTargetPosition != itsCurrentPosition)) {
			if (itsTargetPosition != itsCurrentPosition) {
				if (itsTargetPosition < itsCurrentPosition) {
					// At 4000 per second the full 1000 range takes a quarter second; the clamp
					// stops it from overshooting the target.
					itsCurrentPosition -= 4000 * Time.deltaTime;
					if (itsCurrentPosition < itsTargetPosition) {
						itsCurrentPosition = itsTargetPosition;
					}
				} else {
					itsCurrentPosition += 4000 * Time.deltaTime;
					if (itsTargetPosition < itsCurrentPosition) {
						itsCurrentPosition = itsTargetPosition;
					}
				}
				itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		if (itsTargetPosition != itsCurrentPosition) {
			// Moved again during the pause: the sequence goes on toward the new value.
			StartCoroutine("AudioTestSequence");
			yield break;
		}
		itsAudioVolumeManager.SavePrefs();
		isAudioTestOn = false;
		itsLoopAudio.StopAudio(0.5f);
	}
}
