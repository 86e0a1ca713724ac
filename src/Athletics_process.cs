/*
 * Runs the race as a state machine over Game_Data.state. Local_Start finds the scene objects, adds
 * a cm_process component and enters NULL through Set_GameInit. Local_FixedUpdate polls the
 * characters to move ONYOURMARK to GETSET and RUN to GOAL, checks for a timeout, and ticks
 * cm_process. Change_state runs the entry actions of the new state (camera path, UI panels,
 * sounds, records) and often hands cm_process the state to follow with a count. Athletics_ui
 * shares Game_Data.state, calls Change_state for RUN and FOUL, and calls set_ViewSpurt.
 */
using UnityEngine;

public class Athletics_process : MonoBehaviour
{
    public int		_runtype;
    private Athletics_chr chr_script;
    private Athletics_ui ui_script;
    private cm_time time_script;
    public cm_process cm_prscprit;

    private Vector3 player_position;
    private Vector3 m_addCameraPosition;

    private float m_playPercent;
    private float m_totalDistance;
    private float m_currentDistance;
    private float m_endDistance;

    private GameObject game_guide;
    private GameObject ui_button_control;
    private GameObject honorPlatformObj;

    public void Local_Start()
    {
        // A zero offset marks the PLAYERVIEW camera revision as not yet done. Only this method
        // resets it, so a retry keeps the offset already applied.
        m_addCameraPosition = Vector3.zero;

        m_totalDistance = 0;
        m_currentDistance = 0;
        m_endDistance = 0;

        game_guide = GameObject.Find("game_guide");
        honorPlatformObj = GameObject.Find("obj_honor_platform");
        ui_button_control = GameObject.Find("UI_Button_Control_Prefab");

        time_script = GameObject.Find("Time").GetComponent<cm_time>();
        chr_script	= GameObject.Find("Game_Chr").GetComponent<Athletics_chr>();
        ui_script	= GameObject.Find("Game_Ui").GetComponent<Athletics_ui>();

        if (BaseGame.sound == null)
        {
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }

        // The component must exist before Set_GameInit runs, because Change_state writes
        // cm_prscprit on every call. honorPlatformObj must also be found first, because the NULL
        // case reads it.
        gameObject.AddComponent("cm_process");
        cm_prscprit = GetComponent<cm_process>();

        Set_GameInit();
    }

    public void Local_FixedUpdate()
    {
        // While paused, the early return also stops the timeout check and the process counter, so
        // scheduled transitions wait as well.
        if (BaseGame.isPause) return;

        if (Game_Data.state == GAME_STATE.ONYOURMARK)
        {
            // ONYOURMARK has no timed follow-up. GETSET starts only once the character script
            // reports that every animation has stopped.
            if (chr_script.cm_chrscprit.Check_ani_allStop()){
                Change_state(GAME_STATE.GETSET);
            }
        }
        else if (Game_Data.state == GAME_STATE.RUN)
            {
            // These are the end-of-race and spurt character states. Check_player_state gets this
            // list and BaseGame.playerMaxCout, and a true result ends the race with GOAL.
            int[] endScenstate =
            {
                (int)CHR_STATE.ENDStop,
                (int)CHR_STATE.HandBallStop,
                (int)CHR_STATE.HandBall,
                (int)CHR_STATE.ENDRun,
                (int)CHR_STATE.ENDRun_back,
                (int)CHR_STATE.ENDRun_next,
                (int)CHR_STATE.ENDRun_back_next,
                (int)CHR_STATE.ENDRun_result,
                (int)CHR_STATE.ENDRun_result_next,
                (int)CHR_STATE.SpurtRun,
            };
            if(chr_script.cm_chrscprit.Check_player_state(endScenstate, BaseGame.playerMaxCout))
            {
                Change_state(GAME_STATE.GOAL);
            }
            // The camera update still runs on the tick that switched to GOAL.
            Update_CameraHandle();
        }

        Check_TimeOut();
        cm_prscprit.Update_ProcessCount();
    }
    private void Check_TimeOut() //타임 아웃 체크
    {
        // Only GO and RUN can time out. Once TIMEOUT is set, this returns early, so the timeout
        // fires once.
        if(Game_Data.state != GAME_STATE.GO && Game_Data.state != GAME_STATE.RUN)
        {
            return;
        }

        // The limit is in the units of cm_time.get_time. The clock is zeroed in GETSET and started
        // in GO.
        if(time_script.get_time() >= 3000)
        {
            Change_state(GAME_STATE.TIMEOUT);
        }
    }

