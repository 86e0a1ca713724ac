/*
 * Drives the camera along per-state iTween paths. Each ArcCameraState value is cast to an int and
 * used as an index into _path, whose entry supplies the move path, look path, look target,
 * duration, easing, loop type and a _loop flag. StartMoving starts a 0-to-1 ValueTo tween whose
 * update callback writes percentage and whose completion callback, finish, picks the next state,
 * so states chain into intro, follow, result and award sequences. FixedUpdate places the camera
 * and its look target on the current paths each physics step using percentage. In the arrow
 * zoom-in state it uses the input slider's value instead.
 */
using UnityEngine;

public class ArcActionCamera : MonoBehaviour {

    public InputMgmt _InputMgmt;

    public bool _isShowDebugUI = false;
    /// <summary>
    /// Indexed by the integer value of ArcCameraState, or by the raw index given to
    /// StartFreeMoving, so it needs an entry at every index used, e.g. index 28 for
    /// CS_STATE_WIN_OR_FAILED.
    /// </summary>
    public PathAdapter[] _path = null;
    /// <summary>
    /// Set by StartFreeMoving and cleared by StartMoving; while set, FixedUpdate reads the path at
    /// _extendState instead of the one for camera_state.
    /// </summary>
    bool _isFreeMoving = false;
    int _extendState;

    /// <summary>
    /// Position along the active paths from 0 to 1, written by IntroPercentage from the tween's
    /// update callback and reset to 0 in finish.
    /// </summary>
    public float percentage = 0.0f;
    /// <summary>
    /// Gates FixedUpdate so the camera is only placed while a state is playing; finish clears it
    /// before starting any following state.
    /// </summary>
    public bool isStartAni = false;
    ArcMain _arcMain = null;

    public ArcCameraState camera_state = ArcCameraState.CS_EMPTY;

    void Awake() {

        // Awake runs before Start, so _path must already be filled in here; _arcMain is still
        // unassigned, which the intro state tolerates because only the zoom-in branch of
        // StartMoving reads it.
        camera_state = ArcCameraState.CS_INTRO_1;
        StartMoving(camera_state);
    }

    // Use this for initialization
    void Start() {
        // Both lookups depend on scene objects with exactly these names; GetComponent is called on
        // the result, so a missing object makes these calls throw.
        GameObject InputMgmt = GameObject.Find("Input Mgmt"); 
        _InputMgmt = InputMgmt.GetComponent<InputMgmt>();
        GameObject arc = GameObject.Find("ArcStarter");
        _arcMain = arc.GetComponent<ArcMain>();
    }

    void FixedUpdate() {

        int idx = (int)camera_state;
        if (isStartAni == false) {  return; }

        // In zoom-in the slider value, not percentage, is the path fraction, so the player scrubs
        // the camera toward the end point that StartMoving shifted by the balance stat.
        if (camera_state == ArcCameraState.CS_ARROW_ZOOM_IN && isStartAni == true) {
            float temp = _InputMgmt.GetSliderValue();
            iTween.PutOnPath(gameObject, _path[idx]._movePath, temp);
            iTween.PutOnPath(_path[idx]._lookTarget, _path[idx]._lookPath, temp);
			transform.LookAt(iTween.PointOnPath(_path[idx]._lookPath, temp));
        } else {
            if (_isFreeMoving) {
                // After StartFreeMoving the raw index saved in _extendState picks the path, while
                // camera_state keeps its last value.
                idx = _extendState;
            } else {
                idx = (int)camera_state;
            }
            iTween.PutOnPath(gameObject, _path[idx]._movePath, percentage);
            iTween.PutOnPath(_path[idx]._lookTarget, _path[idx]._lookPath, percentage);
            transform.LookAt(iTween.PointOnPath(_path[idx]._lookPath, percentage));
        }
    }

