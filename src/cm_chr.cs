/*
 * Shared helper for the running events. It keeps each Player's speed between 0 and speed_Max, maps
 * speed and PLAYER_STATE numbers to animation clips, and turns ability scores from
 * Util.Get_MyAbility into tuning values. Speed and state changes can be written to each player's
 * cm_Log outside ATHEL_RUN_TRI. Init_cmdLogLoadSave makes the local line record, while the other
 * lines replay a loaded log. Per-player data is read from the static Game_Data.player_data and
 * BaseGame arrays by line index, and the stop counter and random-action countdown advance only
 * through repeated calls after their Set/Init call.
 */
using UnityEngine;

public class cm_chr : MonoBehaviour {

    /// <summary>
    /// Values for each player's ramdomCount once the countdown is over: START (0) means play
    /// random_state on the next Proces_Random_state call, and INIT (-1) means that player is done.
    /// Positive values are frames still to wait.
    /// </summary>
    private enum RANDOMSTATE : int
    {
        INIT = -1,
        START,
        END
    }

    /// <summary>
    /// Only read and written through Get_loadFinish and Set_loadFinish; nothing in this class sets
    /// it itself.
    /// </summary>
    private bool isLoadFinish;
    /// <summary>
    /// Value given to the last Set_MyChrStopcnt call; the step functions subtract stop_counter from
    /// it to get the ticks elapsed.
    /// </summary>
    public int init_stop_counter;
    public int stop_counter;
    /// <summary>
    /// Stays false until Set_MyChrStopcnt is called, so Update_MyChrStopcnt does nothing and
    /// returns false before that.
    /// </summary>
    private bool isstop_counter;
    /// <summary>
    /// True while a random action countdown is in progress; Init_Random_state refuses to restart
    /// while it is set.
    /// </summary>
    private bool isRandomAction;
    /// <summary>
    /// PLAYER_STATE number every player is switched to when their random countdown reaches START.
    /// </summary>
    private int random_state;

    //プレイヤーの速度増減
    public void Run_speed(Player _player)
    {
        // Thresholds are 10/30/60/90 percent of speed_Max, truncated to whole numbers; for
        // speed_Max 200 they are 20, 60, 120 and 180, so a speed of 150 falls in the 60-percent
        // band and loses 0.3.
        int speed_10 = (int)(_player.speed_Max * 10 / 100);
        int speed_30 = (int)(_player.speed_Max * 30 / 100);
        int speed_60 = (int)(_player.speed_Max * 60 / 100);
        int speed_90 = (int)(_player.speed_Max * 90 / 100);

        // The faster the player, the larger the per-call drag, from 0.05 near a standstill up to
        // 0.4 above 90 percent.
        float _minus = 0;

        if (_player.speed > speed_90)
        {
            _minus = 0.4f;
        } else if ( _player.speed > speed_60){
            _minus = 0.3f;
        }
        else if (_player.speed > speed_30)
        {
            _minus = 0.2f;
        }
        else if (_player.speed > speed_10)
        {
            _minus = 0.1f;
        }
        else
        {
            _minus = 0.05f;
        }

        //Logはここでは保存しないスムーズに走ると増えすぎるので、

        Minus_speed(_player, _minus, false);
    }

