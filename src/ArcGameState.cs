/*
 * Holds round state for archery and decides how play advances after an arrow: within the current
 * set, on to the next set, or to the end of the game. Constructing it and calling gameInit both
 * reset ArcGame's static sets and wind.
 */
using UnityEngine;

//
// ArcGame을 UI에서 사용할 수 있게 따로 분리
// ===> ArcGame으로 선언.
//
public class ArcGameState {

    const int MAX_SET = 4;
    public arcUserLayer userLayer;

    public GGameState state;
    public GGameState tmp_state; // for pause -> resume state

    public int remainedArrow;
    public float lastCoolTime = 0;
  
    public ArcGameState() {
        Debug.Log("[arcGameState] ARCRAP state = " + state);

        userLayer = arcUserLayer.ARCRAP_LAYER_CAMERA_MAIN;

        ArcGame.Init();
    }

    // my mind 0: Not yet, ~ 10: auto shooting time
    public bool isPassedCooltime( float myMnd ) {

        // Passes only when at least myMnd seconds have gone by since the last pass, then records
        // the time; e.g. last pass at 2.0 with myMnd 3 fails at 4.5 and passes at 5.0.
        if ((Time.time - lastCoolTime) < myMnd) {
            Debug.Log("Time.time: " + Time.time + "cooltime: " + myMnd + "lastCoolTime : " + lastCoolTime);
            return false;
        }
        Debug.Log("Time.time: " + Time.time + "cooltime: " + myMnd + "lastCoolTime : " + lastCoolTime);

        lastCoolTime = Time.time;
        return true;
    }

    public void gameInit() {
        BaseGame.setNumber = 0;
        ArcGame.Init();
    }

    public ARC_RET_NEXTSET IsNextSet() {
        // An unused arrow left in the set moves to the next slot; otherwise a set before the last
        // increments setNumber, and at the last set the game ends.
        if (ArcGame.getSetRemainedArrow() > 0) {
            ArcGame._sets[BaseGame.setNumber].next();
            return ARC_RET_NEXTSET.RET_IS_CONTINUE;
        } else if (!ArcGame.isEndSet()) {
            BaseGame.setNumber++;
            return ARC_RET_NEXTSET.RET_NEXT_IS_SET;
        } else {
            if (BaseGame.setNumber >= (MAX_SET - 1)) {
                return ARC_RET_NEXTSET.RET_END_GAME_SET;
            }

            return ARC_RET_NEXTSET.RET_IS_CONTINUE;
        }
    }
}