    /// <summary>
    /// Called by iTween as the tween's oncomplete message. It dispatches on camera_state, which
    /// StartFreeMoving leaves unchanged, so a free move ends with the transition of the last state
    /// set through StartMoving.
    /// </summary>
    void finish() {

        int idx = (int)camera_state;
        // Tweens with any loop type other than none keep running, so only one-shot tweens lead to
        // a transition.
        if (_path[idx]._loopType != iTween.LoopType.none) { return; }

        isStartAni = false;
        percentage = 0.0f;
        // Several cases aim at the last look point with this count, so the camera stays facing
        // where its path ended.
        int look_count = (int)_path[idx]._lookPath.Length;

        switch (camera_state) {

            case ArcCameraState.CS_INTRO_1:
                StartMoving(ArcCameraState.CS_INTRO_2);
                break;

            case ArcCameraState.CS_INTRO_2:
                StartMoving(ArcCameraState.CS_INTRO_3);
                break;

            case ArcCameraState.CS_INTRO_3:
                // With _loop the same state replays from the start; otherwise the intro hands over
                // to the user intro and places the player.
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    StartMoving(ArcCameraState.CS_INTRO_USER);

                    ArcManager manager = _arcMain.getManager();
                    manager.getPlayerManager().SetPlayerPosition_Single();
                }
                break;

            case ArcCameraState.CS_INTRO_USER:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                }
                break;

            case ArcCameraState.CS_PLAY_1:
                StartMoving(ArcCameraState.CS_ARROW_ZOOM_IN);
                break;

