/*
 * Runs one round on a 10 by 10 grid whose cells are numbered as row times ten plus column, with up
 * to 30 turtles that pair up by id / 2. Start passes static delegates to GameTurtleController, and
 * every click, move request, move end, flip end and exit comes back through them. This class keeps
 * the field map, each turtle's position and the two flip slots in step. GameStart places the
 * turtles and starts the timer. Matched pairs are hit and leave, and when none remain or an abort
 * runs, the timer stops and the clear delegate set by SetDelegate is called.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameFieldController : MonoBehaviour {
	#region ----------Inspector
	public GameObject itsTurtlePrefab;
	public GameObject itsExitEffectPrefab;
	public ScoreManager itsScoreManager;
	public GameObject itsAbortNote;
	public GameObject itsAbortDisp;
	public GameObject itsEasyDisp;
	#endregion


	#region ----------Field
	private GameTimer itsGameTimer;

	private int itsTurtleCount;     // 配置カメ数
	private int itsTurtleRemain;    // 残りカメ数
	private int itsFlipCount;       // めくり数

	private int itsTimeLimit;       // 制限時間

	private GameTurtleController[] itsTurtles = new GameTurtleController[30];

	private RandomOrder itsRandomOrder = new RandomOrder(100);

	/// <summary>
	/// Each cell holds the id of the turtle standing on it or moving into it, so a moving turtle
	/// holds two cells until MoveEnd.
	/// </summary>
	private int[] itsFieldMap = new int[100];  // 位置（空:-1, カメ:配置序列k）

	private int[] itsTurtlePosition = new int[30];  // カメiの現在位置（-1:なし）
	private int[] itsTurtleNext = new int[30];      // カメiの移動先（-1:なし）
	/// <summary>
	/// Holds the ids of up to two flipped turtles; itsFlipCount should equal the number of
	/// non-negative slots.
	/// </summary>
	private int[] itsFlipTurtle = new int[2];       // めくりカメ（-1:なし）

	private bool itsGameFlag;
	private bool itsAbortFlag;

	private bool itsEasyMode;

	private Action itsGameClearSignal;
	#endregion


	#region ----- イベント関数
	private void Awake()
	{
		itsGameTimer = GetComponent<GameTimer>();
		itsTimeLimit = itsGameTimer.itsTimeLimit;
		for (int i = 0; i < 100; i++) {
			itsFieldMap[i] = -1;
		}
	}
	private void Start()
	{
		Transform theMyTransform = transform;

		Transform theExitEffectGroup = theMyTransform.Find("ExitEffects");
		ExitEffectAction[] theExitEffect = new ExitEffectAction[2];
		GameObject theExitEffectObject;
		for (int i = 0; i < 2; i++) {
			// Places two exit effects at x = -1 and x = 1; turtles use index 0 for the first of a
			// hit pair and index 1 for the second.
			theExitEffectObject = Instantiate(itsExitEffectPrefab, new Vector3(i * 2 - 1, -8, 0), Quaternion.identity, theExitEffectGroup);
			theExitEffectObject.name = "ExitEffect_" + i.ToString("D1");
			theExitEffect[i] = theExitEffectObject.GetComponent<ExitEffectAction>();
		}

		// This must run before any turtle's Setup, because Setup reads the sprites set here.
		GameTurtleController.SetupTurtles(theExitEffect, TurtleClicked, MoveTest, MoveEnd, FlipEnd, TurtleExit);

		Transform theTurtleParent = theMyTransform.Find("Turtles");
		GameObject theTurtleObject;
		for (int i = 0; i < 30; i++) {
			theTurtleObject = Instantiate(itsTurtlePrefab, theTurtleParent);
			// Even ids get F and odd ids get M under the same pair number; for example, i = 0
			// gives Turtle_01F and i = 5 gives Turtle_03M.
			theTurtleObject.name = "Turtle_" + (i / 2 + 1).ToString("D2") + (i % 2 == 0 ? "F" : "M");

			itsTurtles[i] = theTurtleObject.GetComponent<GameTurtleController>();
			itsTurtles[i].Setup(i);

			itsTurtlePosition[i] = -1;
			itsTurtleNext[i] = -1;
		}
	}
	#endregion
	//============================================ イベント関数


	#region ----- public
	// New Play開始
	public void GameStart()
	{
		itsScoreManager.GameStarted();
		itsRandomOrder.ShuffleOrder();

        if (itsEasyMode) {
			itsTurtleCount = 10;
			itsEasyDisp.SetActive(true);
		} else {
			itsTurtleCount = 30;
		}

		int theFieldPosition;
		for (int i = 0; i < itsTurtleCount; i++) {
			theFieldPosition = itsRandomOrder[i];
			itsTurtles[i].Energize(theFieldPosition);

			itsFieldMap[theFieldPosition] = i;

			itsTurtlePosition[i] = theFieldPosition;
		}
		itsTurtleRemain = itsTurtleCount;

		itsFlipTurtle[0] = -1;
		itsFlipTurtle[1] = -1;
		itsFlipCount = 0;

		itsAbortFlag = false;
		itsGameFlag = true;

		itsAbortNote.SetActive(true);
		itsGameTimer.StartTimer();
	}


	// 各スクリプトから
	//==========================================
	// turtle -> FlipStart
	private bool TurtleClicked(int theId)
	{
		bool theFlag = false;
		// Clicks are refused while two turtles are already flipped or an abort is running;
		// returning false leaves the clicked turtle as it was.
		if (itsFlipCount < 2 && !itsAbortFlag) {
			if (itsFlipTurtle[0] == -1) {
				itsFlipTurtle[0] = theId;
			} else if (itsFlipTurtle[1] == -1) {
				itsFlipTurtle[1] = theId;
			} else {
				InfoManager.ShowInfo("? TurtleClicked " + theId, true);
			}
			itsFlipCount++;
			TestFlipCount();

			// めくりあいになったか？
			if (itsFlipCount == 2 && (itsFlipTurtle[0] / 2) == (itsFlipTurtle[1] / 2)) {
				// Two flipped ids match when they share id / 2; for example, 6 and 7 both give 3.
				// Both turtles are hit and the slots are cleared at once, so the next pair can be
				// flipped while these two leave.
				itsTurtles[itsFlipTurtle[0]].HitNumber();
				itsTurtles[itsFlipTurtle[1]].HitNumber();
				itsFlipTurtle[0] = -1;
				itsFlipTurtle[1] = -1;
				itsFlipCount = 0;
			}

			theFlag = true;
		}

		return theFlag;
	}

	// turtle -> FlipEnd
	private void FlipEnd(int theId)
	{
		// Called when a flipped turtle turns back after its wait. Hit turtles have their wait
		// stopped, so a matched pair never reaches this method.
		if (theId == itsFlipTurtle[0]) {
			itsFlipTurtle[0] = -1;
		} else if (theId == itsFlipTurtle[1]) {
			itsFlipTurtle[1] = -1;
		} else {
			InfoManager.ShowInfo("? FlipEnd " + theId, true);
		}
		itsFlipCount--;
		TestFlipCount();
	}

	// めくり数をめくりカメで確認する
	private void TestFlipCount()
	{
		int theCount = 0;
		if (0 <= itsFlipTurtle[0]) {
			theCount++;
		}
		if (0 <= itsFlipTurtle[1]) {
			theCount++;
		}

		// Recounts the filled slots and, on a mismatch, reports it and trusts the slots over the
		// counter.
		if (itsFlipCount != theCount) {
			InfoManager.ShowInfo("? FlipCount " + theCount + " -> " + itsFlipCount, true);
			itsFlipCount = theCount;
		}
	}



	// turtle -> HeadOut → Stop で確認する
	//
	// -2:行き止まり, -1:フィールド外, 0-99:移動先（移動先は予約済み）
	private int MoveTest(int theId, int theDirection)
	{
		int theNext = -1;

		int thePosition = itsTurtlePosition[theId];
		// Direction 0 adds 10, 1 adds 1, 2 subtracts 10 and 3 subtracts 1. For example, cell 49 is
		// in column 9, so direction 1 gives -1 (off the field) while direction 0 gives 59.
		int theColumn = thePosition % 10;
		int theRow = thePosition / 10;

		switch (theDirection) {
			case 0:
				if (theRow < 9) {
					theNext = thePosition + 10;
				}
				break;

			case 1:
				if (theColumn < 9) {
					theNext = thePosition + 01;
				}
				break;

			case 2:
				if (0 < theRow) {
					theNext = thePosition - 10;
				}
				break;

			case 3:
				if (0 < theColumn) {
					theNext = thePosition - 01;
				}
				break;
		}

		if (0 <= theNext) {
			if (itsFieldMap[theNext] < 0) {
				// Writing the id here reserves the target, so no other turtle can be granted the
				// same cell; the old cell stays held until MoveEnd.
				itsFieldMap[theNext] = theId;
				itsTurtleNext[theId] = theNext;
				// ここでカメの移動先にidをセットする
			} else {
				theNext = -2;
			}
		}

		return theNext;
	}

	// turtle -> MoveEnd
	private void MoveEnd(int theId)
	{
		itsFieldMap[itsTurtlePosition[theId]] = -1;
		itsTurtlePosition[theId] = itsTurtleNext[theId];
		itsTurtleNext[theId] = -1;
	}


	// turtle -> End[Hit]
	private void TurtleExit(int theId)
	{
		itsFieldMap[itsTurtlePosition[theId]] = -1;
		itsTurtlePosition[theId] = -1;
		// A turtle hit while moving also gives back the cell it had reserved.
		if (0 <= itsTurtleNext[theId]) {
			itsFieldMap[itsTurtleNext[theId]] = -1;
			itsTurtleNext[theId] = -1;
		}

		itsTurtleRemain--;
		if (itsTurtleRemain < 1) {
			StartCoroutine("GameEndSequence");
		} else if (itsTurtleRemain < 3) {
			itsAbortNote.SetActive(false);
		}
	}

	// ゲーム終了
	private IEnumerator GameEndSequence()
	{
		// The timer returns tenths of a second capped at the time limit, so a round that reaches
		// the limit is not scored.
		int theResult = itsGameTimer.StopTimer();
		yield return new WaitForSeconds(0.2f);
		if (itsEasyMode) {
			itsEasyDisp.SetActive(false);
		} else if (theResult < itsTimeLimit) {
			itsScoreManager.NewResult(theResult);
		}
		itsGameFlag = false;
		itsGameClearSignal();
	}




	// Abort
	public void GameAbort()
	{
		if (itsGameFlag && !itsAbortFlag) {
			itsAbortFlag = true;
			itsAbortNote.SetActive(false);
			StartCoroutine("AbortSequence");
		}
	}

	// Abort Sequence
	private IEnumerator AbortSequence()
	{
		yield return new WaitForSeconds(0.1f);
		itsAbortDisp.SetActive(true);
		yield return new WaitForSeconds(0.4f);

		// めくり終わるのを待つ
		yield return new WaitWhile(() => (0 < itsFlipCount));
		yield return new WaitForSeconds(1f);

		// The round may have ended on its own during the waits; in that case only the abort
		// display is taken down.
		if (itsGameFlag) {
			for (int i = 0; i < itsTurtleCount; i++) {
				itsTurtles[i].Abort();
				itsTurtlePosition[i] = -1;
				itsTurtleNext[i] = -1;
			}
			for (int i = 0; i < 100; i++) {
				itsFieldMap[i] = -1;
			}
			itsTurtleRemain = 0;
            if (itsEasyMode) {
				itsEasyDisp.SetActive(false);
			}
			itsGameFlag = false;
			itsGameTimer.StopTimer();
			itsGameClearSignal();
		}
		itsAbortDisp.SetActive(false);
		itsAbortFlag = false;
	}
	#endregion  
	//============================================ public



	#region ----- setup public
	public bool SetEasyMode(bool theValue)
	{
		// Mode changes are refused during a round, since GameStart reads the mode to choose 10 or
		// 30 turtles.
		if (itsGameFlag) {
			return false;
		}
		itsEasyMode = theValue;
		return true;
	}

	public void SetDelegate(Action theGameClearSignal)
	{
		itsGameClearSignal = theGameClearSignal;
	}
	#endregion
	//============================================ setup public

}
