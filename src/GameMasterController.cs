using System.Collections;
using UnityEngine;

public class GameMasterController : MonoBehaviour {
	#region ----------Inspector
	public HighscoreGroupMotor itsHighscore;
	public GameFieldController itsGameField;
	public UiButtonSwitcher itsStartButton;
	public UiButtonSwitcher itsQuitButton;
	public UiButtonSwitcher itsHelpButton;
	public UiButtonSwitcher itsEasyModeButton;
	public UiButtonSwitcher itsAudioButton;
	public UiButtonSwitcher itsWinSizeButton;
	public SettingManager itsSettingManager;
	public HelpManager itsHelpManager;
	#endregion


	#region ----------Field
	private bool itsBusyFlag = true;
	#endregion  
	//============================================ Field



	#region ----- イベント関数
	// Use this for initialization
	private void Start()
	{
		itsGameField.SetDelegate(GameCleard);
		itsSettingManager.SetDelegate(DialogClosed);
		itsHelpManager.SetDelegate(DialogClosed);

		StartCoroutine("OpeningSequence");
	}


#if !UNITY_EDITOR
	// Update is called once per frame
	private void Update() {
		if (Input.GetKey(KeyCode.Escape)) {
			itsGameField.GameAbort();
		}
	}
#endif
	#endregion  
	//============================================ イベント関数



	#region ----- 入り口・出口 public
	//--------------------
	private IEnumerator OpeningSequence()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<MouseClickDispatcher>().SetActive(true);
		BusyOut();
	}

	//--------------------
	public void CommandStart()
	{
		if (!itsBusyFlag) {
			BusyIn();
			StartCoroutine("GameStartSequence");
		}
	}

	// ButtonState
	private IEnumerator GameStartSequence()
	{
		yield return null;
		ButtonOut();
		yield return new WaitForSeconds(0.2f);
		itsHighscore.HideHighscore();
		yield return new WaitForSeconds(0.3f);
		itsGameField.GameStart();
	}

	//--------------------
	public void CommandSetting(int theItem)
	{
		if (!itsBusyFlag) {
			BusyIn();
			StartCoroutine("SettingSequence", theItem);
		}
	}

	// ButtonState
	private IEnumerator SettingSequence(int theItem)
	{
		yield return null;
		ButtonOut();
		yield return null;
		switch (theItem) {
			case 0:
				itsSettingManager.OpenSetting(0);
				break;
			case 1:
				itsSettingManager.OpenSetting(1);
				break;
			case 2:
				itsSettingManager.OpenSetting(2);
				break;
			default:
				BusyOut();
				break;
		}
	}
	//--------------------
	public void CommandHelp()
	{
		if (!itsBusyFlag) {
			BusyIn();
			StartCoroutine("HelpSequence");
		}
	}

	// ButtonState
	private IEnumerator HelpSequence()
	{
		yield return null;
		ButtonOut();
		yield return null;
		itsHelpManager.OpenHelp();
	}

	//--------------------
	public void CommandQuit()
	{
		if (!itsBusyFlag) {
			BusyIn();
			StartCoroutine("QuitSequence");
		}
	}

	//--------------------
	private void GameCleard()
	{
		StartCoroutine("GameClearSequence");
	}

	//--------------------
	private void DialogClosed()
	{
		StartCoroutine("DialogClosedSequence");
	}
	#endregion  
	//============================================ 入り口・出口 public



	#region ----- 本体 private
	// ButtonState
	private IEnumerator QuitSequence()
	{
		yield return null;
		ButtonOut();
		yield return new WaitForSeconds(0.5f);
		if (Application.isEditor) {
			print("QUIT");
		} else {
			Application.Quit();
		}
	}

	// ゲームクリアシーケンス
	private IEnumerator GameClearSequence()
	{
		yield return new WaitForSeconds(0.5f);
		AudioClipPlayer.PlayClear();
		itsHighscore.ShowHighscore();
		yield return new WaitForSeconds(0.1f);
		BusyOut();
	}
	//--------------------
	// ダイアログ終了
	private IEnumerator DialogClosedSequence()
	{
		yield return null;
		BusyOut();
	}
	#endregion  
	//============================================ private



	#region ----- ボタン制御 private
	private void BusyIn()
	{
		itsBusyFlag = true;
	}
	private void ButtonOut()
	{
		itsStartButton.SetInteractable(false);
		itsQuitButton.SetInteractable(false);
		itsHelpButton.SetInteractable(false);
		itsEasyModeButton.SetInteractable(false);
		itsAudioButton.SetInteractable(false);
		itsWinSizeButton.SetInteractable(false);
	}
	private void BusyOut()
	{
		itsBusyFlag = false;
		itsStartButton.SetInteractable(true);
		itsQuitButton.SetInteractable(true);
		itsHelpButton.SetInteractable(true);
		itsEasyModeButton.SetInteractable(true);
		itsAudioButton.SetInteractable(true);
		itsWinSizeButton.SetInteractable(true);
	}
	#endregion  
	//============================================ ボタン制御 private

}
