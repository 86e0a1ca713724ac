/*
 * Drives the mission menu's nine event buttons. One index from 0 to 8 ties together _sound,
 * _popupString and the saved gameslot array. A locked event (gameslot value 0) opens a star-priced
 * purchase popup. An unlocked event plays its voice, selects the matching tab on Ms_SecondView and
 * brings that panel forward. m_slectIndex and m_slectpopup carry the selection from buy_event to
 * the popup delegates.
 */
using UnityEngine;

public class Ms_FirstView : MonoBehaviour {
	
	Ms_SecondView _secondView;
	/// <summary>
	/// Voice clip per event index. Index 4 is freestyle and 5 is butterfly, so set_butterfly plays
	/// _sound[5].
	/// </summary>
	private CM_SOUND[] _sound = new CM_SOUND[9]
	{
		CM_SOUND.VOICE_100M ,
		CM_SOUND.VOICE_HURDLES,
		CM_SOUND.VOICE_TRIPLE_JUMP,
		CM_SOUND.VOICE_POLEVAULT,
		CM_SOUND.VOICE_FREESTYLE,
		CM_SOUND.VOICE_BUTTERFLY,
		CM_SOUND.VOICE_KAYAK,
		CM_SOUND.VOICE_DOUBLE_TRAP,
		CM_SOUND.VOICE_ARCHERY
	};
	/// <summary>
	/// Button object names, looked up with GameObject.Find in the same index order as _sound and
	/// gameslot.
	/// </summary>
	private string[] _popupString = new string[9]
	{
		"Ms_01_Btn_100",
		"Ms_02_Btn_110",
		"Ms_03_Btn_triple",
		"Ms_04_Btn_pole",
		"Ms_05_Btn_freestyle",
		"Ms_06_Btn_butterfly",
		"Ms_07_Btn_kayak",
		"Ms_08_Btn_double",
		"Ms_09_Btn_individual"
	}; 
	GameSaveLoad m_saveload;

	/// <summary>
	/// Index of the event whose push sprite was last shown. It starts at 0, so the first buy_event
	/// hides the push sprite of index 0.
	/// </summary>
	int m_slectIndex = 0;
	/// <summary>
	/// Popup currently on screen, which the delegates slide back out.
	/// </summary>
	POPUP_ID m_slectpopup;


	public bool isDebug = false;
	
	void Awake()
	{
		m_saveload = GameSaveLoad.instance;
	}

	void Start ()
	{
		
		// The sound manager is looked up by name only when it is not already set; a missing
		// "Sound_mgmt" object throws here.
		if(BaseGame.sound == null)
		{
			BaseGame.sound = GameObject.Find ("Sound_mgmt").GetComponent<cm_sound>();
		}
		// Active_ButtonObj runs right after and rebinds every one of these same nine buttons, so
		// its bindings are the ones in effect.
		Set_MethodToInvoke();
		GameObject GtabPanel = GameObject.Find ("Ms_SecondView");
		_secondView=GtabPanel.GetComponent<Ms_SecondView>();


		Active_ButtonObj();
	}


	/// <summary>
	/// For each index, a gameslot value of 0 shows the "02_Btn_Disabled" overlay and routes the
	/// button to "buy_event_" plus the obuyname entry. Any other value hides the overlay and routes
	/// to the set_ method. Example: gameslot[2] == 0 gives "buy_event_triple". It runs again after
	/// a purchase to refresh the buttons.
	/// </summary>
	public void Active_ButtonObj()
	{

		// Each suffix must form the name of a buy_event_* method on this class, because the method
		// is bound by name.
		string[] obuyname = new string[9]
		{
			"100" ,
			"110",
			"triple",
			"Pole",
			"swimming_free",
			"swimming_butt",
			"kayak",
			"doubletrap",
			"archery",
		};
		string[] omethodname = new string[9]
		{
			"set_Run100" ,
			"set_hurdles",
			"set_Triplejump",
			"set_PoleVault",
			"set_freestyle",
			"set_butterfly",
			"set_Kayak",
			"set_Doubletrap",
			"set_Archer"
		}; 

		GameObject tab_obj=null;
		UIButton button= null;
		UIButton nsub_ibutton =null;
		for ( int nIndex = 0; nIndex < 9; nIndex++)
		{
			tab_obj=GameObject.Find(_popupString[nIndex]);
			button=tab_obj.GetComponent<UIButton>();
			// Assumes every button has a "02_Btn_Disabled" child; without one, GetComponent
			// throws.
			nsub_ibutton = (UIButton)ObjectTools.findChild(tab_obj, "02_Btn_Disabled").GetComponent("UIButton");

			// The saved gameslot array needs at least nine entries.
			if(m_saveload.Get_Data().gameslot[nIndex] == 0)
			{
				((AutoSpriteControlBase)nsub_ibutton).Hide(false);

				// Turning off the overlay's collider keeps the overlay from taking touch input.
				Collider coll = nsub_ibutton.GetComponent<Collider>();
				if ( coll != null )
					coll.enabled = false;

				button.scriptWithMethodToInvoke=this;
				button.methodToInvoke="buy_event_"+obuyname[nIndex];

			}
			else
			{
				((AutoSpriteControlBase)nsub_ibutton).Hide(true);
				button.scriptWithMethodToInvoke=this;
				button.methodToInvoke=omethodname[nIndex];
			}
		}

	}
	
