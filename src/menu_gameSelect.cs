/*
 * Drives the event-selection menu, where nine event slots share one index across _sound,
 * _popupString, the playname table and the save data's gameslot array. Active_ButtonObj binds each
 * slot's button by method name to a buy_event_ or join_event_ wrapper, depending on whether the
 * slot is opened. Buying runs a star-payment popup; joining runs a stamina popup whose answers
 * come back through PopupMgmt. A confirmed join starts the GAMESELECT_STEP chain in
 * Set_SelectGameStep, which Update polls while network or storage requests are pending, and the
 * chain ends by loading the chosen event's scene.
 */
using UnityEngine;

public class menu_gameSelect : MonoBehaviour {
	
	#region ***** [Define] *****
    /// <summary>
    /// Steps of the chain that runs after a join is confirmed. Update acts only on GET_OLYMPIC_DATA
    /// and GET_PP_DATA; the other steps finish inside Set_SelectGameStep. The order matters because
    /// Update leaves GET_OLYMPIC_DATA by adding one, which lands on GET_PP_DATA.
    /// </summary>
    private enum GAMESELECT_STEP
    {
        NULL = 0,
        MODE_PRECESS,
        GET_OLYMPIC_DATA,
        GET_PP_DATA,
        MINUS_STAMINA,
        NEXT_SCENE,
    }
	#endregion
    /// <summary>
    /// Cached in Awake; Active_ButtonObj reads the per-event gameslot values from it.
    /// </summary>
    GameSaveLoad m_saveload = null;
    /// <summary>
    /// Current step; it stays NULL until a stamina confirmation starts the chain, so Update does
    /// nothing before then.
    /// </summary>
    GAMESELECT_STEP m_stepindex;

	cm_menucmd _cm_menucmd;
    /// <summary>
    /// Index (0 to 8) of the last tapped event; it also names the slot whose push highlight is
    /// hidden again and the scene that loadeGame opens.
    /// </summary>
    int m_slectIndex = 0;
    POPUP_ID m_slectpopup;

    /// <summary>
    /// Voice played when an event is tapped, indexed by the same event number as _popupString.
    /// </summary>
    CM_SOUND[] _sound = {CM_SOUND.VOICE_100M,CM_SOUND.VOICE_HURDLES,CM_SOUND.VOICE_TRIPLE_JUMP, // 0 ~ 2
            CM_SOUND.VOICE_POLEVAULT, CM_SOUND.VOICE_FREESTYLE, CM_SOUND.VOICE_BUTTERFLY, // 3 ~ 5
            CM_SOUND.VOICE_KAYAK, CM_SOUND.VOICE_DOUBLE_TRAP, CM_SOUND.VOICE_ARCHERY };//6 ~ 8

    /// <summary>
    /// Names of the nine slot objects found with GameObject.Find; a name's position in this array
    /// is the event number used throughout the class.
    /// </summary>
    private string[] _popupString = {
		"01_Btn_100",
		"02_Btn_110",
		"03_Btn_triple",
		"04_Btn_pole",
		"05_Btn_freestyle",
		"06_Btn_butterfly",
		"07_Btn_kayak",
		"08_Btn_double",
		"09_Btn_individual",
    };
	
	/// <summary>
	/// Gate for the button handlers: returning false makes the caller return at once. The menu
	/// command component is looked up on first use and cached; if no "menu_cmd" object exists, the
	/// press is let through with true.
	/// </summary>
	private bool PressedBtn() {
		if(_cm_menucmd == null) {
			GameObject _obj = GameObject.Find("menu_cmd");
			if(_obj != null) {
				_cm_menucmd = _obj.GetComponent<cm_menucmd>();
			}
			else {
				return true;
			}
		}
		
		return _cm_menucmd.PressMenuBtn(0.5f);
	}

	/// <summary>
	/// Resets the step so Update idles, and caches the save/load singleton before Start or any
	/// button handler can run.
	/// </summary>
	private void Awake() {
        m_stepindex = GAMESELECT_STEP.NULL;
        m_saveload = GameSaveLoad.instance;
	}
	
    /// <summary>
    /// Fills the shared sound manager only when no other menu has set it yet.
    /// </summary>
    void Start()
    {
		if(BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }
    }

