/*
 * Shows a short fading sprite at a given spot and then moves it back to where it started. Start
 * caches the transform, starting position, renderer and colour, and sets the sprite, so ShowEffect
 * works only after Start has run. A flag lets only one fade run at a time.
 */
using System.Collections;
using UnityEngine;

public class ExitEffectAction : MonoBehaviour {
	#region ----------Field
	private Transform itsTransform;
	private SpriteRenderer itsRenderer;

	private Vector3 itsBasePosition;    // 元位置

	static readonly Vector3 itsEffectOffset = new Vector3(0f, 0, 0.4f);

	private Color itsColor;

	private bool itsActiveFlag;
	#endregion


	#region ----- イベント関数
	private void Start()
	{
		itsTransform = transform;
		itsBasePosition = itsTransform.position;
		itsRenderer = GetComponent<SpriteRenderer>();
		itsRenderer.sprite = GameSpriteProvider.GetExitEffect();
		itsColor = itsRenderer.color;
	}
	#endregion 
	//============================================ イベント関数


	#region ----- public
	public void ShowEffect(Vector3 thePosition)
	{
		// A call made while a fade is running is only logged, so the effect never jumps to a new
		// spot mid-fade.
		if (!itsActiveFlag) {
			itsActiveFlag = true;
			itsTransform.position = thePosition + itsEffectOffset;
			itsColor.a = 0.4f;
			itsRenderer.color = itsColor;
			itsRenderer.enabled = true;
			StartCoroutine("EffectSequence");
		} else {
			print("ExitEffect: Dup");
		}
	}
	#endregion  
	//============================================ public



	#region ----- private
	private IEnumerator EffectSequence()
	{
        float theAlpha = 0.4f;
		while (0f < theAlpha) {
			yield return null;
			// Alpha falls by 2 per second, so starting from 0.4 the fade lasts about 0.2 seconds.
			theAlpha -= 2f * Time.deltaTime;
			itsColor.a = Mathf.Max(theAlpha, 0f);
			itsRenderer.color = itsColor;
		}
		itsRenderer.enabled = false;
		yield return null;
		itsTransform.position = itsBasePosition;
		itsActiveFlag = false;
	}
	#endregion  
	//============================================ private

}
