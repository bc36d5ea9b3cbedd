/*
 * Moves its object between the local position it had at Awake and a configured hide position.
 */
using UnityEngine;

public class HighscoreGroupMotor : MonoBehaviour
{
	public Vector3 itsHidePosition;

	Transform itsTransform;
	Vector3 itsShowPosition;

	void Awake () {
		itsTransform = transform;
		itsShowPosition = itsTransform.localPosition;
	}

	public void ShowHighscore () {
		itsTransform.localPosition = itsShowPosition;
	}

	public void HideHighscore () {
		itsTransform.localPosition = itsHidePosition;
	}
}
