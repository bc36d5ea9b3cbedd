/*
 * On Awake, fills the main game UI with GameSpriteProvider sprites, then removes itself. These
 * cover the abort note and display, the timer and nine high score number displays with their
 * digits and dots, the high score label and six buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour
{
	void Awake () {
		Sprite[] theDigits = GameSpriteProvider.GetUiDigits();
		Sprite[] theButtons = GameSpriteProvider.GetUiButtons();
		Sprite[] theNotes = GameSpriteProvider.GetAbortNote();
		Sprite theDot = GameSpriteProvider.GetUiDot();

		Transform pUi = transform;
		Transform pHighscore = pUi.Find("HighscoreGroup");

		// Mark
		pUi.Find("AbortNote").GetComponent<Image>().sprite = theNotes[0];
		pUi.Find("AbortDisp").GetComponent<Image>().sprite = theNotes[1];

		// Timer
		pUi.Find("GameTimerDisplay").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pUi.Find("GameTimerDisplay").Find("Dot").GetComponent<Image>().sprite = theDot;

		// Highscore
		pHighscore.Find("HighscoreLabel").GetComponent<Image>().sprite = GameSpriteProvider.GetHighscoreLabel();
		// HighscoreDisplay0 to 7 and HighscoreDisplayX are set the same way. If a display is
		// missing, Find returns null and the chained call throws.
		pHighscore.Find("HighscoreDisplay0").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay0").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay1").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay1").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay2").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay2").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay3").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay3").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay4").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay4").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay5").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay5").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay6").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay6").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplay7").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplay7").Find("Dot").GetComponent<Image>().sprite = theDot;
		pHighscore.Find("HighscoreDisplayX").GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
		pHighscore.Find("HighscoreDisplayX").Find("Dot").GetComponent<Image>().sprite = theDot;

		// Buttons
		UiSpriteUtil.SetupButtonS(pUi.Find("StartButton"), theButtons, 0);
		UiSpriteUtil.SetupButtonS(pUi.Find("EasyModeButton"), theButtons, 4);
		UiSpriteUtil.SetupButtonS(pUi.Find("QuitButton"), theButtons, 20);
		UiSpriteUtil.SetupButtonS(pUi.Find("HelpButton"), theButtons, 16);
		UiSpriteUtil.SetupButtonS(pUi.Find("WinSizeButton"), theButtons, 8);
		UiSpriteUtil.SetupButtonS(pUi.Find("AudioButton"), theButtons, 12);

		// Removes only this component, so the sprites stay assigned.
		Destroy(this);
	}
}
