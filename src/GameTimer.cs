/*
 * Measures a round in tenths of a second and shows it on a number display. StartTimer records the
 * start time and runs a coroutine that shows the dot after about one second, then shows the
 * elapsed tenths each frame, capped at itsTimeLimit. StopTimer ends that loop.
 */
using System.Collections;
using UnityEngine;

public class GameTimer : MonoBehaviour {
	#region ----------Inspector
	public NumberDisplay itsDisplay;
	public GameObject itsDot;

	public int itsTimeLimit;                 // 制限時間（0.1秒単位）
	#endregion


	#region ----------Field
	private float itsStartTime;
	private int itsDisplayValue;

	private bool itsTimerFlag;
	#endregion  
	//============================================ Field



	#region ----- public
	public void StartTimer()
	{
		itsStartTime = Time.time;
		itsDisplayValue = 0;

		itsTimerFlag = true;
		StartCoroutine("TimerSequence");
	}
	#endregion  
	//============================================ public



	#region ----- private
	private IEnumerator TimerSequence()
	{
		yield return new WaitForSeconds(1.01f);
		itsDot.SetActive(true);

		while (itsTimerFlag) {
			// For example, 12.37 seconds gives 123; the shown value only ever grows.
			int theValue = Mathf.Min(Mathf.FloorToInt((Time.time - itsStartTime) * 10), itsTimeLimit);
			if (itsDisplayValue < theValue) {
				itsDisplayValue = theValue;
				itsDisplay.SetValue(itsDisplayValue);
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		itsDisplay.ResetValue();
		itsDot.SetActive(false);
	}


	/// <summary>
	/// Returns the last shown value, which is 0 if the timer is stopped within the first 1.01
	/// seconds; the display is cleared half a second later.
	/// </summary>
	public int StopTimer()
	{
		itsTimerFlag = false;
		return itsDisplayValue;
	}
	#endregion  
	//============================================ private

}
