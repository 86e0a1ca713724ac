/*
 * Shared types for the archery game: a stat struct, action-status and camera-state enums, the wind
 * struct and the per-set arrow score struct. Camera-state values double as indices into the
 * camera's path array, which is why many carry explicit numbers with gaps between them. ArcWind
 * and SetScore are structs whose Init must run before use, since their fields start at zero and
 * null.
 */
using UnityEngine;

public struct BASE_STAT {
    public float _blance;
    public float _strength;
    public float _accuracy;
    public float _breathing;
};

public enum ANIMATION_COMPONENT {
    ANIMATION,
    MECANIM,
}

public enum ARC_ACTIONSTATUS {
    READY_STAND,
    RUN_READY,
    RUN_RELOAD,
    RUN_SIGHT,
    RUN_SHOT,
    RESULT_WIN,
    RESULT_LOSE,
    
};

public enum ArcCameraState {
    // game footage

    CS_EMPTY = -1,
    /// <summary>
    /// Values without an explicit number follow the previous one, so CS_INTRO_1 is 0 and
    /// CS_FOLLOW_X10_2 is 12.
    /// </summary>
    CS_INTRO_1,
    CS_INTRO_2,
    CS_INTRO_3,
    CS_INTRO_USER,
    CS_PLAY_1,
    CS_PLAY_USER,           // 운동장 & 사람 위에서 - Move the cursor
    CS_RAIL_CAM,            // Move the Near Camera
    CS_ARROW_ZOOM_IN,       // zoom in ARROW
    CS_FOLLOW_1,            // zoom out ARROW  & Ready to shot
    CS_FOLLOW_X10_1,        // zoom out ARROW ( x10 ) & Ready to shot
    CS_FOLLOW_OUTSIDE,      // Target is Outside!
    CS_FOLLOW_2,
    CS_FOLLOW_X10_2,        // x10 speed

    // view target
    CS_VIEW_TARGET_OUTSIDE1_L = 13,
    CS_VIEW_TARGET_OUTSIDE1_R = 14,
    CS_VIEW_TARGET_1 = 16,
    CS_VIEW_TARGET_2 = 18,
    CS_VIEW_TARGET_3 = 19,
    CS_VIEW_TARGET_4 = 20,

    // result
    CS_STATE_WIN = 24,          // 24, 25, 26
    CS_STATE_FAILED = 27,
    CS_STATE_WIN_OR_FAILED = 28,
    CS_STATE_HIT_SCORE = 29,    // Score & Combo

    // record & award
    CS_STATE_PERSON_RECORD = 30,
    CS_STATE_RECORD_1 = 31,
    CS_STATE_RECORD_2 = 32,
    CS_STATE_RECORD_3 = 33,
    CS_MISS = 35,
    CS_DISQUALIFY = 36,
    CS_SKIP_PASS = 37,
    CS_STATE_AWARD_1 = 38,
    CS_STATE_AWARD_2 = 39,
    CS_STATE_AWARD_3 = 40,
    CS_STATE_AWARD_4 = 41,

    CS_STATE_END = 43,    // finished

    
    CS_STATE_QUIT_TO_TRAIN = 50,
    CS_STATE_QUIT_TO_RUN = 51,

};




public struct ArcWind {
    public float MAX_WIND;
    public float MIN_WIND;

    public float _wind;
    public ARC_WIND_DIR _direction;

    /// <summary>
    /// Must run first: MAX_WIND is the divisor in ArcGame.GetImpactOfWind and the range limit in
    /// ResetWind.
    /// </summary>
    public void Init() {
        MAX_WIND = 6.0f;
        MIN_WIND = 0.0f;
        _wind = 0.0f;       // Unit = Metter
        _direction = ARC_WIND_DIR.NULL;
    }

    public void ResetWind() {
        // get wind speed
        _wind = Random.Range((int)MIN_WIND, (int)(MAX_WIND * 10)) / 10.0f;
        // The raw draw is 0 to 6; the shift below turns 6 into 8 and every other value into itself
        // plus 1, so the stored numeric value is 1 to 6 or 8.
        _direction = (ARC_WIND_DIR)(Random.Range((int)0, 7));

        // array upper down 1 direction
        // [n, nw, w, sw, s, se, e, ne]
        // [nw, w, sw, s, se, e, ne, n]

        if ((int)_direction > 5)
            _direction = (ARC_WIND_DIR)((int)_direction + 2);
        else
            _direction = (ARC_WIND_DIR)((int)_direction + 1);
    }

    // ==> Arrow forward Vector
    public float GetDirectionAngle() {
        // Compass bearing in degrees clockwise from north in 45-degree steps; any direction
        // without a case, such as NULL, gives 0.
        float ret = 0;

        switch (_direction) {

            case ARC_WIND_DIR.AWD_N:
                ret = 0;
                break;
            case ARC_WIND_DIR.AWD_NE:
                ret = 45;
                break;
            case ARC_WIND_DIR.AWD_E:
                ret = 90;
                break;
            case ARC_WIND_DIR.AWD_SE:
                ret = 135;
                break;
            case ARC_WIND_DIR.AWD_S:
                ret = 180;
                break;
            case ARC_WIND_DIR.AWD_SW:
                ret = 225;
                break;
            case ARC_WIND_DIR.AWD_W:
                ret = 270;
                break;
            case ARC_WIND_DIR.AWD_NW:
                ret = 315;
                break;
            default:
                ret = 0;
                break;
        }
        return ret;
    }
}



/// <summary>
/// Scores for one set of up to three arrows; num is the slot that setUsed, setScore and getScore
/// act on.
/// </summary>
public struct SetScore {
    const int MAX_ARROW = 3;

    public bool[] isUsed;
    public int[] score;
    public int num;

    public void Init() {
        int max_count = MAX_ARROW;
        num = 0;
        // Arrays are allocated only when null, so repeated Init calls reuse and zero the same
        // arrays.
        if (isUsed == null) { isUsed = new bool[max_count]; }
        if (score == null) { score = new int[max_count]; }

        for (int i = 0; i < max_count; i++) {
            isUsed[i] = false;
            score[i] = 0;
        }
    }

    public int getTryCount() {
        
        // How many arrow could it shot!?
        int cnt = 0;
        // Counts used slots across all three, independent of num.
        for (int i = 0; i < MAX_ARROW; i++) {
            if (isUsed[i] == true) {
                cnt++;
            }
        }

        return cnt;
    }

    public int getRemainedArrow() {
        int total = 0;

        for (int i = 0; i < MAX_ARROW; i++) {
            if (isUsed[i] == false) {
                total++;
            }
        }

        return total;
    }

    public int Total() {
        int total = 0;

        // Only used slots add to the total, so a score written to an unused slot does not count.
        for (int i = 0; i < MAX_ARROW; i++) {
            if (isUsed[i] == true) {
                total += score[i];
            }
        }

        return total;
    }

    public bool next() {
        // Advances num up to 2, the last slot; at 2 it stays put and returns false.
        if (num < (MAX_ARROW - 1)) {
            num++;
            return true;
        }
        return false;
    }

    public void setUsed() {
        isUsed[num] = true;
    }

    public void setScore(int _score) {
        score[num] = _score;
    }

    public int getScore() {
        return score[num];
    }
}
