/*
 * Runs a help panel of four pages cut from one alpha texture. OpenHelp builds the page sprites on
 * first use, shows the panel and slides the tabs from y 470 down to 0. CloseHelp slides them back
 * up, hides the panel and then calls the delegate given through SetDelegate. Tab presses reach
 * PageMove through the UiTabButton on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HelpManager : MonoBehaviour
{
	public GameObject itsPanel;

	public Transform itsTabs;
	public Image itsContent;

	public UiButtonSwitcher itsCloseButton;

	readonly float itsMoveSpeed = 960f;

	public Texture2D itsAlphaTexture;
	Sprite[] itsHelpContents;

	int itsCurrentPage;

	System.Action itsCloseSignal;

	void Start ()
	{
		GetComponent<UiTabButton>().SetDelegate(PageMove);
	}

	void PageMove (int thePage)
	{
		itsCurrentPage = thePage;
		if (itsHelpContents != null) {
			// Before the sprites exist only the index is kept; MakeSprites then shows the stored
			// page.
			itsContent.sprite = itsHelpContents[thePage];
		}
	}

//--------------------------------
//  Open
//--------------------------------

	public void OpenHelp () {
		if (itsHelpContents == null) {
			MakeSprites();
		}
		StartCoroutine("OpenSequence");
	}

	IEnumerator OpenSequence ()
	{
		float theTabsPosY = 470f;
		Vector3 theTabsPos = new Vector3(0, theTabsPosY, 0);
		itsTabs.localPosition = theTabsPos;
		itsPanel.SetActive(true);
		yield return new WaitForSeconds(0.25f);

		while (0 < theTabsPosY) {
			yield return null;
			theTabsPosY -= itsMoveSpeed * Time.deltaTime;
			// Clamped so the last frame lands exactly at 0.
			theTabsPos.y = Mathf.Max(theTabsPosY, 0);
			itsTabs.localPosition = theTabsPos;
		}

		// The close button is enabled only once the tabs have arrived.
		itsCloseButton.SetInteractable(true);
	}

//--------------------------------
//  MakeSprites
//--------------------------------

	void MakeSprites ()
	{
		Texture2D theTexture;
		Vector2 thePivot = new Vector2(0.5f, 0.5f);
		float thePixelsPerUnit = 100;
		SpriteMeshType theSpriteType = SpriteMeshType.FullRect;

		itsHelpContents = new Sprite[4];

		theTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

		Rect theRect;
		for (int x = 0; x < 2; x++) {
			for (int y = 0; y < 2; y++) {
				int theIndex = y*2 + x;
				// Cells of 480×430 on a 512 grid: index 0 at (16, 578), 1 at (528, 578), 2 at (16,
				// 66), 3 at (528, 66). The texture must be at least 1008 pixels each way.
				theRect = new Rect(16 + x * 512, 578 - y * 512, 480, 430);
				itsHelpContents[theIndex] = Sprite.Create(theTexture, theRect, thePivot, thePixelsPerUnit, 0, theSpriteType);
			}
		}

		itsContent.sprite = itsHelpContents[itsCurrentPage];
	}

//--------------------------------
//  Close
//--------------------------------

	public void CloseHelp () {
		StartCoroutine("CloseSequence");
	}

	IEnumerator CloseSequence ()
	{
		float theTabsPosY = 0f;
		Vector3 theTabsPos = new Vector3(0, 0, 0);

		itsCloseButton.SetInteractable(false);

		while (theTabsPosY < 470f) {
			yield return null;
			theTabsPosY += itsMoveSpeed * Time.deltaTime;
			// The last step is not clamped, so the tabs may end slightly above 470.
			theTabsPos.y = theTabsPosY;
			itsTabs.localPosition = theTabsPos;
		}

		yield return new WaitForSeconds(0.25f);
		itsPanel.SetActive(false);

		// SetDelegate must have been called before closing, or this call throws.
		itsCloseSignal();	//Callback
	}

	public void SetDelegate (System.Action theCloseSignal)
	{
		itsCloseSignal = theCloseSignal;
	}
}
