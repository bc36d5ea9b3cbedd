// Does the Unity editor's part: builds in code the objects, components, inspector values and
// events that the game's scene holds, with blank placeholder textures and audio clips.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's object tree in code, group by group, and wires the components to each other
/// through their public fields. Build runs once from top to bottom, in this order: sprite
/// providers, audio, info text, the field with its frame, the master and camera, the main-screen
/// UI, the setting windows, the help panel, and last an inactive group holding the turtle and
/// exit-effect templates that the field controller keeps. Each private helper creates one named
/// GameObject through Make, parented and placed at a local position, and adds the UI or sprite
/// parts that control needs.
/// </summary>
public static class GameScene
{
	public static void Build ()
	{
		// Comes before any object is made, since each new GameObject adds itself to Player.roots.
		Player.Reset();

		//  Sprites, built first so they wake before the setups
		GameObject theSprites = Make("Sprites", null);
		// Each provider takes a blank 512 by 512 texture of its own; Blank sets only the size and
		// the name.
		theSprites.AddComponent<GameSpriteProvider>().itsBaseTexture = Blank("GameSprites", 512);
		theSprites.AddComponent<DialogSpriteProvider>().itsBaseTexture = Blank("DialogSprites", 512);

		//  Audio
		GameObject theAudio = Make("Audio", null);
		theAudio.AddComponent<AudioSource>();
		AudioClipPlayer theClips = theAudio.AddComponent<AudioClipPlayer>();
		theClips.itsFlipClip = Clip("Flip");
		theClips.itsFlipVolume = 0.5f;
		theClips.itsHitClip = Clip("Hit");
		theClips.itsHitVolume = 0.8f;
		theClips.itsClearClip = Clip("Clear");
		theClips.itsClearVolume = 1f;

		//  Info
		GameObject theInfo = Make("Info", null, 4.5f, -3);
		// The text starts inactive, at the Info object's own point (4.5, -3), below the field's
		// center column.
		theInfo.AddComponent<InfoManager>().itsInfoText = Make("InfoText", theInfo, 0, 0, false).AddComponent<Text>();

		//  GameField: a cell's world point is (column, row)
		GameObject theField = Make("GameField", null);
		GameFieldController theFieldController = theField.AddComponent<GameFieldController>();
		GameTimer theTimer = theField.AddComponent<GameTimer>();
		theTimer.itsTimeLimit = 600;
		theField.AddComponent<GameFieldSetup>();
		GameObject theFrame = Make("FieldFrame", theField);
		// Frame pieces lie symmetric about (4.5, 4.5), the point the camera and the easy display
		// also use: corners and edge middles sit 6 units off it on each axis, so -1.5 = 4.5 - 6
		// and 10.5 = 4.5 + 6.
		Renderer("FrameUL", theFrame, -1.5f, 10.5f);
		Renderer("FrameUC", theFrame, 4.5f, 10.5f);
		Renderer("FrameUR", theFrame, 10.5f, 10.5f);
		Renderer("FrameML", theFrame, -1.5f, 4.5f);
		Renderer("FrameMR", theFrame, 10.5f, 4.5f);
		Renderer("FrameDL", theFrame, -1.5f, -1.5f);
		Renderer("FrameDC", theFrame, 4.5f, -1.5f);
		Renderer("FrameDR", theFrame, 10.5f, -1.5f);
		// The two title pieces share the top row with the frame, at 1.5 and 7.5, which is 3 units
		// either side of the center column.
		Renderer("Title1", theFrame, 1.5f, 10.5f);
		Renderer("Title2", theFrame, 7.5f, 10.5f);
		// The easy display covers the field's center and stays off until something turns it on
		// through this field.
		theFieldController.itsEasyDisp = Renderer("EasyDisplay", theField, 4.5f, 4.5f).gameObject;
		theFieldController.itsEasyDisp.SetActive(false);
		GameObject theExitEffects = Make("ExitEffects", theField);
		GameObject theTurtles = Make("Turtles", theField);

		//  GameMaster and Camera
		GameObject theMaster = Make("GameMaster", null);
		GameMasterController theMasterController = theMaster.AddComponent<GameMasterController>();
		theMaster.AddComponent<MouseClickDispatcher>();
		// The camera sits over the field's center; it is the only Camera built, so Camera.main
		// finds it.
		Make("Camera", null, 4.5f, 4.5f).AddComponent<Camera>();

		//  UI
		GameObject theUi = Make("UI", null);
		theUi.AddComponent<UiSpriteSetup>();
		// Both abort objects start inactive; the note sits below the field and the display on its
		// center.
		theFieldController.itsAbortNote = Make("AbortNote", theUi, 4.5f, -2.2f, false);
		theFieldController.itsAbortNote.AddComponent<Image>();
		theFieldController.itsAbortDisp = Make("AbortDisp", theUi, 4.5f, 4.5f, false);
		theFieldController.itsAbortDisp.AddComponent<Image>();
		GameObject theTimerDot;
		// The timer display sits above the field at row 12; its dot comes back through the out
		// parameter.
		theTimer.itsDisplay = Number("GameTimerDisplay", theUi, 4.5f, 12, out theTimerDot);
		theTimer.itsDot = theTimerDot;

		// The whole list hangs from (-9, 9), left of the field; its hide position keeps the row
		// and moves further out, to x = -30.
		GameObject theHighscore = Make("HighscoreGroup", theUi, -9, 9);
		HighscoreGroupMotor theGroupMotor = theHighscore.AddComponent<HighscoreGroupMotor>();
		theGroupMotor.itsHidePosition = new Vector3(-30, 9, 0);
		ScoreManager theScore = theHighscore.AddComponent<ScoreManager>();
		theHighscore.AddComponent<UserDataManager>().itsPrefsKey = "Highscore";
		theScore.itsGroupMotor = theGroupMotor;
		theScore.itsLabel = Make("HighscoreLabel", theHighscore, 0, 1, false);
		theScore.itsLabel.AddComponent<Image>();
		// Nine rows, each a NumberDisplay with its dot, filled in one loop; both arrays share the
		// same index.
		theScore.itsNumberDisplay = new NumberDisplay[9];
		theScore.itsDot = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			// Row y is -i - i/8 with integer division, so entries 0 to 7 sit at y 0 to -7, and
			// entry 8, named "X", drops to -9, one row lower than the run would give (8 gives -8 -
			// 1).
			theScore.itsNumberDisplay[i] = Number("HighscoreDisplay" + (i < 8 ? i.ToString() : "X"), theHighscore, 0, -i - (i / 8), out theScore.itsDot[i]);
		}
		theFieldController.itsScoreManager = theScore;

