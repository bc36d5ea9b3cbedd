// Stand-in for Unity's UI and events: the controls the scripts use, each raising its event when its value changes.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 theArgument);

	public class UnityEvent
	{
		readonly List<UnityAction> itsListeners = new List<UnityAction>();
		public void AddListener (UnityAction theListener) => itsListeners.Add(theListener);
		public void Invoke () { foreach (UnityAction theListener in itsListeners.ToArray()) theListener(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();
		public void AddListener (UnityAction<T0> theListener) => itsListeners.Add(theListener);
		public void Invoke (T0 theArgument) { foreach (UnityAction<T0> theListener in itsListeners.ToArray()) theListener(theArgument); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite, pressedSprite, disabledSprite;
	}

	public class Selectable : Behaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap }

		public bool interactable = true;
		public Transition transition;
		public SpriteState spriteState;
		public Graphic targetGraphic;

		public Image image => targetGraphic as Image;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		bool itsIsOn;

		public Graphic graphic;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn {
			get => itsIsOn;
			set {
				if (itsIsOn == value) return;
				SetIsOnWithoutNotify(value);
				onValueChanged.Invoke(value);
			}
		}

		// The check mark shows only while the toggle is on.
		public void SetIsOnWithoutNotify (bool theValue)
		{
			itsIsOn = theValue;
			// The check mark is switched through enabled here, unlike Unity's Toggle, which fades
			// the graphic's alpha and leaves it enabled.
			if (graphic) graphic.enabled = theValue;
		}
	}

	public class Slider : Selectable
	{
		float itsValue;

		public float minValue, maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value {
			get => itsValue;
			set {
				float theValue = System.Math.Clamp(value, minValue, maxValue);
				if (itsValue == theValue) return;
				itsValue = theValue;
				onValueChanged.Invoke(theValue);
			}
		}

		public void SetValueWithoutNotify (float theValue) => itsValue = System.Math.Clamp(theValue, minValue, maxValue);
	}
}