    public void init_ViewSpurt()
    {
        // The flag is checked first, so the spurt UI is hidden only when it is showing.
        if (Game_Data.player_data[BaseGame.myLineNumber].isSpurt)
        {
            set_ViewSpurt(false);
        }
    }
    public void set_ViewSpurt(bool _isView)
    {
        if(_isView)
        {
            // Showing the spurt resets the shake detection, so an earlier shake is not taken as a
            // spurt. In tilt mode on the hurdle game (gameIndex 1), the jump guide gives way to
            // the spurt guide. The spurt button is shown in every mode.
            ui_script.cm_uiscprit.Init_Shake();
            Game_Data.player_data[BaseGame.myLineNumber].isSpurt = true;
            if (BaseGame.gameIndex == 1 && GameSaveLoad.instance.Get_Data().istilt)
            {
                Display_Util.Hide_guideUI(game_guide, "guide_jump_panel");
            }
            if (GameSaveLoad.instance.Get_Data().istilt)
            {
                Display_Util.Show_guideUI(game_guide, "guide_spurt_panel");
            }
            Display_Util.Show_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_spurt");
        }
        else
        {
            // Hiding clears the flag and removes the spurt guide and button. The jump guide is not
            // shown again here.
            Game_Data.player_data[BaseGame.myLineNumber].isSpurt = false;
            if (GameSaveLoad.instance.Get_Data().istilt)
            {
                Display_Util.Hide_guideUI(game_guide, "guide_spurt_panel");
            }
            Display_Util.Hide_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_spurt");
        }
    }

    private void Set_reGameInit()
    {
        // On the hurdle game, knocked hurdles get their colliders back and play their standing
        // animation again.
        if (BaseGame.gameIndex == 1)
        {
            GameObject[] _hurdleGroup = GameObject.FindGameObjectsWithTag("hurdle");
            foreach (GameObject _hurdleObj in _hurdleGroup)
            {
                _hurdleObj.collider.enabled = true;
                _hurdleObj.animation.Play("hur_stand");
            }
        }

        // Characters, UI and the rail camera are reset before Set_GameInit, which enters NULL and
        // replays the intro flow.
        chr_script.Set_Chracter_Init(false);
        ui_script.init();

        ObjectTools.Use_GameObj_Method("Game_BackGround", "Set_ReStringRailCamera");
        Set_GameInit();
    }
    private void Set_GameInit()
    {
        Init_CameraHandle();

        // Both reward flags are cleared, so a retry starts with no reward carried over.
        Util.Init_GameReward(BaseGame.isSetReward);
        Util.Init_GameReward(BaseGame.isGameReward);

        Game_Data.button_direct = BUTTON_STATE.NULL;
        Change_state(GAME_STATE.NULL);
    }

