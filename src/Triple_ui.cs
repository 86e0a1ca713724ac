using UnityEngine;

/// <summary>
/// Reads the player's input for the triple jump on "Game_Ui": alternating left and right strides
/// on the run-up, then in the take-off zone and at each touchdown one touch (a side or jump
/// button, the up key or a shake with tilt) for the hop, the step and the jump.
/// </summary>
public class Triple_ui : MonoBehaviour
{
	public cm_ui cm_uiscprit;
	public cm_touchButton cm_touchscprit;
	private Triple_chr chr_script;
	private Triple_process process_script;
	private bool m_isInputproblemDevice;
	private bool m_isJumpKey;

	public void Local_Start()
	{
		chr_script = GameObject.Find("Game_Chr").GetComponent<Triple_chr>();
		process_script = GameObject.Find("Game_Process").GetComponent<Triple_process>();
		cm_touchscprit = GameObject.Find("Game_Touch").GetComponent<cm_touchButton>();

		gameObject.AddComponent("cm_ui");
		cm_uiscprit = GetComponent<cm_ui>();

		init();
	}
	public void init()
	{
		m_isInputproblemDevice = Util_DevieceSetting.Get_InputproblemDevice();
		m_isJumpKey = false;
		Game_Data.button_direct = BUTTON_STATE.NULL;
		cm_touchscprit.Clear();
		cm_touchscprit.set_ui(true, true);
		cm_uiscprit.Init_Shake();
	}