            case ArcCameraState.CS_RAIL_CAM:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    transform.LookAt(_path[idx]._lookPath[look_count - 1]);
                }
                break;

            case ArcCameraState.CS_ARROW_ZOOM_IN:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    transform.LookAt(_path[idx]._lookPath[look_count - 1]);
                }
                break;

            // When a follow shot ends without looping, RandomResult picks one of the three win
            // views.
            case ArcCameraState.CS_FOLLOW_1:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    RandomResult();
                
                }
                break;

            case ArcCameraState.CS_FOLLOW_X10_1:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    RandomResult();
                }
                break;

            case ArcCameraState.CS_FOLLOW_OUTSIDE:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    ArcManager manager = _arcMain.getManager();
                    // The outside target's side comes from the manager's target type; any value
                    // other than the left one goes to the right view.
                    if (manager._target_type == TARGET_TYPE.TARGET_OUTSIDE_LEFT) {
                        StartMoving(ArcCameraState.CS_VIEW_TARGET_OUTSIDE1_L);
                    } else {    // right
                        StartMoving(ArcCameraState.CS_VIEW_TARGET_OUTSIDE1_R);
                    }
                }
                break;

            case ArcCameraState.CS_FOLLOW_2:
            case ArcCameraState.CS_FOLLOW_X10_2:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    StartMoving(ArcCameraState.CS_STATE_WIN_OR_FAILED);
                }
                break;

            case ArcCameraState.CS_VIEW_TARGET_OUTSIDE1_L:
            case ArcCameraState.CS_VIEW_TARGET_OUTSIDE1_R:
            case ArcCameraState.CS_VIEW_TARGET_1:
            case ArcCameraState.CS_VIEW_TARGET_2:
            case ArcCameraState.CS_VIEW_TARGET_3:
            case ArcCameraState.CS_VIEW_TARGET_4:
                // View-target shots return to aiming: back to zoom-in, slider shown again, next
                // turn started.
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    // Back
                    StartMoving(ArcCameraState.CS_ARROW_ZOOM_IN);
                    _InputMgmt.HideSlider(false);
                    _InputMgmt._arcManager.NextTurn();
                }
                break;

            case ArcCameraState.CS_STATE_PERSON_RECORD:
            case ArcCameraState.CS_STATE_RECORD_1:
            case ArcCameraState.CS_STATE_RECORD_2:
            case ArcCameraState.CS_STATE_RECORD_3:
            case ArcCameraState.CS_STATE_WIN_OR_FAILED:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    transform.LookAt(_path[idx]._lookPath[ (int)_path[idx]._lookPath.Length - 1]);
                }
                break;

            case ArcCameraState.CS_STATE_AWARD_1:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    // ranking[0] equal to this player's line shows AWARD_2, ranking[1] shows
                    // AWARD_3, any other place AWARD_4; each of those returns to AWARD_1 when not
                    // looping, so the two alternate until another state is started.
                    if (BaseGame.ranking[0] == BaseGame.myLineNumber) {
                        StartMoving(ArcCameraState.CS_STATE_AWARD_2);
                    } else if (BaseGame.ranking[1] == BaseGame.myLineNumber) {
                        StartMoving(ArcCameraState.CS_STATE_AWARD_3);
                    } else {
                        StartMoving(ArcCameraState.CS_STATE_AWARD_4);
                    }
                }
                break;

            case ArcCameraState.CS_STATE_AWARD_2:
            case ArcCameraState.CS_STATE_AWARD_3:
            case ArcCameraState.CS_STATE_AWARD_4:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    StartMoving(ArcCameraState.CS_STATE_AWARD_1);
                }
                break;

            case ArcCameraState.CS_MISS:
			case ArcCameraState.CS_DISQUALIFY:
                // Miss and disqualify skip the _loop check and always reset: main UI and rankers
                // shown, turn reset, then zoom-in and the next turn.
                _arcMain.getManager().showMainUI();
                _arcMain.getManager().openRankersUI();
                _arcMain.getManager().ResetTurn();
				StartMoving(ArcCameraState.CS_ARROW_ZOOM_IN);
				_InputMgmt.HideSlider(false);
				_InputMgmt._arcManager.NextTurn();
				break;

           default:
                if (_path[idx]._loop == true) {
                    StartMoving(camera_state);
                } else {
                    transform.LookAt(_path[idx]._lookPath[(int)_path[idx]._lookPath.Length - 1]);
                }
                break;

            
        }
    }

    void RandomResult() {
        
        // Random.Range with int arguments excludes the upper bound, so result is 0, 1 or 2 and the
        // state becomes 24, 25 or 26 counting from CS_STATE_WIN; _path needs entries at all three
        // indices.
        int result = Random.Range(0, 3);
        Debug.Log("random === " + result);
        StartMoving((ArcCameraState)((int)ArcCameraState.CS_STATE_WIN ) + result);
    }

    void IntroPercentage(float p) {
        // Receives the tween's current value through onupdate; FixedUpdate uses it on the next
        // physics step.
        percentage = p;
    }

    public void StartMoving(ArcCameraState state) {

        float end = 1.0f;
        float start = 0.0f;
        float ani_time = 10.0f;
        // camera_state is set and free moving cleared before anything else, so FixedUpdate and
        // finish both follow the new state from here on.
        camera_state = state;
        _isFreeMoving = false;
        iTween.EaseType _easeType = iTween.EaseType.linear;
        iTween.LoopType _loopType = iTween.LoopType.none;
        int idx = (int)state;

        ani_time = _path[idx]._sec;
        _easeType = _path[idx]._easeType;
        _loopType = _path[idx]._loopType;

        if (state == ArcCameraState.CS_ARROW_ZOOM_IN) {
            isStartAni = true;

            // Zoom-in starts no tween: the last point of its move path gets its local z from the
            // balance stat, so the zoom end depends on that stat, and FixedUpdate then follows the
            // slider.
            Vector3 balPos = _path[idx]._movePath[ (int)_path[idx]._movePath.Length - 1].localPosition;
            balPos.z = _arcMain.GetBalStat();
            _path[idx]._movePath[(int)_path[idx]._movePath.Length - 1].localPosition = balPos;
            return;
        }

        // Stops any tween still running on this camera so an earlier ValueTo does not keep writing
        // percentage.
        iTween.Stop(gameObject);
        // Tweens a plain value from 0 to 1 over _sec seconds; the named callbacks are methods of
        // this component reached by message.
        iTween.ValueTo(gameObject,
            iTween.Hash("from", start,
                            "to", end,
                            "time", ani_time,
                            "easetype", _easeType,
                            "looptype", _loopType,
                            "onupdate", "IntroPercentage",
                            "oncomplete", "finish"));
        isStartAni = true;
    }

    /// <summary>
    /// Plays the path at any index without changing camera_state; FixedUpdate reads _extendState
    /// while _isFreeMoving is set, and the same finish callback runs at the end.
    /// </summary>
    public void StartFreeMoving(int idx_) {

        float end = 1.0f;
        float start = 0.0f;
        float ani_time = 10.0f;
        _isFreeMoving = true;
        _extendState = idx_;

        iTween.EaseType _easeType = iTween.EaseType.linear;
        iTween.LoopType _loopType = iTween.LoopType.none;
        int idx = idx_;

        ani_time = _path[idx]._sec;
        _easeType = _path[idx]._easeType;
        _loopType = _path[idx]._loopType;

        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject,
            iTween.Hash("from", start,
                            "to", end,
                            "time", ani_time,
                            "easetype", _easeType,
                            "looptype", _loopType,
                            "onupdate", "IntroPercentage",
                            "oncomplete", "finish"));
        isStartAni = true;
    }
}
