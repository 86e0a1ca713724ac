/*
 * Turns player input into the start and the running speed. Local_Start finds the character,
 * process and touch scripts, stores the jumpend_line position only in the Athletics_110 scene, and
 * adds cm_ui. During GETSET and GO, holding both buttons readies the player. Releasing them in GO
 * starts the run, while releasing them in GETSET is a false start. During running states 13 to 19,
 * Local_Update queues key presses in the touch script, and Local_FixedUpdate drains them through
 * Update_KeyTemp. Alternating sides raises speed, and a wrong side lowers it.
 * Game_Data.button_direct holds the side expected next, and ALL means either side.
 */
using UnityEngine;

public class Athletics_ui : MonoBehaviour
{
    public cm_ui cm_uiscprit;
    public cm_touchButton cm_touchscprit;
    private Athletics_chr chr_script;
    private Athletics_process process_script;
    private int m_startTimingCount;
    private Vector3 jumpend_line_pos;
    private bool m_isInputproblemDevice;

    public void Local_Start() {
        chr_script = GameObject.Find("Game_Chr").GetComponent<Athletics_chr>();
        process_script = GameObject.Find("Game_Process").GetComponent<Athletics_process>();
        cm_touchscprit = GameObject.Find("Game_Touch").GetComponent<cm_touchButton>();

        if (Application.loadedLevelName == "Athletics_110")
        {
            jumpend_line_pos = GameObject.Find("jumpend_line").transform.position;
        }
        gameObject.AddComponent("cm_ui");
        cm_uiscprit = GetComponent<cm_ui>();

        init();
    }
    public void init() {
        // init runs from Local_Start and again on retry, from Athletics_process. It resets the
        // start timer, the expected side and the touch state, and shows both side buttons.
        m_isInputproblemDevice = Util_DevieceSetting.Get_InputproblemDevice();
        m_startTimingCount = 0;
        Game_Data.button_direct = BUTTON_STATE.NULL;
        cm_touchscprit.Clear();
        cm_touchscprit.set_ui(true, true);
    }

