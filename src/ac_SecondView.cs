/*
 * Drives the second step of character creation: four sub-views (face, hair, country, stat) shown
 * one at a time, with _sv_state as the shared cursor. Start finds the scene objects, and
 * ResetChoice wires every grid and tab button to a handler on this component by method name. Next,
 * Back and the tabs move _sv_state, hide the old panel and show the new one through ShowStateView,
 * which re-applies the avatar's stored choice and tells AddCharacterMgmt where to place the body.
 * Stat buttons record the main stat on Avatar, and Update eases the six bars toward 250 for that
 * stat and 200 for the rest. Leaving past the last or first view hands control to
 * AddCharacterMgmt.
 */
using UnityEngine;

public class ac_SecondView : MonoBehaviour
{
	private ac_scroll_list _scroll_list;
	private AddCharacterMgmt _addCharacterMgmt;
	private	UIButton	_btnBack;
	private	UIButton	_btnNext;
	private	UIButton	_btnTabHair;
	private	UIButton	_btnTabFace;
	private	UIButton	_btnTabCountry;
	private	UIButton	_btnTabStat;
	private UIButton[,] _btnFace;
	private UIButton[,] _btnHair;
	private UIButton[] _btnStat;
	private UIButton[] _btnStatCheck;
	
	private UISlider[] _slider;
	private SpriteText[] _stat_texts;
	private SpriteText[] _stat_title;
	
	private UIStateToggleBtn _btnPreferential_1;
	private UIStateToggleBtn _btnPreferential_2;
	
	/// <summary>
	/// Gate for NextView and PrevView: set by Start and panelBringInForward, cleared after one
	/// hand-off to AddCharacterMgmt so a second press cannot advance the manager twice;
	/// OnButtonToNext and OnButtonToBack also return early while it is false.
	/// </summary>
	private bool _isReady;
	/// <summary>
	/// Current sub-view, written by NextStep, BackStep and the four tab handlers; the panel show
	/// and dismiss methods reset it to FACE_VIEW.
	/// </summary>
	private AC_SecondState _sv_state;
	/// <summary>
	/// True until the player picks a stat. While true, UpdateStat and SetMainStat force the index
	/// to -1, and OnButtonToNext on the stat view shows a popup instead of moving on. Only the six
	/// stat handlers clear it.
	/// </summary>
	private bool _IsShowTitle = true;
	
	void Start()
	{
		if(null == BaseGame.sound)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		
		_addCharacterMgmt = GameObject.Find("AddCharacterMgmt").GetComponent<AddCharacterMgmt>();
		
		_btnBack = GameObject.Find("button_back").GetComponent<UIButton>();
		_btnNext = GameObject.Find("button_next").GetComponent<UIButton>();
		
		_btnTabFace = GameObject.Find("sm_tab_face").GetComponent<UIButton>();
		_btnTabHair = GameObject.Find("sm_tab_hair").GetComponent<UIButton>();
		_btnTabCountry = GameObject.Find("sm_tab_country").GetComponent<UIButton>();
		_btnTabStat = GameObject.Find("sm_tab_stat").GetComponent<UIButton>();
		
		_scroll_list = GameObject.Find("scroll_list").GetComponent<ac_scroll_list>();
		
		// The arrays are allocated here, before ResetChoice fills them and UpdateStat(-1) reads
		// the stat buttons and texts, so this order must stay.
		_btnFace = new UIButton[3,3];
		_btnHair = new UIButton[3,3];
		_btnStat = new UIButton[6];
		_btnStatCheck = new UIButton[6];
		
		_slider = new UISlider[6];
		
		_stat_texts = new SpriteText[6];
		_stat_title = new SpriteText[3];
		
		_IsShowTitle = true;
		ResetChoice();
		UpdateStat(-1);
		_isReady = true;
	}
	
