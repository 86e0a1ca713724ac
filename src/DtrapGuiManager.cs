/*
 * Runs the on-screen ready and go cues as a small state machine. guiState holds the current step,
 * and guiStateDetale gates Update so each step's start action runs once. nextStep moves to the
 * following step and tells DtrapManager which game state to enter. A round goes from setRoundReady
 * to "font_ready" and ROUND_GO, then from setRoundGo to "font_go" and ROUND_SHOT, ending in
 * GUI_S_RUN_S.
 */
using UnityEngine;

public class DtrapGuiManager
{
	public enum GuiState
	{
		GUI_S_EMPTY = 0,
		GUI_S_READY_S,
		GUI_S_READY_E,
		GUI_S_GO_S,
		GUI_S_GO_E,
		GUI_S_RUN_S,
		GUI_S_BUSY,
		GUI_S_MAX
	}
	
	public enum GuiStateDetale
	{
		GUI_SD_READY,
		GUI_SD_RUN,
		GUI_SD_MAX
	}

	private		DtrapMain		_dtrapMain;
	private		DtrapManager	_dtrapManager;
	private		GuiState		guiState;
	private		GuiStateDetale	guiStateDetale;
	
	/// <summary>
	/// A GameObject named "DtrapStarter" that carries DtrapMain must exist when this is
	/// constructed.
	/// </summary>
	public DtrapGuiManager()
	{
		GameObject gameobj = 	GameObject.Find("DtrapStarter");
		_dtrapMain = gameobj.GetComponent<DtrapMain>();
		_dtrapManager = gameobj.GetComponent<DtrapMain>().getManager();
	}
	
	public	void nextStep()
	{
		// Resetting the gate to READY lets the next Update act on the new step.
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
		switch(getGuiState())
		{
		case GuiState.GUI_S_READY_S:
			setGuiState(GuiState.GUI_S_READY_E);
			Debug.Log("nextStep : " + getGuiState());
			_dtrapManager.setState(GGameState.ROUND_GO);
			break;
		case GuiState.GUI_S_READY_E:
			break;
		case GuiState.GUI_S_GO_S:
			setGuiState(GuiState.GUI_S_GO_E);
			_dtrapManager.setState(GGameState.ROUND_SHOT);
			// GO_E is passed through within this one call, so the step ends in RUN_S, where
			// neither nextStep nor Update does anything.
			setGuiState(GuiState.GUI_S_RUN_S);
			break;
		case GuiState.GUI_S_GO_E:
			break;
		case GuiState.GUI_S_RUN_S:
			break;
		}
	}
	
	public	void Update()
	{
		// RUN means the current step's action has already run; Update waits until setRoundReady,
		// setRoundGo or nextStep reopens the gate.
		if(guiStateDetale == GuiStateDetale.GUI_SD_RUN){ return;	}
		switch(getGuiState())
		{
		case GuiState.GUI_S_READY_S:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			startRoundReady();
			break;
		case GuiState.GUI_S_READY_E:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			break;
		case GuiState.GUI_S_GO_S:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			startRoundGo();
			break;
		case GuiState.GUI_S_GO_E:
			guiStateDetale = GuiStateDetale.GUI_SD_RUN;
			break;
		}
	}
	
	public	void	setRoundReady()
	{
		setGuiState(GuiState.GUI_S_READY_S);	// 우선 ready 상태로..
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	}

	public	void	setRoundGo()
	{
		setGuiState(GuiState.GUI_S_GO_S);
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	}
	
	
	
	private		void	startRoundReady()
	{
		Debug.Log("Ready - start");
		Display_Util.Show_FontUI("font_ready");
		_dtrapMain.nextGuiStep();
	}
	
	/// <summary>
	/// Re-enables the "ready" button, then hands control back to DtrapMain.
	/// </summary>
	private		void	finishRoundReady()
	{
		// ready 연출 끝나고

		GameObject	obj = GameObject.Find("ready");
		UIButton button = obj.GetComponent<UIButton>();
		button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		
		// dtrapMain로 제어권을 넘긴다.
		_dtrapMain.nextGuiStep();
	}
	
	public	void	startRoundGo()
	{
		Debug.Log("Go - start");
		Display_Util.Show_FontUI("font_go");
		_dtrapMain.nextGuiStep();
	}
	
	private	void	finishRoundGo()
	{
		GameObject	obj = GameObject.Find("go");
		UIButton button = (UIButton)obj.GetComponent(typeof(UIButton));
		button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		// dtrapMain로 제어권을 넘긴다.
		_dtrapMain.nextGuiStep();
	}
	
	private		void	setGuiState(GuiState _state)
	{	guiState = _state;					}
	
	private		GuiState	getGuiState()
	{	return guiState;	}
}
