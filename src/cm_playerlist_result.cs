/*
 * Drives the end-of-race results panel: it fills in the ranking rows and reward badges, and routes
 * the Next, Menu and Retry buttons to the right scene or game-state change. Before the panel is
 * shown, setListData can start a small step machine. Set_step starts each network or platform save
 * step, and Update polls the shared Data_NetWork managers each frame until that step succeeds or
 * fails. A failure can raise a retry popup whose OK button re-enters the step saved in
 * m_savestepindex. Every path ends in SETDATA, which fills the panel and plays its entrance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cm_playerlist_result : MonoBehaviour {

    /// <summary>
    /// Order matters: Update and Set_step advance with m_stepindex+1, so NET_ADDLOG must stay
    /// directly before NET_STORAGE.
    /// </summary>
    private enum RESULT_STEP
    {
        NULL,
        NET_ADDLOG,
        NET_STORAGE,
        NET_ERRORPOPUP,
        PP_LOGSAVE,
        SETDATA,
        RETRY_STAMINA
    }

    /// <summary>
    /// Current step of the save machine; Update does nothing while it is NULL, SETDATA or
    /// RETRY_STAMINA, because only the three network steps are polled.
    /// </summary>
    private RESULT_STEP m_stepindex;
    /// <summary>
    /// Step that was active just before the last Set_step call; when the error popup is entered,
    /// this holds the step that failed, so PopupNetReTryOk can run it again.
    /// </summary>
    private RESULT_STEP m_savestepindex;

    void Start()
    {
        // Starting in NULL keeps Update idle until setListData or a popup callback calls Set_step.
        m_stepindex = RESULT_STEP.NULL;
        if (BaseGame.sound == null) {
            BaseGame.sound = GameObject.Find ("Sound_mgmt").GetComponent<cm_sound> ();
        }

        // Wiring the buttons here means the three result buttons call back into this component by
        // method name.
        Set_MethodToInvoke();

    }

    /// <summary>
    /// Binds each result button to a method of this component by name, pairing items[i] with
    /// functions[i], so both arrays must stay the same length and in the same order. If the result
    /// prefab is not found, no button is wired.
    /// </summary>
    void Set_MethodToInvoke()
    {
        GameObject go = GameObject.Find ("UI_PlayerList_Result_Prefab");
        if (go == null) {
            return;
        }

        string[] items = {"11_btn_menu","11_btn_replay","11_btn_next"};
        string[] functions = {"set_Menu","set_Retrywait","set_Next"};
        UIButton UIbtn;
        for(int i=0;i<items.Length;i++)
        {
            UIbtn = ObjectTools.findChild (go, items [i]).GetComponent<UIButton> ();
            UIbtn.scriptWithMethodToInvoke = this;
            UIbtn.methodToInvoke = functions [i];
        }
    }

	/// <summary>
	/// Waits 1.5 seconds and then moves the fade panel to local x = 100, keeping its z, so the fade
	/// that set_Next brought forward clears away after the transition has started.
	/// </summary>
	IEnumerator DissmissUI_Result_Fade_Prefab(){
		yield return new WaitForSeconds (1.5f);

		GameObject g = GameObject.Find ("UI_Result_Fade_Prefab");
		if ( g != null){
			g.transform.localPosition = new Vector3(100f, 0f, g.transform.localPosition.z);
		}
	}

    /// <summary>
    /// Handles the Next button. Games 0–2 and 6–8 change state through the Game_Process object,
    /// while games 3–5 go through SceneStageManager. Any other gameIndex only plays the click
    /// sound.
    /// </summary>
    public void set_Next()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_PLAY_BUTTON);

        switch (BaseGame.gameIndex) {

        case 0:
        case 1:
        case 2:
        case 6:
        case 7:
        case 8:
                stop_moveAni ();
                
                // In mode 1 Next leads to the awards stage and also brings the fade panel in,
                // later moving it away. In other modes it goes to the ability screen.
                if( BaseGame.gameMode == 1)
                {
                    GameObject.Find ("Game_Process").SendMessage ("Change_state", GAME_STATE.AWARDS_INIT);

				    ObjectTools.panelBringInForward("UI_Result_Fade_Prefab");
					StartCoroutine(DissmissUI_Result_Fade_Prefab());
                    
                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "end_process");
                }else{
                    GameObject.Find ("Game_Process").SendMessage ("Change_state", GAME_STATE.ABILITY_INIT);
                }

            break;

        case 3:
		case 4:
        case 5:
                stop_moveAni();

                // The screen GUI camera is turned off before the scene command is queued, for both
                // modes.
                iTweenCameraMgmt.GetInstance().SetEnableScreenGuiCamera(false);

                if (BaseGame.gameMode == 1) {
					iTweenCameraMgmt.GetInstance().CameraFadeIn();
                    SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneStateChange, 11, 0.0f, 0.8f);

					ObjectTools.panelBringInForward("UI_Result_Fade_Prefab");
					StartCoroutine(DissmissUI_Result_Fade_Prefab());

                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "end_process");
                } else {
                    SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.ShowUIPlayerAbility, 0, 0.0f, 0.0f);
                }

                break;
        }

    }
    /// <summary>
    /// Handles the Menu button with the same gameIndex grouping as set_Next: it hides this panel,
    /// stops the top-point animation in mode 1, then leaves to the main menu or to the sport menu
    /// scene.
    /// </summary>
    public void set_Menu()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_PLAY_BUTTON);
        switch (BaseGame.gameIndex)
        {
            case 0:
            case 1:
            case 2:
            case 6:
            case 7:
            case 8:

                stop_moveAni();

                if (BaseGame.gameMode == 1)
                {
                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
                }

                Util.Set_LoadLevel("menu_main");

            break;
            case 3:
			case 4:
            case 5:
                stop_moveAni();

                if (BaseGame.gameMode == 1)
                {
                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
                }

                SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0.0f, 0.5f);

                break;
        }
    }

    /// <summary>
    /// Performs the actual retry once stamina has been handled; it is reached through
    /// Set_step(RETRY_STAMINA), not straight from the button. Games 0–2 and 6–8 enter RETRYWAIT,
    /// and games 3–5 queue a RestartPlay scene command.
    /// </summary>
    public void go_Retrywait()
    {
        switch (BaseGame.gameIndex)
        {
            case 0:
            case 1:
            case 2:
            case 6:
            case 7:
            case 8:

                stop_moveAni();

                if (BaseGame.gameMode == 1)
                {
                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
                }
                
                GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.RETRYWAIT);

                break;
            case 3:
			case 4:
            case 5:

                stop_moveAni();

                if (BaseGame.gameMode == 1)
                {
                    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "stop_moveAni");
                }

                SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.RestartPlay, 0, 0.0f, 0.0f);
                break;
        }
    }
    /// <summary>
    /// The Replay button only opens the retry popup for the local player's line, passing this
    /// component to it; the retry happens later in one of the PopupStamina handlers.
    /// </summary>
    public void set_Retrywait()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		Popup_Util.View_RetryPopup(BaseGame.myLineNumber, this);
    }

    /// <summary>
    /// Confirming that enough stamina is available closes the current popup, marks stamina as
    /// in-game, and enters RETRY_STAMINA, which spends it and restarts.
    /// </summary>
    public void PopupStaminaEnoughOk(){
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        BaseGame.isStaminainGame = true;

        PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);

        Set_step (RESULT_STEP.RETRY_STAMINA);
    }
    public void PopupStaminaUseNo(){
        PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);
    }

    /// <summary>
    /// When stamina is empty, mode 1 opens the top-point stamina panel instead of retrying. Other
    /// modes clear isStaminainGame and retry through RETRY_STAMINA anyway.
    /// </summary>
    public void PopupStaminaEmptyOk(){
        PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);

        if (BaseGame.gameMode == 1)
        {
            ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "Active_StaminaPanel");
        }
        else
        {
            BaseGame.isStaminainGame = false;
            Set_step (RESULT_STEP.RETRY_STAMINA);
        }
        
    }

    /// <summary>
    /// Declining the network retry gives up on the save and shows the results as they are.
    /// </summary>
    public void PopupNetReTryNo(){
        PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);

        Set_step (RESULT_STEP.SETDATA);
    }

    public void PopupNetReTryOk(){
        PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);

        // m_savestepindex is the step that was running when NET_ERRORPOPUP was entered, so the
        // failed request is issued again; Set_step also clears net_process first.
        Set_step (m_savestepindex);
    }

    /// <summary>
    /// Polls the network managers once per frame for the active save step. Each branch waits until
    /// the manager reports a final state, then calls Set_step, which issues the next request or
    /// shows the results.
    /// </summary>
    void Update()
    {
        switch(m_stepindex)
        {
            case RESULT_STEP.NET_ADDLOG:
                if(Data_NetWork.instance.netmgmt != null)
                {
                    // A finished auto-login re-enters NET_ADDLOG, so Set_step checks the login
                    // again and this time sends the game log.
                    if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
                    {
                        Set_step(m_stepindex);
                    }else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
                    {
                        if (BaseGame.gameMode == 1)
                        {
                            Set_step(RESULT_STEP.NET_ERRORPOPUP); //Popup
                        }
                        else
                        {
                            Set_step(RESULT_STEP.SETDATA);
                        }
                    }else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.GAMELOG_ADD)
                    {
                        if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                        {
                            // Only a new best record moves on to the storage save: NET_ADDLOG + 1
                            // is NET_STORAGE. Any other best-result reply goes straight to the
                            // results.
                            if(Data_NetWork.instance.bestresult == "NEW_RECORD")
                            {
                                Set_step(m_stepindex+1);
                            }else{
                                Set_step(RESULT_STEP.SETDATA);
                            }

                        }else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                        {
                            // With retries left, mode 1 asks the player through a popup and other
                            // modes skip to the results. With no retries left, the same step is
                            // issued again at once.
                            if (Data_NetWork.instance.netmgmt.retrycount > 0)
                            {
                                if (BaseGame.gameMode == 1)
                                {
                                    Set_step(RESULT_STEP.NET_ERRORPOPUP); //Popup
                                }
                                else
                                {
                                    Set_step(RESULT_STEP.SETDATA);
                                }
                            }else{
                                Set_step(m_stepindex);
                            }
                        }
                    }
                }
                break;
            // NET_STORAGE works like NET_ADDLOG: success moves to the next save, and failure uses
            // the same retrycount rule.
            case RESULT_STEP.NET_STORAGE:
                if(Data_NetWork.instance.netmgmt != null)
                {
                    if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                    {
                        // If storage is already saved, go to results; otherwise move on to
                        // PP_LOGSAVE.
                        if(Data_NetWork.instance.isSavestorage)
                        {
                            Set_step(RESULT_STEP.SETDATA);
                        }else{
                            Set_step(RESULT_STEP.PP_LOGSAVE);
                        }
                        
                    }else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                    {
                        if (Data_NetWork.instance.netmgmt.retrycount > 0)
                        {
                            if (BaseGame.gameMode == 1)
                            {
                                Set_step(RESULT_STEP.NET_ERRORPOPUP); //Popup
                            }
                            else
                            {
                                Set_step(RESULT_STEP.SETDATA);
                            }
                        }else{
                            Set_step(m_stepindex);
                        }
                        
                    }
                }
                break;
            // The platform save is only judged while its manager is still on the save-data
            // command. Its failure path checks netmgmt.retrycount, not a counter of ppmgmt.
            case RESULT_STEP.PP_LOGSAVE:
                if(Data_NetWork.instance.ppmgmt._ppCommand == PPCommand.PPC_SAVEDATA)
                {
                    if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.SUCCESS)
                    {
                        Set_step(RESULT_STEP.SETDATA);
                    }else if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.FAIL)
                    {
                        if (Data_NetWork.instance.netmgmt.retrycount > 0)
                        {
                            if (BaseGame.gameMode == 1)
                            {
                                Set_step(RESULT_STEP.NET_ERRORPOPUP); //Popup
                            }
                            else
                            {
                                Set_step(RESULT_STEP.SETDATA);
                            }
                        }else{
                            Set_step(m_stepindex);
                        }
                        
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Changes the step and starts its work at once, and it can call itself; for example NET_ADDLOG
    /// with no net manager falls through to SETDATA. The previous step is kept for the retry popup.
    /// </summary>
    void Set_step(RESULT_STEP _index)
    {
        m_savestepindex = m_stepindex;
        m_stepindex = _index;

        if(Data_NetWork.instance.netmgmt != null)
        {
            // Resetting net_process stops Update from reading the SUCCESS or FAIL of the previous
            // request as the result of the new one.
            Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);
        }

        switch(m_stepindex)
        {
            case RESULT_STEP.NET_ADDLOG:
                if(Data_NetWork.instance.netmgmt != null)
                {
                    // If Check_AutoLogin returns false, no request is sent here. Update then waits
                    // for the auto-login states AUTO_SUCCESS or AUTO_FAIL.
                    if (Data_NetWork.instance.netmgmt.Check_AutoLogin() == true)
                    {
						string ChrData = Util_Network.EncodeTo64(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs.readChrdata);

						// The first argument adds gameMode to the zero-based save slot; for
						// example, mode 1 with gameslot 3 gives 1 + 2 = 3. Rank is sent one-based,
						// so rank 0 is sent as 1.
						Data_NetWork.instance.netmgmt.Request_GameLog_Add((((long)BaseGame.gameMode) + (GameSaveLoad.instance.Get_Data().gameslot[BaseGame.gameIndex] -1)), BaseGame.baseValues[BaseGame.myLineNumber].record, (BaseGame.baseValues[BaseGame.myLineNumber].rank) + 1, ChrData
                            , (BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName), (int)(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality));
                    }
                }else{
                    Set_step(RESULT_STEP.SETDATA);
                }
                break;
            case RESULT_STEP.NET_STORAGE:
            case RESULT_STEP.PP_LOGSAVE:
                // Both storage steps save the same log buffer, taken from where each game keeps
                // it: games 0–2 use player data, 3–5 the character controller, and 6, 7 and 8
                // their own starter object's player manager.
                cm_logSystem _logdata = null;
                switch(BaseGame.gameIndex)
                {
                    case 0:
                    case 1:
                    case 2:
                        _logdata = Game_Data.player_data[BaseGame.myLineNumber].cm_Log;
                        break;
                    case 3:
					case 4:
                    case 5:
                        _logdata = CharManager.GetInstance().PlayerUserAsset.CharControl.CharLogSystem;
                        break;
                    case 8:
                    
                        GameObject _arc = GameObject.Find("ArcStarter");
                        _logdata = _arc.GetComponent<ArcMain>().getManager()._playerManager._logSystem[BaseGame.myLineNumber];
                        break;

                    case 7:
                        GameObject _dtrap = GameObject.Find("DtrapStarter");
                        _logdata = _dtrap.GetComponent<DtrapMain>().getManager()._playerManager._logSystem[BaseGame.myLineNumber];

                        break;

                    case 6:
                        GameObject _kayak = GameObject.Find("KayakStarter");
                        _logdata = _kayak.GetComponent<KayakMain>().getManager()._playerManager._logSystem[BaseGame.myLineNumber];

                        break;
                }
                if(m_stepindex == RESULT_STEP.PP_LOGSAVE)
                {
                    if(Data_NetWork.instance.ppmgmt != null)
                    {
                        // Key layout: the game name, the pp_id and the current slot name, joined
                        // by underscores.
                        string _key = Util_Network.Get_GameName(BaseGame.gameIndex)+"_"+Data_NetWork.instance.pp_id+"_"+GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex];
                        Data_NetWork.instance.ppmgmt.saveValueToStorage(_logdata.BufChrString, _key);
                    }
                }else{
                    if(Data_NetWork.instance.netmgmt != null)
                    {
                        Data_NetWork.instance.netmgmt.Request_Storage_Save(_logdata.BufChrString);
                    }
                }
                break;

            case RESULT_STEP.NET_ERRORPOPUP:
                // The popup currently selected is closed first. The id is then switched to the
                // network error popup, which gets its text and its no/ok callbacks before it
                // opens.
                PopupMgmt.startMoveList (PopupMgmt._slectpopup, true);
                PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_600;
                PopupMgmt.setListData (PopupMgmt._slectpopup);
                PopupMgmt._text = LanguageManager.GetText (4, "4060");
                PopupMgmt.AddButtonInputDelegate("no", this, "PopupNetReTryNo");
                PopupMgmt.AddButtonInputDelegate("ok", this, "PopupNetReTryOk");
                PopupMgmt.startMoveList (PopupMgmt._slectpopup, false);

                ObjectTools.init_blockInput();

                break;
            case RESULT_STEP.SETDATA:
                set_Result_Data();
                start_moveAni () ;
                break;

            case RESULT_STEP.RETRY_STAMINA:
                // Spends the retry cost held in PopupMgmt.popup_pay from the current slot before
                // restarting.
                Util.Use_Stamina (BaseGame.slotIndex, PopupMgmt.popup_pay, true);
                go_Retrywait ();
                break;
        }
    }

    /// <summary>
    /// Entry point that decides whether this result is saved online first. In mode 1, a top-three
    /// finish (rank 0–2) or a personal best of the local player sends the log; in other modes only
    /// a personal best does. Everything else shows the results at once.
    /// </summary>
    public void setListData()
    {
        if (BaseGame.gameMode == 1)
        {
            if (BaseGame.baseValues[BaseGame.myLineNumber].rank < 3 || BaseGame.isGameReward[2] == BaseGame.myLineNumber)
            {
                Set_step(RESULT_STEP.NET_ADDLOG); //playerlog save & submit to best ranking 
            }else{
                Set_step(RESULT_STEP.SETDATA);
            }
        }else{
            if(BaseGame.isGameReward[2] == BaseGame.myLineNumber)
            {
                Set_step(RESULT_STEP.NET_ADDLOG); //playerlog save & submit to best ranking  
            }else{
                Set_step(RESULT_STEP.SETDATA); 
            }
        }
    }

    //UI Settings
    public void set_Result_Data()
    {
        GameObject node = gameObject;
        if (null == node)
        {
            // 큰일 났다 
            return;
        }

        //보상에 대한 성적 정보 및 지급 처리
        Util.Check_RewardValue();

        if (BaseGame.rewardStar > 0)
        {
            Util.Use_Star(BaseGame.rewardStar, false);
        }

        if (BaseGame.gameMode == 1)
        {
            // With no valid record (below 1), the current rank is shown as 0.
            if (BaseGame.baseValues[BaseGame.myLineNumber].record < 1)
            {
                Data_NetWork.instance.current_rank = 0;
            }

            // The best rank is read from the save data at the array slot for this save slot and
            // game. The current rank comes from the last network reply.
            int _slot = Util.Get_ArraySlotIndex(BaseGame.slotIndex, BaseGame.gameIndex);
            SpriteText sptext = (SpriteText)ObjectTools.findChild(node, "01_rank_text").GetComponent("SpriteText");
            sptext.Text = Util.Get_RankRecordStr(NewSaveLoad.instance.Get_Data().best_rank[_slot]);

            sptext = (SpriteText)ObjectTools.findChild(node, "02_rank_text").GetComponent("SpriteText");
            sptext.Text = Util.Get_RankRecordStr((int)Data_NetWork.instance.current_rank);
        }
        else
        {
            GameObject rank_bar = ObjectTools.findChild(node, "20_rank_img");
            if (rank_bar != null)
            {
                rank_bar.SetActiveRecursively(false);
            }
        }
        Display_Util.Set_TitleToggle(node, "00_title01", "00_title02"); 

        GameObject gameobj = ObjectTools.findChild(node, "00_star_text");
        SpriteText sptpos = (SpriteText)gameobj.GetComponent("SpriteText");
        sptpos.Text = BaseGame.rewardStar + string.Empty;

        // Fills one bar per ranking position. jj is the place and ranking[jj] the line number of
        // the player in it; for example jj = 0 looks for "01_bar". A position with no bar is
        // skipped.
        for (int jj = 0; jj < BaseGame.playerMaxCout; jj++)
        {
            GameObject bar = ObjectTools.findChild(node, "0" + (jj + 1) + "_bar");
            if (bar == null)
            {
                continue;
            }

            UIStateToggleBtn tobtn = (UIStateToggleBtn)bar.GetComponent("UIStateToggleBtn");
            // Toggle states: the local player's row uses 3 in the top three and 1 below it, and
            // other rows use 2 and 0.
            if (BaseGame.ranking[jj] == BaseGame.myLineNumber)
            {
                //마이라인 표시 
                if (jj > 2)
                {
                    tobtn.SetState(1);
                }
                else
                {
                    tobtn.SetState(3);
                }
            }
            else
            {
                if (jj > 2)
                {
                    tobtn.SetState(0);
                }
                else
                {
                    tobtn.SetState(2);
                }
            }

            //-------------------------------------------------------------
            // 국적 출력
            gameobj = ObjectTools.findChild(bar, "02_nation");
            sptpos = (SpriteText)gameobj.GetComponent("SpriteText");
            sptpos.Text = Util.Get_NationName(BaseGame.humanObj[BaseGame.ranking[jj]]._playerAttrs._nationality);

            gameobj = ObjectTools.findChild(bar, "03_flags");
            tobtn = (UIStateToggleBtn)gameobj.GetComponent("UIStateToggleBtn");
            tobtn.SetState((int)BaseGame.humanObj[BaseGame.ranking[jj]]._playerAttrs._nationality);

            //-------------------------------------------------------------
            //이름 출력
            gameobj = ObjectTools.findChild(bar, "04_PlayerName");
            SpriteText sptname = (SpriteText)gameobj.GetComponent("SpriteText");

            string pn = BaseGame.humanObj[BaseGame.ranking[jj]]._playerAttrs._playerName;
            pn = Util.Get_Namelong(pn, 8);
            sptname.Text = pn;
            
            //-------------------------------------------------------------
            //레코드 출력
            gameobj = ObjectTools.findChild(bar, "06_record");
            sptpos = (SpriteText)gameobj.GetComponent("SpriteText");
            sptpos.Text = Util.Convert_RecordText(BaseGame.gameIndex, BaseGame.record[jj], true);

            //-------------------------------------------------------------
            //보상 OR/WR/PB 표시
            UIStateToggleBtn ortoggle = (UIStateToggleBtn)ObjectTools.findChild(bar, "07_OrReward").GetComponent("UIStateToggleBtn");
            UIStateToggleBtn trtoggle = (UIStateToggleBtn)ObjectTools.findChild(bar, "07_TrReward").GetComponent("UIStateToggleBtn");
            ortoggle.Hide(true);
            trtoggle.Hide(true);
            // In mode 1 one badge is shown per row, in priority order wr, or, pb, then a medal for
            // the top three; other rows hide it. Other modes show only the local player's personal
            // best, on the second toggle.
            if (BaseGame.gameMode == 1)
            {
                ortoggle.Hide(false);
                if (BaseGame.isGameReward[0] == BaseGame.ranking[jj]) //wr
                {
                    ortoggle.SetToggleState("wr");
                }else if (BaseGame.isGameReward[1] == BaseGame.ranking[jj]) //or
                {
                    ortoggle.SetToggleState("or");
                }else if (BaseGame.isGameReward[2] == BaseGame.ranking[jj]) //pb
                {
                    ortoggle.SetToggleState("pb1");
                }else if (jj < 3 ) //medal
                {
                    ortoggle.SetToggleState("medal");
                }else{
                    ortoggle.Hide(true);
                }
            }else{
                // Outside mode 1 the medal button on the top three rows is hidden.
                if (jj < 3) //미션 다이아몬드
                {
                    UIButton mbtn = (UIButton)ObjectTools.findChild(bar, "05_medal").GetComponent("UIButton");
                    if (mbtn != null)
                    {
                        mbtn.Hide(true);
                    }
                }

                if (BaseGame.ranking[jj] == BaseGame.myLineNumber && BaseGame.isGameReward[2] == BaseGame.myLineNumber) //pb
                {
                    trtoggle.Hide(false);
                    trtoggle.SetToggleState("pb1");
                }
            }
            //-------------------------------------------------------------
            //레벨 출력
            UIButton lv_icon_img = ObjectTools.findChild(bar, "08_lv_img").GetComponent<UIButton>();
            SpriteText lv_text = ObjectTools.findChild(bar, "09_lv_txt").GetComponent<SpriteText>();

            Vector3 _nameTMpos = sptname.transform.localPosition;
            // sptpos was last set to the record text, so these positions belong to the name and
            // the record.
            Vector3 _recordTMpos = sptpos.transform.localPosition;

            // Mode 1 shows the level icon and text and moves the name and record to fixed x
            // positions that leave room for them. Other modes hide the level and use wider
            // positions.
            if (BaseGame.gameMode == 1)
            {
                lv_icon_img.Hide(false);
                lv_text.Hide(false);

                sptname.transform.localPosition = new Vector3(-1.68f, _nameTMpos.y, _nameTMpos.z);
                sptpos.transform.localPosition = new Vector3(5.6f, _recordTMpos.y, _recordTMpos.z);

                // The level shown is _playerStats[0, 0] of the player in this row.
                lv_text.Text = BaseGame.humanObj[BaseGame.ranking[jj]]._playerAttrs._playerStats[0, 0] + string.Empty;
            }else{
                lv_icon_img.Hide(true);
                lv_text.Hide(true);

                sptname.transform.localPosition = new Vector3(-2.8f, _nameTMpos.y, _nameTMpos.z);
                sptpos.transform.localPosition = new Vector3(5.0f, _recordTMpos.y, _recordTMpos.z);
            }

        }

        UIButton menubtn = ObjectTools.findChild(node, "11_btn_menu").GetComponent<UIButton>();
        UIButton nextbtn = ObjectTools.findChild(node, "11_btn_next").GetComponent<UIButton>();
        UIButton retrybtn = ObjectTools.findChild(node, "11_btn_replay").GetComponent<UIButton>();

        // All three buttons are hidden first. Mode 1 then shows Next for a top-three finish and
        // Menu plus Replay otherwise; other modes show only Next.
        nextbtn.Hide(true);
        menubtn.Hide(true);
        retrybtn.Hide(true);
        if (BaseGame.gameMode == 1)
        {
            if (BaseGame.baseValues[BaseGame.myLineNumber].rank < 3)
            {
                nextbtn.Hide(false);
            }else{
                menubtn.Hide(false);
                retrybtn.Hide(false);
            }
        }else{
            nextbtn.Hide(false);
        }
    }
    /// <summary>
    /// Plays the result music without looping, starts the top-point animation in mode 1, and brings
    /// this panel forward. SETDATA calls it right after set_Result_Data.
    /// </summary>
    public void start_moveAni()
    {
        BaseGame.sound.Play_Music(CM_SOUND.BG_POPUP_RESULT, false);

        if (BaseGame.gameMode == 1)
        {
            ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "start_moveAni");
        }
        ObjectTools.panelBringInForward("UI_PlayerList_Result_Prefab");
    }

    public void stop_moveAni()
    {
        ObjectTools.panelDismissBack("UI_PlayerList_Result_Prefab");

    }
}