	/// <summary>
	/// Clears the avatar, then binds each face and hair cell, stat button, and nav and tab button
	/// to handlers by method name, and resets all six stat texts to 200. Child objects are named by
	/// row and column: for i=1, j=2 the name is (2*10)+3 = "23", the cell goes into [2,1] and gets
	/// face_str[2+1*3] = "OnFace23".
	/// </summary>
	public void ResetChoice()
	{
		string[] face_str = new string[]{ 
			"OnFace11", "OnFace12", "OnFace13",
				"OnFace21", "OnFace22", "OnFace23",
				"OnFace31", "OnFace32", "OnFace33"};
		
		Avatar.instance().Clear();
		
		GameObject g_face = GameObject.Find("g_face");
		// Offsets the decoration sprite states by 9 for a non-male avatar, so cells show states 0
		// to 8 or 9 to 17; the hair grid below reuses the same offset.
		int face_increment = 0;
		if( Avatar.instance()._isMan == true )
		{
			face_increment = 0;
		}
		else
		{
			face_increment = 1;
		}
		for(int i=0; i<3; ++i)
		{
			for(int j=0; j<3; ++j)
			{
				GameObject p_face = ObjectTools.findChild(g_face, ""+((i+1)*10 + j + 1));
				GameObject g_prefab = ObjectTools.findChild(p_face, "face_prefab");
				
				// Arrays are indexed [column, row], matching the j + i*3 index used by
				// SelectedToFace and SelectedToHair.
				_btnFace[j,i] = ObjectTools.findChild(g_prefab, "5_empty_cell").GetComponent<UIButton>();
				_btnFace[j,i].scriptWithMethodToInvoke = this;
				_btnFace[j,i].methodToInvoke = face_str[j+i*3];
				
				UIStateToggleBtn state = ObjectTools.findChild(g_prefab, "9_deco_cell").GetComponent<UIStateToggleBtn>();
				state.SetState(face_increment * 9 + j + i*3);
			}
		}
		
		string[] hair_str = new string[]{ 
			"OnHair11", "OnHair12", "OnHair13",
				"OnHair21", "OnHair22", "OnHair23",
				"OnHair31", "OnHair32", "OnHair33"};
		g_face = GameObject.Find("g_hair");
		for(int i=0; i<3; ++i)
		{
			for(int j=0; j<3; ++j)
			{
				GameObject p_face = ObjectTools.findChild(g_face, ""+((i+1)*10 + j + 1));
				GameObject g_prefab = ObjectTools.findChild(p_face, "hair_prefab");
				
				_btnHair[j,i] = ObjectTools.findChild(g_prefab, "5_empty_cell").GetComponent<UIButton>();
				_btnHair[j,i].scriptWithMethodToInvoke = this;
				_btnHair[j,i].methodToInvoke = hair_str[j+i*3];
				
				UIStateToggleBtn state = ObjectTools.findChild(g_prefab, "9_deco_cell").GetComponent<UIStateToggleBtn>();
				state.SetState(face_increment * 9 + j + i*3);
			}
		}
		
		string[] method_stat = new string[]{ 
			"OnButtonToStrenght", "OnButtonToBalance", "OnButtonToAgility",
				"OnButtonToAccuracy", "OnButtonToFlexibility", "OnButtonToMentality"};
		
		string[] stat_btn_object = new string[]{
			"btn_strenght", "btn_balance", "btn_agility", 
				"btn_accuracy", "btn_flexibility", "btn_mentality"};
		
		g_face = GameObject.Find("g_stat");
		for(int i=0; i<6; ++i)
		{
			_btnStat[i] = ObjectTools.findChild(g_face, stat_btn_object[i]).GetComponent<UIButton>();
			_btnStat[i].scriptWithMethodToInvoke = this;
			_btnStat[i].methodToInvoke = method_stat[i];
			// Check marks are found by position, check_0 to check_5, in the same order as the stat
			// buttons and method names above.
			_btnStatCheck[i] = ObjectTools.findChild(g_face, "check_" + i).GetComponent<UIButton>();
		}
		
		string[] stat_text_object = new string[]{ "0_stat_title", "1_stat_first", "1_stat_second" };
		for(int i=0; i<3 ;++i)
		{
			_stat_title[i] = ObjectTools.findChild(g_face, stat_text_object[i]).GetComponent<SpriteText>();
		}
		
		_btnPreferential_1 = GameObject.Find("sm_Preferential_1").GetComponent<UIStateToggleBtn>();
		_btnPreferential_2 = GameObject.Find("sm_Preferential_2").GetComponent<UIStateToggleBtn>();
		
		
		string[] proBarname = new string[]{
			"strenght_slider", "balance_slider", "agility_slider",
				"accuracy_slider", "flexibility_slider", "mentality_slider"};
		
		for(int i=0; i<6 ;++i)
		{
			_slider[i] = GameObject.Find(proBarname[i]).GetComponent<UISlider>();
			_stat_texts[i] = GameObject.Find("text_" + i).GetComponent<SpriteText>();
			_stat_texts[i].Text = "200";
		}
		
		_btnBack.scriptWithMethodToInvoke = this;
		_btnNext.scriptWithMethodToInvoke = this;
		
		_btnBack.methodToInvoke = "OnButtonToBack";
		_btnNext.methodToInvoke = "OnButtonToNext";
		
		_btnTabFace.scriptWithMethodToInvoke = this;
		_btnTabHair.scriptWithMethodToInvoke = this;
		_btnTabCountry.scriptWithMethodToInvoke = this;
		_btnTabStat.scriptWithMethodToInvoke = this;
		
		_btnTabFace.methodToInvoke = "OnButtonToFace";
		_btnTabHair.methodToInvoke = "OnButtonToHair";
		_btnTabCountry.methodToInvoke = "OnButtonToCountry";
		_btnTabStat.methodToInvoke = "OnButtonToStat";
		
		// 각 c영역으로 이동합니다.
		_addCharacterMgmt.SetBodyTransform( _sv_state );
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		Update_Progress();
	}
	