	void Set_MethodToInvoke()
	{
	
		string[] obuyname = new string[9]
		{
			"Ms_01_Btn_100",
			"Ms_02_Btn_110",
			"Ms_03_Btn_triple",
			"Ms_04_Btn_pole",
			"Ms_06_Btn_butterfly",
			"Ms_05_Btn_freestyle",
			"Ms_07_Btn_kayak",
			"Ms_08_Btn_double",
			"Ms_09_Btn_individual"
		};

		string[] omethodname = new string[9]
		{
			"set_Run100",
			"set_hurdles",
			"set_Triplejump",
			"set_PoleVault",
			"set_butterfly",
			"set_freestyle",
			"set_Doubletrap",
			"set_Archer",
			"set_Kayak"
		}; 
			
		UIButton button=null;
		for ( int i = 0; i < obuyname.Length; i++ )
		{
			button=GameObject.Find(obuyname[i]).GetComponent<UIButton>();
			button.scriptWithMethodToInvoke=this;
			button.methodToInvoke=omethodname[i];		
		}
	}

	/// <summary>
	/// Every set_ handler plays the click sound and the event's voice, selects its tab, dismisses
	/// the first mission panel, brings Ms_SecondView forward and refreshes its mission. The order
	/// of these last three steps differs between handlers.
	/// </summary>
	public void set_Run100()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[0],false);
		_secondView.SelectTab(CM_GAMEINDEX.RUN100);
		cm_menucmd.panelDismissBackMissionFirst( );
		ObjectTools.panelBringInForward("Ms_SecondView");
		_secondView.UpdateToMission();
	}
	public void set_hurdles()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[1],false);
		_secondView.SelectTab(CM_GAMEINDEX.RUN110);

		_secondView.UpdateToMission();
		cm_menucmd.panelDismissBackMissionFirst( );
		ObjectTools.panelBringInForward("Ms_SecondView");
	}
	public void set_Triplejump()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[2],false);
		_secondView.SelectTab(CM_GAMEINDEX.RUNTRI);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		
		_secondView.UpdateToMission();
	}
	public void set_PoleVault()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[3],false);
		_secondView.SelectTab(CM_GAMEINDEX.POLE);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	
	
	public void set_butterfly()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);

		BaseGame.sound.Play_Sound(_sound[5],false);
		_secondView.SelectTab(CM_GAMEINDEX.SWIMBUTT);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	public void set_freestyle()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[4],false);
		_secondView.SelectTab(CM_GAMEINDEX.SWIMFREE);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	
	
	
	public void set_Doubletrap()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[7],false);
		_secondView.SelectTab(CM_GAMEINDEX.TRAP);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	public void set_Archer()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[8],false);
		_secondView.SelectTab(CM_GAMEINDEX.ARCHERY);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	
	public void set_Kayak()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
		BaseGame.sound.Play_Sound(_sound[6],false);
		_secondView.SelectTab(CM_GAMEINDEX.CANOE);
		ObjectTools.panelBringInForward("Ms_SecondView");
		cm_menucmd.panelDismissBackMissionFirst( );
		_secondView.UpdateToMission();
	}
	
	/// <summary>
	/// Shows or hides the "01_Btn_push" sprite of the button at this index. It does nothing if the
	/// button or that child cannot be found.
	/// </summary>
	private void mode_btn_push_hide ( bool hide , int index )
	{
		GameObject tab_obj =  GameObject.Find ( _popupString[index] );
		if ( tab_obj!= null )	
		{
			tab_obj = ObjectTools.findChild(tab_obj, "01_Btn_push");
			
			if ( tab_obj!= null )
			{
				UIButton button = tab_obj.GetComponent<UIButton>();
				((AutoSpriteControlBase)button).Hide(hide);
			}
				
		}
	}

	/// <summary>
	/// Each buy_event_* wrapper passes the index its event has in _popupString and _sound.
	/// </summary>
	public void buy_event_100()
	{
		buy_event(0);
	}

	public void buy_event_110()
	{
		buy_event(1);	
	}

	public void buy_event_triple()
	{
		buy_event(2);
	}

	public void buy_event_Pole()
	{
		buy_event(3);
	}

	
	
	public void buy_event_swimming_free()
	{
		buy_event(4);	
	}
	
	public void buy_event_swimming_butt()
	{
		buy_event(5);	
	}
	
	
	public void buy_event_kayak()
	{
		buy_event(6);	
	}

	public void buy_event_doubletrap()
	{
		buy_event(7);	
	}

	public void buy_event_archery()
	{
		buy_event(8);	
	}

	/// <summary>
	/// Moves the push sprite from the previous selection to this index and remembers the index. It
	/// then fills popup P_ID_PP_310 with the event name, the open price in stars and the game
	/// index, wires "ok" and "no" to the delegates by name, and slides the popup in. Example:
	/// tapping locked triple jump while m_slectIndex is 0 hides button 0's push sprite and shows
	/// button 2's.
	/// </summary>
	private void buy_event( int _index)
	{
		mode_btn_push_hide( true, m_slectIndex);
		mode_btn_push_hide( false, _index);

		m_slectIndex = _index;

		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		BaseGame.sound.Play_Sound(_sound[_index],false);
		m_slectIndex = _index;
		m_slectpopup = POPUP_ID.P_ID_PP_310;

		PopupMgmt.setListData(m_slectpopup);
		PopupMgmt._text = LanguageManager.GetText(5,"6038");
		PopupMgmt.popup_title = Util.Get_GameViewName(_index);
		PopupMgmt.popup_pay = Util.Get_GameOpenPrice();
		PopupMgmt.popup_gameindex = m_slectIndex;
		PopupMgmt.popup_paytype = PAY_TYPE.STAR;

		PopupMgmt.AddButtonInputDelegate("ok", this, "PopupDelegateOk");
		PopupMgmt.AddButtonInputDelegate("no", this, "PopupDelegateNo");
		
		PopupMgmt.startMoveList(m_slectpopup,false);
		
		
	}

	/// <summary>
	/// Closes the purchase popup, then tries to spend the price through Util.Use_Star. On success
	/// it marks the slot as 1, saves, refreshes the top menu and rebinds the buttons. On failure it
	/// opens P_ID_PP_104 with a message.
	/// </summary>
	void PopupDelegateOk()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		PopupMgmt.startMoveList(m_slectpopup,true);
		if(Util.Use_Star(PopupMgmt.popup_pay , true))
		{
			GameSaveLoad.instance.Get_Data().gameslot[m_slectIndex] = 1;
			GameSaveLoad.instance.Save();
			ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
			Active_ButtonObj();
		}
		else
		{
			// m_slectpopup switches to the second popup so that Popup_NoPayDelegate slides out
			// that one rather than the purchase popup.
			m_slectpopup = POPUP_ID.P_ID_PP_104;
			PopupMgmt._text = LanguageManager.GetText(4 , "4001");
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104,false);
			PopupMgmt.AddButtonInputDelegate("ok", this, "Popup_NoPayDelegate");
		}
		// The push sprite is hidden whether or not the purchase succeeded.
		mode_btn_push_hide( true, m_slectIndex);
	}
	
	/// <summary>
	/// Declining closes the popup and clears the push sprite without changing the saved slots.
	/// </summary>
	void PopupDelegateNo()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		PopupMgmt.startMoveList(m_slectpopup,true);
		mode_btn_push_hide( true, m_slectIndex);
	}

	void Popup_NoPayDelegate()
	{
		PopupMgmt.startMoveList(m_slectpopup,true);
		mode_btn_push_hide( true, m_slectIndex);
	}
}
