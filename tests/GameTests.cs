/*
 * Tests play a pair-matching game end to end. Each test builds the scene, wakes it, drives it with
 * the player's text commands and then checks which objects are active, the digits the displays
 * show, the turtle positions and the console output. A test instance sends Console output to a
 * StringWriter, so the audio lines the stubs print can be asserted. It also points PlayerPrefs at
 * a new temporary folder and undoes both in Dispose. Most waits count frames at 60 a second, so
 * "wait 0.017" is one frame and "wait 0.6" is 36.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each thing the game does, through the scene of example/, driven by the stand-in player's commands.
public class GameTests : IDisposable
{
	/// <summary>
	/// A new GUID per instance gives each test its own PlayerPrefs file, which starts absent, so
	/// saved volume levels never carry over between tests.
	/// </summary>
	readonly string itsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter itsOutput = new StringWriter();
	/// <summary>
	/// The runner's own writer is kept so that Dispose can put it back.
	/// </summary>
	readonly TextWriter itsConsole = Console.Out;

	public GameTests ()
	{
		PlayerPrefs.filePath = Path.Combine(itsFolder, "PlayerPrefs.txt");
		Console.SetOut(itsOutput);
	}

	/// <summary>
	/// The folder exists only if something wrote to PlayerPrefs, because its Write creates the
	/// directory; that is why Dispose checks before deleting.
	/// </summary>
	public void Dispose ()
	{
		Console.SetOut(itsConsole);
		if (Directory.Exists(itsFolder)) Directory.Delete(itsFolder, true);
	}

	/// <summary>
	/// The seed is set before Player.Load, so every random draw from Awake onwards follows the same
	/// sequence on each run. A second call builds and wakes the scene again, which the tests use as
	/// a restart that rereads what was saved.
	/// </summary>
	static void Load ()
	{
		GameScene.Build();
		UnityEngine.Random.InitState(7);
		Player.Load();
	}

	static void Run (params string[] theCommands)
	{
		foreach (string theCommand in theCommands) Player.Execute(theCommand);
	}

	static GameObject Get (string thePath) => Player.Find(thePath);

	/// <summary>
	/// Ids map two to a number, even ids to F and odd ids to M: id 0 is Turtle_01F, id 3 is
	/// Turtle_02M and id 29 is Turtle_15M. Ids 2i and 2i + 1 therefore share a number, and that is
	/// the pair MatchPairs clicks.
	/// </summary>
	static Transform Turtle (int theId) => Get("GameField/Turtles/Turtle_" + (theId / 2 + 1).ToString("D2") + (theId % 2 == 0 ? "F" : "M")).transform;

	/// <summary>
	/// Cells sit on whole coordinates 0 to 9, and the bounds lie half a cell outside them, so a
	/// turtle parked at (-4, -2.5) or (13, -2.5) is off the field.
	/// </summary>
	static bool OnField (Transform theTurtle) => -0.5f < theTurtle.position.x && theTurtle.position.x < 9.5f && -0.5f < theTurtle.position.y && theTurtle.position.y < 9.5f;

	/// <summary>
	/// A turtle counts as face up once its y angle is nonzero, so a turtle still mid-turn already
	/// counts.
	/// </summary>
	static bool FaceUp (int theId) => Turtle(theId).localEulerAngles.y != 0;

	/// <summary>
	/// The click goes to the turtle's world x and y, formatted with the invariant culture so the
	/// player's parser reads them back. The button is held for one frame and released for another,
	/// so each Click moves the game on two frames.
	/// </summary>
	static void Click (Transform theTarget) => Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", theTarget.position.x, theTarget.position.y));

	/// <summary>
	/// The range is inclusive: MatchPairs(0, 14) clears all 15 pairs, 30 clicks and 60 frames in
	/// all.
	/// </summary>
	static void MatchPairs (int theFirst, int theLast)
	{
		for (int i = theFirst; i <= theLast; i++) {
			Click(Turtle(2 * i));
			Click(Turtle(2 * i + 1));
		}
	}

	// The digits a NumberDisplay shows, blank ones left out.
	static string Shown (string thePath)
	{
		Sprite[] theDigits = GameSpriteProvider.GetUiDigits();
		// Each enabled digit image becomes its sprite's index in GetUiDigits, and disabled images
		// are dropped. A cleared display therefore gives "", and a shown 45 gives "45".
		return string.Concat(Get(thePath).GetComponent<NumberDisplay>().itsDigitImages.Where(theImage => theImage.enabled).Select(theImage => Array.IndexOf(theDigits, theImage.sprite)));
	}

	/// <summary>
	/// This reads only interactable, unlike the player's press command, which also needs the object
	/// to be active.
	/// </summary>
	static bool Usable (string thePath) => Get(thePath).GetComponent<Button>().interactable;

	/// <summary>
	/// The start button becomes usable only after about 0.6 s. The press fires onClick without
	/// running a frame, and the 60 frames after it let the game begin.
	/// </summary>
	static void StartGame () => Run("wait 0.6", "press UI/StartButton", "wait 1");

	// Plays a whole game and returns the result it took, in tenths of a second.
	static string ClearGame ()
	{
		StartGame();
		MatchPairs(0, 14);
		// The last pair leaves 1.1 s after its click; the timer shows the result for 0.5 s more.
		Run("wait 1.3");
		string theResult = Shown("UI/GameTimerDisplay");
		Run("wait 3");
		return theResult;
	}

	static void WriteTable (params int[] theResults)
	{
		var theTable = new HighScoreTable(8);
		// The table stores 32000 minus each time, so shorter times rank higher. With 45 and 123,
		// 45 becomes 31955 and beats 31877, which is why row 0 shows 45. The 15 passed here is the
		// same 15 used when BitArreyUtil.GetInt reads the first entry back.
		foreach (int theResult in theResults) theTable.TestScore(32000 - theResult);
		Get("UI/HighscoreGroup").GetComponent<UserDataManager>().WriteBytes(theTable.MakeByteArrey(15));
	}

	[Fact]
	public void StartUpDressesTheScreenShowsBestTimesAndAppliesTheVolume ()
	{
		Load();
		// The first Load creates the HighscoreGroup that holds the data manager. The second Load
		// makes the fresh scene read the table and the saved volume.
		WriteTable(123, 45);
		PlayerPrefs.SetInt("AudioVolume", 500);
		Load();
		Assert.NotNull(Get("GameField/FieldFrame/FrameUL").GetComponent<SpriteRenderer>().sprite);
		Assert.False(Usable("UI/StartButton"));
		Run("wait 0.6");
		Assert.True(Usable("UI/StartButton"));
		Assert.Equal("45", Shown("UI/HighscoreGroup/HighscoreDisplay0"));
		Assert.Equal("123", Shown("UI/HighscoreGroup/HighscoreDisplay1"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplay2"));
		Assert.True(Get("UI/HighscoreGroup/HighscoreLabel").activeSelf);
		// Slider position 500 gives a volume of about 0.0905, not 0.5, so the mapping is a curve;
		// the audio test checks its inverse.
		Assert.Equal(0.09f, AudioListener.volume, 3);
	}

	[Fact]
	public void StartPlacesTheTurtlesOnDistinctCellsAndRunsTheTimer ()
	{
		Load();
		StartGame();
		Transform[] theTurtles = Enumerable.Range(0, 30).Select(Turtle).ToArray();
		Assert.All(theTurtles, theTurtle => Assert.True(OnField(theTurtle)));
		// Rounding each position to its cell and finding 30 distinct cells shows that no two
		// turtles share one.
		Assert.Equal(30, theTurtles.Select(theTurtle => (Mathf.RoundToInt(theTurtle.position.x), Mathf.RoundToInt(theTurtle.position.y))).Distinct().Count());
		Assert.True(Get("UI/AbortNote").activeSelf);
		Run("wait 1");
		Assert.Equal("14", Shown("UI/GameTimerDisplay"));
		Assert.True(Get("UI/GameTimerDisplay/Dot").activeSelf);
		Assert.False(Usable("UI/StartButton"));
	}

	[Fact]
	public void NumberDisplayShowsDigitsRightAlignedWithLeadingBlanks ()
	{
		Load();
		NumberDisplay theDisplay = Get("UI/GameTimerDisplay").GetComponent<NumberDisplay>();
		Sprite[] theDigits = GameSpriteProvider.GetUiDigits();
		// Unlike Shown, blank digits stay in as "_", so the right alignment can be seen: 7 gives
		// "__7".
		string Digits () => string.Concat(theDisplay.itsDigitImages.Select(theImage => theImage.enabled ? Array.IndexOf(theDigits, theImage.sprite).ToString() : "_"));
		theDisplay.SetValue(7);
		Assert.Equal("__7", Digits());
		theDisplay.SetValue(0);
		Assert.Equal("__0", Digits());
		theDisplay.SetValue(105);
		Assert.Equal("105", Digits());
		theDisplay.SetValue(40);
		Assert.Equal("_40", Digits());
		theDisplay.ResetValue();
		Assert.Equal("___", Digits());
	}

	[Fact]
	public void TurtlesWanderWithoutTwoOnOneCell ()
	{
		Load();
		StartGame();
		Vector3[] theStart = Enumerable.Range(0, 30).Select(i => Turtle(i).position).ToArray();
		for (int theFrame = 0; theFrame < 600; theFrame++) {
			// Each round is one frame, because 0.017 × 60 rounds to 1. The 600 rounds check 10 s
			// frame by frame, and a distance under 0.99 would mean two turtles overlap.
			Run("wait 0.017");
			Vector3[] thePositions = Enumerable.Range(0, 30).Select(i => Turtle(i).position).ToArray();
			for (int i = 0; i < 30; i++) {
				for (int j = i + 1; j < 30; j++) {
					Assert.True(0.99f < (thePositions[i] - thePositions[j]).magnitude, "turtles " + i + " and " + j);
				}
			}
		}
		// More than 10 of the 30 turtles must have moved almost a cell, so the wandering cannot be
		// only a few turtles jittering in place.
		Assert.True(10 < Enumerable.Range(0, 30).Count(i => (Turtle(i).position - theStart[i]).magnitude > 0.9f));
		Assert.All(Enumerable.Range(0, 30), i => Assert.True(OnField(Turtle(i))));
	}

	[Fact]
	public void ClickFlipsATurtleAndAnUnmatchedPairFlipsBack ()
	{
		Load();
		StartGame();
		Click(Turtle(0));
		// "wait 0.2" is 12 frames, long enough for the flip to show.
		Run("wait 0.2");
		Assert.True(FaceUp(0));
		Assert.Contains("audio: one shot Flip", itsOutput.ToString());
		Click(Turtle(2));
		Run("wait 0.2");
		Assert.True(FaceUp(2));
		// A third is refused while two are up.
		Click(Turtle(4));
		Run("wait 0.2");
		Assert.False(FaceUp(4));
		Run("wait 2");
		Assert.False(FaceUp(0));
		Assert.False(FaceUp(2));
		Click(Turtle(4));
		Run("wait 0.2");
		Assert.True(FaceUp(4));
	}

	[Fact]
	public void ClickOnATurtleWaitingOffTheFieldShowsAnInfoLine ()
	{
		Load();
		Run("wait 0.6");
		// Turtle(3) is Turtle_02M, yet the info line names the id 3 rather than the object's
		// number.
		Click(Turtle(3));
		Assert.False(FaceUp(3));
		Assert.True(Get("Info/InfoText").activeSelf);
		Assert.Equal("Click on standby 3", Get("Info/InfoText").GetComponent<Text>().text);
	}

	[Fact]
	public void AMatchedPairLeavesWithTheExitEffectAndHitSound ()
	{
		Load();
		StartGame();
		MatchPairs(0, 0);
		bool isEffectShown = false;
		// The effect is sampled every frame for 80 frames, about 1.3 s, because it may be enabled
		// only for a short time.
		for (int i = 0; i < 80; i++) {
			Run("wait 0.017");
			isEffectShown |= Get("GameField/ExitEffects/ExitEffect_1").GetComponent<SpriteRenderer>().enabled;
		}
		Assert.True(isEffectShown);
		// One hit sound a pair, though the second click came while the first turtle still turned.
		Assert.Single(itsOutput.ToString().Split('\n'), theLine => theLine.StartsWith("audio: one shot Hit"));
		Assert.Equal(new Vector3(-4, -2.5f, 0), Turtle(0).position);
		Assert.Equal(new Vector3(13, -2.5f, 0), Turtle(1).position);
		Assert.True(Get("UI/AbortNote").activeSelf);
		// A pair whose first turtle had finished turning; below three turtles the abort note hides.
		Click(Turtle(2));
		Run("wait 0.5");
		Click(Turtle(3));
		// With pairs 0 to 13 gone, only pair 14's two turtles remain, which is below three.
		MatchPairs(2, 13);
		Run("wait 1.2");
		Assert.False(Get("UI/AbortNote").activeSelf);
	}

	[Fact]
	public void ClearingTheFieldEntersTheResultSavesItAndBlinks ()
	{
		Load();
		StartGame();
		MatchPairs(0, 14);
		Run("wait 1.3");
		string theResult = Shown("UI/GameTimerDisplay");
		Assert.False(Get("UI/AbortNote").activeSelf);
		int theBlankFrames = 0;
		// Row 0 is sampled for 60 frames. A blank count between 10 and 50 shows that it blinks,
		// neither always shown nor always blank.
		for (int i = 0; i < 60; i++) {
			Run("wait 0.017");
			if (Shown("UI/HighscoreGroup/HighscoreDisplay0") == "") theBlankFrames++;
		}
		Assert.InRange(theBlankFrames, 10, 50);
		Run("wait 3");
		Assert.Contains("audio: one shot Clear", itsOutput.ToString());
		Assert.Equal(theResult, Shown("UI/HighscoreGroup/HighscoreDisplay0"));
		Assert.True(Get("UI/HighscoreGroup/HighscoreLabel").activeSelf);
		Assert.Equal("", Shown("UI/GameTimerDisplay"));
		Assert.True(Usable("UI/StartButton"));
		byte[] theSaved = Get("UI/HighscoreGroup").GetComponent<UserDataManager>().ReadBytes();
		Assert.Equal(32000 - int.Parse(theResult), BitArreyUtil.GetInt(theSaved, 0, 15));
	}

	[Fact]
	public void AResultThatRanksNowhereGoesToTheLastResultRow ()
	{
		Load();
		// Eight times of 0.1 to 0.8 s fill the table. A real game's timer already reads 14 a
		// second in, so any cleared result ranks below all eight.
		WriteTable(1, 2, 3, 4, 5, 6, 7, 8);
		Load();
		string theResult = ClearGame();
		Assert.Equal("8", Shown("UI/HighscoreGroup/HighscoreDisplay7"));
		Assert.Equal(theResult, Shown("UI/HighscoreGroup/HighscoreDisplayX"));
		Assert.True(Get("UI/HighscoreGroup/HighscoreDisplayX/Dot").activeSelf);
		// The next game clears the row.
		StartGame();
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplayX"));
	}

	[Fact]
	public void AResultAtTheTimeLimitIsNotRecorded ()
	{
		Load();
		StartGame();
		// 3600 frames take the timer to its limit of 600, that is 60.0 s. The game is then
		// cleared, yet nothing is saved: ReadBytes stays null.
		Run("wait 60");
		Assert.Equal("600", Shown("UI/GameTimerDisplay"));
		MatchPairs(0, 14);
		Run("wait 3");
		Assert.True(Usable("UI/StartButton"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplay0"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplayX"));
		Assert.Null(Get("UI/HighscoreGroup").GetComponent<UserDataManager>().ReadBytes());
	}

	[Fact]
	public void EscapeAbortsAGame ()
	{
		Load();
		StartGame();
		Click(Turtle(0));
		// Escape is held for one frame only, because Input.EndFrame clears the keys.
		Run("key Escape", "wait 0.2");
		Assert.True(Get("UI/AbortDisp").activeSelf);
		Assert.False(Get("UI/AbortNote").activeSelf);
		Run("wait 3.5");
		Assert.All(Enumerable.Range(0, 30), i => Assert.False(OnField(Turtle(i))));
		Assert.False(Get("UI/AbortDisp").activeSelf);
		Assert.True(Usable("UI/StartButton"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplay0"));
	}

	[Fact]
	public void EasyModePlaysFivePairsWithoutAScore ()
	{
		Load();
		Run("wait 0.6", "press UI/EasyModeButton", "wait 0.1", "toggle Setting/SettingPanel/EasyModeWindow/EasyModeToggle",
			"press Setting/SettingPanel/EasyModeWindow/CloseButton", "wait 0.1");
		Assert.False(Get("Setting/SettingPanel").activeSelf);
		StartGame();
		// Ten turtles on the field make five pairs. MatchPairs(0, 4) clicks ids 0 to 9, so the
		// test expects those ids to be the easy game's turtles.
		Assert.Equal(10, Enumerable.Range(0, 30).Count(i => OnField(Turtle(i))));
		Assert.True(Get("GameField/EasyDisplay").activeSelf);
		MatchPairs(0, 4);
		Run("wait 3");
		Assert.False(Get("GameField/EasyDisplay").activeSelf);
		Assert.True(Usable("UI/StartButton"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplay0"));
		Assert.Equal("", Shown("UI/HighscoreGroup/HighscoreDisplayX"));
	}

	[Fact]
	public void EasyModeChangeIsRefusedDuringAGame ()
	{
		Load();
		Run("wait 0.6", "press UI/EasyModeButton", "wait 0.1", "press Setting/SettingPanel/EasyModeWindow/CloseButton", "wait 0.1");
		StartGame();
		// The toggle's event, as it would come during a game.
		Get("Setting/SettingPanel/EasyModeWindow/EasyModeToggle").GetComponent<Toggle>().isOn = true;
		Assert.False(Get("Setting/SettingPanel/EasyModeWindow/EasyModeToggle").GetComponent<Toggle>().isOn);
		Run("key Escape", "wait 3.5", "press UI/StartButton", "wait 1");
		// All 30 turtles on the field after a restart show that the refused change had no effect.
		Assert.Equal(30, Enumerable.Range(0, 30).Count(i => OnField(Turtle(i))));
	}

	[Fact]
	public void TheAudioSliderMovesTheVolumePlaysTheTestLoopAndSavesTheLevel ()
	{
		Load();
		Run("wait 0.6", "press UI/AudioButton", "wait 0.1");
		Assert.Equal("80", Get("Setting/SettingPanel/AudioWindow/AudioVolumeText").GetComponent<Text>().text);
		// The value changes while the button is held, which starts the test loop; the release
		// frame follows.
		Run("slide Setting/SettingPanel/AudioWindow/AudioVolumeSlider 500");
		Assert.Contains("audio: play Loop", itsOutput.ToString());
		Run("wait 1");
		Assert.Equal(0.09f, AudioListener.volume, 3);
		Assert.Equal("50", Get("Setting/SettingPanel/AudioWindow/AudioVolumeText").GetComponent<Text>().text);
		Assert.Contains("audio: stop Loop", itsOutput.ToString());
		Assert.Equal(500, PlayerPrefs.GetInt("AudioVolume", 0));
		Run("slide Setting/SettingPanel/AudioWindow/AudioVolumeSlider 0", "wait 1");
		Assert.Equal(0, AudioListener.volume);
		Run("slide Setting/SettingPanel/AudioWindow/AudioVolumeSlider 1000", "wait 1");
		Assert.Equal(1, AudioListener.volume);
		Run("press Setting/SettingPanel/AudioWindow/CloseButton", "wait 0.1");
		Assert.True(Usable("UI/StartButton"));

		// The curve's inverse, and the level at the next start.
		AudioVolumeManager theManager = Get("Setting").GetComponent<AudioVolumeManager>();
		// These three pairs invert the forward mapping: 1 gives 1000, 0 gives 0, and 0.0904988
		// gives 500.
		Assert.Equal(1000, theManager.LinearToPosition(1));
		Assert.Equal(0, theManager.LinearToPosition(0));
		Assert.Equal(500, theManager.LinearToPosition(0.0904988f));
		Load();
		// The last slide, to 1000, was saved, so the rebuilt scene starts at that position and at
		// full volume.
		Assert.Equal(1000, Get("Setting").GetComponent<AudioVolumeManager>().RefVolumePosition());
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TheWindowSizeDialogOpensAndCloses ()
	{
		Load();
		Run("wait 0.6", "press UI/WinSizeButton", "wait 0.1");
		// activeInHierarchy is checked because the window shows only while the panel above it is
		// active too.
		Assert.True(Get("Setting/SettingPanel/WinSizeWindow").activeInHierarchy);
		Assert.False(Usable("UI/StartButton"));
		Run("press Setting/SettingPanel/WinSizeWindow/CloseButton", "wait 0.1");
		Assert.False(Get("Setting/SettingPanel").activeSelf);
		Assert.False(Get("Setting/SettingPanel/WinSizeWindow").activeSelf);
		Assert.True(Usable("UI/StartButton"));
	}

	[Fact]
	public void HelpOpensTurnsItsPagesAndCloses ()
	{
		Load();
		Run("wait 0.6", "press UI/HelpButton", "wait 0.1");
		Assert.True(Get("Help/HelpPanel").activeSelf);
		Assert.False(Usable("Help/HelpPanel/CloseButton"));
		Run("wait 1");
		// The tabs slide into place at y 0 within a second, and the close button becomes usable
		// only after that.
		Assert.Equal(0, Get("Help/HelpPanel/HelpTabs").transform.localPosition.y);
		Assert.True(Usable("Help/HelpPanel/CloseButton"));
		Image theContent = Get("Help/HelpPanel/HelpTabs/HelpContent").GetComponent<Image>();
		// Each page is a 480 by 430 area of one texture: page 1 is at (16, 578), page 2 at (528,
		// 578) and page 4 at (528, 66).
		Assert.Equal(new Rect(16, 578, 480, 430), theContent.sprite.rect);
		Run("press Help/HelpPanel/HelpTabs/PageButton4");
		Assert.Equal(new Rect(528, 66, 480, 430), theContent.sprite.rect);
		Run("press Help/HelpPanel/HelpTabs/PageButton2");
		Assert.Equal(new Rect(528, 578, 480, 430), theContent.sprite.rect);
		Run("press Help/HelpPanel/CloseButton", "wait 1");
		Assert.False(Get("Help/HelpPanel").activeSelf);
		Assert.True(Usable("UI/HelpButton"));
	}

	[Fact]
	public void QuitEndsTheProgram ()
	{
		Load();
		var theInput = new StringReader("wait 0.6\npress UI/QuitButton\nwait 1\nshow\n");
		Player.Run(theInput);
		// Quit sets the player's quit flag, so "wait 1" stops early and Run never reads "show".
		// That leaves "show" as the reader's next line.
		Assert.Equal("show", theInput.ReadLine());
	}

	[Fact]
	public void BestTimesSurviveARestart ()
	{
		Load();
		string theResult = ClearGame();
		Load();
		Run("wait 0.6");
		Assert.Equal(theResult, Shown("UI/HighscoreGroup/HighscoreDisplay0"));
		// The dot on row 0 shows that the saved time came back with its decimal point after the
		// rebuild.
		Assert.True(Get("UI/HighscoreGroup/HighscoreDisplay0/Dot").activeSelf);
	}
}