    public void Local_FixedUpdate()
    {
        // Nothing is handled until the characters have finished loading, or while the game is
        // paused.
        if(!chr_script.cm_chrscprit.Get_loadFinish() || BaseGame.isPause) return;

        if (Game_Data.state == GAME_STATE.GETSET || Game_Data.state == GAME_STATE.GO)
        {
            if (Game_Data.button_direct == BUTTON_STATE.NULL)
            {
                // Holding both buttons puts the player in GetReady once, with the hold counter at
                // zero. Later ticks count the hold in m_startTimingCount, and Ablity_Start turns
                // that count into the start bonus.
                if (cm_uiscprit.DoubleCheck_key(cm_touchscprit.leftInfo, cm_touchscprit.rightInfo)) //START!
                {
                    if (Game_Data.player_data[BaseGame.myLineNumber].state != (int)CHR_STATE.GetReady)
                    {
                        m_startTimingCount = 0;
                        chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.GetReady, true, true);
                    }
                    if (BaseGame.gameIndex == 1)
                    {
                        cm_uiscprit.Init_Shake();
                    }
                    Game_Data.button_direct = BUTTON_STATE.ALL;
                }
                else if (cm_uiscprit.SingleCheck_key(cm_touchscprit.leftInfo) || cm_uiscprit.SingleCheck_key(cm_touchscprit.rightInfo) ||
                    Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    // A single press in GO, without holding both buttons first, also starts the
                    // run. In GETSET, a single press is ignored.
                    if (Game_Data.state == GAME_STATE.GO)
                    {
                        Set_StartProcess();
                    }
                }
            }
            else if (Game_Data.button_direct == BUTTON_STATE.ALL)
            {
                if (!cm_uiscprit.DoubleCheck_key(cm_touchscprit.leftInfo, cm_touchscprit.rightInfo))
                {
                    if (Game_Data.state == GAME_STATE.GO)
                    {
                        Set_StartProcess();
                    }
                    else
                    {
                        // Releasing both buttons before GO is a false start. The player gets speed
                        // 20 and the GroundView state, and the race moves to FOUL.
                        chr_script.cm_chrscprit.Pluse_speed(Game_Data.player_data[BaseGame.myLineNumber], 20, false);
                        chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.GroundView, true, true);
                        process_script.Change_state(GAME_STATE.FOUL);
                    }
                }
                else
                {
                    m_startTimingCount++;
                }
            }
        }
        else if ((Game_Data.player_data[BaseGame.myLineNumber].state >= 13) &&
                 (Game_Data.player_data[BaseGame.myLineNumber].state <= 19))
        {
            Update_KeyTemp();
        }
    }
    private void Update_KeyTemp()
    {
        // Each fixed tick reads one queued key from the touch script.
        PRESS_KEY _temp = cm_touchscprit.Check_SidekeyTemp();
        switch (_temp)
        {
            case PRESS_KEY.LEFT:
                Check_Click_ui(BUTTON_STATE.LEFT);
                break;
            case PRESS_KEY.RIGHT:
                Check_Click_ui(BUTTON_STATE.RIGHT);
                break;
            case PRESS_KEY.SPURT:
                // A spurt works only while it is offered. It sets ENDStart and a stop count of 20,
                // and hides the spurt UI, so the offer is used once.
                if (Game_Data.player_data[BaseGame.myLineNumber].isSpurt)
                {
                    chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.ENDStart, true, true);
                    chr_script.cm_chrscprit.Set_MyChrStopcnt(20);
                    process_script.set_ViewSpurt(false);
                    Util.Play_Vibrate();
                }
                break;
            case PRESS_KEY.JUMP:
                if (BaseGame.gameIndex == 1)
                {
                    chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.HURDLEJump, true, true);
                    // After a jump, the expected side is set to ALL, so either side counts on the
                    // next press.
                    Game_Data.button_direct = BUTTON_STATE.ALL;
                    BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_JUMP, false);
                }
                break;
        }

        // Check_Click_ui resets the idle counter on every side press. When cm_ui reports the
        // counter past 80, the guide is shown again at exactly 90. Speed then falls by 0.5 each
        // tick until it reaches zero.
        if (cm_uiscprit.Update_Keyempty(80))
        {
            if (cm_uiscprit.Get_Keyempty() == 90)
            {
                GameObject game_guide = GameObject.Find("game_guide");
                Display_Util.Show_guideUI(game_guide, Display_Util.lastguideUI);
            }
            if (Game_Data.player_data[BaseGame.myLineNumber].speed > 0)
            {
                cm_touchscprit.Init_keyTemp();
                chr_script.cm_chrscprit.Minus_speed(Game_Data.player_data[BaseGame.myLineNumber], 0.5f, true);
            }
        }
    }
    /// <summary>
    /// Key presses are queued from Update because GetKeyDown is true only in the frame of the
    /// press, which a fixed tick can miss. Spurt is checked before jump, and each returns so that
    /// only one action is queued per frame.
    /// </summary>
    public void Local_Update()
    {
        if ((Game_Data.player_data[BaseGame.myLineNumber].state >= 13) &&
            (Game_Data.player_data[BaseGame.myLineNumber].state <= 19))
        {
            if (Game_Data.player_data[BaseGame.myLineNumber].isSpurt)
            {
                if (Input.GetKeyDown(KeyCode.Space) || 
                    (GameSaveLoad.instance.Get_Data().istilt && cm_uiscprit.Check_Shake()))
                {
                    cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.SPURT);
                    return;
                }
            }
            else if (BaseGame.gameIndex == 1)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow) || 
                    (GameSaveLoad.instance.Get_Data().istilt && cm_uiscprit.Check_Shake()))
                {
                    // A jump is queued only while the character is short of jumpend_line in z.
                    if (jumpend_line_pos.z > chr_script.cm_chrscprit.Get_CharacterPos(BaseGame.myLineNumber).z)
                    {
                        cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.JUMP);
                        return;
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.LEFT);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                cm_touchscprit.Add_SidekeyTemp(PRESS_KEY.RIGHT);
            }
        }
    }
    private void Set_StartProcess()
    {
        // The start bonus depends on how long both buttons were held. Check_Click_ui(ALL) then
        // adds one running gain without changing the expected side.
        float _startplus = chr_script.cm_chrscprit.Ablity_Start(m_startTimingCount);
        chr_script.cm_chrscprit.Pluse_speed(Game_Data.player_data[BaseGame.myLineNumber], _startplus, true);
        chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.Run, true, true);
        process_script.Change_state(GAME_STATE.RUN);
        Game_Data.button_direct = BUTTON_STATE.ALL;
        Check_Click_ui(BUTTON_STATE.ALL);
        cm_touchscprit.Init_keyTemp();
        Util.Play_Vibrate();
    }

    private void Check_Click_ui(BUTTON_STATE _inputIndex)
    {
        // A press counts as good when any side is expected or when it matches the expected side.
        // Every press resets the idle counter.
        if (Game_Data.button_direct == BUTTON_STATE.ALL)
        {
            Click_ui(_inputIndex, true);
        }
        else if (Game_Data.button_direct == _inputIndex)
        {
            Click_ui(_inputIndex, true);
        }
        else
        {
            Click_ui(_inputIndex, false);
        }
        cm_uiscprit.Set_Keyempty();
    }
    private void Click_ui(BUTTON_STATE _index, bool _plus) {
        // Each press flips the expected side and lights only that button. For example, pressing
        // LEFT expects RIGHT next.
        if (_index == BUTTON_STATE.LEFT) {
            Game_Data.button_direct = BUTTON_STATE.RIGHT;
            cm_touchscprit.set_ui(false, true);
        } else if (_index == BUTTON_STATE.RIGHT) {
            Game_Data.button_direct = BUTTON_STATE.LEFT;
            cm_touchscprit.set_ui(true, false);
        }

        if (_plus) {
            float _run_plus = chr_script.cm_chrscprit.Ablity_RunPlus(BaseGame.gameIndex);
            if (m_isInputproblemDevice)
            {
                // Devices flagged with input problems get 1.5 times the gain. For example, a gain
                // of 2 becomes 3.
                _run_plus *= 1.5f;
            }
            chr_script.cm_chrscprit.Pluse_speed(Game_Data.player_data[BaseGame.myLineNumber], _run_plus , true);
        } else {
            // Flagged devices get no penalty. For others, a random value from 0 to 129 below the
            // error ability adds 25% of the current speed to the loss and sets Handbrake. For
            // example, a speed of 8 adds 2.
            if (!m_isInputproblemDevice)
            {
                float _runminus = chr_script.cm_chrscprit.Ablity_RunMinus(BaseGame.gameIndex);
                float _runerror = chr_script.cm_chrscprit.Ablity_RunError(BaseGame.gameIndex);

                if (UnityEngine.Random.Range(0, 130) < _runerror)
                {
                    _runminus += (Game_Data.player_data[BaseGame.myLineNumber].speed * 25 / 100);
                    chr_script.cm_chrscprit.Set_plyer_state(BaseGame.myLineNumber, (int)CHR_STATE.Handbrake, true, true);
                    BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_ROLL, false);
                }
                chr_script.cm_chrscprit.Minus_speed(Game_Data.player_data[BaseGame.myLineNumber], _runminus , true);
            }
            // After a wrong press, either side counts next.
            Game_Data.button_direct = BUTTON_STATE.ALL;
        }
    }
}