	/// <summary>
	/// Advances face, hair, country, stat and places the body for the new view. The current panel
	/// is hidden unless it is the stat view; from stat it wraps to FACE_VIEW and returns false
	/// without moving the body, telling OnButtonToNext to hand off to AddCharacterMgmt.
	/// </summary>
	private bool NextStep()
	{
		if(_sv_state != AC_SecondState.STAT_VIEW)
			ShowStateView(false);
		
		switch(_sv_state)
		{
		case AC_SecondState.FACE_VIEW :
			_sv_state = AC_SecondState.HAIR_VIEW;
			break;
		case AC_SecondState.HAIR_VIEW :
			_sv_state = AC_SecondState.COUNTRY_VIEW;
			break;
		case AC_SecondState.COUNTRY_VIEW :
			_sv_state = AC_SecondState.STAT_VIEW;
			break;
		case AC_SecondState.STAT_VIEW :
			_sv_state = AC_SecondState.FACE_VIEW;
			return false;
		}
		_addCharacterMgmt.SetBodyTransform( _sv_state );
		return true;
	}
	
	/// <summary>
	/// Reverse of NextStep. On the face view it returns false without hiding anything, so
	/// OnButtonToBack can hand off to the previous screen; otherwise it hides the current panel,
	/// steps back one view and places the body.
	/// </summary>
	private bool BackStep()
	{
		if(_sv_state != AC_SecondState.FACE_VIEW)
			ShowStateView(false);
		switch(_sv_state)
		{
		case AC_SecondState.FACE_VIEW :
			return false;
		case AC_SecondState.HAIR_VIEW :
			_sv_state = AC_SecondState.FACE_VIEW;
			break;
		case AC_SecondState.COUNTRY_VIEW :
			_sv_state = AC_SecondState.HAIR_VIEW;
			break;
		case AC_SecondState.STAT_VIEW :
			_sv_state = AC_SecondState.COUNTRY_VIEW;
			break;
		}
		_addCharacterMgmt.SetBodyTransform( _sv_state );
		return true;
	}
	
	private void NextView()
	{
		if(_isReady == false)
			return;
		_addCharacterMgmt.NextView();
		_isReady = false;
	}
	
	private void PrevView()
	{
		if(_isReady == false)
			return;
		_addCharacterMgmt.PrevView();
		_isReady = false;
	}
	