    //足し算(一度でも倍率系の処理数値がはいったら、全てfalseにすること！
    public void Pluse_speed(Player _player, float _plus, bool _savelog)
    {
        // The result is clamped to speed_Max, so repeated calls saturate instead of growing
        // without bound.
        _player.speed += _plus;

        if (_player.speed > _player.speed_Max)
        {
            _player.speed = _player.speed_Max;
        }

        // An event is logged only when all three hold: not ATHEL_RUN_TRI, a log component exists,
        // and the caller asked for it.
        if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI && _player.cm_Log != null	&& _savelog)
        {
            _player.cm_Log.Set_Event((byte)Log.LOGSCRIPT.PLUSE_SPEED, _plus);	//通常走法時の倍率加算でログを残す。
        }
    }

    //引き算
    public void Minus_speed(Player _player, float _minus, bool _savelog)
    {
        // Speed is floored at 0, so a large _minus stops the player instead of reversing them.
        _player.speed -= _minus;

        if (_player.speed < 0)
        {
            _player.speed = 0;
        }

        if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI && _player.cm_Log != null && _savelog)
        {
            _player.cm_Log.Set_Event((byte)Log.LOGSCRIPT.MINUS_SPEED, _minus);	//通常走法時の倍率減算でログを残す。
        }
    }

    //全てのログゲームをスタート（ログ用、リプレイ機能
    public void Start_LogSystem()
    {
        // Players without a log component are skipped, so this is safe to call when only some
        // lines record or replay.
        for (int i = 0; i < BaseGame.playerMaxCout; i++)
        {
            if (Game_Data.player_data[i].cm_Log != null)
            {
                Game_Data.player_data[i].cm_Log.Start_Update();//ゲームスタート
            }
        }

    }

    //コマンド用のゲームドを初期化
    public void Init_cmdLogLoadSave(int _index, int[] _selectArray, bool _save_log)
    {
        string _load_filename;

        // The local line uses the fixed "00" log name and records according to _save_log, while
        // every other line loads the log picked by _selectArray[_index] and records nothing.
        if (BaseGame.myLineNumber == _index)
        {
            _load_filename = Util.Get_LogGameName(BaseGame.gameIndex) + "00";

            // Set_Start runs before Init_LoadSaveData on both paths, so the record or replay mode
            // is set before the data is loaded.
            Game_Data.player_data[_index].cm_Log.Set_Start(_save_log, false);
            //ログ記録の有無を設定（マルチは記録無し
            Game_Data.player_data[_index].cm_Log.Init_LoadSaveData(_load_filename, true);
            //思考AIの倍率さ幹音用（やっつけだな~、本当は一緒でもいいかもしれない。
            Game_Data.player_data[_index].cm_Log.Play_MaxSpeed = Game_Data.player_data[_index].speed_Max;
        } else
        {
            _load_filename = Util.Get_LogGameName(BaseGame.gameIndex) + _selectArray[_index];

            Game_Data.player_data[_index].cm_Log.Set_Start(false, true);	//ログ記録を無効に

            Game_Data.player_data[_index].cm_Log.Init_LoadSaveData(_load_filename, true);

            //３：倍率は上書きするよ。（ここでっちゃ上書きの意味ねーな
            Game_Data.player_data[_index].speed_Max = Game_Data.player_data[_index].cm_Log.Play_MaxSpeed;

            //ファウル記録も
            if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI)
            {
                // In ATHEL_RUN_TRI only viewrecord is taken from the log, and record is left as it
                // was.
                BaseGame.baseValues[_index].record =
                    Game_Data.player_data[_index].cm_Log.Log_Record;
            }
            BaseGame.baseValues[_index].viewrecord =
                    Game_Data.player_data[_index].cm_Log.Log_Record;
        }
    }

    //スピードのセット
    public void Set_speed(Player _player,float _set)
    {
        _player.speed = _set;
    }

    //止まるまでの時間一括セット
    public void Set_MyChrStopcnt(int _set)
    {
        // Both the start value and the running value are reset, so the elapsed-tick count used by
        // Ablity_SecondStep and Ablity_LastStep starts from 0 again.
        init_stop_counter = _set;
        stop_counter = _set;
        isstop_counter = true;
    }

    //止まるまでの時間一括ゲット
    public int Get_MyChrStopcnt()
    {
        return stop_counter;
    }

    //止まるまでの初期設定時間
    public int Get_initMyChrStopcnt()
    {
        return init_stop_counter;
    }

    //止まるまでの時間
    public bool Update_MyChrStopcnt()
    {
        // Counts down by one per call; once it reaches 0 it is held there and every later call
        // also returns true until Set_MyChrStopcnt is called again.
        if (isstop_counter)
        {
            stop_counter -= 1;
            if (stop_counter <= 0)
            {
                stop_counter = 0;
                return true;
            }
        }

        return false;
    }

    //ファウルや棄権を登録
    public void Set_Foulrecord(int _chrindex, FOUL_RESULT _reult)
    {
        // The shared "Time" object's clock is looked up and stopped on each call, except in
        // ATHEL_RUN_TRI.
        if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            //時間ストップ
            cm_time _script_time = GameObject.Find("Time").GetComponent<cm_time>();
            _script_time.stop_time();
        }
        // The foul kind is stored as the numeric record, and the rank is forced to the last place
        // index.
        BaseGame.baseValues[_chrindex].record = (int)_reult;

        //レコード：ゲームオーバー　ファウル　準備不足等は全て　レコードでしかチェックしないので、必ず最下位にしないと成績に反映されない。
        BaseGame.baseValues[_chrindex].rank = BaseGame.playerMaxCout - 1;
    }

    //コリダーセンターを変更
    public void Change_Collider(GameObject _Obj,Transform _head,float _gap)
    {
        // Inactive objects are left untouched. Only the box center's Y changes, set to the head's
        // world Y plus _gap, while X and Z keep their values.
        if (_Obj.active)
        {
            BoxCollider _box_collider = _Obj.GetComponent<BoxCollider>();
            _box_collider.center = new Vector3(_box_collider.center.x, _head.position.y + _gap, _box_collider.center.z);
        }
    }

    //キャラコリダーを追加。（姿勢制御用オブジェクト用
    public void Init_collider(GameObject _Obj, Vector3 _center, Vector3 _size)
    {
        // The Rigidbody and BoxCollider pair is added only when the object has neither. The box is
        // then made a trigger and gravity is turned off, so it detects overlaps without falling or
        // pushing anything.
        if (_Obj.GetComponent<BoxCollider>() == null && _Obj.GetComponent<Rigidbody>() == null)
        {
            _Obj.AddComponent<Rigidbody>();
            _Obj.AddComponent<BoxCollider>();
        }

        BoxCollider _box_collider = _Obj.GetComponent<BoxCollider>();
        Rigidbody _box_rigidbody = _Obj.GetComponent<Rigidbody>();
        _box_collider.center = _center;
        _box_collider.size = _size;
        _box_collider.isTrigger = true;
        _box_rigidbody.useGravity = false;
    }

    //キャラに必要なアニメーションクリップを差す。
    public void Init_Animation(GameObject _Obj)
    {
        // Every state number below MAX gets a clip, loaded from a folder and wrap mode chosen by
        // which range the number falls in. The clip name itself comes from Get_AnimationString, so
        // both methods must agree on the state order.
        for (int i = 0; i < (int)PLAYER_STATE.MAX; i++)
        {
            // In ATHEL_RUN_TRI, TRI_STOP and a few states around WAIT_C and FINISH loop, while the
            // rest play once from the motion, run or triple folders.
            if (BaseGame.gameIndex == (int)GAME_INDEX.ATHEL_RUN_TRI)
            {
                if (i >= (int)PLAYER_STATE.WAIT_A && i <= (int)PLAYER_STATE.WAIT_C ||
                    (i >= (int)PLAYER_STATE.MENU_A && i <= (int)PLAYER_STATE.MENU_F) ||
                    (i >= (int)PLAYER_STATE.LOSE_D && i <= (int)PLAYER_STATE.LOSE_I))
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/motion/" + Get_AnimationString(i), WrapMode.Once);
                }else if (i == (int)PLAYER_STATE.TRI_STOP)
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/motion/" + Get_AnimationString(i), WrapMode.Loop);
                }else if (i == (int)PLAYER_STATE.TRI_C || i == (int)PLAYER_STATE.WAIT_C + 1 || i == (int)PLAYER_STATE.FINISH - 1 || i == (int)PLAYER_STATE.FINISH)
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/triple/" + Get_AnimationString(i), WrapMode.Loop);
                }else if (i >= (int)PLAYER_STATE.TRI_RUN_A && i <= (int)PLAYER_STATE.TRI_RUN_E || i == (int)PLAYER_STATE.TRI_FALSE)
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/run/" + Get_AnimationString(i), WrapMode.Once);
                }
                else
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/triple/" + Get_AnimationString(i), WrapMode.Once);
                }
                

            }
            else
            {
                //動き感じのモーション
                if (i >= (int)PLAYER_STATE.WAIT_A && i <= (int)PLAYER_STATE.TRI_C ||
                    (i >= (int)PLAYER_STATE.FOUL && i <= (int)PLAYER_STATE.LOSE_I))
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/motion/" + Get_AnimationString(i), WrapMode.Once);
                }else if (i == (int)PLAYER_STATE.TRI_STOP)
                {
                    ObjectTools.AddAnymationClip(_Obj,"animation/motion/" + Get_AnimationString(i), WrapMode.Loop);
                }
                else if(i == (int)PLAYER_STATE.RUN_ERROR)
                {
                    ObjectTools.AddAnymationClip(_Obj,"animation/run/" + Get_AnimationString(i),WrapMode.Loop);
                }
                else
                {
                    ObjectTools.AddAnymationClip(_Obj, "animation/run/" + Get_AnimationString(i), WrapMode.Once);
                }
            }


        }
    }

    //アニメーションstate番号をstringに変換
    public string Get_AnimationString(int _index)
    {
        string[] _string;

        // Each array position is a PLAYER_STATE number, so the table order must match the enum. An
        // index past the end of the chosen table throws.
        if (BaseGame.gameIndex == (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            _string = new string[]{
            "idle" /*代わり*/,"chr_stay_01","chr_stay_02",
            "chr_tri_01","chr_menu_01","chr_menu_02","chr_menu_bottom",
            "chr_menu_head","chr_menu_shoes","chr_menu_top",
            "chr_tri_11","chr_tri_er_04","chr_tri_er_02",
            "chr_tri_01","chr_stay_loop",
            "chr_run_01","chr_run_02","chr_run_03","chr_run_04","chr_run_05",
            "chr_tri_01","chr_run_error","chr_tri_er_03","chr_tri_er_01",
            "chr_tri_02","chr_tri_03","chr_tri_04","chr_tri_05","chr_tri_05","chr_tri_05","chr_tri_er_03","chr_tri_win",
            "chr_tri_cer_01","chr_tri_cer_02","chr_tri_cer_03","chr_tri_lose",
            "chr_tri_cer_04","chr_tri_cer_05",
            "chr_basic_win","chr_ath_cer_01","chr_ath_cer_02","chr_ath_cer_03",
            "chr_basic_lose","chr_ath_cer_04","chr_ath_cer_05"};


        }
        else
        {
                _string = new string[]{
            "idle" /*代わり*/,"chr_stay_01","chr_stay_02","chr_stay_02",
            "chr_menu_01","chr_menu_02","chr_menu_bottom","chr_menu_head","chr_menu_shoes","chr_menu_top",
            "chr_stay_02","chr_run_rd_01","chr_run_rd_02","chr_run_rd_03","chr_stay_loop",
            "chr_run_01","chr_run_02","chr_run_03","chr_run_04","chr_run_05",
            "chr_run_fin","chr_run_error",
            "chr_hur_er01","chr_hur_er02",
            "chr_hur_00","chr_hur_00","chr_hur_00",
            "chr_run_goal","chr_run_goal_02","chr_run_goal","chr_run_foul",
            "chr_basic_win",
            "chr_ath_cer_01","chr_ath_cer_02","chr_ath_cer_03",
            "chr_basic_lose","chr_ath_cer_04","chr_ath_cer_05",
            "chr_basic_win",
            "chr_ath_cer_01","chr_ath_cer_02","chr_ath_cer_03",
            "chr_basic_lose","chr_ath_cer_04","chr_ath_cer_05"};
        }

        return _string[_index];
    }

    //キャラクターを前後させる
    public void Move_chr(Player _player,Transform _chr,bool _isforward)
    {
        // Only states numbered above FINISH with a speed of at least 1 move the character. The
        // step is speed times 0.002 along Z, so speed 100 moves 0.2 units per call, backwards when
        // _isforward is false.
        if (_player.state > (int)PLAYER_STATE.FINISH && _player.speed >= 1)
        {
            float _spd =  _player.speed * 0.002f;

            if (!_isforward)
            {
                _spd *= -1;
            }

            _chr.position = new Vector3(_chr.position.x, _chr.position.y, _chr.position.z + _spd);
        }
    }


    //再生終了？
    public bool Check_ani_play(GameObject _obj)
    {
        return _obj.animation.isPlaying;
    }

    
    //アニメーション停止の一時処理
    public void Set_ani_pause(int _chrindex,bool _ispause)
    {
        // The state is looked up by nowAniName, so that name must already have been set by
        // Set_Animation, Set_RunAnimation or Set_State_AniTime.
        AnimationState _state = BaseGame.humanObj[_chrindex]._body.animation[Game_Data.player_data[_chrindex].nowAniName];
        if (_ispause)
        {
            _state.speed = 0;
        }
        else
        {
            _state.speed = 1;
        }
    }

    //プレイヤーの状態をチェック
    public bool Check_player_state(int[] _state,int _checkcount)
    {
        // The inner loop breaks on the first match, so each player counts at most once. The result
        // is true when at least _checkcount players are in any of the listed states, and
        // _checkcount 0 gives true.
        int check = 0;
        for (int i = 0; i < BaseGame.playerMaxCout; i++)
        {
            for (int k = 0; k < _state.Length; k++)
            {
                if (Game_Data.player_data[i].state == _state[k])
                {
                    check++;
                    break;
                }
            }
        }

        if (check >= _checkcount)
        {
            return true;
        }

        return false;
    }

    //アニメオンスピードの終了をチェック
    public bool Check_ani_allStop()
    {

        // Despite its name, this counts characters whose body is still playing, and the method
        // returns true only when that count is zero.
        int chrStopcnt = 0;
        for (int i = 0; i < BaseGame.playerMaxCout; i++)
        {
            if (Check_ani_play(BaseGame.humanObj[i]._body))
            {
                chrStopcnt++;
            }

        }


        if (chrStopcnt == 0)
        {
            return true;
        }

        return false;
    }

    //いらないキャラを消す??
    public void View_Character(bool _isview,int _index)
    {
        // SetActiveRecursively shows or hides the whole body hierarchy, including child objects.
        BaseGame.humanObj[_index]._body.SetActiveRecursively(_isview);
    }

    //勝った人or負けた人のアニメーションをランダムでセット
    public void Set_AwardAnimation(int _rank, int _index)
    {
        PLAYER_STATE _playform;
        // Random.Range with ints excludes the upper bound. Ranks 0-2 pick one of the four states
        // from LOSE_D onward, and other ranks pick one of the three states ending at LOSE_I.
        if (_rank < 3)
        {
            _playform = PLAYER_STATE.LOSE_D + UnityEngine.Random.Range(0, 4);
        }
        else
        {
            _playform = PLAYER_STATE.LOSE_I - 2 + UnityEngine.Random.Range(0, 3);
        }

        Set_plyer_state(_index, (int)_playform, true, false);
    }

    //ファウル後状態移行の時は、ランダムでファウルアニメーションをセット（３種類ある）
    public void Set_FoulAnimation(int _index)
    {
        // Picks one of the three states starting at LOSE_A.
        var _playform = PLAYER_STATE.LOSE_A + UnityEngine.Random.Range(0, 3);
        Set_plyer_state(_index, (int)_playform, true, false);
    }

    //プレイヤの状態を変更（アニメーション変更・ログ記録
    public void Set_plyer_state(int _chrindex,int _stateindex,bool _isSetAni,bool _savelog)
    {
        // The animation is forced to play even if another clip is running, before the state fields
        // change.
        if (_isSetAni)
        {
            Set_Animation(_chrindex,_stateindex,true);	//ステートがドロップしないアニメーが設定されてる部分があったりなかったりバラツいていた。原因不明。強制再生にて対処
        }

        // The previous state is kept in restate before it is overwritten.
        Game_Data.player_data[_chrindex].restate = Game_Data.player_data[_chrindex].state;
        Game_Data.player_data[_chrindex].state = _stateindex;
        //ログ記録

        if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI && Game_Data.player_data[_chrindex].cm_Log != null && _savelog)
        {
            Game_Data.player_data[_chrindex].cm_Log.Set_Event((byte)Log.LOGSCRIPT.PLAYERSTATE, (short)_stateindex);
        }
    }

    //ステート引数で、アニメーション再生　
    public void Set_Animation(int _chrindex,int _index,bool _compulsion)
    {
        // TRI_START is never forced, so it waits for the current clip to finish playing.
        if (_index == (int)PLAYER_STATE.TRI_START)
        {
            _compulsion = false;
        }

        string _animation = Get_AnimationString(_index);
        // A clip starts only when nothing is playing or _compulsion is set. nowAniName changes
        // only when a clip actually starts, so later lookups by name stay in step with what is
        // playing.
        if (!Check_ani_play(BaseGame.humanObj[_chrindex]._body) || _compulsion)
        {
            Game_Data.player_data[_chrindex].nowAniName = _animation;
            BaseGame.humanObj[_chrindex]._body.animation.Play(_animation);
        }
    }

    //XとZ座標のみ転移
    public void Transform_Update(Transform _tartget,Transform _base)
    {
        _tartget.position = new Vector3(_base.position.x, _tartget.position.y, _base.position.z);
    }


    //アニメーション終了のWait
    public bool Check_ani_EndTime(int _chrindex,float _time)
    {
        AnimationState _checkstate = BaseGame.humanObj[_chrindex]._body.animation[Game_Data.player_data[_chrindex].nowAniName];
        // This is true when less than _time remains in the current clip, or when the clip is at
        // time 0. Time is then wound back by one length and floored at 0; for length 1.0 and time
        // 0.97 with _time 0.05, 0.03 remains, so time becomes -0.03, is clamped to 0, and the
        // result is true.
        if (_checkstate.length - _checkstate.time < _time || _checkstate.time == 0)
        {
            _checkstate.time -= _checkstate.length;

            if (_checkstate.time < 0)
            {
                _checkstate.time = 0;
            }

            return true;
        }

        return false;
    }

    //走りの速度によりアニメーション変化
    public void Set_RunAnimation(int _chrindex)
    {
        // The bands are 10/30/55/80 percent of speed_Max. A speed of 1 or less always means
        // TRI_STOP; with speed_Max 100, a speed of 60 exceeds 55 and gives TRI_RUN_D.
        int speed_10 = (int)(Game_Data.player_data[_chrindex].speed_Max * 10 / 100);
        int speed_30 = (int)(Game_Data.player_data[_chrindex].speed_Max * 30 / 100);
        int speed_55 = (int)(Game_Data.player_data[_chrindex].speed_Max * 55 / 100);
        int speed_80 = (int)(Game_Data.player_data[_chrindex].speed_Max * 80 / 100);
        int _run_state = 0;
        // This is both the near-end window passed to Check_ani_EndTime and the crossfade length
        // used when switching run clips.
        float _aniswitchWaitime = 0.05f;
        if (Game_Data.player_data[_chrindex].speed <= 1)
        {
            _run_state = (int)PLAYER_STATE.TRI_STOP;
        } else if (Game_Data.player_data[_chrindex].speed > speed_80)
        {
            _run_state = (int)PLAYER_STATE.TRI_RUN_E;
        } else if (Game_Data.player_data[_chrindex].speed > speed_55)
        {
            _run_state = (int)PLAYER_STATE.TRI_RUN_D;
        } else if (Game_Data.player_data[_chrindex].speed > speed_30)
        {
            _run_state = (int)PLAYER_STATE.TRI_RUN_C;
        } else if (Game_Data.player_data[_chrindex].speed > speed_10)
        {
            _run_state = (int)PLAYER_STATE.TRI_RUN_B;
        } else
        {
            _run_state = (int)PLAYER_STATE.TRI_RUN_A;
        }

        //すでに走り方向に入っていて、止まっている場合のみ、ステートを変更してやる。（ここに来る前に弾かれているはず。
        if (Game_Data.player_data[_chrindex].state == (int)PLAYER_STATE.TRI_STOP || Game_Data.player_data[_chrindex].state == (int)PLAYER_STATE.TRI_READY)
        {
            if (_run_state != (int)PLAYER_STATE.TRI_STOP)
            {
                Set_plyer_state(_chrindex, _run_state, true, true);
            }
        } else if (Game_Data.player_data[_chrindex].state == (int)PLAYER_STATE.TRI_WIN + 1 ||
            Game_Data.player_data[_chrindex].state == (int)PLAYER_STATE.RUN_ERROR ||
            Game_Data.player_data[_chrindex].state >= (int)PLAYER_STATE.TRI_FALSE && Game_Data.player_data[_chrindex].state <= (int)PLAYER_STATE.TRI_WIN)
        {
            Set_plyer_state(_chrindex, _run_state, true, true);
        } else if(_run_state == (int)PLAYER_STATE.TRI_STOP)
        {
            Set_plyer_state(_chrindex, _run_state, true, true);
        } else if (Check_ani_EndTime(_chrindex,_aniswitchWaitime))
        {
            Game_Data.player_data[_chrindex].nowAniName = Get_AnimationString(_run_state);
            BaseGame.humanObj[_chrindex]._body.animation.CrossFade(Game_Data.player_data[_chrindex].nowAniName, _aniswitchWaitime);

            // This path sets the state directly, so restate is not updated, and it logs whenever a
            // log exists, with no _savelog flag.
            Game_Data.player_data[_chrindex].state = _run_state;
            if (BaseGame.gameIndex != (int)GAME_INDEX.ATHEL_RUN_TRI && Game_Data.player_data[_chrindex].cm_Log != null)
            {
                Game_Data.player_data[_chrindex].cm_Log.Set_Event((byte)Log.LOGSCRIPT.PLAYERSTATE, (short)_run_state);
            }

        }
    }

    //キャラクターのポジションを返す。（ここのscriptで止めてしまわないように辻褄合わせて用
    public Vector3 Get_CharacterPos(int _chrindex)
    {
        return BaseGame.humanObj[_chrindex]._body.transform.position;
    }

    //ゲッターセッター

    public bool Get_loadFinish()
    {
        return isLoadFinish;
    }

    public void Set_loadFinish(bool _finish)
    {
        isLoadFinish = _finish;
    }

    public void Set_RandomAction(bool _start)
    {
        isRandomAction = _start;
    }

    public bool Get_RandomAction()
    {
        return isRandomAction;
    }

    //ランダムアクション
    public void Init_Random_state(int _state)
    {
        // While a random action is running, new requests are ignored. Each player gets its own
        // delay of 0 to 89 calls, so the switch is staggered.
        if (!Get_RandomAction())
        {
            random_state = _state;

            for (int i = 0; i < BaseGame.playerMaxCout; i++)
            {
                Game_Data.player_data[i].ramdomCount = UnityEngine.Random.Range(0, 90);
            }

            Set_RandomAction(true);
        }
    }

    public void Proces_Random_state()
    {
        if (Get_RandomAction())
        {
            int _endCount = 0;
            for (int i = 0; i < BaseGame.playerMaxCout; i++)
            {
                // Positive counts tick down. A count of exactly START fires the state change once
                // and moves to INIT, and INIT counts as finished, so each player needs two more
                // calls after reaching 0 before being counted.
                if (Game_Data.player_data[i].ramdomCount > 0)
                {
                    Game_Data.player_data[i].ramdomCount -= 1;
                }
                else if (Game_Data.player_data[i].ramdomCount == (int)RANDOMSTATE.START)
                {
                    Set_State_AniTime(i, random_state, 0);	//時間差は一瞬無理矢理にする。（理由：道中で変わってしまうので、スタートで出したい。特に０，１の間がね、
                    Game_Data.player_data[i].ramdomCount = (int)RANDOMSTATE.INIT;
                } else if (Game_Data.player_data[i].ramdomCount == (int)RANDOMSTATE.INIT)
                {
                    _endCount++;
                }
            }

            // The flag clears only when every player has reached INIT.
            if (_endCount == BaseGame.playerMaxCout)
            {
                Set_RandomAction(false);
            }
        }
    }

    public bool Set_State_AniTime(int _chrindex,int _playstate,float _time)
    {

        bool _ret = false;

        //アニメーションにnullが入っていたら、ランダムできないので、強制代入。ログ記録
        if (Game_Data.player_data[_chrindex].nowAniName == null)
        {
            Set_plyer_state(_chrindex, _playstate, true, true);
            _ret = true;
        } else if (_time == 0)
        {
            // With _time 0 the new clip is queued behind the current one with a 0.6 second
            // crossfade. The state changes at once, but restate is left alone and nothing is
            // logged.
            Game_Data.player_data[_chrindex].nowAniName = Get_AnimationString(_playstate);
            BaseGame.humanObj[_chrindex]._body.animation.CrossFadeQueued(Game_Data.player_data[_chrindex].nowAniName, 0.6f);

            Game_Data.player_data[_chrindex].state = _playstate;
            _ret = true;
        } else if (Check_ani_EndTime(_chrindex, _time))
        {
            Game_Data.player_data[_chrindex].nowAniName = Get_AnimationString(_playstate);
            BaseGame.humanObj[_chrindex]._body.animation.CrossFade(Game_Data.player_data[_chrindex].nowAniName, _time);

            Game_Data.player_data[_chrindex].state = _playstate;
            _ret = true;
        }

        return _ret;
    }

    //能力最高速
    public void Ablity_Maxspeed(Player _player)
    {
        // Both formulas use the local line's AGI, whatever _player is passed. With AGI 1000,
        // ATHEL_RUN_TRI gives 92 (capped at 105), and other events give 105 (capped at 320).
        if (BaseGame.gameIndex == (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            _player.speed_Max = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.02f + 72;
            _player.speed_Max = Mathf.Min(_player.speed_Max, 105);
        }
        else
        {
            _player.speed_Max = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.025f + 80;
            _player.speed_Max = Mathf.Min(_player.speed_Max, 320);
        }
    }

    //ハードル飛ばないまで
    public float Ablity_Hurdlefalse(float _timing)
    {
        // Subtracts STR times 0.005 from _timing, with a floor of 5; _timing 10 with STR 400 gives
        // 8.
        float _plus = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.STR, BASE_VALUE.NUM) * 0.005f;
        float _falsetiming = _timing - _plus;
        if (_falsetiming < 5)
        {
            _falsetiming = 5;
        }
        return _falsetiming;
    }

    //スパート成功率
    public float Ablity_Spurt()
    {
        float _spurtpar = 0.5f;
        // The result is 0.5 plus FLX times 0.0015, capped at 2. FLX 1000 reaches exactly 2.
        float _abspurt = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM) * 0.0015f;

        float _maxpar = _spurtpar + _abspurt;
        if (_maxpar > 2)
        {
            _maxpar = 2;
        }
        return _maxpar;
    }

    //ジャンプ成功率
    public float Ablity_Jump()
    {
        float _jumppar = 0.5f;
        // The result is 0.5 plus STR times 0.005, capped at 5. STR 900 reaches the cap.
        float _abjump = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.STR, BASE_VALUE.NUM) * 0.005f;

        float _maxpar = _jumppar + _abjump;
        if (_maxpar > 5)
        {
            _maxpar = 5;
        }
        return _maxpar;
    }

    //スタート速度
    public float Ablity_Start(int _startTimingCount)
    {
        // Each start-timing count adds 0.06 on top of 10 plus MND times 0.022, and the total is
        // capped at 30; a count of 50 with MND 500 gives 3 + 11 + 10 = 24.
        float _starttiming = _startTimingCount * 0.06f;	//スタートの差
        float _abstart = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.MND, BASE_VALUE.NUM) * 0.022f + 10;

        float _speed = _starttiming + _abstart;

        if (_speed > 30)
        {
            _speed = 30;
        }
        return _speed;
    }

    //トラック・サバイバル加算
    public float Ablity_RunPlus(int _gameindex)
    {
        float _maxpar;

        // The outer branch uses the _gameindex argument, but the LOCATE checks inside the else
        // branch read BaseGame.gameIndex.
        if (_gameindex == (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            {
                float _parminimam = 1.6f;	//最低値
                // With AGI 500 the base is 1.6 + 1.0 = 2.6, capped at 3.
                float _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.002f;

                _maxpar = _parminimam + _ab;
                if (_maxpar > 3)
                {
                    _maxpar = 3;
                }
            }

            {
                //球をもらうと復活率ターボ(ピンチ）
                if (Game_Data.player_data[BaseGame.myLineNumber].speed < 25)
                {
                    float b = 0.8f + Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.STR, BASE_VALUE.NUM) * 0.005f;
                    _maxpar += b;
                }

                if (_maxpar > 4)
                {
                    _maxpar = 4;
                }
            }
        }
        else
        {
            {
                float _parminimam = 1.6f;	//最低値
                float _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.002f;

                // LOCATE raises the base to 2, the normal cap to 4 and the cap with the low-speed
                // bonus to 5. Other events keep 1.6, 3 and 4.
                if (BaseGame.gameIndex == (int)GAME_INDEX.LOCATE)
                {
                    _parminimam = 2;
                    _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.002f;

                    _maxpar = _parminimam + _ab;
                    if (_maxpar > 4)
                    {
                        _maxpar = 4;
                    }
                }
                else
                {
                    _maxpar = _parminimam + _ab;
                    if (_maxpar > 3)
                    {
                        _maxpar = 3;
                    }
                }
            }

            {
                //球をもらうと復活率ターボ(ピンチ）
                if (Game_Data.player_data[BaseGame.myLineNumber].speed < 25)
                {
                    float b = 0.8f + Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.STR, BASE_VALUE.NUM) * 0.005f;


                    if (BaseGame.gameIndex == (int)GAME_INDEX.LOCATE)
                    {
                        _maxpar += b;
                        if (_maxpar > 5)
                        {
                            _maxpar = 5;
                        }
                    }
                    else
                    {
                        _maxpar += b;
                        if (_maxpar > 4)
                        {
                            _maxpar = 4;
                        }
                    }
                }
            }
        }
        return _maxpar;
    }

    //トラック・サバイバル減算
    public float Ablity_RunMinus(int _gameindex)
    {
        float _maxpar;

        if(_gameindex == (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            // The base drag is 4 in ATHEL_RUN_TRI and 3 elsewhere, reduced by 0.003 per ability
            // point and floored at 0; BAL 500 in ATHEL_RUN_TRI gives 2.5.
            float _minimam = 4;
            float _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM) * 0.003f;

            _maxpar = _minimam - _ab;
            if (_maxpar < 0)
            {
                _maxpar = 0;
            }
        }
        else
        {
            float _minimam = 3;
            float _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM) * 0.003f;

            // LOCATE reduces the drag by AGI instead of BAL.
            if (BaseGame.gameIndex == (int)GAME_INDEX.LOCATE)
            {
                _ab = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM) * 0.003f;
            }

            _maxpar = _minimam - _ab;
            if (_maxpar < 0)
            {
                _maxpar = 0;
            }
        }
        return _maxpar;
    }

    //トラック走行手元
    public float Ablity_RunError(int _gameindex)
    {
        int _rndmin;

        if (_gameindex == (int)GAME_INDEX.ATHEL_RUN_TRI)
        {
            // The result is 11 (or 12 outside ATHEL_RUN_TRI) minus BAL times 0.01, truncated to an
            // int with a floor of 1, then returned as a float; BAL 350 gives 7.5, which becomes 7.
            _rndmin = (int)(11f - Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM) * 0.01f);
            if (_rndmin < 1)
            {
                _rndmin = 1;
            }
        }
        else
        {
            _rndmin = (int)(12f - Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM) * 0.01f);
            if (_rndmin < 1)
            {
                _rndmin = 1;
            }
        }
        return _rndmin;
    }

    //トラック・サバイバル第一歩（ここでスタートしてしまうと、ここでしかスタートしなくなるので、速度が速すぎる～。だからここから第二歩
    public float Ablity_FirstStep()
    {
        // The result is 8 percent of the local player's current speed, minus FLX times 0.003, but
        // never below 5 percent. At speed 100 with FLX 400 this is 8 - 1.2 = 6.8.
        float _fullpar = Game_Data.player_data[BaseGame.myLineNumber].speed * 5 / 100;	//フルパーセント
        float _maxpar = Game_Data.player_data[BaseGame.myLineNumber].speed * 8 / 100;	//最高パーセント
        float _abfirst = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM) * 0.003f;    //能力振り幅

        _maxpar -= _abfirst;                     //能力値マイナス

        if (_maxpar < _fullpar)
        {
            _maxpar = _fullpar;
        }

        return _maxpar;
    }

    //トラック・サバイバル第2歩
    public float Ablity_SecondStep()
    {
        // The elapsed stop ticks are init_stop_counter minus stop_counter. Ten elapsed ticks with
        // FLX 500 give 7 - 2 = 5. There is a cap of 10 but no lower bound, so a high FLX can make
        // the result negative.
        float _stoptiming = (Get_initMyChrStopcnt() - Get_MyChrStopcnt()) * 0.7f;
        float _abstop = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM) * 0.004f;

        float _speed = _stoptiming - _abstop;

        if (_speed > 10)
        {
            _speed = 10;
        }
        return _speed;
    }

    //トラック・サバイバル最終歩
    public float Ablity_LastStep()
    {
        // The same idea as Ablity_SecondStep, weighting each elapsed tick at 1.0 with a cap of 15;
        // 10 ticks with FLX 500 give 8.
        float _stoptiming = (Get_initMyChrStopcnt() - Get_MyChrStopcnt()) * 1.0f;
        float _abstop = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM) * 0.004f;

        float _speed = _stoptiming - _abstop;

        if (_speed > 15)
        {
            _speed = 15;
        }
        return _speed;
    }

}
