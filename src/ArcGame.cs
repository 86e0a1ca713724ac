/*
 * Keeps the match's scoring in static state: four SetScore sets of three arrows each and one wind
 * value, with BaseGame.setNumber choosing the set that firing and scoring act on. Init allocates
 * the set array once and resets every set and the wind. The other methods read or write that
 * array, so Init has to run first. GetImpactOfWind shifts an aim point by the current wind.
 */
using UnityEngine;

//
// ArcGame을 UI에서 사용할 수 있게 따로 분리
// ===> ArcGame으로 선언.
//
public class ArcGame : BaseGame {

    /// <summary>
    /// Private, so no other class can create an instance; all state is static.
    /// </summary>
    private ArcGame()  {
        Init();
    }

    const int MAX_SET = 4;
    public static ArcWind _arc_wind;
    
    /// <summary>
    /// Array of structs: _sets[i].Init() and similar calls change the stored element in place,
    /// while getSet returns a copy whose arrays still refer to the same storage.
    /// </summary>
    public static SetScore[] _sets = null;

    public static void Init() {
        if (_sets == null) { _sets = new SetScore[MAX_SET]; }
        for (int i = 0; i < _sets.Length; i++) {
            _sets[i].Init();
        }

        _arc_wind.Init();
    }
    
    public static int getTryCount() {
        // Returns the current set's unused arrow count, the same value getSetRemainedArrow gives.
        return _sets[setNumber].getRemainedArrow();
    }

    public static int getSetRemainedArrow() {
        return _sets[setNumber].getRemainedArrow();
    }

    public static int getGameRemainedArrow() {
        int total = 0;
        for (int i = 0; i < _sets.Length; i++) {
            total +=  _sets[i].getRemainedArrow();
        }
        return total;
    }

    public static SetScore getSet( int setNum) {
        return _sets[setNum];
    }

    public static bool isEndSet() {
        // True once setNumber reaches 3, the last of the four sets.
        if (setNumber < (MAX_SET - 1)) {
            return false;
        }
        return true;
    }

    public static int getTotalScore() {
        int total = 0;
        for (int i = 0; i < MAX_SET; i++) {
            total += _sets[i].Total();
        }
        return total;
    }

    public static int getSetScore(int no_) {
        return _sets[no_].Total();
    }

    public static int getScore(int no_) {
        // Reads the score at that set's current slot num, not at a fixed arrow.
        return _sets[no_].getScore();
    }

    public static void setScore( int score_ ) {
        _sets[setNumber].setScore(score_);
    }

    public static void Fire() {
        // Marking the current slot used is what lets its score count in Total.
        _sets[setNumber].setUsed();
    }

    // calculate impact of wind
    public static Vector2 GetImpactOfWind(float x, float y) {
        float MAX_WIND = _arc_wind.MAX_WIND;
        // Wind as a fraction of the maximum: 3.0 over 6.0 gives 0.5, so a north wind moves the
        // point up by 0.5 x 0.5 = 0.25 and a north-east wind adds 0.25 to both x and y.
        float WIND_RETIO = _arc_wind._wind / MAX_WIND;
        float MAX_HEIGHT = 0.5f;
        float DIAGONAL_RATIO = 1.0f;
        Vector2 end = new Vector2(0, 0);

        switch (_arc_wind._direction) {

            case ARC_WIND_DIR.AWD_N:
                end.y = MAX_HEIGHT * WIND_RETIO;
                break;
            case ARC_WIND_DIR.AWD_NE:
                end.x = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO;
                end.y = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO;
                break;
            case ARC_WIND_DIR.AWD_E:
                end.x = MAX_HEIGHT * WIND_RETIO;
                break;
            case ARC_WIND_DIR.AWD_SE:
                end.x = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO;
                end.y = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO * -1.0f;
                break;
            case ARC_WIND_DIR.AWD_S:
                end.y = MAX_HEIGHT * WIND_RETIO * -1.0f;
                break;
            case ARC_WIND_DIR.AWD_SW:
                end.x = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO * -1.0f;
                end.y = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO * -1.0f;
                break;
            case ARC_WIND_DIR.AWD_W:
                end.x = MAX_HEIGHT * WIND_RETIO * -1.0f;
                break;
            case ARC_WIND_DIR.AWD_NW:
                end.x = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO * -1.0f;
                end.y = MAX_HEIGHT * WIND_RETIO * DIAGONAL_RATIO;
                break;
            default:
                break;
        }

        end.x += x;
        end.y += y;

        return end;
    }
}
