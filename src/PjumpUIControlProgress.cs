/*
 * Drives a guide panel with a progress bar for a hold phase followed by a release phase. Start
 * caches the panel, the bar, a position marker and four toggle buttons. It puts the two
 * success-range markers into an endless pulse of scale and fade, then hides them and the marker.
 * Callers switch phases with BeginJumpPushProgress (bar at 0) and BeginJumpReleaseProgress (bar at
 * 1) and feed the bar through UpdateProgressBar. The marker follows the bar until
 * SetJumpPushMarking freezes it, and ShowVisible returns to the hold phase each time the panel is
 * shown.
 */
using UnityEngine;


/// <summary>
/// ハイジャンプ UI操作ガイド
/// </summary>
public class PjumpUIControlProgress : MonoBehaviour
{
	protected bool _isVisible = false;
	/// <summary>
	/// Once true, UpdateProgressBar stops moving the marker, so it stays where the bar was when
	/// SetJumpPushMarking was first called.
	/// </summary>
	protected bool _isSetJumpPushMarking = false;
	
	protected UIPanel _progressPanel;
	protected UIProgressBar _progressBar;
	protected UIStateToggleBtn _progressPos;
	protected UIStateToggleBtn _holdTargetTBtn;
	protected UIStateToggleBtn _holdSucceedRangeTBtn;
	protected UIStateToggleBtn _releaseTargetTBtn;
	protected UIStateToggleBtn _releaseSucceedRangeTBtn;
	
	public PjumpUIControlProgress()
	{
	}
//*************************************************************************
//	MonoBehaviourDerived
//*************************************************************************
	void Start()
	{
		
		_progressPanel = CommonMisc.GetComponent<UIPanel>("ControlUIProgressPanel");
		_progressBar   = CommonMisc.GetComponent<UIProgressBar>("ControlProgress");
		_progressPos = CommonMisc.GetComponent<UIStateToggleBtn>(_progressBar.gameObject, "ProgressPos");
		_holdTargetTBtn      = CommonMisc.GetComponent<UIStateToggleBtn>("HoldControlTarget");
		_holdSucceedRangeTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("HoldSucceedRange");
		_releaseTargetTBtn   = CommonMisc.GetComponent<UIStateToggleBtn>("ReleaseControlTarget");
		_releaseSucceedRangeTBtn = CommonMisc.GetComponent<UIStateToggleBtn>("ReleaseSucceedRange");
		
		// Each range marker grows to 1.4 times in x and y and fades toward alpha 0.2, ping-ponging
		// every 0.4 seconds forever.
		iTween.ScaleTo(_holdSucceedRangeTBtn.gameObject, iTween.Hash(
			"scale", new Vector3(1.4f, 1.4f, 1.0f),
			"time", 0.4f,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.linear));
		iTween.FadeTo(_holdSucceedRangeTBtn.gameObject, iTween.Hash(
			"alpha", 0.2f, 
			"looptype", iTween.LoopType.pingPong,
			"time", 0.4f));
			
		iTween.ScaleTo(_releaseSucceedRangeTBtn.gameObject, iTween.Hash(
			"scale", new Vector3(1.4f, 1.4f, 1.0f),
			"time", 0.4f,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.linear));
		iTween.FadeTo(_releaseSucceedRangeTBtn.gameObject, iTween.Hash(
			"alpha", 0.2f, 
			"looptype", iTween.LoopType.pingPong,
			"time", 0.4f));
		
		// Kept hidden until a phase shows one of them; ShowVisible and the Begin methods switch
		// them.
		_holdSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
		_releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
		
		_progressPos.gameObject.SetActiveRecursively(false);
	}
	
//*************************************************************************
//	Public
//*************************************************************************

	public void ShowVisible(bool isVisible)
	{
		// Only a change of visibility does anything, so showing a panel that is already shown does
		// not reset the phase.
		if (_isVisible == isVisible)
		{
			return;
		}
		_isVisible = isVisible;
		
		
		if (isVisible == true)
		{
			// 目印を一度消す
			_isSetJumpPushMarking = false;
			_progressPos.gameObject.SetActiveRecursively(false);
			
			// 押していないのを先に，押されたら戻ってくる
			_holdTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_OFF);
			_holdSucceedRangeTBtn.gameObject.SetActiveRecursively(true);
			
			_releaseTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_ON);
			_releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
			
			// The flag was cleared above, so this also moves the hidden marker back to the bar's
			// start.
			UpdateProgressBar(0.0f);
			
			CommonMisc.TransitionStart(_progressPanel, UIPanelManager.SHOW_MODE.eSHOW_DISPLAY);
		}
		else
		{
			CommonMisc.TransitionStart(_progressPanel, UIPanelManager.SHOW_MODE.eSHOW_FADE_OUT);
		}
	}
	
	//　ジャンプ押した時だけ設定
	public void SetJumpPushMarking()
	{
		// 一回だけ
		if (_isSetJumpPushMarking == false)
		{
			// Only the first call shows the marker; later calls just keep the flag set.
			_progressPos.gameObject.SetActiveRecursively(true);
		}
	
		_isSetJumpPushMarking = true;
	}
	
	// ジャンプ
	public void BeginJumpPushProgress()
	{
		// Same settings as the show path in ShowVisible, but the marker flag is left alone, so a
		// marker already placed stays frozen.
		_holdTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_OFF);
		_holdSucceedRangeTBtn.gameObject.SetActiveRecursively(true);
		_releaseTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_ON);
		_releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
		
		UpdateProgressBar(0.0f);
	}
	// リリース
	public void BeginJumpReleaseProgress()
	{
		// Mirror of the hold phase: hold target on, release target off, only the release range
		// shown, and the bar filled to 1.
		_holdTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_ON);
		_holdSucceedRangeTBtn.gameObject.SetActiveRecursively(false);
		_releaseTargetTBtn.SetToggleState((int)EToggleBtnState.TOGGLE_OFF);
		_releaseSucceedRangeTBtn.gameObject.SetActiveRecursively(true);
		
		UpdateProgressBar(1.0f);
	}
	
	/// <summary>
	/// Sets the marker's local x to the bar width times the value read back from the bar, keeping y
	/// and z. With width 200 and value 0.25 it sits at 50.
	/// </summary>
	public void UpdateProgressBar(float value)
	{
		_progressBar.Value = value;
		if (_isSetJumpPushMarking == false)
		{
			Vector3 localPos = _progressPos.transform.localPosition;
			localPos.x = _progressBar.width * _progressBar.Value;
			_progressPos.transform.localPosition = localPos;
			
		}
	}
}
