using UnityEngine;
using System;

/// <summary>
/// Target of MouseClickDispatcher; each signal gets the mouse button, and a null one is skipped.
/// </summary>
public class MouseClickReceiver : MonoBehaviour
{
	Action<int> itsClickSignal, itsDownSignal, itsUpSignal, itsDragSignal;

	public void SetDelegate (Action<int> theClickSignal, Action<int> theDownSignal, Action<int> theUpSignal, Action<int> theDragSignal)
	{
		itsClickSignal = theClickSignal;
		itsDownSignal = theDownSignal;
		itsUpSignal = theUpSignal;
		itsDragSignal = theDragSignal;
	}

	public void MouseClick (int theButton) { itsClickSignal?.Invoke(theButton); }
	public void MouseDown (int theButton) { itsDownSignal?.Invoke(theButton); }
	public void MouseUp (int theButton) { itsUpSignal?.Invoke(theButton); }
	public void MouseDrag (int theButton) { itsDragSignal?.Invoke(theButton); }
}
