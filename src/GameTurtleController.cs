/*
 * Drives one turtle through a small phase machine: rest, head out in a direction, pause, walk cell
 * by cell, and on a click flip over, then either turn back or, once its pair is found, leave the
 * field. A GameTurtleMotor plays each action and calls MotorDone or FlipDone when it finishes, and
 * those callbacks pick the next phase. The field is reached only through static delegates shared
 * by all turtles, which SetupTurtles must set before Setup and Energize are called.
 */
using System;
using System.Collections;
using UnityEngine;

	public class GameTurtleController : MonoBehaviour {

	#region ----- expr
	/// <summary>
	/// Declaration order matters: clicks are taken only below FLIP, and Abort acts only above
	/// STANDBY.
	/// </summary>
	enum enumTurtlePhase {
		INIT,
		STANDBY,
		REST,
		HEADOUT,
		STOP,
		HEADIN,
		MOVE,
		FLIP,
		RETURN,
		HIT,
	}
	#endregion  
	//============================================ expr


	#region ----------Field
	private GameTurtleMotor itsMotor;

	private int itsId;                          // 配置序列
	private int itsDirection;                   // 移動方向
	private int itsMoveNext;                    // 移動先フィールド

	private enumTurtlePhase itsPhase;

	private bool itsDeadendFlag;               // 目の前が移動不可
	private bool itsMoveFlag;      // 移動中：返すとき、同じ場所で出直す
	private bool itsHitFlag;      // 当てられた：返すとき、何もない同じ場所
	private bool itsFlipFlag;     // めくり動作中：当てられたら FlipDone から出る

	private static Sprite[] itsTurtleSprite;
	private static Sprite[] itsNumberSprite;
	private static ExitEffectAction[] itsExitEffect;

	private static Predicate<int> itsClickSignal;
	private static Func<int, int, int> itsMoveInquire;
	private static Action<int> itsMoveEndSignal;
	private static Action<int> itsReturnSignal;
	private static Action<int> itsExitSignal;
	#endregion  
	//============================================ Field


	#region ----- 入口・出口 public
	public void Energize(int thePosition)
	{
		// Clears leftovers from a previous round; the move flag matters because RETURN uses it to
		// choose between heading out and resting.
		itsMoveFlag = false;
		itsHitFlag = false;
		itsPhase = enumTurtlePhase.REST;
		itsMotor.Place(thePosition);

		StartCoroutine("RestSequence");
	}
	#endregion  
	//============================================ 入口・出口 public



	#region ----- private
	private IEnumerator RestSequence()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));   // 休み

		itsPhase = enumTurtlePhase.HEADOUT;
		if (itsDeadendFlag) {
			// Picks one of the three other directions evenly: a draw of 0 to 2 at or above the
			// current direction is shifted up by one. For example, with direction 2, draws of 0, 1
			// and 2 give 0, 1 and 3.
			int theDirection = UnityEngine.Random.Range(0, 3);       // 現在方向をのぞいて向きを決める
			if (itsDirection <= theDirection) {
				itsDirection = theDirection + 1;
			} else {
				itsDirection = theDirection;
			}
			itsDeadendFlag = false;
		} else {
			itsDirection = UnityEngine.Random.Range(0, 4);       // 出る方向を決める
		}
		itsMotor.HeadOut(itsDirection);
	}


	private IEnumerator StopSequence()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1f));       // 前の確認
		if (UnityEngine.Random.value < 0.95f) {                             // 進むとき
			itsMoveNext = itsMoveInquire(itsId, itsDirection);              // フィールドに移動を照会
			// Both -1 (off the field) and -2 (cell taken) count as a dead end, so the next rest
			// picks a new direction.
			if (0 <= itsMoveNext) {
				itsMoveFlag = true;                                  // 進むよ
				itsPhase = enumTurtlePhase.MOVE;
				itsMotor.Move(itsMoveNext);
			} else {
				itsDeadendFlag = true;                               // だめだった
				itsPhase = enumTurtlePhase.HEADIN;
				itsMotor.HeadIn();
			}
		} else {                                                            // やめるとき
			itsPhase = enumTurtlePhase.HEADIN;
			itsMotor.HeadIn();
		}
	}


	private IEnumerator FlipSequence()
	{
		// A flipped turtle stays turned over for 2 seconds, then tells the field its flip slot is
		// free before turning back.
		yield return new WaitForSeconds(2f);
		itsReturnSignal(itsId);
		itsPhase = enumTurtlePhase.RETURN;
		itsMotor.Return();
	}

	private IEnumerator HitSequence(bool theSecondFlag)
	{
		yield return new WaitForSeconds(0.1f);
		if (theSecondFlag) {
			AudioClipPlayer.PlayHit();
			yield return new WaitForSeconds(0.9f);
		} else {
			yield return new WaitForSeconds(1f);
		}
		// The exit is reported first, which frees this turtle's cells; the second of a pair also
		// plays the hit sound and uses effect 1.
		itsExitSignal(itsId);
		itsPhase = enumTurtlePhase.STANDBY;
		itsExitEffect[theSecondFlag ? 1 : 0].ShowEffect(transform.position);
		itsMotor.Replace();
	}
	#endregion  
	//============================================ private


	#region ----- event
	//-----
	// GameTurtleMotor:itsActionEndSignal から
	private void MotorDone()
	{
		switch (itsPhase) {
			case enumTurtlePhase.HEADOUT:
				// After a flip during a walk, RETURN heads out again, and this branch resumes the
				// move into the cell still reserved in itsMoveNext.
				if (itsMoveFlag) {
					itsPhase = enumTurtlePhase.MOVE;
					itsMotor.Move(itsMoveNext);
				} else {
					itsPhase = enumTurtlePhase.STOP;
					StartCoroutine("StopSequence");
				}
				break;

			case enumTurtlePhase.HEADIN:
				itsPhase = enumTurtlePhase.REST;
				StartCoroutine("RestSequence");
				break;

			case enumTurtlePhase.MOVE:
				// The move end is reported before asking again, because MoveTest works from the
				// position that MoveEnd updates.
				itsMoveEndSignal(itsId);
				if (UnityEngine.Random.value < 0.8f) {                                  // 80%の確率で進める
					itsMoveNext = itsMoveInquire(itsId, itsDirection);                  // フィールドに移動を照会
					if (0 <= itsMoveNext) {
						itsMotor.Move(itsMoveNext);                                     // 移動（MotorDoneに戻る）
					} else {                                                            // 行き止まりだったら停止
						itsMoveFlag = false;                                     // ここでは停止
						itsDeadendFlag = true;
						itsPhase = enumTurtlePhase.HEADIN;
						itsMotor.HeadIn();
					}
				} else {                                                                // 20%の確率でやめる
					itsMoveFlag = false;                                         // ここでは停止
					itsPhase = enumTurtlePhase.HEADIN;
					itsMotor.HeadIn();
				}
				break;

			case enumTurtlePhase.RETURN:
				if (itsMoveFlag) {
					itsPhase = enumTurtlePhase.HEADOUT;
					itsMotor.HeadOut(itsDirection);
				} else {
					itsPhase = enumTurtlePhase.REST;
					StartCoroutine("RestSequence");
				}
				break;
		}
	}

	// GameTurtleMotor:itsFlipEndSignal から
	private void FlipDone()
	{
		switch (itsPhase) {
			case enumTurtlePhase.FLIP:
				StartCoroutine("FlipSequence");
				break;

			case enumTurtlePhase.HIT:
				// A turtle hit while its own flip still turned is the first of the pair.
				StartCoroutine("HitSequence", !itsFlipFlag);
				break;
		}
		// Cleared only after the switch, so the HIT case above can still see whether this turtle's
		// own flip was running when the hit came.
		itsFlipFlag = false;
	}
	//--------------------

	// MouseClickDispatcher から
	private void MouseClicked(int theButton)
	{
		if (itsPhase < enumTurtlePhase.FLIP) {
			if (itsPhase != enumTurtlePhase.STANDBY) {
				// The field decides. When it accepts and this click completes a pair, HitNumber
				// has already set itsHitFlag, so this turtle flips straight into HIT as the second
				// of the pair.
				if (itsClickSignal(itsId)) {
					StopAllCoroutines();
					AudioClipPlayer.PlayFlip();
					itsPhase = itsHitFlag ? enumTurtlePhase.HIT : enumTurtlePhase.FLIP;
					itsFlipFlag = !itsHitFlag;
					itsMotor.Flip();
				}
			} else {
				InfoManager.ShowInfo("Click on standby " + itsId, true);
			}
		}
	}

	//--------------------
	// GameFieldController から
	public void HitNumber()
	{
		itsMoveFlag = false;
		itsHitFlag = true;
		// Only the first of a pair is in FLIP here, and its turn-back wait is stopped. If its flip
		// animation has already ended, the exit starts now as the first of the pair; otherwise
		// FlipDone starts it.
		if (itsPhase == enumTurtlePhase.FLIP) {
			StopAllCoroutines();
			itsPhase = enumTurtlePhase.HIT;
			if (!itsFlipFlag) {
				StartCoroutine("HitSequence", false);
			}
		}
	}


	// GameFieldController から
	public void Abort()
	{
		// Turtles in STANDBY, such as those that have already left, are skipped.
		if (enumTurtlePhase.STANDBY < itsPhase) {
			StopAllCoroutines();
			itsMoveFlag = false;
			itsHitFlag = false;
			itsPhase = enumTurtlePhase.STANDBY;
			itsMotor.Replace();
		}
	}
	#endregion
	//============================================ event



	#region ----- setup public
	public void Setup(int theId)
	{
		itsId = theId;

		itsMotor = GetComponent<GameTurtleMotor>();
		// The motor calls MotorDone when an action ends and FlipDone when a flip ends.
		itsMotor.Setup(itsId, MotorDone, FlipDone);

		GetComponent<MouseClickReceiver>().SetDelegate(MouseClicked, null, null, null);

		Transform theMyTransform = transform;
		Transform theHeadTurret = theMyTransform.Find("HeadTurret");

		theMyTransform.Find("ShellU").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[0];
		theMyTransform.Find("ShellD").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[1];
		theHeadTurret.Find("HeadBase").Find("Head").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[2];
		theMyTransform.Find("FootBaseFL").Find("FootHingeFL").Find("FootFL").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[3];
		theMyTransform.Find("FootBaseFR").Find("FootHingeFR").Find("FootFR").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[3];
		theMyTransform.Find("FootBaseRL").Find("FootHingeRL").Find("FootRL").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[3];
		theMyTransform.Find("FootBaseRR").Find("FootHingeRR").Find("FootRR").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[3];
		theHeadTurret.Find("TailBase").Find("Tail").GetComponent<SpriteRenderer>().sprite = itsTurtleSprite[4];

		SpriteRenderer theNumberRenderer = theMyTransform.Find("Number").GetComponent<SpriteRenderer>();
		// Both turtles of a pair show the same number sprite, told apart by a dark red or dark
		// green tint; for example, ids 4 and 5 both use sprite 2.
		theNumberRenderer.sprite = itsNumberSprite[theId / 2];
		theNumberRenderer.color = (theId % 2 == 0) ? new Color(0.2f, 0f, 0f) : new Color(0f, 0.2f, 0f);

		// The turtle stays in STANDBY until Energize, so clicks before a round are only reported.
		itsPhase = enumTurtlePhase.STANDBY;
	}



	// 初期設定
	public static void SetupTurtles(
		ExitEffectAction[] theExitEffect,
		Predicate<int> theClickSignal,
		Func<int, int, int> theMoveInquire,
		Action<int> theMoveEndSignal,
		Action<int> theReturnSignal,
		Action<int> theExitSignal)
	{
		itsExitEffect = theExitEffect;
		itsClickSignal = theClickSignal;
		itsMoveInquire = theMoveInquire;
		itsMoveEndSignal = theMoveEndSignal;
		itsReturnSignal = theReturnSignal;
		itsExitSignal = theExitSignal;

		// The sprite arrays are shared by all turtles; Setup reads indices 0 to 4 of the turtle
		// sprites.
		itsTurtleSprite = GameSpriteProvider.GetTurtle();
		itsNumberSprite = GameSpriteProvider.GetNumber();
	}
	#endregion
	//============================================ setup public

}
