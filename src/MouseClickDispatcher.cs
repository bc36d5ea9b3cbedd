using UnityEngine;

/// <summary>
/// Finds the MouseClickReceiver under the pointer and sends it down, drag, up and click; a click
/// needs the release on the receiver that was pressed. Does nothing until SetActive(true).
/// </summary>
public class MouseClickDispatcher : MonoBehaviour
{
	bool itsActiveFlag;
	MouseClickReceiver[] itsPressed = new MouseClickReceiver[3];	//ボタン毎の押下先
	Vector3 itsLastPosition;

	public void SetActive (bool theValue)
	{
		itsActiveFlag = theValue;
	}

	void Update ()
	{
		if (!itsActiveFlag) {
			return;
		}
		Vector3 thePosition = Input.mousePosition;
		MouseClickReceiver theReceiver = null;
		Collider2D theCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(thePosition));
		if (theCollider) {
			theReceiver = theCollider.GetComponent<MouseClickReceiver>();
		}

		for (int i = 0; i < 3; i++) {
			if (Input.GetMouseButtonDown(i)) {
				itsPressed[i] = theReceiver;
				if (theReceiver) theReceiver.MouseDown(i);
			} else if (Input.GetMouseButtonUp(i)) {
				if (itsPressed[i]) {
					itsPressed[i].MouseUp(i);
					if (itsPressed[i] == theReceiver) theReceiver.MouseClick(i);
				}
				itsPressed[i] = null;
			} else if (Input.GetMouseButton(i) && itsPressed[i] && thePosition != itsLastPosition) {
				itsPressed[i].MouseDrag(i);
			}
		}
		itsLastPosition = thePosition;
	}
}
