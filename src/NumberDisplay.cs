using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows a number on its digit Images, right-aligned, with leading zeros blank and at least one
/// digit; sprites 0-9 of the twelve are the digits.
/// </summary>
public class NumberDisplay : MonoBehaviour
{
	public Image[] itsDigitImages;	//左から右へ

	Sprite[] itsDigitSprites;
	int itsShownCount;	//右から表示中の桁数

	public void SetDigitSprites (Sprite[] theSprites)
	{
		itsDigitSprites = theSprites;
	}

	public void SetValue (int theValue)
	{
		StopAllCoroutines();
		int theRest = theValue;
		itsShownCount = 0;
		for (int i = itsDigitImages.Length - 1; 0 <= i; i--) {
			// The last digit always shows, so 0 reads as "0".
			if (itsShownCount == 0 || 0 < theRest) {
				itsDigitImages[i].sprite = itsDigitSprites[theRest % 10];
				itsShownCount++;
			}
			theRest /= 10;
		}
		ShowDigits(true);
	}

	public void ResetValue ()
	{
		StopAllCoroutines();
		itsShownCount = 0;
		ShowDigits(false);
	}

	public void Blink (int theCount)
	{
		StopAllCoroutines();
		StartCoroutine("BlinkSequence", theCount);
	}

	IEnumerator BlinkSequence (int theCount)
	{
		for (int i = 0; i < theCount; i++) {
			ShowDigits(false);
			yield return new WaitForSeconds(0.15f);
			ShowDigits(true);
			yield return new WaitForSeconds(0.15f);
		}
	}

	void ShowDigits (bool theValue)
	{
		for (int i = 0; i < itsDigitImages.Length; i++) {
			itsDigitImages[i].enabled = theValue && (itsDigitImages.Length - itsShownCount <= i);
		}
	}
}