    public void Change_state(GAME_STATE _state)
    {
        // The cm_process start flag and count are cleared before the new state sets its own.
        // Game_Data.restate keeps the old state. Game_Data.state is written only after the switch,
        // so the cases still see the previous state.
        cm_prscprit.isStrartCount = false;
        cm_prscprit.game_count = 0;
        Game_Data.restate = Game_Data.state;

        switch(_state)
        {
            case GAME_STATE.NULL:
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.LOGO);
                // The honor platform used in AWARDS_INIT is hidden again when the flow restarts.
                if(honorPlatformObj.active)
                {
                    honorPlatformObj.SetActiveRecursively(false);
                }
                cm_prscprit.Set_ProcessCount(GAME_STATE.GROUNDVIEW, 0);
                break;
            case GAME_STATE.GROUNDVIEW:
                GameObject _trackline = GameObject.Find("trackline");
                // The start marker name comes from the lane number plus one, with a fixed "0"
                // prefix. For example, myLineNumber 2 gives "start_foot03". The trackline then
                // moves to that marker's x and keeps its own y and z.
                player_position = GameObject.Find("start_foot0"+ (BaseGame.myLineNumber+1)).GetComponent<Transform>().position;
                _trackline.transform.position = new Vector3(player_position.x, _trackline.transform.position.y, _trackline.transform.position.z);
                cm_prscprit.Set_ProcessCount(GAME_STATE.LISTVIEW, 150);
                break;
            case GAME_STATE.LISTVIEW:
                // LISTVIEW schedules no next state here.
                ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");
                ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");
                break;
            case GAME_STATE.PLAYERVIEW:
                // The camera offset is the x spacing of the first two bodies times the lane
                // number. For example, with x values of 0 and 1.2 and lane 3, it is 3.6. Lane 0
                // leaves the offset at zero, so the calculation runs again on each visit, with no
                // effect.
                if(m_addCameraPosition == Vector3.zero)
                {
                    float base_firstpos = BaseGame.humanObj[0]._body.transform.position.x;
                    float base_secondpos = BaseGame.humanObj[1]._body.transform.position.x;
                    float _playerinterval = base_secondpos - base_firstpos;

                    m_addCameraPosition = Vector3.zero;
                    m_addCameraPosition.x = _playerinterval * BaseGame.myLineNumber;
                    Athletics_CameraMgmt.GetInstance().CameraPathPositionRevision(m_addCameraPosition);
                }
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.PLAYER_REF);

                ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");
                ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "start_moveAni");
                break;
            case GAME_STATE.ONYOURMARK:
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.ONYOURMARK);

                ObjectTools.panelBringInForward("UI_Button_Prefab");
                ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");
                ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "start_moveAni");
                // After random ready states are set, Local_FixedUpdate waits for all animations to
                // stop before moving to GETSET.
                chr_script.cm_chrscprit.Init_Random_state((int)state_setting.MAX);
                BaseGame.sound.Play_Sound_Second(CM_SOUND.VOICE_ONYOURMARK, false);
                break;
            case GAME_STATE.GETSET:
                chr_script.cm_chrscprit.Start_LogSystem();
                // The clock is zeroed here and started only in GO, so the timeout counts from the
                // gun.
                time_script.set_time(0);
                BaseGame.sound.Play_Sound(CM_SOUND.VOICE_GETSET, false);
                Display_Util.Show_FontUI("font_getset");
                Display_Util.Show_guideUI(game_guide, "guide_getset_panel");
                GameObject _btn_prefab = GameObject.Find("UI_Button_Prefab");
                ObjectTools.startTransition(0, 2, _btn_prefab, "button_Lview", "UIButton");
                ObjectTools.startTransition(0, 2, _btn_prefab, "button_Rview", "UIButton");

                ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "stop_moveAni");
                ObjectTools.panelBringInForward("UI_Game_Prefab");
                cm_prscprit.Set_ProcessCount(GAME_STATE.GO, 140);
                // Camera paths 17 and 26 are linked to the player's body.
                Athletics_CameraMgmt.GetInstance().CameraPathLink(17, BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
                Athletics_CameraMgmt.GetInstance().CameraPathLink(26, BaseGame.humanObj[BaseGame.myLineNumber]._body.transform);
                BaseQuest.instance().ShowMission(true);
                break;
            case GAME_STATE.GO:
                // The path index is 4 plus the lane. For example, lane 2 plays path 6, one of the
                // paths that Update_CameraHandle drives by distance.
                Athletics_CameraMgmt.GetInstance().PlayPathHandle(5 + BaseGame.myLineNumber-1);
                Init_CameraHandle();
                // The distance to travel is measured along z from the player's head to the
                // cameraend_line. Update_CameraHandle turns it into path progress.
                m_endDistance = GameObject.Find("cameraend_line").GetComponent<Transform>().position.z;
                m_totalDistance = m_endDistance - Game_Data.player_data[BaseGame.myLineNumber].head_transform.position.z;

                BaseGame.sound.Play_Sound(CM_SOUND.SFX_GO1_GUN, false);
                time_script.start_time();

                Display_Util.Show_FontUI("font_go");
                Display_Util.Hide_guideUI(game_guide, "guide_getset_panel");
                Display_Util.Show_guideUI(game_guide, "guide_go1_panel");
                Util.Reset_HelpAnimation("UIManager/game_guide/guide_go1_panel/guide_go1", 0.3f);

                if (BaseGame.gameIndex == 1)
                {
                    Display_Util.Show_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_jump");
                }
                // button_direct is set to NULL here so that Athletics_ui waits for a fresh press
                // of both buttons.
                Game_Data.button_direct = BUTTON_STATE.NULL;
                break;
            case GAME_STATE.RUN:
                Display_Util.Hide_guideUI(game_guide, "guide_go1_panel");
                Display_Util.Show_guideUI(game_guide, "guide_go2_panel");
                if ((BaseGame.gameIndex == 1) && (GameSaveLoad.instance.Get_Data().istilt))
                {
                    Display_Util.Show_guideUI(game_guide, "guide_jump_panel");
                }
                break;
            case GAME_STATE.TIMEOUT:
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.TIMEOUT);
                BaseGame.sound.Play_Sound(CM_SOUND.VOICE_TIMEOUT, false);
                if (BaseGame.gameMode == 1)
                {
                    BaseGame.sound.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
                }
                // A timeout turns off the spurt UI only when it is showing.
                init_ViewSpurt();

                ObjectTools.panelDismissBack("UI_Game_Prefab");
                Display_Util.Hide_guideUI(game_guide, "guide_go2_panel");
                if (BaseGame.gameIndex == 1 && GameSaveLoad.instance.Get_Data().istilt)
                {
                    Display_Util.Hide_guideUI(game_guide, "guide_jump_panel");
                }
                Display_Util.Show_FontUI("font_timeout");
                if (BaseGame.gameIndex == 1)
                {
                    Display_Util.Hide_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_jump");
                }

                // The timeout counts as a foul for the player's lane, and the rank record is
                // checked before the results.
                chr_script.cm_chrscprit.Set_FoulAnimation(BaseGame.myLineNumber);
                chr_script.cm_chrscprit.Set_Foulrecord(BaseGame.myLineNumber, FOUL_RESULT.TIMEOUT);
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.AEOUT_GROUND);
                Util.Check_RankRecord();

                // When a quest mission exists, the player record screen comes before the results.
                // Otherwise the results come directly. The count is 200 either way.
                if (BaseQuest.instance().Check_ExistenceMission())
                {
                    cm_prscprit.Set_ProcessCount(GAME_STATE.PERSON_RECORD, 200);
                }
                else
                {
                    cm_prscprit.Set_ProcessCount(GAME_STATE.RESULT, 200);
                }
                break;
            // Athletics_ui enters FOUL when both buttons are released during GETSET. DISQUALIFY
            // follows after a count of 140.
            case GAME_STATE.FOUL:
                BaseGame.sound.Play_Sound(CM_SOUND.VOICE_FOUL, false);
                if (BaseGame.gameMode == 1)
                {
                    BaseGame.sound.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
                }
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.FOUL);

                ObjectTools.panelDismissBack("UI_Game_Prefab");
                Display_Util.Hide_guideUI(game_guide, "guide_getset_panel");
                Display_Util.Show_FontUI("font_foul");
                cm_prscprit.Set_ProcessCount(GAME_STATE.DISQUALIFY, 140);
                break;
            case GAME_STATE.DISQUALIFY:
                Display_Util.Show_FontUI("font_disqualify");
                BaseGame.sound.Play_Sound(CM_SOUND.VOICE_DISQUALIFIED, false);
                chr_script.cm_chrscprit.Set_Foulrecord(BaseGame.myLineNumber, FOUL_RESULT.DISQUALIFY);
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.AEOUT_GROUND);
                Util.Check_RankRecord();

                if (BaseQuest.instance().Check_ExistenceMission())
                {
                    cm_prscprit.Set_ProcessCount(GAME_STATE.PERSON_RECORD, 200);
                }
                else
                {
                    cm_prscprit.Set_ProcessCount(GAME_STATE.RESULT, 200);
                }
                break;
            case GAME_STATE.RETRYWAIT:
                cm_prscprit.Set_ProcessCount(GAME_STATE.RETRY, 80);
                break;
            case GAME_STATE.RETRY:
                // The world-record board is refreshed before the full reset. The flow then starts
                // again from NULL.
                GameObject.Find("01_BoardRecord").SendMessage("Set_WrRecord");
                Set_reGameInit();
                break;
            case GAME_STATE.GOAL:
                Display_Util.Hide_guideUI(game_guide, "guide_go2_panel");
                if ((BaseGame.gameIndex == 1) && (GameSaveLoad.instance.Get_Data().istilt))
                {
                    Display_Util.Hide_guideUI(game_guide, "guide_jump_panel");
                }
                // The clock stops at GOAL, so the finish time is fixed before PERSON_RECORD reads
                // records.
                time_script.stop_time();
                cm_prscprit.Set_ProcessCount(GAME_STATE.PERSON_RECORD, 100);
                break;
            case GAME_STATE.PERSON_RECORD:
                BaseQuest.instance().ShowMission(false);
                Util.Check_RankRecord();
                Util.Check_NewGameRocord();

                ObjectTools.Use_GameObj_Method("UI_Player_end_Prefab", "setPlayerData");
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.PLAYER_GROUND);
                break;
            case GAME_STATE.PROCESS_CHECK:
                // A set reward goes first to NEW_RECORD. Otherwise, when a mission exists, the
                // rewards popup shows success or failure according to TelrevioManager.IsQuest, and
                // no next state is scheduled here. With no mission, RESULT follows.
                if (Util.Check_GameReward(BaseGame.isSetReward))
                {
                    cm_prscprit.Set_ProcessCount(GAME_STATE.NEW_RECORD, 15);
                }
                else
                {
                    if (BaseQuest.instance().Check_ExistenceMission())
                    {
                        if (TelrevioManager.IsQuest())
                        {
                            ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionSuccessReward");
                        }
                        else
                        {
                            ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionFailReward");
                        }
                    }
                    else
                    {
                        cm_prscprit.Set_ProcessCount(GAME_STATE.RESULT, 15);
                    }
                }
                break;
            case GAME_STATE.NEW_RECORD:
                ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");
                break;
            case GAME_STATE.RESULT:
                // Random.Range with int bounds excludes the upper bound, so this plays BRINGIN or
                // one of the next two path indices.
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.BRINGIN + UnityEngine.Random.Range(0, 3));

                ObjectTools.panelDismissBack("UI_Button_Prefab");
                ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");
                break;
            case GAME_STATE.ABILITY_INIT:
                ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "stop_moveAni");
                ObjectTools.Use_GameObj_Method("UI_Player_ability_Prefab", "initAbilityData");
                cm_prscprit.Set_ProcessCount(GAME_STATE.ABILITY_START, 30);
                break;
            case GAME_STATE.AWARDS_INIT:
                honorPlatformObj.SetActiveRecursively(true);

                Display_Util.Set_RewardFlag();
                ObjectTools.Use_GameObj_Method("UI_Player_rewarding_Prefab", "start_RewardingmoveAni");
                Vector3 _platform_position = honorPlatformObj.GetComponent<Transform>().position;
                // The top three places come from BaseGame.ranking. Each is shown, given its award
                // animation and turned to a yaw of 90 degrees.
                for (int reward_index = 0; reward_index < 3; reward_index++)
                {
                    chr_script.cm_chrscprit.View_Character(true, BaseGame.ranking[reward_index]);
                    chr_script.cm_chrscprit.Set_AwardAnimation(reward_index, BaseGame.ranking[reward_index]);
                    BaseGame.humanObj[BaseGame.ranking[reward_index]]._body.transform.rotation = Quaternion.Euler(0, 90, 0);
                }
                // The heights are absolute y values and do not depend on the platform's y. First
                // place stands at the platform centre at 1. Second stands 1.5 back in z at 0.79,
                // and third stands 1.5 forward at 0.6.
                BaseGame.humanObj[BaseGame.ranking[(int)ranking_index.RANK_1]]._body.transform.position = new Vector3(
                    _platform_position.x, 1f, _platform_position.z);
                BaseGame.humanObj[BaseGame.ranking[(int)ranking_index.RANK_2]]._body.transform.position = new Vector3(
                    _platform_position.x, 0.79f, 
                    _platform_position.z - 1.5f);
                BaseGame.humanObj[BaseGame.ranking[(int)ranking_index.RANK_3]]._body.transform.position = new Vector3(
                    _platform_position.x, 0.6f, 
                    _platform_position.z + 1.5f);   

                
                Athletics_CameraMgmt.GetInstance().PlayPath((int)Athletics_cam_index.AWARDS);
                break;
        }
        Game_Data.state = _state;
    }
    private void Init_CameraHandle() {
        // Zeroing the percent restarts distance-driven path progress. GO and the switch to
        // NEW_FINISH both call this.
        m_playPercent = 0;
    }
    private void Update_CameraHandle() {
        // On paths 5 to 7, progress is 1 minus the remaining distance over the total, clamped to
        // the range 0 to 1. For example, with a total of 100 and 25 left, progress is 0.75.
        if (Athletics_CameraMgmt.GetInstance().CurrentObjPath.ThisIndex == 5 ||
            Athletics_CameraMgmt.GetInstance().CurrentObjPath.ThisIndex == 6 ||
            Athletics_CameraMgmt.GetInstance().CurrentObjPath.ThisIndex == 7)
        {
            if (m_playPercent >= 1.0f)
            {
                // At full progress, the camera moves to NEW_FINISH, looks 0.4 above the player's
                // body, and measures again towards cameragoal_line.
                Athletics_CameraMgmt.GetInstance().PlayPathHandle((int)Athletics_cam_index.NEW_FINISH);
                Vector3 _camlook = Vector3.zero;
                _camlook.y = 0.4f;
                Athletics_CameraMgmt.GetInstance().SetCameraLookTarget(BaseGame.humanObj[BaseGame.myLineNumber]._body.transform, _camlook);
                Init_CameraHandle();
                m_endDistance = GameObject.Find("cameragoal_line").GetComponent<Transform>().position.z;
                m_totalDistance = m_endDistance - Game_Data.player_data[BaseGame.myLineNumber].head_transform.position.z;
            }
            else
            {
                m_currentDistance = m_endDistance - Game_Data.player_data[BaseGame.myLineNumber].head_transform.position.z;
                m_playPercent = 1.0f - (m_currentDistance / m_totalDistance);
                if (m_playPercent < 0) m_playPercent = 0;
                else if (m_playPercent > 1.0f) m_playPercent = 1.0f;
                Athletics_CameraMgmt.GetInstance().CurrentObjPath.FromPercentage = m_playPercent;
            }
        }
        else if (Athletics_CameraMgmt.GetInstance().CurrentObjPath.ThisIndex == 8)
        {
            // Path 8 uses the same mapping, with the goal-line distances set when NEW_FINISH
            // began.
            if (m_playPercent > 1.0f) return;

            m_currentDistance = m_endDistance - Game_Data.player_data[BaseGame.myLineNumber].head_transform.position.z;
            m_playPercent = 1.0f - (m_currentDistance / m_totalDistance);
            if (m_playPercent < 0) m_playPercent = 0;
            else if (m_playPercent > 1.0f) m_playPercent = 1.0f;
            Athletics_CameraMgmt.GetInstance().CurrentObjPath.FromPercentage = m_playPercent;
        }
    }
}
