using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab buttons of a paged panel: a press of tab k reports page k through the delegate.
/// </summary>
public class UiTabButton : MonoBehaviour
{
	public Button[] itsTabButtons;

	System.Action<int> itsPageSignal;

	void Awake ()
	{
		for (int i = 0; i < itsTabButtons.Length; i++) {
			int thePage = i;
			itsTabButtons[i].onClick.AddListener(() => itsPageSignal(thePage));
		}
	}

	public void SetDelegate (System.Action<int> thePageSignal)
	{
		itsPageSignal = thePageSignal;
	}
}
