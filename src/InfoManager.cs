/*
 * Shows a message line through a static instance set in Awake. A non-empty text shows the text
 * object and fills it, and an empty one hides and clears it. ShowInfo can also print the message
 * to the log.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoManager : MonoBehaviour
{
	public Text itsInfoText;

	static InfoManager itsInstance;

	bool itsActiveFlag;

//--------

	void Awake () {
		itsInstance = this;
	}

	void ShowInfoIn (string theInfo)
	{
		if (0 < theInfo.Length) {
			if (! itsActiveFlag) {
				itsActiveFlag = true;
				itsInfoText.gameObject.SetActive(true);
			}
			itsInfoText.text = theInfo;
		} else {
			if (itsActiveFlag) {
				itsActiveFlag = false;
				itsInfoText.gameObject.SetActive(false);
				itsInfoText.text = "";
			}
		}
	}

	public static void ShowInfo (string theInfo, bool theLogFlag)
	{
		if (theLogFlag) {
			print(theInfo);
		}
		itsInstance.ShowInfoIn(theInfo);
	}
}