		theMasterController.itsHighscore = theGroupMotor;
		theMasterController.itsGameField = theFieldController;
		// All main buttons sit in the x = 14 column, one per row: start 8, easy mode 7, audio 6,
		// window size 5, help 3, quit 2, with row 4 left empty.
		theMasterController.itsStartButton = MainButton("StartButton", theUi, 8, theMasterController.CommandStart);
		// The setting buttons share CommandSetting and differ only in the number: 2 here, 0 for
		// window size, 1 for audio.
		theMasterController.itsEasyModeButton = MainButton("EasyModeButton", theUi, 7, () => theMasterController.CommandSetting(2));
		theMasterController.itsQuitButton = MainButton("QuitButton", theUi, 2, theMasterController.CommandQuit);
		theMasterController.itsHelpButton = MainButton("HelpButton", theUi, 3, theMasterController.CommandHelp);
		theMasterController.itsWinSizeButton = MainButton("WinSizeButton", theUi, 5, () => theMasterController.CommandSetting(0));
		theMasterController.itsAudioButton = MainButton("AudioButton", theUi, 6, () => theMasterController.CommandSetting(1));

		//  Setting
		GameObject theSetting = Make("Setting", null, 4.5f, 4.5f);
		theSetting.AddComponent<SettingSpriteSetup>();
		SettingManager theSettingManager = theSetting.AddComponent<SettingManager>();
		AudioVolumeManager theVolume = theSetting.AddComponent<AudioVolumeManager>();
		theVolume.itsPrefsKey = "AudioVolume";
		// The default of 800 lies within the slider's 0 to 1000 range set below.
		theVolume.itsDefaultPosition = 800;
		// A second AudioSource, on the setting object, holds the looping clip at half volume.
		AudioSource theLoopSource = theSetting.AddComponent<AudioSource>();
		theLoopSource.clip = Clip("Loop");
		theLoopSource.loop = true;
		theLoopSource.volume = 0.5f;
		theSetting.AddComponent<LoopAudio>();
		AudioVolumeSettingSd theVolumeSetting = theSetting.AddComponent<AudioVolumeSettingSd>();
		theVolumeSetting.isSelfAvail = true;
		theMasterController.itsSettingManager = theSettingManager;

