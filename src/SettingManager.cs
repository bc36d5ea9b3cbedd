/*
 * Opens one of three settings windows over a shared panel. Closing hides them all and then calls
 * the delegate given to SetDelegate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SettingManager : MonoBehaviour
{
	public GameObject itsPanel;
	public GameObject itsEasyModeWindow;
	public GameObject itsAudioWindow;
	public GameObject itsWinSizeWindow;

	System.Action itsCloseSignal;

//--------------------------------
//  private
//--------------------------------

	void Start ()
	{
		StartCoroutine("InitSequence");
	}

	IEnumerator InitSequence ()
	{
		//Awakeが動き終わってからの処理のため
		yield return new WaitForSeconds(0.5f);
		// The panel is hidden half a second after Start, and its color becomes translucent black
		// one frame later.
		itsPanel.SetActive(false);
		yield return null;
		itsPanel.GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
	}

//--------------------------------
//  public
//--------------------------------

	public void OpenSetting (int theItem)
	{
		// 0 opens window size, 1 audio and 2 easy mode; other values show the panel with no
		// window.
		switch (theItem) {
			case 0:
				itsWinSizeWindow.SetActive(true);
				break;
			case 1:
				itsAudioWindow.SetActive(true);
				break;
			case 2:
				itsEasyModeWindow.SetActive(true);
				break;
		}

		itsPanel.SetActive(true);
	}

	public void CloseSetting ()
	{
		itsPanel.SetActive(false);
		itsEasyModeWindow.SetActive(false);
		itsAudioWindow.SetActive(false);
		itsWinSizeWindow.SetActive(false);

		// SetDelegate must have been called first, or this throws.
		itsCloseSignal();	//Callback
	}

	public void SetDelegate (System.Action theCloseSignal)
	{
		itsCloseSignal = theCloseSignal;
	}
}