	public void Local_FixedUpdate()
	{
		if (!chr_script.cm_chrscprit.Get_loadFinish() || BaseGame.isPause) return;

		if (Game_Data.state == GAME_STATE.GO || Game_Data.state == GAME_STATE.RUN) {
			Update_KeyTemp();
		} else if (Game_Data.state == GAME_STATE.LOCK2 || Game_Data.state == GAME_STATE.JUMP1 || Game_Data.state == GAME_STATE.JUMP2) {
			// One press is one jump: it is used up whether or not it takes.
			if (m_isJumpKey || cm_uiscprit.SingleCheck_key(cm_touchscprit.leftInfo) ||
				cm_uiscprit.SingleCheck_key(cm_touchscprit.rightInfo) || cm_uiscprit.SingleCheck_key(cm_touchscprit.jumpInfo)) {
				m_isJumpKey = false;
				cm_touchscprit.Clear();
				Set_JumpProcess();
			}
		}
	}
	private void Update_KeyTemp()
	{
		PRESS_KEY _temp = cm_touchscprit.Check_SidekeyTemp();
		if (_temp == PRESS_KEY.LEFT || _temp == PRESS_KEY.RIGHT) {
			if (Game_Data.state == GAME_STATE.GO) {
				process_script.Change_state(GAME_STATE.RUN);
			}
			Check_Click_ui(_temp == PRESS_KEY.LEFT ? BUTTON_STATE.LEFT : BUTTON_STATE.RIGHT);
		}

		// As in the sprints: after a long gap without a stride the last guide is shown again at
		// exactly 90, and a moving runner loses 0.5 a step.
		if (cm_uiscprit.Update_Keyempty(80)) {
			if (cm_uiscprit.Get_Keyempty() == 90) {
				GameObject game_guide = GameObject.Find("game_guide");
				Display_Util.Show_guideUI(game_guide, Display_Util.lastguideUI);
			}
			if (Game_Data.player_data[BaseGame.myLineNumber].speed > 0) {
				cm_touchscprit.Init_keyTemp();
				chr_script.cm_chrscprit.Minus_speed(Game_Data.player_data[BaseGame.myLineNumber], 0.5f, true);
			}
		}
	}
	public void Local_Update()
	{
		if (Game_Data.state == GAME_STATE.GO || Game_Data.state == GAME_STATE.RUN) {
			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.LEFT);
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)) {
				cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.RIGHT);
			}
		} else if (Game_Data.state == GAME_STATE.LOCK2 || Game_Data.state == GAME_STATE.JUMP1 || Game_Data.state == GAME_STATE.JUMP2) {
			if (Input.GetKeyDown(KeyCode.UpArrow) ||
				(GameSaveLoad.instance.Get_Data().istilt && cm_uiscprit.Check_Shake())) {
				m_isJumpKey = true;
			}
		}
	}

	/// <summary>
	/// The take-off in the zone costs Ablity_FirstStep of the speed. The step and the jump are
	/// taken only once the runner has touched down (Triple_chr holds it for 40 ticks, then it
	/// slides into a foul); the longer the wait, the more speed they cost (Ablity_SecondStep,
	/// Ablity_LastStep). A press in the air is lost.
	/// </summary>
	private void Set_JumpProcess()
	{
		Player _player = Game_Data.player_data[BaseGame.myLineNumber];
		if (Game_Data.state == GAME_STATE.LOCK2) {
			chr_script.cm_chrscprit.Minus_speed(_player, chr_script.cm_chrscprit.Ablity_FirstStep(), false);
			Set_Jump(PLAYER_STATE.JUMP1, GAME_STATE.JUMP1);
		} else if (chr_script.isStopCharacter) {
			if (Game_Data.state == GAME_STATE.JUMP1) {
				chr_script.cm_chrscprit.Minus_speed(_player, chr_script.cm_chrscprit.Ablity_SecondStep(), false);
				Set_Jump(PLAYER_STATE.JUMP2, GAME_STATE.JUMP2);
			} else {
				chr_script.cm_chrscprit.Minus_speed(_player, chr_script.cm_chrscprit.Ablity_LastStep(), false);
				Set_Jump(PLAYER_STATE.JUMP3, GAME_STATE.JUMP3);
			}
		}
	}
	private void Set_Jump(PLAYER_STATE _chrstate, GAME_STATE _state)
	{
		chr_script.isStopCharacter = false;
		chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)_chrstate, true, true);
		process_script.Change_state(_state);
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_JUMP, false);
		Util.Play_Vibrate();
	}

	/// <summary>
	/// A stride adds speed when it matches the expected side or when either side is allowed.
	/// Otherwise it costs speed. Either way, the key-empty timer is reset.
	/// </summary>
	private void Check_Click_ui(BUTTON_STATE _inputIndex)
	{
		Click_ui(_inputIndex, Game_Data.button_direct == BUTTON_STATE.ALL || Game_Data.button_direct == _inputIndex);
		cm_uiscprit.Set_Keyempty();
	}
	/// <summary>
	/// A correct stride sets the opposite side as the next expected key; a wrong one may stumble
	/// the runner (state 21) and allows either side next.
	/// </summary>
	private void Click_ui(BUTTON_STATE _index, bool _plus)
	{
		Player _player = Game_Data.player_data[BaseGame.myLineNumber];
		if (_index == BUTTON_STATE.LEFT) {
			Game_Data.button_direct = BUTTON_STATE.RIGHT;
			cm_touchscprit.set_ui(false, true);
		} else {
			Game_Data.button_direct = BUTTON_STATE.LEFT;
			cm_touchscprit.set_ui(true, false);
		}

		if (_plus) {
			float _run_plus = chr_script.cm_chrscprit.Ablity_RunPlus(BaseGame.gameIndex);
			if (m_isInputproblemDevice) {
				_run_plus *= 1.5f;
			}
			chr_script.cm_chrscprit.Pluse_speed(_player, _run_plus, true);
		} else {
			if (!m_isInputproblemDevice) {
				float _runminus = chr_script.cm_chrscprit.Ablity_RunMinus(BaseGame.gameIndex);
				if (UnityEngine.Random.Range(0, 130) < chr_script.cm_chrscprit.Ablity_RunError(BaseGame.gameIndex)) {
					_runminus += (_player.speed * 25 / 100);
					chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.Handbrake, true, true);
					BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_ROLL, false);
				}
				chr_script.cm_chrscprit.Minus_speed(_player, _runminus, true);
			}
			Game_Data.button_direct = BUTTON_STATE.ALL;
		}
	}
}
