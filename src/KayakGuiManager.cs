/*
 * Runs the ready and go banners as a small two-level state machine. setRoundReady or setRoundGo
 * selects a stage with detail READY. Update then starts that stage once and switches the detail to
 * RUN, so later Updates do nothing. nextStep advances the stage and tells KayakManager to move to
 * ROUND_GO or ROUND_SHOT.
 */
using UnityEngine;

public class KayakGuiManager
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
		GUI_SD_READY = 0,
		GUI_SD_RUN,
		GUI_SD_MAX
	}
	
	KayakMain _kayakMain;
	KayakManager _kayakManager;
	
	GuiState guiState;
	GuiStateDetale guiStateDetale;
	
	public KayakGuiManager()
	{
		// Needs a KayakStarter object with a KayakMain component in the scene when constructed.
		GameObject starter = GameObject.Find("KayakStarter");
      	_kayakMain = starter.GetComponent<KayakMain>();
		_kayakManager = starter.GetComponent<KayakMain>().getManager();		
	}
	
	public void nextStep()
	{
		// Resetting the detail to READY lets the next Update act on the new stage; in READY_E that
		// Update only sets the detail to RUN.
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
		
		switch (getGuiState())
		{
		case GuiState.GUI_S_READY_S:
			setGuiState(GuiState.GUI_S_READY_E);
			Debug.Log("nextStep : " + getGuiState());
			_kayakManager.setState(GGameState.ROUND_GO);
			break;
			
		case GuiState.GUI_S_READY_E:
			break;
		
		case GuiState.GUI_S_GO_S:
			_kayakManager.setState(GGameState.ROUND_SHOT);		
			setGuiState(GuiState.GUI_S_RUN_S);
			break;
		
		case GuiState.GUI_S_GO_E:
			
		break;
		
		case GuiState.GUI_S_RUN_S:
			break;
		}
	}

  	public void Update() 
	{
		// RUN means the current stage has already been started, so nothing repeats until the
		// detail is reset.
		if (guiStateDetale == GuiStateDetale.GUI_SD_RUN)
		{
			return;
		}
		
      	switch (getGuiState())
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
	
	public void setRoundReady()
	{
		setGuiState(GuiState.GUI_S_READY_S);
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	} 
	
	public void setRoundGo()
	{
		setGuiState(GuiState.GUI_S_GO_S);
		guiStateDetale = GuiStateDetale.GUI_SD_READY;
	}   
	
    private void startRoundReady() 
	{
		Debug.Log("Ready - start");
		Display_Util.Show_FontUI("font_ready");
		// Asks KayakMain for the next GUI step after 2 seconds; the go banner uses 0.5 seconds.
		_kayakMain.nextGuiStep(2.0f);
	}
	
    private void finishRoundReady() 
	{
		GameObject ready = GameObject.Find("ready");
		UIButton __ready = ready.GetComponent<UIButton>();
		__ready.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		_kayakMain.nextGuiStep(2.0f);
	}
	
    public void startRoundGo() 
	{
		Debug.Log("Go - start");
		Display_Util.Show_FontUI("font_go");
		_kayakMain.nextGuiStep(0.5f);
	}
	
    private void finishRoundGo() 
	{
		GameObject go = GameObject.Find("go");
		UIButton __go = (UIButton)go.GetComponent(typeof(UIButton));
		__go.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		
		_kayakMain.nextGuiStep(2.0f);

	}
	
	
	void setGuiState(GuiState _state)
	{
		guiState = _state;
	}
	
	GuiState getGuiState()
	{
		return guiState;
	}
	
}