	private void ShowStateView(bool isShow)
	{ 
		if( isShow == true ) {
			// Animation states are taken as the view's enum value plus one, so this relies on the
			// two enums keeping matching order.
			AC_AnimationState an_state = (AC_AnimationState)((int)_sv_state + 1);
			_addCharacterMgmt.SetAnimation( an_state );
		}
		
		switch(_sv_state)
		{
		case AC_SecondState.FACE_VIEW :
			if(isShow == true)
				ObjectTools.panelBringInForward("g_face");
			else
				ObjectTools.panelDismissBack("g_face");
			break;
		case AC_SecondState.HAIR_VIEW :
			if(isShow == true)
				ObjectTools.panelBringInForward("g_hair");
			else
				ObjectTools.panelDismissBack("g_hair");
			break;
		case AC_SecondState.COUNTRY_VIEW :
			if(isShow == true)
				ObjectTools.panelBringInForward("g_country");
			else
				ObjectTools.panelDismissBack("g_country");
			break;
		case AC_SecondState.STAT_VIEW :
			if(isShow == true)
				ObjectTools.panelBringInForward("g_stat");
			else
				ObjectTools.panelDismissBack("g_stat");
			break;
		default :
			break;
		}
		
		// Re-applies the stored choice only after the panel is shown, so returning to a view
		// highlights what the avatar already has.
		if(isShow == true)
			DisplaySelected();
	}
	
	/// <summary>
	/// Marks the one cell whose j + i*3 equals idx_ as selected and the rest as normal, then
	/// changes the model's face; an index outside 0 to 8 leaves every cell normal but is still
	/// passed on.
	/// </summary>
	private void SelectedToFace(int idx_)
	{
		for(int i=0; i<3 ;++i)
		{
			for(int j=0; j<3; ++j)
			{
				if((j + i*3) == idx_)
				{
					_btnFace[j,i].SetControlState(UIButton.CONTROL_STATE.SELECTED);
				}
				else
				{
					_btnFace[j,i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
		
		_addCharacterMgmt.change_face( idx_ );
	}
	
	/// <summary>
	/// Same highlighting as SelectedToFace but leaves the model alone; ChangeHair changes the hair.
	/// </summary>
	private void SelectedToHair(int idx_)
	{
		for(int i=0; i<3; ++i)
		{
			for(int j=0; j<3; ++j)
			{
				if((j + i*3) == idx_)
				{
					_btnHair[j,i].SetControlState(UIButton.CONTROL_STATE.SELECTED);
				}
				else
				{
					_btnHair[j,i].SetControlState(UIButton.CONTROL_STATE.NORMAL);
				}
			}
		}
	}
	
	/// <summary>
	/// Shows a check and the text 250 for the chosen stat, and the stat button with 200 for the
	/// other five. While the title is shown, or for a negative index, all six show their buttons
	/// and 200. For example, idx 2 hides button 2, shows check_2 and sets text_2 to 250.
	/// </summary>
	private void UpdateStat(int idx)
	{
		if( _IsShowTitle == true ) {
			idx = -1;
		}
		
		if(idx < 0)
		{
			for(int i=0; i<6; ++i)
			{
				_btnStat[i].Hide(false);
				_btnStatCheck[i].Hide(true);
				_stat_texts[i].Text = "200";
			}
		}
		else
		{
			for(int i=0; i<6; ++i)
			{
				if(i == idx)
				{
					_btnStat[i].Hide(true);
					_btnStatCheck[i].Hide(false);
					_stat_texts[i].Text = "250";
				}
				else
				{
					_btnStat[i].Hide(false);
					_btnStatCheck[i].Hide(true);
					_stat_texts[i].Text = "200";
				}
			}
		}
	}
	
	private void Stat_HideBtnSelect(bool isHide)
	{
	}
	
	
	private void DisplaySelected()
	{
		int stat_idx = 0;
		switch(_sv_state)
		{
		case AC_SecondState.FACE_VIEW :
			SelectedToFace(Avatar.instance()._faceindex);
			break;
		case AC_SecondState.HAIR_VIEW :
			ChangeHair(Avatar.instance()._hair_index);
			break;
		case AC_SecondState.COUNTRY_VIEW :
			_scroll_list.SelectCountry(Avatar.instance().GetCountryInt());
			break;
		case AC_SecondState.STAT_VIEW :
			
			// Rebuilds the title, preferred-game icons, bars and checks from the avatar's stored
			// stat; both calls still force -1 while no stat has been picked.
			stat_idx = Avatar.instance().GetIdxToStat();
			SetMainStat(stat_idx);
			UpdateStat(stat_idx);
			break;
		}
	}
	
	public void OnButtonToNext()
	{
		// On the stat view with no stat picked yet, an error popup blocks leaving; its ok handler
		// only closes it.
		if( (_sv_state == AC_SecondState.STAT_VIEW) && (_IsShowTitle == true) ) {
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
			PopupMgmt.AddButtonInputDelegate("ok", this, "ErrorPopupDelegateOk");
			PopupMgmt._text = LanguageManager.GetText(4, "4057");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);
		}
		else
		{
			if(_isReady == false)
				return;
			// NextStep returning false means the stat view was left, so this screen hands off to
			// the next one instead of showing a sub-view.
			if(NextStep() == false)
			{
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
				NextView();
				return;
			}
			// The button sound is skipped when arriving at the country view.
			if(_sv_state != AC_SecondState.COUNTRY_VIEW)
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
			
			ShowStateView(true);
		}
	}
	
	public void ErrorPopupDelegateOk()
	{
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, true);
	}
	
	public void OnButtonToBack()
	{
		if(_isReady == false)
			return;
		// At the face view the previous screen takes over, and the face is reset to the first cell
		// through OnFace11, which also plays its own sound.
		if(BackStep() == false)
		{
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
			PrevView();
			
			this.OnFace11();
			return;
		}
		if(_sv_state != AC_SecondState.COUNTRY_VIEW)
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		ShowStateView(true);
	}
	
	public void OnButtonToFace()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		if(_sv_state == AC_SecondState.FACE_VIEW)
			return;
		ShowStateView(false);
		_sv_state = AC_SecondState.FACE_VIEW;
		ShowStateView(true);
		_addCharacterMgmt.SetBodyTransform( _sv_state );
	}
	
	public void OnButtonToHair()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		if(_sv_state == AC_SecondState.HAIR_VIEW)
			return;
		ShowStateView(false);
		_sv_state = AC_SecondState.HAIR_VIEW;
		ShowStateView(true);
		_addCharacterMgmt.SetBodyTransform( _sv_state );
	}
	