		theSettingManager.itsPanel = Make("SettingPanel", theSetting);
		theSettingManager.itsPanel.AddComponent<Image>();

		// Each Window starts inactive and carries its own close button wired to CloseSetting, so
		// every window closes the same way.
		theSettingManager.itsEasyModeWindow = Window("EasyModeWindow", theSettingManager.itsPanel, theSettingManager);
		EasyModeSetting theEasyMode = theSettingManager.itsEasyModeWindow.AddComponent<EasyModeSetting>();
		theEasyMode.itsGameField = theFieldController;
		Make("EasyModeHelp", theSettingManager.itsEasyModeWindow, 0, 1).AddComponent<Image>();
		Toggle theEasyToggle = MakeToggle("EasyModeToggle", theSettingManager.itsEasyModeWindow, 0);
		// Code sets the toggle through this switcher, which skips onValueChanged, so a state shown
		// from code does not call ChangeMode back.
		theEasyMode.itsToggle = theEasyToggle.gameObject.AddComponent<UiToggleSwitcher>();
		theEasyToggle.onValueChanged.AddListener(theEasyMode.ChangeMode);

		theSettingManager.itsAudioWindow = Window("AudioWindow", theSettingManager.itsPanel, theSettingManager);
		Make("AudioLabel", theSettingManager.itsAudioWindow, 0, 1).AddComponent<Image>();
		GameObject theSliderObject = Make("AudioVolumeSlider", theSettingManager.itsAudioWindow);
		Slider theSlider = theSliderObject.AddComponent<Slider>();
		theSlider.minValue = 0;
		theSlider.maxValue = 1000;
		// The child names Background, Fill Area/Fill and Handle Slide Area/Handle must stay as
		// they are: UiSpriteUtil.SetupSliderT finds them by name to put its three sprites on.
		theSlider.targetGraphic = Make("Background", theSliderObject).AddComponent<Image>();
		Make("Fill", Make("Fill Area", theSliderObject)).AddComponent<Image>();
		Make("Handle", Make("Handle Slide Area", theSliderObject)).AddComponent<Image>();
		// Moving the slider calls ChangeAudioVolume with the slider's value, between 0 and 1000.
		theSlider.onValueChanged.AddListener(theVolumeSetting.ChangeAudioVolume);
		theVolumeSetting.itsAudioVolumeSlider = theSlider;
		theVolumeSetting.itsAudioVolumeDisplay = Make("AudioVolumeText", theSettingManager.itsAudioWindow, 2, 0).AddComponent<Text>();

		theSettingManager.itsWinSizeWindow = Window("WinSizeWindow", theSettingManager.itsPanel, theSettingManager);
		Make("WinSizeLabel", theSettingManager.itsWinSizeWindow, 0, 1).AddComponent<Image>();
		// Three toggles stacked half a unit apart, at y 0, -0.5 and -1; none of them gets a
		// listener here.
		MakeToggle("WinSizeToggle1", theSettingManager.itsWinSizeWindow, 0);
		MakeToggle("WinSizeToggle2", theSettingManager.itsWinSizeWindow, -0.5f);
		MakeToggle("WinSizeToggle3", theSettingManager.itsWinSizeWindow, -1);

