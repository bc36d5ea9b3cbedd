/*
 * On Awake, finds the help panel's children by name and assigns DialogSpriteProvider sprites to
 * them. These are the background, the tab back, the tab line, four page buttons, the close button
 * and four page labels. It then removes itself so this runs once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpSpriteSetup : MonoBehaviour
{
	void Awake () {
		Sprite[] theButtons = DialogSpriteProvider.GetButtons();
		Sprite[] theLabels = DialogSpriteProvider.GetTabLabel();
		Sprite theTabLine = DialogSpriteProvider.GetTabLine();
		Sprite thePlane = DialogSpriteProvider.GetPlane();

		Transform pBase = transform.Find("HelpPanel");
		Transform pTabs = pBase.Find("HelpTabs");

		//  Back
		pBase.GetComponent<Image>().sprite = thePlane;     //パレット
		pTabs.Find("TabBack").GetComponent<Image>().sprite = thePlane;

		//  Line
		pTabs.Find("PageLine").GetComponent<Image>().sprite = theTabLine;

		//  Pages
		UiSpriteUtil.SetupButtonS(pTabs.Find("PageButton1"), theButtons, 4);
		UiSpriteUtil.SetupButtonS(pTabs.Find("PageButton2"), theButtons, 4);
		UiSpriteUtil.SetupButtonS(pTabs.Find("PageButton3"), theButtons, 4);
		UiSpriteUtil.SetupButtonS(pTabs.Find("PageButton4"), theButtons, 4);

		//  Close
		UiSpriteUtil.SetupButtonS(pBase.Find("CloseButton"), theButtons, 0);

		// Label n takes entry n-1 of the tab label array, so that array needs at least four
		// entries.
		pTabs.Find("PageLabel1").GetComponent<Image>().sprite = theLabels[0];
		pTabs.Find("PageLabel2").GetComponent<Image>().sprite = theLabels[1];
		pTabs.Find("PageLabel3").GetComponent<Image>().sprite = theLabels[2];
		pTabs.Find("PageLabel4").GetComponent<Image>().sprite = theLabels[3];

		// Removes only this component, leaving the GameObject and its assigned sprites.
		Destroy(this);
	}
}
