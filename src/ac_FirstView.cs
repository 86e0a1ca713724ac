/*
 * Runs the gender-choice screen. Start finds the sound manager, the flow manager and five buttons
 * by scene name, then wires the buttons to call this script's methods by name. The gender buttons
 * write the choice into the shared Avatar and ask the flow manager to advance. The _isReady gate
 * lets only one advance happen until the panels are brought forward again. The home button is
 * hidden and ignored while no slot has been created.
 */
using UnityEngine;


public class ac_FirstView : MonoBehaviour {

	AddCharacterMgmt		_addCharacterMgmt;

	UIButton _btnMan;
	UIButton _btnWoman;
	UIButton _btnManDummy;
	UIButton _btnWomanDummy;
	UIButton _btnHome;


	//잠금을 걸어준다.
	bool	_isReady;


	void Start () {

		// The lookup runs only while the shared reference is unset, so an earlier scene's sound
		// manager is reused.
		if(BaseGame.sound == null)
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}

		// GameObject.Find returns null for a missing object, and the GetComponent call on it then
		// throws NullReferenceException.
		_addCharacterMgmt = GameObject.Find("AddCharacterMgmt").GetComponent<AddCharacterMgmt>();
		
		_btnMan		= GameObject.Find("button_man").GetComponent<UIButton>();
		_btnWoman	= GameObject.Find("button_woman").GetComponent<UIButton>();
		_btnManDummy		= GameObject.Find("man_dummy").GetComponent<UIButton>();
		_btnWomanDummy	= GameObject.Find("woman_dummy").GetComponent<UIButton>();
		_btnHome	= GameObject.Find("btn_home").GetComponent<UIButton>();

		// The buttons call methods by the string names below, so renaming those methods breaks the
		// buttons without a compile error.
		_btnMan.scriptWithMethodToInvoke		= this;
		_btnWoman.scriptWithMethodToInvoke	= this;
		_btnManDummy.scriptWithMethodToInvoke		= this;
		_btnWomanDummy.scriptWithMethodToInvoke	= this;
		_btnHome.scriptWithMethodToInvoke	= this;

		_btnMan.methodToInvoke		= "OnButtonToMan";
		_btnWoman.methodToInvoke		= "OnButtonToWoman";
		_btnManDummy.methodToInvoke		= "OnButtonToMan";
		_btnWomanDummy.methodToInvoke		= "OnButtonToWoman";
		_btnHome.methodToInvoke= "OnButtonToHome";

		_isReady = true;

		DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE,0.1f);

		// OnButtonToHome repeats this check, so the home action is blocked even if the button is
		// shown.
		if ( GameSaveLoad.instance.Get_Data().slotCreateCount <= 0 )
			_btnHome.Hide(true);

	}


	void Update () {
	
		
	}

	void NextView(){

		// Makes repeated presses advance only once until panelBringInForward sets the flag again.
		if ( !_isReady ) return;
		_addCharacterMgmt.NextView();

		_isReady = false;
	}

	#region Transition

	public void panelBringInForward(){

		_isReady = true;

		ObjectTools.panelBringInForward("FirstView");
		ObjectTools.panelBringInForward("button_man_panel");
		ObjectTools.panelBringInForward("man_dummy_panel");
		ObjectTools.panelBringInForward("button_woman_panel");
		ObjectTools.panelBringInForward("woman_dummy_panel");

		ResetChoice();
	}

	public void panelpanelDismissBack(){

		_isReady = false;

		ObjectTools.panelDismissBack( "FirstView" );
		ObjectTools.panelDismissBack( "button_man_panel" );
		ObjectTools.panelDismissBack( "man_dummy_panel" );
		ObjectTools.panelDismissBack( "button_woman_panel" );
		ObjectTools.panelDismissBack( "woman_dummy_panel" );
	}

	#endregion

	#region Send
	public void OnButtonToMan(){
		
		// The gender is written even when NextView ignores the press because the gate is closed.
		Avatar.instance()._isMan = true;

		NextView();
		
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void OnButtonToWoman(){
		
		Avatar.instance()._isMan = false;
		
		NextView();

		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

	}

	public void OnButtonToHome(){

		if ( GameSaveLoad.instance.Get_Data().slotCreateCount <= 0 ) return;

		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

		Util.Set_LoadLevel("menu_main");
	}


	#endregion

	//reset!
	void ResetChoice(){
		// Clear resets only on its first ever call, so returning to this screen keeps the earlier
		// choices.
		Avatar.instance().Clear();
	}
}
