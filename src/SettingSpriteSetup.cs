/*
 * On Awake, assigns DialogSpriteProvider sprites to the settings panel background and its easy
 * mode, audio and window size windows. Each window gets frame 0 and a close button, and then this
 * component removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSpriteSetup : MonoBehaviour
{
	void Awake () {
		Sprite[] theButtons = DialogSpriteProvider.GetButtons();
		Sprite[] theLabels = DialogSpriteProvider.GetUiLabel();
		Sprite[] theFrames = DialogSpriteProvider.GetFrame();

		Transform pBase = transform.Find("SettingPanel");
		Transform pEasyMode = pBase.Find("EasyModeWindow");
		Transform pAudio = pBase.Find("AudioWindow");
		Transform pWinSize = pBase.Find("WinSizeWindow");

		//  Back
		pBase.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();     //パレット

		//  EasyMode --------
		pEasyMode.GetComponent<Image>().sprite = theFrames[0];
		pEasyMode.Find("EasyModeHelp").GetComponent<Image>().sprite = DialogSpriteProvider.GetEasyModeHelp();
		UiSpriteUtil.SetupButtonS(pEasyMode.Find("CloseButton"), theButtons, 0);
		// Easy mode toggles take the check box sprites, while the window size toggles take the
		// toggle sprites.
		UiSpriteUtil.SetupTogglesT(pEasyMode, DialogSpriteProvider.GetCheckBox());

		//  Audio -----------
		pAudio.GetComponent<Image>().sprite = theFrames[0];
		// The audio window uses label 0 and the window size window label 1.
		pAudio.Find("AudioLabel").GetComponent<Image>().sprite = theLabels[0];
		UiSpriteUtil.SetupSliderT(pAudio.Find("AudioVolumeSlider"), DialogSpriteProvider.GetSlider());
		UiSpriteUtil.SetupButtonS(pAudio.Find("CloseButton"), theButtons, 0);
		//  WindowSize -----------
		pWinSize.GetComponent<Image>().sprite = theFrames[0];
		pWinSize.Find("WinSizeLabel").GetComponent<Image>().sprite = theLabels[1];
		UiSpriteUtil.SetupButtonS(pWinSize.Find("CloseButton"), theButtons, 0);
		UiSpriteUtil.SetupTogglesT(pWinSize, DialogSpriteProvider.GetToggle());

		// Removes only this component; the assigned sprites stay.
		Destroy(this);
	}
}