		//  Help
		GameObject theHelp = Make("Help", null, 4.5f, 4.5f);
		theHelp.AddComponent<HelpSpriteSetup>();
		HelpManager theHelpManager = theHelp.AddComponent<HelpManager>();
		UiTabButton theTabButton = theHelp.AddComponent<UiTabButton>();
		theMasterController.itsHelpManager = theHelpManager;
		theHelpManager.itsAlphaTexture = Blank("HelpTexture", 1024);
		theHelpManager.itsPanel = Make("HelpPanel", theHelp, 0, 0, false);
		theHelpManager.itsPanel.AddComponent<Image>();
		GameObject theTabs = Make("HelpTabs", theHelpManager.itsPanel);
		theHelpManager.itsTabs = theTabs.transform;
		Make("TabBack", theTabs).AddComponent<Image>();
		Make("PageLine", theTabs, -3, 0).AddComponent<Image>();
		// Four tab buttons at x = -4, from y 2 down to -1, each with its label Image on the same
		// point; button i reports page i counted from 0, while the names count from 1.
		theTabButton.itsTabButtons = new Button[4];
		for (int i = 0; i < 4; i++) {
			theTabButton.itsTabButtons[i] = MakeButton("PageButton" + (i + 1), theTabs, -4, 2 - i);
			Make("PageLabel" + (i + 1), theTabs, -4, 2 - i).AddComponent<Image>();
		}
		theHelpManager.itsContent = Make("HelpContent", theTabs, 1, 0).AddComponent<Image>();
		// The help close button starts non-interactable, like the main buttons; the
		// UiButtonSwitcher kept in itsCloseButton turns it on.
		Button theHelpClose = MakeButton("CloseButton", theHelpManager.itsPanel, 4, -4);
		theHelpClose.interactable = false;
		theHelpClose.onClick.AddListener(theHelpManager.CloseHelp);
		theHelpManager.itsCloseButton = theHelpClose.gameObject.AddComponent<UiButtonSwitcher>();

