/*
 * Fades the AudioSource on the same object in and out through four phases. PlayAudio from OFF
 * starts playback and a coroutine that raises a rate to 1 over the given delay. StopAudio lowers
 * the rate to 0, after which playback stops and the phase returns to OFF. Playing during a
 * fade-out reverses it from the current level. The rate scales the volume the source had at Start.
 */
using UnityEngine;
using System.Collections;

//  再生中はボリュームをスライドさせるようにして止める・再開する・ジェントリにBGMスタートできる
//  Loopの場合のみ有用だが、ループ設定は対象AudioSourceに任せる。

public class LoopAudio : MonoBehaviour
{
	enum enumLoopAudioPhase { OFF, START, ON, STOP }

	AudioSource itsAudioSource;
	float itsBaseVolume;
	float itsVolumeRate, itsVolumeSpeed;
	enumLoopAudioPhase itsPhase;

	bool isActive;

	void Start ()
	{
		itsAudioSource = GetComponent<AudioSource>();
		itsBaseVolume = itsAudioSource.volume;
	}

	//--------------------------------
	//  Play/Stop
	//--------------------------------

	public void PlayAudio (float theDelay)
	{
		// Calls made in START or ON are ignored.
		switch (itsPhase) {
			case enumLoopAudioPhase.OFF:
				itsPhase = enumLoopAudioPhase.START;
				if (0 < theDelay) {
					itsVolumeRate = 0f;
					// A delay of 0.25 gives speed 4, so the rate climbs from 0 to 1 in a quarter
					// second. A zero or negative delay jumps straight to full volume.
					itsVolumeSpeed = 1f/theDelay;
				} else {
					itsVolumeRate = 1.0f;
					itsVolumeSpeed = 1.0f;
				}
				itsAudioSource.volume = (itsBaseVolume * itsVolumeRate);
				StartCoroutine("PlaySequence");
				break;

			case enumLoopAudioPhase.STOP:
				itsPhase = enumLoopAudioPhase.START;
				if (0 < theDelay) {
					itsVolumeSpeed = 1f/theDelay;
				} else {
					itsVolumeRate = 1.0f;
					itsVolumeSpeed = 1.0f;
				}
				itsAudioSource.volume = (itsBaseVolume * itsVolumeRate);
				break;
		}
	}

	public void StopAudio (float theDelay)
	{
		switch (itsPhase) {
			case enumLoopAudioPhase.ON:
			case enumLoopAudioPhase.START:
				itsPhase = enumLoopAudioPhase.STOP;
				if (0 < theDelay) {
					itsVolumeSpeed = 1f/theDelay;
				} else {
					// With no delay the rate drops to 0 at once, and the coroutine stops the
					// source on its next pass.
					itsVolumeRate = 0f;
					itsVolumeSpeed = 1.0f;
				}
				break;
		}
	}

	IEnumerator PlaySequence ()
	{
		itsAudioSource.Play();
		isActive = true;
		while (isActive) {
			switch (itsPhase) {
				case enumLoopAudioPhase.START:
					itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
					if (1.0f < itsVolumeRate) {
						itsVolumeRate = 1.0f;
						itsPhase = enumLoopAudioPhase.ON;
					}
					itsAudioSource.volume = (itsBaseVolume * itsVolumeRate);
					break;

				case enumLoopAudioPhase.STOP:
					itsVolumeRate -= itsVolumeSpeed  * Time.deltaTime;
					if (itsVolumeRate < 0f) {
						itsVolumeRate = 0f;
						isActive = false;
					}
					itsAudioSource.volume = (itsBaseVolume * itsVolumeRate);
					break;
			}
			// Skipping the yield on the final pass stops the source in the same frame the rate
			// reaches 0.
			if (isActive) {
				yield return null;
			}
		}
		itsAudioSource.Stop();
		itsPhase = enumLoopAudioPhase.OFF;
	}
}