	public void OnButtonToCountry()
	{
		// Unlike the other tabs, this one plays no sound.
		if(_sv_state == AC_SecondState.COUNTRY_VIEW)
			return;
		ShowStateView(false);
		_sv_state = AC_SecondState.COUNTRY_VIEW;
		ShowStateView(true);
		_addCharacterMgmt.SetBodyTransform( _sv_state );
	}
	
	public void OnButtonToStat()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		if(_sv_state == AC_SecondState.STAT_VIEW)
			return;
		ShowStateView(false);
		_sv_state = AC_SecondState.STAT_VIEW;
		ShowStateView(true);
		_addCharacterMgmt.SetBodyTransform( _sv_state );
	}    
	
	/// <summary>
	/// Each face handler passes its cell number, 0 for row 1 column 1 through 8 for row 3 column 3,
	/// to the avatar and highlights whatever index SetFace returns.
	/// </summary>
	public void OnFace11()
	{
		Debug.Log ("OnFace11");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("0") );
	}
	
	public void OnFace12()
	{
		Debug.Log ("OnFace12");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("1") );
	}
	
	public void OnFace13()
	{
		Debug.Log ("OnFace13");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("2") );
	}
	
	public void OnFace21()
	{
		Debug.Log ("OnFace21");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("3") );
	}
	
	public void OnFace22()
	{
		Debug.Log ("OnFace22");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("4") );
	}
	
	public void OnFace23()
	{
		Debug.Log ("OnFace23");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("5") );
	}
	
	public void OnFace31()
	{
		Debug.Log ("OnFace31");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("6") );
	}
	
	public void OnFace32()
	{
		Debug.Log ("OnFace32");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("7") );
	}
	
	public void OnFace33()
	{
		Debug.Log ("OnFace33");
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		SelectedToFace(Avatar.instance().SetFace("8") );
	}
	
	public void OnHair11()
	{
		ChangeHair(0);
	}
	
	public void OnHair12()
	{
		ChangeHair(1);
	}
	
	public void OnHair13()
	{
		ChangeHair(2);
	}
	
	public void OnHair21()
	{
		ChangeHair(3);
	}
	
	public void OnHair22()
	{
		ChangeHair(4);
	}
	
	public void OnHair23()
	{
		ChangeHair(5);
	}
	
	public void OnHair31()
	{
		ChangeHair(6);
	}
	
	public void OnHair32()
	{
		ChangeHair(7);
	}
	
	public void OnHair33()
	{
		ChangeHair(8);
	}
	
	/// <summary>
	/// Shared by the nine hair handlers, whose argument is j + i*3 of the cell; it plays the sound,
	/// highlights the cell and changes the model's hair.
	/// </summary>
	private void ChangeHair(int idx)
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SelectedToHair(idx);
		_addCharacterMgmt.change_hair( idx );
	}
	
	/// <summary>
	/// Each stat handler clears _IsShowTitle first so SetMainStat and UpdateStat use the real
	/// index, then sets the main stat and shows the index SetStat returns. Only this one checks
	/// whether the sound is already playing before playing it.
	/// </summary>
	public void OnButtonToStrenght()
	{
		_IsShowTitle = false;
		
		if(BaseGame.sound.Play_MusicIsPlaying( CM_SOUND.SFX_BASIC_BUTTON ) == false)
		{
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		}
		
		SetMainStat(0);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.STRENGHT));
	}
	
	public void OnButtonToBalance()
	{		
		_IsShowTitle = false;
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMainStat(1);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.BALANCE));
	}
	
	public void OnButtonToAgility()
	{           
		_IsShowTitle = false;
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMainStat(2);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.AGILITY));
	}
	
	public void OnButtonToAccuracy()
	{
		_IsShowTitle = false;
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMainStat(3);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.ACCURACY));
	}
	
	public void OnButtonToFlexibility()
	{             
		_IsShowTitle = false;
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMainStat(4);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.FLEXIBILITY));
	}
	
	public void OnButtonToMentality()
	{
		_IsShowTitle = false;
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		SetMainStat(5);
		UpdateStat(Avatar.instance().SetStat(AvatarStat.MENTALITY));
	}
	
	public void ChangedCountry()
	{
	}
	
	/// <summary>
	/// Stores the stat on the avatar, as -1 while the title is shown, which Update_Progress matches
	/// against no bar so all ease to 200. AnimationGraph resets the bars first so the chosen one
	/// climbs from 200.
	/// </summary>
	private void SetMainStat(int stat_idx_)
	{
		int select_idx = stat_idx_;
		
		if( _IsShowTitle == true ) {
			select_idx = -1;
		}
		
		Avatar.instance()._stat = (AvatarStat)(0 + (select_idx));
		ChangeForMainGame( select_idx );
		AnimationGraph( select_idx );
	}
	
	/// <summary>
	/// Returns the position of a game name in its list, used as a toggle-button state: "trap" gives
	/// 4, and an unknown name gives 0, the same as "run".
	/// </summary>
	private int GameNameToIdx( string game_ )
	{
		string[] preferntial_game_ = new string[]{
			"run", "swim", "kayak", "archery", "trap"};

		for(int i=0; i<preferntial_game_.Length; ++i)
		{
			if(preferntial_game_[i].Equals(game_) == false)
				continue;
			return i;
		}
		
		return 0;
	}

	//  -1 처리는 기획에서 상의해서 추가한 스펙입니다
	private void ChangeForMainGame(int game_)
	{
		// A negative index shows only the title text 4057 and hides the two game labels and icons.
		// Otherwise game_ must be 0 to 5 and selects a row in both tables: row 1 shows Kayak (K1)
		// and Double Trap and sets the icons to states 2 and 4.
		if( game_ < 0 ) {
			_btnPreferential_1.Hide(true);
			_btnPreferential_2.Hide(true);
			_stat_title[0].Hide(false);
			_stat_title[1].Hide(true);
			_stat_title[2].Hide(true);
			Util_Language.instance.Set_spriteText( _stat_title[0].gameObject, CM_TEXT.POPUP, "4057" );
			
			return;
		}
		
		string[,] game_name_t = new string[,]
		{
			{"110m Hurdles", "Archery"},
			{"Kayak (K1)", "Double Trap"},
			{"100m", "Kayak (K1)"},
			{"Archery", "100m Freestyle"},
			{"Pole Vault", "100m Butterfly"},
			{"100m Freestyle", "Double Trap"}
		};
		_stat_title[0].Hide( true );
		_stat_title[1].Hide(false);
		_stat_title[2].Hide(false);
		
		_stat_title[1].Text = game_name_t[game_, 0];
		_stat_title[2].Text = game_name_t[game_, 1];
		
		string[,] game_idx_t = new string[,]
		{
			{"run", "archery"}, 
			{"kayak", "trap"}, 
			{"run", "kayak"}, 
			{"archery", "swim"}, 
			{"run", "swim"}, 
			{"swim", "trap"}
		};
		_btnPreferential_1.Hide(false);
		_btnPreferential_2.Hide(false);
		
		_btnPreferential_1.SetState(GameNameToIdx( game_idx_t[game_, 0]) );
		_btnPreferential_2.SetState(GameNameToIdx( game_idx_t[game_, 1]) );
	}
	
	
	/// <summary>
	/// Called when this screen appears: hides the stat panel, re-arms _isReady, shows this screen's
	/// panels and always starts at the face view.
	/// </summary>
	public void panelBringInForward()
	{
		ObjectTools.panelDismissBack("g_stat");
		_isReady = true;
		ObjectTools.panelBringInForward("SecondView");
		ObjectTools.panelBringInForward("submenu");
		ObjectTools.panelBringInForward("sbc_panel");
		ObjectTools.panelBringInForward("BodyPanel");
		_sv_state = AC_SecondState.FACE_VIEW;
		ShowStateView(true);
	}
	
	/// <summary>
	/// Destroys every iTween on the body panel so no running tween keeps moving it after the screen
	/// is hidden, then disarms the buttons and resets the view to face without showing it.
	/// </summary>
	public void panelpanelDismissBack()
	{
		GameObject ch_model = GameObject.Find("BodyPanel");
		iTween[] tweener = ch_model.GetComponents<iTween>();
		for ( int nLp = 0; nLp<tweener.Length; nLp++)
		{
			DestroyObject(tweener[nLp]);
		} // for : nLP
		
		_isReady = false;
		ObjectTools.panelDismissBack("SecondView");
		ObjectTools.panelDismissBack("submenu");
		ObjectTools.panelDismissBack("sbc_panel");
		ObjectTools.panelDismissBack("BodyPanel");
		_sv_state = AC_SecondState.FACE_VIEW;
	}
	
	
	/// <summary>
	/// Runs each frame and moves each bar 5 units toward its target on a 0 to 500 scale: 250 for
	/// the stat matching Avatar._stat, 200 for the rest. From 200 the chosen bar reaches 250 after
	/// 10 frames (0.40 to 0.50); a value already past its target snaps to it, so a non-chosen bar
	/// at 195 jumps to 200.
	/// </summary>
	private void Update_Progress()
	{
		float select_value = 200;
		float default_value = 200;
		float now_value = 200;
		float max = 500;
		float add = 5;
		
		for(int i=0; i<6 ;++i)
		{
			now_value = GetSlider(i) * max;
			
			if(i == (int)Avatar.instance()._stat)
			{
				select_value = 250;
				add = 5;
				if(now_value + add < select_value)
				{
					now_value += add;
				}
				else
				{
					now_value = select_value;
				}
			}
			else
			{
				select_value = default_value;
				add = -5;
				if(now_value + add > select_value)
				{
					now_value += add;
				}
				else
				{
					now_value = select_value;
				}
			}
			
			SetSlider( i, now_value, max );
		}
	}
	
	/// <summary>
	/// Slider values are fractions of the 500 maximum, so 0.4 reads back as 200 once multiplied in
	/// Update_Progress.
	/// </summary>
	private float GetSlider(int idx)
	{
		return _slider[idx].Value;
	}
	
	private void SetSlider(int idx, float now, float max)
	{
		_slider[idx].Value = now / max;
	}
	
	
	/// <summary>
	/// Puts every bar back to 200 of 500 (0.4) whatever game_ is, so Update_Progress always
	/// animates the chosen bar up from 200.
	/// </summary>
	private void AnimationGraph(int game_)
	{
		int max = 500;
		int def_value = 200;     //default
		int state_value = 200;   //선택된값 
		
		for(int i=0; i<6; ++i)
		{
			if(i == game_)
			{
				state_value = 200; //어떤 경우라도 200;
			}
			else
			{
				state_value = 200;
			}
			SetSlider( i, state_value, max );           
		}
	}
}
