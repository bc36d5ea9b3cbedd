using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts provider sprites on UI controls: buttons swap four sprites, toggles and sliders take a set.
/// </summary>
public static class UiSpriteUtil
{
	/// <summary>
	/// sprites[first] is the normal look; the next three are highlighted, pressed and disabled.
	/// </summary>
	public static void SetupButtonS (Transform theButton, Sprite[] theSprites, int theFirst)
	{
		theButton.GetComponent<Image>().sprite = theSprites[theFirst];
		Button theSelectable = theButton.GetComponent<Button>();
		SpriteState theState = theSelectable.spriteState;
		theState.highlightedSprite = theSprites[theFirst + 1];
		theState.pressedSprite = theSprites[theFirst + 2];
		theState.disabledSprite = theSprites[theFirst + 3];
		theSelectable.spriteState = theState;
		theSelectable.transition = Selectable.Transition.SpriteSwap;
	}

	/// <summary>
	/// Every Toggle among the window's children gets sprites[0] as its background and sprites[1] as
	/// its check mark.
	/// </summary>
	public static void SetupTogglesT (Transform theWindow, Sprite[] theSprites)
	{
		for (int i = 0; i < theWindow.childCount; i++) {
			Toggle theToggle = theWindow.GetChild(i).GetComponent<Toggle>();
			if (theToggle) {
				theToggle.image.sprite = theSprites[0];
				((Image)theToggle.graphic).sprite = theSprites[1];
			}
		}
	}

	/// <summary>
	/// Background, fill and handle, in the slider's standard child layout.
	/// </summary>
	public static void SetupSliderT (Transform theSlider, Sprite[] theSprites)
	{
		theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
		theSlider.Find("Fill Area").Find("Fill").GetComponent<Image>().sprite = theSprites[1];
		theSlider.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite = theSprites[2];
	}
}