    /// <summary>
    /// Fills the ability panel for the current save slot (level, name cut by Get_Namelong with 8,
    /// flag state from the nationality value), then rebinds the event buttons. If "10_ability" is
    /// not in the scene, nothing happens and the buttons keep whatever binding they had.
    /// </summary>
    public void Set_Data_Init()
    {
        GameObject ability_obj = GameObject.Find("10_ability");
        if (ability_obj == null)
        {
            return;
        }

        BaseChar player_attrs = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
        SpriteText text_obj = (SpriteText)ObjectTools.findChild(ability_obj, "02_txt_lv").GetComponent("SpriteText");
        text_obj.Text = string.Format("{0}", Util.Get_MyAbility(BaseGame.slotIndex, BASE_STATE.LV, BASE_VALUE.NUM));
        text_obj = (SpriteText)ObjectTools.findChild(ability_obj, "03_txt_name").GetComponent("SpriteText");
        text_obj.Text = Util.Get_Namelong(player_attrs._playerName, 8);
        UIStateToggleBtn flag_button = (UIStateToggleBtn)ObjectTools.findChild(ability_obj, "04_flags").GetComponent("UIStateToggleBtn");
        flag_button.SetState((int)player_attrs._nationality);
        Active_ButtonObj();
    }

    //게임 슬롯 상태에 활성화 상태를 변경해 준다.
    private void Active_ButtonObj()
    {
        GameObject obj = null;
        UIButton btn = null;
        UIButton disable_btn = null;
        UIStateToggleBtn state_button = null;
        // Suffixes appended to "buy_event_" or "join_event_". Each must match a public wrapper
        // name exactly, case included ("Pole"), because the button calls the method by its string
        // name.
        string[] playname = {"100","110","triple","Pole","swimming_free","swimming_butt","kayak","doubletrap","archery"};

        // The bound of 9 relies on _popupString, playname and gameslot each holding at least nine
        // entries.
        for (int i=0; i<9; i++)
        {
            obj = GameObject.Find(_popupString[i]);
            state_button = (UIStateToggleBtn)ObjectTools.findChild(obj, "00_ticket").GetComponent("UIStateToggleBtn");
            btn = obj.GetComponent<UIButton>();
            disable_btn = (UIButton)ObjectTools.findChild(obj, "02_Btn_Disabled").GetComponent("UIButton");
            // The ticket badge starts hidden and is shown again only for opened slots in gameMode
            // 1.
            state_button.Hide(true);
            // A gameslot value of 0 means the event is not opened: the disabled overlay is shown
            // and the button leads to the purchase popup.
            if (m_saveload.Get_Data().gameslot[i] == 0)
            {
                disable_btn.Hide(false);
                // The overlay's collider is switched off so it takes no pointer hits while
                // visible.
                Collider compo_col = disable_btn.GetComponent<Collider>();
                if (compo_col != null) {
                    compo_col.enabled = false;
                }
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "buy_event_" + playname[i];
            }
            else
            {
                disable_btn.Hide(true);
                btn.scriptWithMethodToInvoke = this;
                btn.methodToInvoke = "join_event_" + playname[i];

                // In gameMode 1 the ticket badge shows state gameslot minus one, so a stored value
                // of 1 shows state 0 and a value of 3 shows state 2; its collider is switched off
                // too.
                if (BaseGame.gameMode == 1)
                {
                    state_button.Hide(false);
                    state_button.SetState(m_saveload.Get_Data().gameslot[i]-1);
                    Collider compo_col = state_button.GetComponent<Collider>();
                    if (compo_col != null)
                    {
                        compo_col.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The buttons invoke a method by name with no arguments, so each wrapper exists only to pass
    /// its fixed event number.
    /// </summary>
    public void buy_event_100() { buy_event(0); }
    public void buy_event_110() { buy_event(1); }
    public void buy_event_triple() { buy_event(2); }
    public void buy_event_Pole() { buy_event(3); }
    public void buy_event_swimming_free() { buy_event(4); }
    public void buy_event_swimming_butt() { buy_event(5); }
    public void buy_event_kayak() { buy_event(6); }
    public void buy_event_doubletrap() { buy_event(7); }
    public void buy_event_archery() { buy_event(8); }

    public void join_event_100() { join_event(0); }
    public void join_event_110() { join_event(1); }
    public void join_event_triple() { join_event(2); }
    public void join_event_Pole() { join_event(3); }
    public void join_event_swimming_free() { join_event(4); }
    public void join_event_swimming_butt() { join_event(5); }
    public void join_event_kayak() { join_event(6); }
    public void join_event_doubletrap() { join_event(7); }
    public void join_event_archery() { join_event(8); }

	/// <summary>
	/// Shows or hides the "01_Btn_push" highlight of one slot; a missing slot or child is skipped
	/// silently.
	/// </summary>
	private void mode_btn_push_hide(bool hide, int index) {
		GameObject obj = GameObject.Find(_popupString[index]);
		if(obj != null) {
			obj = ObjectTools.findChild(obj, "01_Btn_push");
			if(obj != null) {
                obj.GetComponent<UIButton>().Hide(hide);
			}
		}
	}

    /// <summary>
    /// Stores the chosen event in the BaseGame globals and clears the training count and quest
    /// state. It then opens the stamina popup, whose answer arrives in one of the three
    /// PopupStamina methods.
    /// </summary>
    void join_event(int _index)
    {
		if(PressedBtn() == false) {
        	return;
    	}

		// Moves the highlight: the previous slot's highlight is hidden before m_slectIndex is
		// overwritten.
		mode_btn_push_hide(true, m_slectIndex);
		mode_btn_push_hide(false, _index);
    	m_slectIndex = _index;

        BaseGame.sound.Play_Sound(_sound[_index], false);
		GameObject select_obj = GameObject.Find(_popupString[m_slectIndex]);
		if(select_obj != null) {
			select_obj = ObjectTools.findChild(select_obj, "01_Btn_push");
			if(select_obj != null) {
                select_obj.GetComponent<UIButton>().Hide(false);
			}
		}

        BaseGame.gameIndex = m_slectIndex;
		// Nationality is copied from the player in the current save slot, the same player
		// Set_Data_Init shows.
		BaseGame.nationality = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs._nationality;
        BaseGame.trainingcount = 0;
        BaseQuest.instance().clear();

        // 스태미너 팝업을 보여준다.
        Popup_Util.View_RetryPopup(BaseGame.slotIndex, this);
    }

    // 팝업매니져에서 콜하는 함수 
    void PopupStaminaEnoughOk()
    {
        // Closes the popup, marks the run as using stamina, refreshes the top menu and starts the
        // step chain at MODE_PRECESS.
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
        BaseGame.isStaminainGame = true;
        ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
        Set_SelectGameStep(GAMESELECT_STEP.MODE_PRECESS);
		mode_btn_push_hide(true, m_slectIndex);
    }
    // 팝업매니져에서 콜하는 함수 
    void PopupStaminaEmptyOk()
    {
        // In gameMode 1 the stamina panel opens instead. Otherwise the event loads at once with
        // isStaminainGame false, skipping the step chain and its stamina deduction.
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        if (BaseGame.gameMode == 1)
        {
            ObjectTools.Use_GameObj_Method("menu_cmd", "Active_StaminaPanel");
        }
        else
        {
            BaseGame.isStaminainGame = false;
            loadeGame(m_slectIndex);
        }
		mode_btn_push_hide(true, m_slectIndex);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }
    // 팝업매니져에서 콜하는 함수 
    void PopupStaminaUseNo()
    {
        // Declined: this only closes the popup and removes the highlight.
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
		mode_btn_push_hide(true, m_slectIndex);
    }

    /// <summary>
    /// Opens the purchase popup P_ID_PP_310, filled with the event's display name, its open price
    /// in stars and the event index. Its ok and no buttons call back PopupDelegateOk and
    /// PopupDelegateNo.
    /// </summary>
    void buy_event(int _index)
    {
		if(PressedBtn() == false) {
        	return;
    	}

		mode_btn_push_hide(true, m_slectIndex);
		mode_btn_push_hide(false, _index);

        m_slectIndex = _index;

        BaseGame.sound.Play_Sound(_sound[_index], false);

        m_slectIndex = _index;
        m_slectpopup = POPUP_ID.P_ID_PP_310;

        // 슬롯 추가 팝업 로딩 후 보여준다.
        PopupMgmt.setListData(m_slectpopup);

        PopupMgmt._text = LanguageManager.GetText(5, "6038");
        PopupMgmt.popup_title = Util.Get_GameViewName(_index);
        PopupMgmt.popup_pay = Util.Get_GameOpenPrice();
        PopupMgmt.popup_gameindex = m_slectIndex;
        PopupMgmt.popup_paytype = PAY_TYPE.STAR;
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupDelegateOk");
        PopupMgmt.AddButtonInputDelegate("no", this, "PopupDelegateNo");
        PopupMgmt.startMoveList(m_slectpopup, false);
    }
    // 팝업매니져에서 콜하는 함수 
    void PopupDelegateOk()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        // Closes the purchase popup before payment is tried, so a failure popup can replace it.
        PopupMgmt.startMoveList(m_slectpopup, true);

        // When Use_Star succeeds, the slot is opened as REGIONAL and Active_ButtonObj rebinds its
        // button from buy_event to join_event. Otherwise popup P_ID_PP_104 opens with a message,
        // and Popup_NoPayDelegate is its ok handler.
        if (Util.Use_Star(PopupMgmt.popup_pay, true) == true)
        {
            Util.Set_GameOpen(m_slectIndex, GAMESLOT_TYPE.REGIONAL);
            ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
            Active_ButtonObj();
			mode_btn_push_hide(true, m_slectIndex);
        }
        else
        {
            m_slectpopup = POPUP_ID.P_ID_PP_104;
            PopupMgmt._text = LanguageManager.GetText(4, "4001");
            PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
            PopupMgmt.AddButtonInputDelegate("ok", this, "Popup_NoPayDelegate");
            PopupMgmt.startMoveList(m_slectpopup, false);
        }
    }
    // 팝업매니져에서 콜하는 함수 
    void PopupDelegateNo()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        PopupMgmt.startMoveList(m_slectpopup,true);
		mode_btn_push_hide(true, m_slectIndex);
    }

    #region PopupDelegate
    /// <summary>
    /// Closes the no-payment message, which PopupDelegateOk stored in m_slectpopup.
    /// </summary>
    void Popup_NoPayDelegate()
    {
        PopupMgmt.startMoveList(m_slectpopup, true);
		mode_btn_push_hide(true, m_slectIndex);
    }
    #endregion

    #region ***** [MonoBehaviour Functions] *****
    
    /// <summary>
    /// Polls the network managers each frame, but only in the two waiting steps; any other step
    /// value leaves it idle.
    /// </summary>
    void Update()
    {
        switch (m_stepindex)
        {
            case GAMESELECT_STEP.GET_OLYMPIC_DATA:
                // AUTO_SUCCESS re-enters GET_OLYMPIC_DATA, which checks login again and sends the
                // competitor request; COMPETITORS_GET then reports its result through net_process.
                if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
                    Set_SelectGameStep(m_stepindex);
                else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
                    Show_NetDelayPOPUP();
                else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.COMPETITORS_GET)
                {
                    // Success moves on to GET_PP_DATA. On failure, a retry count above zero shows
                    // the network error popup, and a count of zero re-enters the step, which sends
                    // the request again.
                    if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                        Set_SelectGameStep(m_stepindex + 1);
                    else if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                    {
                        if (Data_NetWork.instance.netmgmt.retrycount > 0)
                            Show_NetDelayPOPUP();
                        else
                            Set_SelectGameStep(m_stepindex);
                    }
                }
                break;
            case GAMESELECT_STEP.GET_PP_DATA:
                // Success, or failure with retries left, moves to the next entry by raising
                // PPDataLoadCount and re-entering GET_PP_DATA. Failure with no retries left
                // requests the same entry again.
                if (Data_NetWork.instance.ppmgmt._ppCommand == PPCommand.PPC_LOADDATA)
                {
                    if (Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.SUCCESS)
                    {
                        Data_NetWork.instance.PPDataLoadCount += 1;
                        Set_SelectGameStep(GAMESELECT_STEP.GET_PP_DATA);
                    }
                    else if (Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.FAIL)
                    {
                        if (Data_NetWork.instance.ppmgmt._retryCount > 0)
                        {
                            Data_NetWork.instance.PPDataLoadCount += 1;
                            Set_SelectGameStep(GAMESELECT_STEP.GET_PP_DATA);
                        }
                        else
                            Set_SelectGameStep(m_stepindex);
                    }
                }
                break;
        }
    }
    #endregion
    /// <summary>
    /// Sets the step and runs its action at once; several cases call back into this method, so one
    /// call can pass through several steps. net_process is reset to NULL first so that Update does
    /// not act on a result left by an earlier request.
    /// </summary>
    void Set_SelectGameStep(GAMESELECT_STEP _index)
    {
        m_stepindex = _index;
        Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);
        switch(m_stepindex)
        {
            // Clears the four per-competitor slots and both counters before any data is fetched.
            // gameMode 0 goes straight to stamina and scene loading; other modes fetch competitors
            // first.
            case GAMESELECT_STEP.MODE_PRECESS:
                Data_NetWork.instance.LogReceiveCount = 0;
                Data_NetWork.instance.PPDataLoadCount = 0;
                for(int i = 0; i < 4; ++i) {
                    Data_NetWork.instance.Loadppid[i] = 0;
                    Data_NetWork.instance.Loadgamekey[i] = string.Empty;
                    Data_NetWork.instance.ChrData[i] = string.Empty;
                    Data_NetWork.instance.LoadgameData[i] = string.Empty;
                }

                if (BaseGame.gameMode == 0)
                    Set_SelectGameStep(GAMESELECT_STEP.MINUS_STAMINA);
                else
                    Set_SelectGameStep(GAMESELECT_STEP.GET_OLYMPIC_DATA);
                break;
            case GAMESELECT_STEP.GET_OLYMPIC_DATA:
                if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
                    Data_NetWork.instance.netmgmt.Request_Competitors_Get();
                break;
            case GAMESELECT_STEP.GET_PP_DATA:
                // Loading ends once the counter passes the last received index. With
                // LogReceiveCount 2, counters 0 and 1 load entries and counter 2 moves on to
                // MINUS_STAMINA. With LogReceiveCount 0, the test 0 > -1 skips loading entirely.
                if (Data_NetWork.instance.PPDataLoadCount > Data_NetWork.instance.LogReceiveCount-1)
                {
                    Set_SelectGameStep(GAMESELECT_STEP.MINUS_STAMINA);
                }
                else
                {
                    // An entry is requested only when it has a nonzero id, a game key and no game
                    // data yet; any other entry is skipped by advancing the counter and recursing.
                    if (Data_NetWork.instance.Loadppid[Data_NetWork.instance.PPDataLoadCount] != 0 &&
                        Data_NetWork.instance.Loadgamekey[Data_NetWork.instance.PPDataLoadCount] != string.Empty &&
                        Data_NetWork.instance.LoadgameData[Data_NetWork.instance.PPDataLoadCount] == string.Empty)
                    {
                        Data_NetWork.instance.ppmgmt.getValueFromStorage(Data_NetWork.instance.Loadppid[Data_NetWork.instance.PPDataLoadCount],
                            Data_NetWork.instance.Loadgamekey[Data_NetWork.instance.PPDataLoadCount]);
                    }
                    else
                    {
                        Data_NetWork.instance.PPDataLoadCount++;
                        Set_SelectGameStep(GAMESELECT_STEP.GET_PP_DATA);
                    }
                }
                break;
            case GAMESELECT_STEP.MINUS_STAMINA:
                // Deducts stamina for the current save slot, using the amount held in
                // PopupMgmt.popup_pay at that moment, and then loads the scene.
                Util.Use_Stamina(BaseGame.slotIndex, PopupMgmt.popup_pay, true);
                Set_SelectGameStep(GAMESELECT_STEP.NEXT_SCENE);
                break;
            case GAMESELECT_STEP.NEXT_SCENE:
                loadeGame(m_slectIndex);
                break;
        }

    }
    /// <summary>
    /// Shows the network error popup with this component as owner, then clears both the net and
    /// storage states so that Update matches nothing until a new request is made.
    /// </summary>
    void Show_NetDelayPOPUP()
    {
        Popup_Util.View_NetWorkErrorPopup(this);
        Data_NetWork.instance.netmgmt.set_netprocess(NET_STATE.NULL, NET_PROCESS.NULL);
        Data_NetWork.instance.ppmgmt.Set_StateProcess(PPCommand.PPC_EMPTY, PP_PROCESS.NULL);
    }
    /// <summary>
    /// Closes whichever popup PopupMgmt currently has selected.
    /// </summary>
    void Popup_NetDelayDelegate()
    {
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

	/// <summary>
	/// Records the event index in both fields and loads the scene whose name Util gives for that
	/// index.
	/// </summary>
	void loadeGame(int _index)
    {
        m_slectIndex = _index;

	    BaseGame.gameIndex = _index;
        Util.Set_LoadLevel(Util.Get_GameSceneName(_index));
    }
}
