using UnityEngine;

/// <summary>
/// Drives the triple jump on "Game_Process": the intro, then three trials of run-up, speed lock,
/// hop, step and jump, each ending in a landing or a foul and the set's record, then the shared
/// record check, rewards and result screens. cm_process can schedule the next state after a tick
/// count.
/// </summary>
public class Triple_process : MonoBehaviour
{
	private Triple_chr chr_script;
	private Triple_ui ui_script;
	public cm_process cm_prscprit;

	private Transform foul_line;
	private int m_setRecord;
	private bool m_isGameEnd;

	private GameObject game_guide;
	private GameObject ui_button_control;
	private GameObject honorPlatformObj;

	public void Local_Start()
	{
		game_guide = GameObject.Find("game_guide");
		honorPlatformObj = GameObject.Find("obj_honor_platform");
		ui_button_control = GameObject.Find("UI_Button_Control_Prefab");
		foul_line = GameObject.Find("foul_line").GetComponent<Transform>();

		chr_script = GameObject.Find("Game_Chr").GetComponent<Triple_chr>();
		ui_script = GameObject.Find("Game_Ui").GetComponent<Triple_ui>();

		if (BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		// Three trials; the best one counts.
		BaseGame.setNumberMax = 3;

		// Added before Set_GameInit, because Change_state writes to it straight away.
		gameObject.AddComponent("cm_process");
		cm_prscprit = GetComponent<cm_process>();

		Set_GameInit();
	}

	public void Local_FixedUpdate()
	{
		if (BaseGame.isPause) return;

		cm_prscprit.Update_ProcessCount();
	}

	/// <summary>
	/// Retry: every record of the last game is cleared and the runner stands at the start again.
	/// </summary>
	private void Set_reGameInit()
	{
		BaseGame.setNumber = 0;
		for (int i = 0; i < BaseGame.playerMaxCout; i++) {
			BaseGame.baseValues[i].record = 0;
			BaseGame.baseValues[i].set_record.Clear();
		}
		chr_script.Set_Chracter_Init(false);
		ui_script.init();

		ObjectTools.Use_GameObj_Method("Game_BackGround", "Set_ReStringRailCamera");
		Set_GameInit();
	}

	private void Set_GameInit()
	{
		Util.Init_GameReward(BaseGame.isSetReward);
		Util.Init_GameReward(BaseGame.isGameReward);

		BaseGame.setNumber = 0;
		m_isGameEnd = false;
		Game_Data.button_direct = BUTTON_STATE.NULL;
		Change_state(GAME_STATE.NULL);
	}

	/// <summary>
	/// Runs the entry work of the new state; Game_Data.state is assigned after the switch. A foul
	/// counts only once and only during the attempt (run-up to landing), and a landing only
	/// ends the jump phase, so a late foul trigger or landing cannot overwrite the set's result.
	/// </summary>
	public void Change_state(GAME_STATE _state)
	{
		bool _isAttempt = Game_Data.state == GAME_STATE.RUN || Game_Data.state == GAME_STATE.GOAL ||
			(Game_Data.state >= GAME_STATE.LOCK1 && Game_Data.state <= GAME_STATE.JUMP3);
		if ((_state == GAME_STATE.FOUL && !_isAttempt) ||
			(_state == GAME_STATE.GOAL && Game_Data.state != GAME_STATE.JUMP3)) {
			return;
		}
		cm_prscprit.isStrartCount = false;
		cm_prscprit.game_count = 0;
		Game_Data.restate = Game_Data.state;

		switch (_state) {
		case GAME_STATE.NULL:
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.LOGO);
			// The podium of a previous game may still be up when a retry returns here.
			if (honorPlatformObj.active) {
				honorPlatformObj.SetActiveRecursively(false);
			}
			cm_prscprit.Set_ProcessCount(GAME_STATE.LISTVIEW, 150);
			break;
		case GAME_STATE.LISTVIEW:
			ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");
			ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");
			break;
		case GAME_STATE.PLAYERVIEW:
			ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");
			ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "start_moveAni");
			break;
		case GAME_STATE.ONYOURMARK:
			ObjectTools.panelBringInForward("UI_Button_Prefab");
			ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");
			ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "start_moveAni");
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setClear");
			BaseQuest.instance().ShowMission(true);
			cm_prscprit.Set_ProcessCount(GAME_STATE.SETSTART, 90);
			break;
		case GAME_STATE.SETSTART:
			// The first trial uses the runner as Local_Start placed it; later ones put it back.
			if (BaseGame.setNumber > 0) {
				chr_script.Set_Chracter_Init(false);
				ui_script.init();
			}
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.SET_START);
			BaseGame.sound.Play_Sound(CM_SOUND.VOICE_FIRST_TRIAL + BaseGame.setNumber, false);
			Display_Util.Show_FontUI("font_" + (BaseGame.setNumber + 1) + "st");
			cm_prscprit.Set_ProcessCount(GAME_STATE.GO, 90);
			break;
		case GAME_STATE.GO:
			// The runner stands ready (states 13 to 19 take touches); the first stride, either
			// side, starts the run-up.
			chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.Run, true, true);
			if (BaseGame.setNumber == 0) {
				chr_script.cm_chrscprit.Start_LogSystem();
				ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "stop_moveAni");
			}
			BaseGame.sound.Play_Sound(CM_SOUND.VOICE_READY, false);
			Display_Util.Show_FontUI("font_ready");
			ObjectTools.panelBringInForward("UI_Game_Prefab");
			Display_Util.Show_guideUI(game_guide, "guide_go1_panel");
			Game_Data.button_direct = BUTTON_STATE.ALL;
			break;
		case GAME_STATE.RUN:
			Display_Util.Hide_guideUI(game_guide, "guide_go1_panel");
			Display_Util.Show_guideUI(game_guide, "guide_go2_panel");
			break;
		case GAME_STATE.LOCK1:
			// rockon_line: the speed is locked; strides no longer count (Triple_chr holds it).
			Display_Util.Hide_guideUI(game_guide, "guide_go2_panel");
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_SPEED_LOCK, false);
			Display_Util.Show_FontUI("font_speedlock");
			break;
		case GAME_STATE.LOCK2:
			// rockoff_line: the take-off board; a touch before the foul line takes off.
			if (GameSaveLoad.instance.Get_Data().istilt) {
				Display_Util.Show_guideUI(game_guide, "guide_jump_panel");
			}
			Display_Util.Show_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_jump");
			break;
		case GAME_STATE.JUMP1:
		case GAME_STATE.JUMP2:
		case GAME_STATE.JUMP3:
			// Triple_chr shows the jump guide again at each touchdown.
			if (GameSaveLoad.instance.Get_Data().istilt) {
				Display_Util.Hide_guideUI(game_guide, "guide_jump_panel");
			}
			if (_state == GAME_STATE.JUMP3) {
				Display_Util.Hide_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_jump");
			}
			break;
		case GAME_STATE.GOAL:
			// Measured from the foul line to where the jump lands, in hundredths (08.45 = 845).
			m_setRecord = (int)((foul_line.position.z - BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position.z) * 100);
			ObjectTools.panelDismissBack("UI_Game_Prefab");
			cm_prscprit.Set_ProcessCount(GAME_STATE.SETVIEW, 100);
			break;
		case GAME_STATE.FOUL:
			// A foul trial scores 0, shown as "Foul".
			m_setRecord = 0;
			BaseGame.sound.Play_Sound(CM_SOUND.VOICE_FOUL, false);
			if (BaseGame.gameMode == 1) {
				BaseGame.sound.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
			}
			ObjectTools.panelDismissBack("UI_Game_Prefab");
			Display_Util.Hide_ButtonUI(ui_button_control, "UI_Button_Control_Prefab", "button_jump");
			Display_Util.Show_FontUI("font_foul");
			cm_prscprit.Set_ProcessCount(GAME_STATE.SETVIEW, 140);
			break;
		case GAME_STATE.SETVIEW:
			Set_SetRecord();
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "start_moveAni");
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setData");
			if (BaseGame.setNumber < BaseGame.setNumberMax - 1) {
				ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");
				ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
			} else {
				BaseQuest.instance().ShowMission(false);
			}
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.FLOW_RESULT);
			cm_prscprit.Set_ProcessCount(GAME_STATE.PROCESS_CHECK, 150);
			break;
		case GAME_STATE.SETEND:
			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");
			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "stop_moveAni");
			if (BaseGame.setNumber < BaseGame.setNumberMax - 1) {
				BaseGame.setNumber++;
				cm_prscprit.Set_ProcessCount(GAME_STATE.SETSTART, 30);
			} else {
				cm_prscprit.Set_ProcessCount(GAME_STATE.PERSON_RECORD, 30);
			}
			break;
		case GAME_STATE.RETRYWAIT:
			cm_prscprit.Set_ProcessCount(GAME_STATE.RETRY, 80);
			break;
		case GAME_STATE.RETRY:
			GameObject.Find("01_BoardRecord").SendMessage("Set_WrRecord");
			Set_reGameInit();
			break;
		case GAME_STATE.PERSON_RECORD:
			// The records were checked after each trial; only the play log is left to save.
			m_isGameEnd = true;
			Util.Check_RankRecord();
			cm_logSystem _log = Game_Data.player_data[BaseGame.myLineNumber].cm_Log;
			if (_log.Get_SaveLog() && _log.Get_Update()) {
				_log.SaveData();
			}
			ObjectTools.Use_GameObj_Method("UI_Player_end_Prefab", "setPlayerData");
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.GAMEOVER);
			break;
		case GAME_STATE.PROCESS_CHECK:
			// A pending record reward is shown first (its popup comes back here). During the
			// trials the next trial follows; after the last one's record screen the missions or
			// the result.
			if (Util.Check_GameReward(BaseGame.isSetReward)) {
				cm_prscprit.Set_ProcessCount(GAME_STATE.NEW_RECORD, 15);
			} else if (!m_isGameEnd) {
				cm_prscprit.Set_ProcessCount(GAME_STATE.SETEND, 15);
			} else if (BaseQuest.instance().Check_ExistenceMission()) {
				if (TelrevioManager.IsQuest()) {
					ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionSuccessReward");
				} else {
					ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionFailReward");
				}
			} else {
				cm_prscprit.Set_ProcessCount(GAME_STATE.RESULT, 15);
			}
			break;
		case GAME_STATE.NEW_RECORD:
			ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");
			break;
		case GAME_STATE.RESULT:
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.BRINGIN + UnityEngine.Random.Range(0, 3));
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
			// The top three are shown on the podium: first in the centre, second and third 1.5
			// either side along z and lower.
			float[] _height = { 1f, 0.79f, 0.6f };
			float[] _side = { 0f, -1.5f, 1.5f };
			for (int reward_index = 0; reward_index < 3; reward_index++) {
				Transform _body = BaseGame.humanObj[BaseGame.ranking[reward_index]]._body.transform;
				chr_script.cm_chrscprit.View_Character(true, BaseGame.ranking[reward_index]);
				chr_script.cm_chrscprit.Set_AwardAnimation(reward_index, BaseGame.ranking[reward_index]);
				_body.rotation = Quaternion.Euler(0, 90, 0);
				_body.position = new Vector3(_platform_position.x, _height[reward_index], _platform_position.z + _side[reward_index]);
			}
			Triple_CameraMgmt.GetInstance().PlayPath((int)Triple_cam_index.RANKING);
			break;
		}
		Game_Data.state = _state;
	}

	/// <summary>
	/// Adds the trial to every athlete's set records and keeps each one's best. The others'
	/// trials are their replay log's record (the only value their log holds for this event); then
	/// the ranks and the world, Olympic and personal records are checked, which sets a reward
	/// for a new record.
	/// </summary>
	private void Set_SetRecord()
	{
		for (int i = 0; i < BaseGame.playerMaxCout; i++) {
			BaseValues _values = BaseGame.baseValues[i];
			int _record = i == BaseGame.myLineNumber ? m_setRecord : _values.viewrecord;
			_values.set_record.Add(_record);
			if (_record > _values.record) {
				_values.record = _record;
			}
		}
		Game_Data.player_data[BaseGame.myLineNumber].cm_Log.Log_Record = BaseGame.baseValues[BaseGame.myLineNumber].record;
		Util.Check_RankRecord();
		Util.Check_NewGameRocord();
	}
}
