/*
 * Drives a kayak avatar's body and paddle animations and its sideways drift from a stream of
 * steering angles, and also plays the ready, start, win, lose and wall-crash clips. Clip names are
 * built as "chr" or "obj" plus a suffix from the _name table, with a matching default duration in
 * _default_sec, and most clips are played on both _player and _equip. The current motion is shared
 * through the KayakManager's _motion field: PlayRowing writes it, and FixedUpdate reads it to play
 * the ready, start and stroke clips, but only on the avatar whose _idx equals
 * BaseGame.myLineNumber. MoveAvatar is the entry point for angle input. It starts a new stroke
 * only once the previous stroke on the same side has finished, then shifts _mover_lr sideways,
 * either directly from the angle and a balance stat or by tween, with wall casts that trigger a
 * crash bounce. Start needs an object named KayakStarter that carries KayakMain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class kayakAniControl : MonoBehaviour {
    /// <summary>
    /// In the code, true makes MoveAvatar call HorizenMover only when a stroke is accepted, and
    /// false makes it call HorizenMover2 on every call, whether or not a stroke starts.
    /// </summary>
    public bool _Move_Hori_Mathod = false;        //좌우 이동 처리 방법 - false(iTween), true(Lerp)
    
    public GameObject _player;                    //캐릭터
    public GameObject _equip;                     //장비
    public GameObject _mover_ud;
    public GameObject _mover_lr;
    public GameObject _mover_angle;
    public GameObject _water_effect;
    public Camera     _camera;
    public string     gender;
    /// <summary>
    /// Compared against BaseGame.myLineNumber in FixedUpdate, so only the matching avatar runs the
    /// ready, start and stroke logic.
    /// </summary>
    public int        _idx = 0;
    /// <summary>
    /// Set by CollsionAnimation and cleared 0.8 s later by its coroutine, or by Restart; while it
    /// is set, further wall hits do not replay the crash clip.
    /// </summary>
    public bool       _is_crash;
    /// <summary>
    /// FixedUpdate does nothing until this is true.
    /// </summary>
    public bool       _is_Update;
    
    private cm_PlayerData      _animation;
    private KayakManager       _kayakManager;
    /// <summary>
    /// Becomes true once firstRowAnimation's clip is accepted by AniStartIdle; until then
    /// FixedUpdate plays the opening stroke instead of the regular left/right strokes.
    /// </summary>
    private bool               _first_row;      // 첫스로크용 
    /// <summary>
    /// While set, IsPlaying treats a clip whose time is still 0 as playing, so a clip that has just
    /// been started is not read as finished. It is cleared as soon as a clip's time moves past 0.
    /// </summary>
    private bool               _start_ani;
    /// <summary>
    /// Holds one clip name per eAnimationTYPE slot, BODY and EQUIP, so that PlayReadyAnimation can
    /// tell whether its clip is still running.
    /// </summary>
    private string[]           _ani_name;
    /// <summary>
    /// The last angle accepted by PlayRowing (or set by delaySetAvatarAngle). It picks the gate
    /// used in PlayRowing and the movement branch used in both HorizenMover methods.
    /// </summary>
    private eAvatarAngle       _avatar_angle;
    /// <summary>
    /// A per-call sideways offset. Both movers set it, apply it to _mover_lr and then zero it
    /// again, except on the early-return paths.
    /// </summary>
    private float              _adjust_x;
    /// <summary>
    /// Remembers the clip names of the last stroke so that WatchStartingAni can check whether it
    /// has begun or stopped.
    /// </summary>
    private KayakAniInfo       _PlayAni;
    
    // 애니메이션 정보 배열
    private string[] _name = new string[] {
                                "_can_01",      "_can_ready_02", "_can_start",      "_can_02",  "_can_03", 
                                "_can_06",      "_can_04",       "_can_05",         "_can_07",  "_can_08", 
                                "_can_09",      "_can_er01",     "_can_er02",       "_can_lose","_can_win", 
                                "_stay_01",     "_stay_02",      "_menu_01",        "_menu_02", "_menu_top", 
                                "_menu_shoes" };
    /// <summary>
    /// Indexed in parallel with _name: both hold 21 entries, and GetIdxToSec returns the entry at
    /// the same index as the suffix.
    /// </summary>
    private float[]      _default_sec = new float[21] {      1.2f, 3.5f, 0.83f, 
                                                0.9f, 0.7f, 1.5f, 0.9f, 0.7f, 1.5f, 0.43f, 0.43f, 
                                                1.5f, 1.5f, 2.33f, 2.33f, 3, 3,
                                                1.15f, 3.15f, 2.2f, 3f };
    /// <summary>
    /// Overwritten from the manager's _motion at the start of every FixedUpdate that passes the
    /// _is_Update and _player checks.
    /// </summary>
    private K_Motion _motion = K_Motion._EMPTY;
    private float    _rowing_time_once = 1.5f;//1사이클 노젓는 시간
    /// <summary>
    /// Records which side the last stroke, crash or roll used. A CENTER angle takes the opposite
    /// side, so straight-ahead input alternates strokes.
    /// </summary>
    private bool     _left_row         = true;//왼쪽 스틱 여부
    
    public float GetRowingTimeOnce() {
        return _rowing_time_once;
    }
    
    //#속도 조정:: 속도 0.8초 ~ 2.4초 까지로 조정
    public float AdjustRowingTime(float time) {
        // Clamps a stroke duration into [0.8, 2.4] seconds: for example, 0.5 gives 0.8, 3 gives
        // 2.4, and 1.2 is returned unchanged.
        float speed_min = 0.8f;//빨리 젖는 시간
        float speed_max = 2.4f;//천천히 젖는 시간
        
        if( time < speed_min ) return speed_min;
        else if( time > speed_max ) return speed_max;
        else return time;
    }         
    
    //#애니메이션 Motion index 가져오기
    public int GetNameToIdx(string f_name) {
        // A linear scan with an exact, case-sensitive match; it returns the first matching index,
        // or -1 when the suffix is not in _name.
        for (int ii = 0; ii < _name.Length; ii++)
        {
            if (f_name.Equals(_name[ii]))
                return ii;
        }
        
        return -1;
    }
    
    //#애니메이션 Motion name 가져오기
    public string GetIdxToName(K_Motion idx) {
        // Motions at or past _MAX give an empty suffix, so callers end up with a bare "chr" or
        // "obj" clip name.
        if( (int)idx >= (int)K_Motion._MAX ) {
            return string.Empty;
        }
        return _name[(int)idx];
    }
    
    //#애니메이션 Motion 시간 가져오기
    public float GetIdxToSec(K_Motion idx) {
        // Out-of-range motions fall back to a one-second duration.
        if( (int)idx >= (int)K_Motion._MAX ) {
            return 1f;
        }
        return _default_sec[(int)idx];
    }
    
    //#왼쪽 노/오른쪽 노 확인
    public void SetLeftMotion(K_Motion idx) {
        // Only the stroke, stand, crash and roll motions change the side; every other motion
        // leaves _left_row as it was.
        switch( idx ) {
            case K_Motion._ROW_RIGHT_1:
            case K_Motion._ROW_RIGHT_2:
            case K_Motion._ROW_RIGHT_STAND:
            case K_Motion._RIGHT_CRASH:
            case K_Motion._RIGHT_ER: 
                _left_row = false; 
                break;
            case K_Motion._ROW_LEFT_1:
            case K_Motion._ROW_LEFT_2:
            case K_Motion._ROW_LEFT_STAND:
            case K_Motion._LEFT_CRASH:
            case K_Motion._LEFT_ER: 
                _left_row = true; 
                break;
            default:
                break;
        }
    }
    
    // 초기화
    void Awake () {
        // Creates the helper whose AniStartIdle and IsAniPlaying calls play and poll the idle,
        // start, win, lose and stroke clips.
        _animation = new cm_PlayerData();
        
        SetMotion(K_Motion._EMPTY);
        
        // 현재 재생 애니메이션
        _ani_name     = new string[(int)eAnimationTYPE.MAX];
        // Filled with empty strings so that the Length check in PlayReadyAnimation can run before
        // any clip has been stored.
        for(int ii=0; ii<(int)eAnimationTYPE.MAX; ii++) {
            _ani_name[ii] = string.Empty;
        }
        
        // 좌우로 움직일 픽셀
        _adjust_x     = 0f;
        
        // Init runs here so WatchStartingAni can read _PlayAni._chr even before the first stroke
        // has been recorded.
        _PlayAni = new KayakAniInfo();
        _PlayAni.Init();
	}
    
    void Start() {
        // Start fails if no object named KayakStarter with a KayakMain component exists; the
        // manager fetched here is used by nearly every method.
        GameObject obj = GameObject.Find("KayakStarter");
        _kayakManager  = obj.GetComponent<KayakMain>().getManager();
        Restart();
    }

    /// <summary>
    /// Puts the avatar back in its starting pose: clears the crash flag and offset, hides the water
    /// effect, and zeros the local position and rotation of each transform that is assigned.
    /// </summary>
    public void Restart() {
        _adjust_x = 0;
        _is_crash = false;
        
        // Unlike the objects below, _water_effect is used without a null check, so it has to be
        // assigned.
        _water_effect.SetActiveRecursively(false);      

        if( _player ) {
            _player.transform.localPosition = Vector3.zero;
            _player.transform.localRotation = Quaternion.Euler(0f, 0f, 0f); 
        }
        if( _equip ) {
            _equip.transform.localPosition = Vector3.zero;
            _equip.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);  
        }
        if( _mover_ud ) {
            _mover_ud.transform.localPosition = Vector3.zero;
            _mover_ud.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);   
        }
        if( _mover_lr ) {
            _mover_lr.transform.localPosition = Vector3.zero;
            _mover_lr.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);   
        }
        if( _mover_angle ) {
            _mover_angle.transform.localPosition = Vector3.zero;
            _mover_angle.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);        
        }
    }
    
    public void SetMotion(K_Motion motion_)  {
        _motion = motion_;
    }
    
    // 서버와 유효 범위 연결
    private K_Motion GetAvatarAngleToMotion(eAvatarAngle eangle) {
        // Maps an angle tier to a stroke motion. CENTER alternates sides: after a left stroke it
        // returns _ROW_RIGHT_1, otherwise _ROW_LEFT_1. Roll angles map to the _ER motions, and any
        // other value gives _EMPTY.
        K_Motion motion_idx = K_Motion._EMPTY;
        
        switch(eangle) {
            case eAvatarAngle.CENTER:
                if( _left_row ) motion_idx = K_Motion._ROW_RIGHT_1;
                else motion_idx = K_Motion._ROW_LEFT_1;
                break;
            case eAvatarAngle.LEFT_1:
                motion_idx = K_Motion._ROW_LEFT_1;
                break;
            case eAvatarAngle.LEFT_2:
                motion_idx = K_Motion._ROW_LEFT_2;
                break;
            case eAvatarAngle.LEFT_3:
                motion_idx = K_Motion._ROW_LEFT_STAND; 
                break;
            case eAvatarAngle.RIGHT_1:
                motion_idx = K_Motion._ROW_RIGHT_1;
                break;
            case eAvatarAngle.RIGHT_2:
                motion_idx = K_Motion._ROW_RIGHT_2;
                break;
            case eAvatarAngle.RIGHT_3:
                motion_idx = K_Motion._ROW_RIGHT_STAND;
                break;
            case eAvatarAngle.LEFT_ROLL:
                motion_idx = K_Motion._LEFT_ER;
                break;
            case eAvatarAngle.RIGHT_ROLL:
                motion_idx = K_Motion._RIGHT_ER;
                break;
            default: 
                return motion_idx;
        }
        return motion_idx;
    }

    // 서버와 유효 범위 연결
    public bool MoveAvatar(float angle, eAvatarAngle eAngle, float rowing_time)
    {
        //좌우측 노젓기 애니
        if( PlayRowing(angle, eAngle, rowing_time) == false ) {
            // 보팅시에만 적용
            if( _Move_Hori_Mathod == false ) HorizenMover2(angle, rowing_time);           
            // False means the previous stroke was still running, so no new clip or camera move was
            // started; with the flag false the kayak still drifts by the angle.
            return false;
        }
        float x = GetAngleToRangth(angle);
        if (float.IsNaN(x)) x = 0;
        if( _Move_Hori_Mathod ) HorizenMover(rowing_time);
        else                    HorizenMover2(angle, rowing_time);
        return true;
    }
    
    // 서버 각도를 라디안 각도로 변형
    private float GetAngleToRangth(float angle) { 
        // Treats the angle as radians: for example, 0 gives 1 and π/2 gives about 0.
        float x = Mathf.Cos (angle); // 라디안 각도
        return x;
    }
    
    // 애니메이션 종료 확인
    private void WatchStartingAni()  {
        // Once the recorded stroke's time has passed 0, or the clip is no longer playing, the flag
        // is dropped and IsPlaying goes back to judging by clip time.
        if (!_start_ani)   return;
        if( _PlayAni._chr.Length <= 0 )     return;
        AnimationState anistate = _player.animation[_PlayAni._chr];
        if( anistate.time > 0.0f ) _start_ani = false;
        if (!_player.animation.IsPlaying(_PlayAni._chr)) {
            _start_ani = false;
            Debug.Log("stop animation = " + _PlayAni._chr);
        }
    }
    
    // 카메라 연출 애니메이션 전환 
    public void StartAngleAni(eAvatarAngle eangle, float rowing_time) {
        // Only rolls and the outermost tiers move the camera: a roll uses the ER state, LEFT_3
        // uses NEAR_R and RIGHT_3 uses NEAR_L. The other angles leave the camera as it is.
        if(eangle == eAvatarAngle.LEFT_ROLL || eangle == eAvatarAngle.RIGHT_ROLL) {
            _kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_ER,   rowing_time);
        }
        else if(eangle == eAvatarAngle.LEFT_3) {
            _kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_NEAR_R,    rowing_time);
        } 
        else if(eangle == eAvatarAngle.RIGHT_3) {
            _kayakManager._actionCamera.StartMoving(KayakCameraState.CAM_STATE_USER_NEAR_L,      rowing_time);
        }
    }
    
    // 노젓기 애니메이션 선택
    public bool PlayRowing(float angle, eAvatarAngle eangle, float rowing_time) {
        
        string chr          = string.Empty;
        string obj          = string.Empty;
        K_Motion motion_idx = K_Motion._EMPTY;
                
        // Runs first so that _start_ani is cleared before the finish checks below call IsPlaying.
        WatchStartingAni();
        
        //새로 실행될 제스처
        motion_idx = GetAvatarAngleToMotion(eangle);
        
        //스테이블 적용
        if( _kayakManager._motion != motion_idx && (int)eangle != 0 ) {
            _start_ani = false;
        }
        
        //#재생해야될 제스처 확인
        if( (int)eangle == 0 ) {//직진시
            // Going straight waits until every clip on the side of the last stroke has finished.
            if( IsTypeAniFinished(eAvatarAngle.CENTER) == false ) return false;
        }
        else if( eangle == eAvatarAngle.LEFT_ROLL || eangle == eAvatarAngle.RIGHT_ROLL ) {
            // A roll waits for the side the kayak was last paddling on, whichever roll side was
            // requested.
            if( _left_row == true ) {//좌로 가다가 전복
                if( IsTypeAniFinished(eAvatarAngle.LEFT_ROLL) == false ) return false;
            }
            else if( IsTypeAniFinished(eAvatarAngle.RIGHT_ROLL) == false ) return false;
        }
        else if( (int)_avatar_angle == 0 ) {//처음으로 각도를 전환할 시 //각도 확인
            // When leaving center for the first time, the check uses the side of the last stroke,
            // just as the CENTER case does.
            if( IsTypeAniFinished(eAvatarAngle.CENTER) == false )           return false;
        }
        else {
            // For a tier on the same side as the last stroke, this waits for that side to finish.
            // A tier on the opposite side passes at once (see IsTypeAniFinished).
            if( IsTypeAniFinished(eangle) == false )                 return false;
        }

        _avatar_angle = eangle;
        chr           = "chr"+GetIdxToName(motion_idx);
        obj           = "obj"+GetIdxToName(motion_idx);
        SetLeftMotion(motion_idx);
        

        AnimationState state =  _player.animation[chr];
        // Scales playback so the clip lasts exactly rowing_time seconds: a clip 1.5 s long with
        // rowing_time 0.75 gets speed 2. rowing_time must be positive.
        state.speed = state.length / rowing_time;
        
        state =  _equip.animation[obj];
        state.speed = state.length / rowing_time;
        
        StartAngleAni(_avatar_angle, rowing_time);
        
        _start_ani                    = true;
        // Publishes the new motion to the manager; FixedUpdate reads it back on the next physics
        // step.
        _kayakManager._motion         = motion_idx;
        
        _player.animation.CrossFade(chr);
        _equip.animation.CrossFade(obj);
        
        // Records the pair of clip names that WatchStartingAni checks on later calls.
        _PlayAni.Set(chr, obj);

        return true;        
    }
    
    // 애니메이션 정보 확인
    public void DebugAniState() {
        // Logs the playback fields of the single clip chr_can_04 on _player.
        AnimationState state = _player.animation["chr_can_04"];
        Debug.Log("----------------------------------------------------------");    
        Debug.Log("name \t\t\t\t\t\t= " + state.name  );
        Debug.Log("time \t\t\t\t\t\t= " + state.time );
        Debug.Log("speed \t\t\t\t\t\t= " + state.speed );
        Debug.Log("length \t\t\t\t\t\t= " + state.length  );
        Debug.Log("normalizedTime   \t= " + state.normalizedTime );
        Debug.Log("normalizedSpeed \t= " + state.normalizedSpeed );
        Debug.Log("wrapMode \t\t\t  \t= " + state.wrapMode );
        Debug.Log("----------------------------------------------------------");    
    }
    
    // 속도 조절
    private float CalcSpeedRatio(float angle, float time) {
        // A linear scale: for example, an angle of 80 gives 2 and an angle of 20 gives 0.5.
        float ratio = angle/40f;  // 클수록 굴곡이 심해서, 0~90사이의 예민한 각도가 필요해, 100을 했었지만, 데이터값이 좀더 넓어 0~180->40으로 변경 함.
        return ratio;
    }
    
    // 현재 왼쪽 노젓기 확인
    private bool IsPlayingToLeft() {
        // These are K_Motion values cast from ints. Each one is turned into a "chr" clip name and
        // checked with IsPlaying, so IsPlaying's side effect on _start_ani can happen here too.
        int[] motions = new int[5]{    3,//_ROW_LEFT_1,
                                        4,//_ROW_LEFT_2,
                                        5,//_ROW_LEFT_STAND, 
                                        9,//_LEFT_CRASH,
                                        11//_LEFT_ER
        };
        string chr = string.Empty;
        for(int ii=0; ii<motions.Length; ii++) {
            chr = "chr"+GetIdxToName((K_Motion)motions[ii]);
            AnimationState state = _player.animation[chr];
            if( IsPlaying(state) ) return true;    
        }
        return false;
    }
    
    // 현재 오른쪽 노젓기 확인
    private bool IsPlayingToRight() {
        // The same scan as IsPlayingToLeft, run over the right-side motions.
        int[] motions = new int[5]{ 6,//_ROW_RIGHT_1,
                                    7,//_ROW_RIGHT_2,
                                    8,//_ROW_RIGHT_STAND, 
                                    10,//_RIGHT_CRASH,
                                    12//_RIGHT_ER
        };
        string chr = string.Empty;
        for(int ii=0; ii<motions.Length; ii++) {
            chr = "chr"+GetIdxToName((K_Motion)motions[ii]);
            AnimationState state = _player.animation[chr];
            if( IsPlaying(state) ) return true;    
        }
        return false;
    }
    
    // 애니메이션 각도와 일치여부 확인
    private bool IsTypeAniFinished(eAvatarAngle eangle) {
        // 센터 일때 체크
        if( (int)eangle == 0 ) {
            // 좌
            if( _left_row == true ) {
                // At CENTER the answer is "finished" only when no clip on the last stroke's side
                // is playing.
                if( IsPlayingToLeft() == true ) return false;              
                else return true;
            }
            // 우
            else {
                if( IsPlayingToRight() == true ) return false;
                else return true;
            }
        }
        else if( (int)eangle <=-1 && (int)eangle >=-4 ) {        
            // For the negative tiers, the code blocks only while the last stroke was on the left
            // and a left clip is still playing. After a right stroke it returns true straight
            // away, so changing sides is never delayed.
            if( _left_row == true ) {
                if( IsPlayingToLeft() == true ) return false;
            }
            else {
                return true;
            }
        }  
        else if( (int)eangle >= 1 && (int)eangle <= 4 ) {
            // This mirrors the negative case: the positive tiers wait only on running right-side
            // clips that follow a right stroke.
            if( _left_row == false ) {
                if( IsPlayingToRight() == true ) return false;
            }
            else {
                return true;
            }
        }
           
        // Reached when the left-side branch has no left clip playing, the right-side branch has no
        // right clip playing, or the angle lies outside -4..4.
        return true;
    }
    
    private void PlayRowAnimation() {
        string ani  = "chr"+GetIdxToName(K_Motion._ROW_LEFT_1);//"_can_01";
        string ani2 = "obj"+GetIdxToName(K_Motion._ROW_LEFT_1);//"_can_01";
        
        // Because 1 is added to the sample, the ratio passed to AniStartIdle falls between 1.09
        // and 1.39.
        float ratio = Random.Range(0.09f, 0.39f);
        ratio = ratio+1;
        
        if(_animation.AniStartIdle(_player, ani, ratio, false, false) == true ) {
            _first_row = true;
        }
        if( _equip != null )
            _animation.AniStartIdle(_equip, ani2, ratio, false, false);
    }
    
    void FixedUpdate () {
        // getGameState's return value is not used here; the method then needs both the flag and a
        // _player.
        if( _is_Update == false ) return;
        
        _kayakManager.getGameState();
        if( _player == null ) return;
                
        _motion = _kayakManager._motion;
        // On the idle (loading) motions the method returns before the line check, so no avatar is
        // driven.
        switch(_motion) {
            // 로딩 화면
            case K_Motion._IDLE_1:
            case K_Motion._IDLE_2:
            case K_Motion._IDLE_3:
            case K_Motion._IDLE_4:
            case K_Motion._IDLE_5:
            case K_Motion._IDLE_6:
                return;
            default:
                break;
        }
        
        if( BaseGame.myLineNumber != _idx ) return;
        
        switch(_motion) {
            case K_Motion._READY_1:
            case K_Motion._READY_2: 
                PlayReadyAnimation();
                break;
            case K_Motion._START: 
                playStartAnimation(true);
                break;   
            case K_Motion._ROW_RIGHT_1: 
            case K_Motion._ROW_RIGHT_2:
                // The first right-stroke request plays the opening stroke instead and hands the
                // manager the opposite motion; the regular strokes run only after _first_row has
                // become true.
                if(_first_row == false) {
                    firstRowAnimation();
                    _kayakManager._motion = K_Motion._ROW_LEFT_1;
                    return;
                }
                // A right stroke that has started is followed by a left one: the motion moves
                // three enum positions back, which matches the index lists in IsPlayingToLeft and
                // IsPlayingToRight.
                if( playRowRightAnimation(false) == true) _kayakManager._motion = _motion - 3;
                break;
            case K_Motion._ROW_LEFT_1: 
            case K_Motion._ROW_LEFT_2:
                if(_first_row == false) {
                    firstRowAnimation();
                    _kayakManager._motion = K_Motion._ROW_RIGHT_1;
                    return;
                }
                // The mirror case: a left stroke that has started moves the motion three positions
                // forward, to the right stroke.
                if( playRowLeftAnimation(false) == true) _kayakManager._motion = _motion + 3;
                break;
            // Stand, crash and roll motions get no clip here; PlayRowing and CollsionAnimation
            // start those clips directly.
            case K_Motion._ROW_LEFT_STAND: 
            case K_Motion._ROW_RIGHT_STAND:
                break;
            case K_Motion._LEFT_CRASH: 
            case K_Motion._RIGHT_CRASH:
                break;
            case K_Motion._LEFT_ER: 
            case K_Motion._RIGHT_ER:
                break;
            case K_Motion._WIN: 
                playWinAnimation(false);
                break;
            case K_Motion._LOSE:  
                playLoseAnimation(false);
                break;
            default: 
                break;
        }
    }
    
    private void playStandAnimation(bool AniStartIdle) {
        // Picks a stay clip and a random ratio of 0.4 to 0.6; unlike the other players, this one
        // animates only _player.
        float ratio = Random.Range(0.4f, 0.6f);
        _animation.AniStartIdle(_player, getStandIdeName(true),  ratio, false, AniStartIdle);
    }
    private void playStayAnimation(bool AniStartIdle) {
        float ratio = Random.Range(0.09f, 0.39f);
        _animation.AniStartIdle(_player, getIdeName(true),  ratio, false, AniStartIdle);
        if( _equip != null )
            _animation.AniStartIdle(_equip,  getIdeName(false), ratio, false, AniStartIdle);
    }
    
    private void playStartAnimation(bool AniStartIdle) {
        // The fixed 0.25 ratio is the same for body and paddle, so the two start clips stay in
        // step.
        float ratio = 0.25f;
        _animation.AniStartIdle(_player, getIdeName(true), ratio,    false, AniStartIdle); 
        if( _equip != null )
            _animation.AniStartIdle(_equip, getIdeName(false), ratio,   false, AniStartIdle); 
    }
    
    private void playWinAnimation(bool AniStartIdle) {
        // Win and lose use the fixed ratio of 2.1 on both the body and the paddle, via
        // AniStartIdle.
        float ratio = 2.1f;
        _animation.AniStartIdle(_player, "chr_can_win",  ratio, false, AniStartIdle);
        if( _equip != null ) 
            _animation.AniStartIdle(_equip,  "obj_can_win", ratio, false, AniStartIdle);
    }
    
    private void playLoseAnimation(bool AniStartIdle) {
        float ratio = 2.1f;
        _animation.AniStartIdle(_player, "chr_can_lose", ratio,  false, AniStartIdle);
        if( _equip != null ) 
            _animation.AniStartIdle(_equip, "obj_can_lose", ratio, false, AniStartIdle);
    }
    
    //조난
    private void PlayCrashAnimation(bool isLeft) {
        string chr   = string.Empty;
        string obj = string.Empty;

        // Picks the left or right crash clip pair. Both objects are cross-faded without a null
        // check, so _equip must be set before a crash.
        if( isLeft ) {
            chr   = "chr"+GetIdxToName(K_Motion._LEFT_CRASH);
            obj = "obj"+GetIdxToName(K_Motion._LEFT_CRASH); 
        } else {
            chr   = "chr"+GetIdxToName(K_Motion._RIGHT_CRASH);
            obj = "obj"+GetIdxToName(K_Motion._RIGHT_CRASH); 
        }     
       
        _player.animation.CrossFade(chr);
        _equip.animation.CrossFade(obj);
    }
    //장애물...등등pit
    private void firstRowAnimation() {
        string ani  = "chr"+GetIdxToName(K_Motion._ROW_LEFT_1);//"_can_01";
        string ani2 = "obj"+GetIdxToName(K_Motion._ROW_LEFT_1);//"_can_01";
        
        float ratio = Random.Range(0.09f, 0.39f);
        ratio = ratio+1;
        
        // The opening stroke always uses the _ROW_LEFT_1 clips. _first_row flips only when
        // AniStartIdle accepts the body clip; otherwise FixedUpdate tries again on the next step.
        if(_animation.AniStartIdle(_player, ani, ratio, false, false) == true ) {
            _first_row = true;
        }
        if( _equip != null )
            _animation.AniStartIdle(_equip, ani2, ratio, false, false);
    }
    
    private bool playRowRightAnimation(bool AniStartIdle) {
        // Returns false without changing anything while the body helper reports a clip is playing,
        // so FixedUpdate keeps the same motion until the stroke ends.
        if( _animation.IsAniPlaying(_player) ) {
            return false;
        }
        
        float default_time = 1f;
        string ratNameChr = getRowRightName(true, ref default_time);
        string ratNameObj = getRowRightName(false, ref default_time);
        // The ratio is taken within ±0.15 of the motion's table duration: for an entry of 0.9 it
        // lies between 0.75 and 1.05.
        float ratio = Random.Range(default_time-0.15f, default_time+0.15f);
        
        // The paddle clip is started only if the body clip was accepted, and only that case
        // returns true, which lets FixedUpdate advance the motion.
        if (_animation.AniStartIdle(_player, ratNameChr,  ratio, false, AniStartIdle) == true) {
            if( _equip != null )
                _animation.AniStartIdle(_equip,  ratNameObj, ratio, false, AniStartIdle);
            return true;
        }
        return false;
    }
    
    private bool playRowLeftAnimation(bool AniStartIdle) {
        // Same as the right stroke, using the left-stroke clip names and durations.
        if( _animation.IsAniPlaying(_player) ) {
            return false;
        }
        float default_time = 1f;
        string ratNameChr = getRowLeftName(true, ref default_time);
        string ratNameObj = getRowLeftName(false, ref default_time);
        float ratio = Random.Range(default_time-0.15f, default_time+0.15f);
        
        if (_animation.AniStartIdle(_player, ratNameChr,  ratio, false, AniStartIdle) == true) {
            if( _equip != null )
                _animation.AniStartIdle(_equip,  ratNameObj, ratio, false, AniStartIdle);
            return true;
        }
        return false;
    }
    
    #region get parts names
    private string getStandIdeName(bool isChar) {
        string idleName = string.Empty;
        // Integer Random.Range excludes its upper bound, so the offset from _STAY_01 is between 0
        // and 5.
        string str = GetIdxToName((K_Motion)((int)K_Motion._STAY_01+Random.Range(0,6)));//"_stay_01"
        
        if(isChar == true) idleName = "chr" + str;
        else idleName = "obj" + str;
        
        return idleName;
    }
    private string getIdeName(bool isChar) {
        string idleName = string.Empty;
        // With integer bounds (0,1) the offset is always 0, so this always returns the _CHANGE_1
        // clip name.
        string str = GetIdxToName((K_Motion)((int)K_Motion._CHANGE_1+Random.Range(0,1)));//"_can_01"
        
        if(isChar == true) idleName = "chr" + str;
        else idleName = "obj" + str;
        
        return idleName;
    }

    private string getStartName(bool isChar) {
        string idleName = string.Empty;
        string str = GetIdxToName(K_Motion._START);
        
        if(isChar == true) idleName = "chr" + str;
        else idleName = "obj" + str;
        
        return idleName;
    }
    private string getRowLeftName(bool isChar, ref float time) {
        string rowNameChr = string.Empty;
        // The offset is always 0 here, so the motion is _ROW_LEFT_1. The ref parameter receives
        // its table duration, and calling the method again for the paddle writes the same value.
        K_Motion motion = (K_Motion)((int)K_Motion._ROW_LEFT_1+Random.Range(0,1)); 
        time = GetIdxToSec(motion);
        string rowname =  GetIdxToName(motion);//"_can_02"
        
        if(isChar == true) rowNameChr = "chr" + rowname;
        else rowNameChr = "obj" + rowname;
        
        return rowNameChr;
    }
    private string getRowRightName(bool isChar, ref float time) {
        string rowNameObj = string.Empty;
        // As with the left name, the motion is always _ROW_RIGHT_1, and time receives that
        // motion's duration.
        K_Motion motion = (K_Motion)((int)K_Motion._ROW_RIGHT_1+Random.Range(0,1)); 
        time = GetIdxToSec(motion);
        string rowname = GetIdxToName(motion);//"_can_04"
        
        if(isChar == true) rowNameObj = "chr" + rowname;
        else rowNameObj = "obj" + rowname;
        
        return rowNameObj;
    }
    
    private string[] getRowNames() {
        // Holds the body clip names of the four regular strokes, right side first.
        string[] rowName = new string[4];
        rowName[0] = "chr"+GetIdxToName(K_Motion._ROW_RIGHT_1); 
        rowName[1] = "chr"+GetIdxToName(K_Motion._ROW_RIGHT_2);
        rowName[2] = "chr"+GetIdxToName(K_Motion._ROW_LEFT_1);
        rowName[3] = "chr"+GetIdxToName(K_Motion._ROW_LEFT_2);          
        return rowName;
    }
    
    private string[] getRowRightNames() {
        // The size comes from the enum gap, but exactly two slots are filled, so _ROW_RIGHT_1 and
        // _ROW_RIGHT_2 must be adjacent values.
        string[] rowName = new string[(int)K_Motion._ROW_RIGHT_2 - (int)K_Motion._ROW_RIGHT_1 + 1];
        rowName[0] = "chr"+GetIdxToName(K_Motion._ROW_RIGHT_1); 
        rowName[1] = "chr"+GetIdxToName(K_Motion._ROW_RIGHT_2);      
        return rowName;
    }
    
    private string[] getRowLeftNames() {
        // The same sizing rule applies to the two left-stroke values.
        string[] rowName = new string[(int)K_Motion._ROW_LEFT_2 - (int)K_Motion._ROW_LEFT_1 + 1];
        rowName[0] = "chr"+GetIdxToName(K_Motion._ROW_LEFT_1);    
        rowName[1] = "chr"+GetIdxToName(K_Motion._ROW_LEFT_2);         
        return rowName;
    }
    #endregion
    
    //#완료 확인
    private void OnCompletePath() {
        Debug.Log("OnCompletePath");
        // Needs an object named Game_Process with a SetGGameState receiver; it sends ROUND_FIRE to
        // that object.
        GameObject.Find("Game_Process").SendMessage("SetGGameState", GGameState.ROUND_FIRE);
    }
    
    //시작 준비
    public void PlayImmediateReadyAnimation() {
        string[] chrNames = new string[1] { "chr_can_ready_02" };
        _ani_name[0] = chrNames[0];
        // Unlike PlayReadyAnimation, this calls Play without a cross-fade, uses only _player, and
        // stores the name in slot 0.
        _player.animation.Play(chrNames[0]);
    }
    
    //시작 준비
    public void PlayReadyAnimation() {
        string[] chrNames = new string[1] { "chr_can_ready_02" };
        string[] objNames = new string[1] { "obj_can_ready_02" };
        
        // Returns early while the stored body clip is still playing, so calling this on every
        // FixedUpdate does not restart the ready pose.
        if( _ani_name[(int)eAnimationTYPE.BODY].Length > 0 ) {
            AnimationState state =  _player.animation[_ani_name[(int)eAnimationTYPE.BODY]];
            if( IsPlaying(state) ) return;    
        }
        // Marks the clip as just started, so IsPlaying treats its initial time of 0 as playing
        // instead of finished.
        _start_ani = true;
        // The arrays hold one entry each, so ii is always 0.
        int ii = Random.Range(0, chrNames.Length);
        _ani_name[(int)eAnimationTYPE.BODY] = chrNames[ii];
        _ani_name[(int)eAnimationTYPE.EQUIP] = objNames[ii];
        
        _player.animation.CrossFade(chrNames[ii]);
        _equip.animation.CrossFade(objNames[ii]);
    }
    
    // 현재 애니 재생 중 확인(애니메이션 정지 확인용)
    public bool IsPlaying(AnimationState ani_state) {
        // While a clip is fresh, a time of 0 counts as not yet begun and therefore as playing. The
        // first time value above 0 clears the flag and still reports the clip as playing.
        if(_start_ani) {
            if(ani_state.time <= 0.0f)  return true;
            else { _start_ani = false; return true; }
        }
        // 1회 재생 애니에서 시간이 0 이면 애니메이션 완료(false 리턴) 시킴
        if(ani_state.wrapMode == WrapMode.Once && ani_state.time == 0.0f)  return false;
        
        // Otherwise the clip counts as playing while its time is below its length, for example 0.9
        // of 1.5 seconds.
        if( ani_state.time < ani_state.length )   return true;
        else  return false;
    }
    
    // 전방/좌/우 애니 즉시 전환
    public void delayAvataAngleChange(eAvatarAngle eangle, float delay) {
        // Starts a coroutine, so the angle changes only after the given delay, not at once.
        StartCoroutine(delaySetAvatarAngle(eangle, delay));
    }
    
    IEnumerator  delaySetAvatarAngle(eAvatarAngle eangle, float delay) {
        yield return new WaitForSeconds(delay);
        // Changing the stored angle alters which finish gate PlayRowing uses next and whether the
        // movers return early.
        _avatar_angle = eangle;
        Debug.Log("delaySetAvatarAngle = " + eangle);
    }
    
    
    #region 테스트용
    
    // #레퍼런스 in KayakOnCourse:: 가로로 얼마나 이동할지 계산
    private void HorizenMover(float time) {
        Debug.Log("[HorizenMover]");
        // Chooses a sideways step for each tier: 1.5, 3 or 5 units, negative for the left tiers.
        float[] LIMIT = { 1.5f, 3f, 5f }; // 15~17도까지 읽어들어서 얘네에 RATIO곱해줌
        bool isLeft;
        
        Vector3 org     = _mover_lr.gameObject.transform.localPosition;
        float   adj     = 0.0f;
        
        // The 0.4 default is left in place only when the angle is CENTER, because the method then
        // returns right away.
        _adjust_x = 0.4f;
        if ((int)_avatar_angle == 0) {
            return;
        }
        // 방향에 따른 움직일 비율
        switch (_avatar_angle) {
        case eAvatarAngle.LEFT_1:
            isLeft = true;
            _adjust_x = LIMIT[0] * -1;
            break;
        case eAvatarAngle.LEFT_2:
            isLeft = true;
            _adjust_x = LIMIT[1] * -1;
            break;              
        case eAvatarAngle.LEFT_3:
            isLeft = true;
            _adjust_x = LIMIT[2] * -1;
            break;              
        case eAvatarAngle.RIGHT_1:
            _adjust_x = LIMIT[0];
            isLeft = false;
            break;              
        case eAvatarAngle.RIGHT_2:
            _adjust_x = LIMIT[1];               
            isLeft = false;
            break;                  
        case eAvatarAngle.RIGHT_3:
            _adjust_x = LIMIT[2];               
            isLeft = false;
            break;
        default: return;
        }
        
        org.x         += _adjust_x;
        // The target is clamped to x between -6 and 6, and adj is the actual step: at x 4.5,
        // RIGHT_2 would give 7.5, which is clamped to 6, so adj is 1.5.
        org.x          = Mathf.Clamp (org.x, -6f, 6f);
        adj = org.x - _mover_lr.gameObject.transform.localPosition.x;
        Debug.Log("adjust x = " + _adjust_x);
        Vector3 dir;
        var t = _mover_lr.gameObject.transform;
        
        // Left casts use world -X, while right casts use the mover's own right axis.
        dir                     = isLeft ? new Vector3(-1f, 0f, 0f) : t.transform.right; // 기본 0도
        RaycastHit h;
        bool       isLeftWall   = false;
        
        // Casts for the full step length. A hit tagged "wall" replaces the step with the distance
        // to the hit point, then bounces and plays the crash clip; a hit on anything else falls
        // through to the normal move.
        if (Physics.Raycast(t.position, dir, out h, Mathf.Abs(_adjust_x))) {
            Debug.Log(" h.collider.gameObject.tag = " + h.collider.gameObject.tag);
            Debug.Log(" h.collider.gameObject.name = " + h.collider.gameObject.name);
            if(h.collider.gameObject.tag == "wall") {
                // The side comes from the wall's name; a wall with any other name counts as a
                // right wall, since isLeftWall stays false.
                if(h.collider.gameObject.name.Equals("can_wall_02_L")) {
                    Debug.Log(" Raycast (can_wall_02_L)");
                    isLeftWall = true; // 왼쪽 벽        
                }
                else if(h.collider.gameObject.name.Equals("can_wall_01_R")) {
                    Debug.Log(" Raycast (can_wall_01_R)");
                    isLeftWall = false; // 오른쪽 벽        
                }
                    
                
                adj = h.point.x - t.position.x;
                iTweenCrashMoverAvatar(adj, time, isLeftWall);
                CollsionAnimation(isLeftWall);
                return;
            }
            else {
                Debug.Log("*********************************");
            }
        } 
        else if (Physics.SphereCast(t.position, Mathf.Abs(_adjust_x), dir, out h, Mathf.Abs(_adjust_x))) {
            if(h.collider.gameObject.tag == "wall") {
                Debug.Log(" SphereCast ========");
                if(h.collider.gameObject.name.Equals("can_wall_02_L")) {
                    isLeftWall = true; // 왼쪽 벽        
                }
                else if(h.collider.gameObject.name.Equals("can_wall_01_R")) {
                    isLeftWall = false; // 오른쪽 벽        
                }
                    
                
                adj = h.point.x - t.position.x;
                iTweenCrashMoverAvatar(adj, time, isLeftWall);
                CollsionAnimation(isLeftWall);
                return;
            }
            else {
                Debug.Log("*********************************");
            }
        }
        
        
        // With no wall hit, the mover is tweened by the clamped step over the stroke time.
        iTweenMoverAvatar(adj, time);
        _adjust_x = 0f;
    }
    
    //#방향 계산을 각도로
    private void HorizenMover2(float angle, float time) {
        bool isLeft;

        Vector3 org     = _mover_lr.gameObject.transform.localPosition;
        // A CENTER angle causes no drift in this mover.
        if( (int)_avatar_angle == 0 ) {
            return;
        }
        
        // Scales the drift by the balance stat. For an angle of 20 and a stat of 100: (20·0.00325
        // + 0.07) · ((100·0.0125 + 97.5)/100) = 0.135 · 0.9875 ≈ 0.133.
        float agi = _kayakManager._kayakMain.getStatInfluence(BASE_STATE.BAL, 0.0f); // 22(7%) / 165(99%)
        float influ = 0.0f;
        
        if( angle == 0f ) influ = 0.0f;
        else if( angle > 0f ) influ = (angle*0.00325f + 0.07f) * ((agi*0.0125f + 97.5f) / 100);
        else if( angle < 0f ) influ = (angle*0.00325f - 0.07f) * ((agi*0.0125f + 97.5f) / 100);
        // Negative angles take the mirrored constant, so -20 with the same stat gives about
        // -0.133; the result is then limited to ±2.
        influ = Mathf.Clamp(influ, -2, 2);
        _adjust_x = influ;
        Debug.Log("angle="+angle+" speed ="+influ);
        // 방향에 따른 움직일 비율
        if ( (int)_avatar_angle >= (int)eAvatarAngle.LEFT_3 && (int)_avatar_angle <= (int)eAvatarAngle.LEFT_1 ) {
            isLeft = true;
        }
        else if ( (int)_avatar_angle >= (int)eAvatarAngle.RIGHT_1 && (int)_avatar_angle <= (int)eAvatarAngle.RIGHT_3  ) {
            isLeft = false;             
        }
        else return;   
        
        org.x        += _adjust_x;
        org.x         = Mathf.Clamp (org.x, -6f, 6f);
        // Sets the position directly on each call, with no tween, keeping x within ±6.
        _mover_lr.gameObject.transform.localPosition = org;
        _adjust_x = 0.0f;   
    }
    
    // 벽 충돌시 충돌된 벽으로의 이동 처리 및 보팅 점수 저하 처리
    private void iTweenCrashMoverAvatar(float x, float time, bool isLeftWall) {
        float x2 = 0f;
        
        // The bounce points away from the wall that was hit: +2 after a left wall and -2 after a
        // right wall.
        if(isLeftWall) x2 = 2f;  // 왼쪽 벽인경우
        else x2 = -2f;           // 오른쪽 벽인경우        
        
        Hashtable h1 = iTween.Hash("x", x, "time", time/2, "easetype", iTween.EaseType.easeInOutQuart);
        Hashtable h2 = iTween.Hash("x", x2, "time", time/2, "delay", time/2, "easetype", iTween.EaseType.easeInOutQuart);
        // Stops any running tween on the mover so that an earlier move does not add to the crash
        // path.
        iTween.Stop(_mover_lr.gameObject);
        iTween.MoveAdd(_mover_lr.gameObject, h1);
        // The bounce starts when the move to the wall ends, each taking half the time, so their
        // offsets add: hit distance plus the ±2 bounce.
        iTween.MoveAdd(_mover_lr.gameObject, h2);
        Debug.Log("[iTweenCrashMoverAvatar] x1=" + x + " x2= " +x2);
    }
    
    private void iTweenMoverAvatar(float x, float time) {
        // Moves the mover by x relative to where it is now, with easing, over the whole stroke
        // time.
        Hashtable action = iTween.Hash("x", x, "time", time, "easetype", iTween.EaseType.easeInOutQuart);
        iTween.MoveAdd(_mover_lr.gameObject, action);
        Debug.Log("_mover_lr= " + x);
    }
    
    public void iTweenCenterMoverAvatar(float time) {
        float x = 0f;
        // Adds a relative tween with an x of 0 over the given time.
        Hashtable action = iTween.Hash("x", x, "time", time, "easetype", iTween.EaseType.easeInOutQuart);
        iTween.MoveAdd(_mover_lr.gameObject, action);
    }
    
    public void CollsionAnimation(bool isLeftWall) {
        // Ignores hits while an earlier crash is still within its 0.8-second window.
        if(_is_crash == true) return;
        float wait = 0.8f;
        
        _is_crash = true;
        PlayCrashAnimation(isLeftWall);
        StartCoroutine( Coroutine_FinishToCollisionWall(wait) );
    }  
    
    private IEnumerator Coroutine_FinishToCollisionWall( float waitTime ) {
        // Clears the crash flag once the wait is over, so the next wall hit can play the crash
        // clip again.
        yield return new WaitForSeconds(waitTime);
        Debug.Log("Finish");
        _is_crash = false;
    }
    
    public float GetRowingTime(eAvatarAngle eangle) {
        float rowing_time = 1.0f;
        
        // Returns the table duration for the motion this angle would pick. For CENTER this depends
        // on _left_row, and the result is not clamped by AdjustRowingTime.
        K_Motion motion_idx = GetAvatarAngleToMotion(eangle);
        
        // 원래의 시간만 넘겨준다.
        rowing_time = GetIdxToSec(motion_idx);
        
        return rowing_time;
    }
    
    #endregion
}
