using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the Button on the same object on and off.
/// </summary>
public class UiButtonSwitcher : MonoBehaviour
{
	public void SetInteractable (bool theValue)
	{
		GetComponent<Button>().interactable = theValue;
	}
}