		//  Prefabs, held inactive
		GameObject thePrefabs = Make("Prefabs", null, 0, 0, false);
		GameObject theTurtle = Make("Turtle", thePrefabs);
		theTurtle.AddComponent<GameTurtleController>();
		theTurtle.AddComponent<GameTurtleMotor>();
		theTurtle.AddComponent<MouseClickReceiver>();
		// A box 0.9 across on cells one unit apart: a turtle at (3, 2) takes points with x from
		// 2.55 to 3.45, so a click between two cells hits neither.
		theTurtle.AddComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.9f);
		Renderer("ShellU", theTurtle, 0, 0);
		Renderer("ShellD", theTurtle, 0, 0);
		Renderer("Number", theTurtle, 0, 0);
		GameObject theTurret = Make("HeadTurret", theTurtle);
		// The head base sits 0.45 above the body center and the tail base 0.4 below, both under
		// HeadTurret; each part rides a SlideMotor with its own rest point.
		Renderer("Head", Make("HeadBase", theTurret, 0, 0.45f), 0, 0).gameObject.AddComponent<SlideMotor>().itsRestPoint = 0.2f;
		Renderer("Tail", Make("TailBase", theTurret, 0, -0.4f), 0, 0).gameObject.AddComponent<SlideMotor>().itsRestPoint = 0.1f;
		foreach (string theFoot in new[] { "FL", "FR", "RL", "RR" }) {
			// Foot positions come from the name: a second letter L gives x -0.3, else 0.3; a first
			// letter F gives y 0.3, else -0.3. So "RL" sits at (-0.3, -0.3).
			GameObject theHinge = Make("FootHinge" + theFoot, Make("FootBase" + theFoot, theTurtle, theFoot[1] == 'L' ? -0.3f : 0.3f, theFoot[0] == 'F' ? 0.3f : -0.3f));
			theHinge.AddComponent<HingeMotor>().itsMoveAngle = 20;
			Renderer("Foot" + theFoot, theHinge, 0, 0).gameObject.AddComponent<SlideMotor>().itsRestPoint = 0.1f;
		}
		theFieldController.itsTurtlePrefab = theTurtle;

		GameObject theExitEffect = Make("ExitEffect", thePrefabs);
		// The exit effect template's renderer starts disabled.
		theExitEffect.AddComponent<SpriteRenderer>().enabled = false;
		theExitEffect.AddComponent<ExitEffectAction>();
		theFieldController.itsExitEffectPrefab = theExitEffect;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are taken relative to the parent; a null
	/// parent leaves the object at the root. Activity is set last, once the object is placed.
	/// </summary>
	static GameObject Make (string theName, GameObject theParent, float x = 0, float y = 0, bool isActive = true)
	{
		var theObject = new GameObject(theName);
		if (theParent != null) theObject.transform.SetParent(theParent.transform);
		theObject.transform.localPosition = new Vector3(x, y, 0);
		theObject.SetActive(isActive);
		return theObject;
	}

	/// <summary>
	/// A square texture, theSize pixels on each side, with only its name set.
	/// </summary>
	static Texture2D Blank (string theName, int theSize) => new Texture2D(theSize, theSize) { name = theName };

	static AudioClip Clip (string theName) => new AudioClip { name = theName };

	static SpriteRenderer Renderer (string theName, GameObject theParent, float x, float y)
		=> Make(theName, theParent, x, y).AddComponent<SpriteRenderer>();

	/// <summary>
	/// The one Image is both the button's look and its targetGraphic for transitions.
	/// </summary>
	static Button MakeButton (string theName, GameObject theParent, float x, float y)
	{
		GameObject theObject = Make(theName, theParent, x, y);
		Image theImage = theObject.AddComponent<Image>();
		Button theButton = theObject.AddComponent<Button>();
		theButton.targetGraphic = theImage;
		return theButton;
	}

	// A main-screen button: off until the opening ends.
	static UiButtonSwitcher MainButton (string theName, GameObject theParent, float y, UnityEngine.Events.UnityAction theCommand)
	{
		Button theButton = MakeButton(theName, theParent, 14, y);
		// Starts non-interactable; callers turn it on through the returned UiButtonSwitcher, the
		// only handle they keep.
		theButton.interactable = false;
		theButton.onClick.AddListener(theCommand);
		return theButton.gameObject.AddComponent<UiButtonSwitcher>();
	}

	static GameObject Window (string theName, GameObject thePanel, SettingManager theManager)
	{
		// The window starts inactive; its close button sits at (2, -2) inside it.
		GameObject theWindow = Make(theName, thePanel, 0, 0, false);
		theWindow.AddComponent<Image>();
		MakeButton("CloseButton", theWindow, 2, -2).onClick.AddListener(theManager.CloseSetting);
		return theWindow;
	}

	/// <summary>
	/// Toggles sit at x = -1 in their window; the Checkmark child is the graphic shown when on, and
	/// the toggle starts off without calling any listener.
	/// </summary>
	static Toggle MakeToggle (string theName, GameObject theWindow, float y)
	{
		GameObject theObject = Make(theName, theWindow, -1, y);
		Toggle theToggle = theObject.AddComponent<Toggle>();
		theToggle.targetGraphic = theObject.AddComponent<Image>();
		theToggle.graphic = Make("Checkmark", theObject).AddComponent<Image>();
		theToggle.SetIsOnWithoutNotify(false);
		return theToggle;
	}

	// Three digit Images, and the Dot before the last one.
	static NumberDisplay Number (string theName, GameObject theParent, float x, float y, out GameObject theDot)
	{
		GameObject theObject = Make(theName, theParent, x, y);
		NumberDisplay theDisplay = theObject.AddComponent<NumberDisplay>();
		theDisplay.itsDigitImages = new Image[3];
		for (int i = 0; i < 3; i++) {
			// Digit x positions are -0.6, -0.2, then 0.4, since i / 2 adds 0.2 only for i = 2;
			// this widens the last gap, where the dot at 0.1 goes.
			theDisplay.itsDigitImages[i] = Make("Digit" + i, theObject, i * 0.4f + (i / 2) * 0.2f - 0.6f, 0).AddComponent<Image>();
			// The digits stay hidden until NumberDisplay shows a value.
			theDisplay.itsDigitImages[i].enabled = false;
		}
		// The dot starts inactive, slightly below the digit row.
		theDot = Make("Dot", theObject, 0.1f, -0.2f, false);
		theDot.AddComponent<Image>();
		return theDisplay;
	}
}
