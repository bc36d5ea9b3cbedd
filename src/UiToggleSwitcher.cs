using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a value on the Toggle of the same object without raising its change event.
/// </summary>
public class UiToggleSwitcher : MonoBehaviour
{
	public void SetIsOn (bool theValue)
	{
		GetComponent<Toggle>().SetIsOnWithoutNotify(theValue);
	}
}
