/*
 * Holds one archery character's action status, facing, speed and submerge distance. Helpers ramp
 * speed up and down and shrink the submerge distance each frame, and zero, called from init,
 * restores the starting values.
 */
using UnityEngine;

class ArcCharacter {

    public ARC_ACTIONSTATUS status;

    // null, forward, backward, up, down
    public DIRECTION direction;
    public float speed;
    public float submergeDist;

    public string styleName = "chr_arc_";

    /*************************/
    //
    // Basic actions
    //
    /*************************/
    

    public void zero() {
        status = ARC_ACTIONSTATUS.READY_STAND;
        speed = 0.0f;
        submergeDist = 10.0f;
        direction = DIRECTION.FORWARD;
    }

    public void init(GameObject parent) {
        zero();
    }

    public float getDirection() {
        // Sign multiplier for movement: -1 only for BACKWARD, +1 for every other direction.
        if (direction == DIRECTION.BACKWARD) {
            return -1.0f;
        } else {
            return 1.0f;
        }
    }

    public void changeStatus(ARC_ACTIONSTATUS newStatus) {
        // Returns at once on the same status, so repeating a status does nothing; no case in the
        // switch below has an action.
        if (status == newStatus) {
            return;
        }

        status = newStatus;
        switch (status) {

            case ARC_ACTIONSTATUS.READY_STAND:
                break;
            case ARC_ACTIONSTATUS.RUN_READY:
                break;
            case ARC_ACTIONSTATUS.RUN_RELOAD:
                break;
            case ARC_ACTIONSTATUS.RUN_SIGHT:
                break;
            case ARC_ACTIONSTATUS.RUN_SHOT:
                break;
            case ARC_ACTIONSTATUS.RESULT_WIN:
                break;
            case ARC_ACTIONSTATUS.RESULT_LOSE:
                break;

        }
    }

    public bool isPlaying(string aniName) {
        return false;
    }

    public void setArcAnimation(string aniName) {
    }

    /************************
     * 
     * Basic common action
     * 
    *************************/

    public void accelerate(float rate) {
        // Speed is first raised to at least 1, then rate is added while below 10; one step can
        // pass 10, e.g. 9.5 with rate 1 gives 10.5.
        if (speed < 1.0f) {
            speed = 1.0f;
        }

        if (speed < 10.0f) {
            speed += rate;
        }
    }

    public void decelerate(float rate) {

        // Above 1, speed loses rate times itself per second, scaled by Time.deltaTime; at 1 or
        // below it snaps to 0.
        if (speed > 1) {
            speed -= speed * rate * Time.deltaTime;
        } else {
            speed = 0;
        }

        setArcAnimation(styleName);
    }

    public bool isSubmerge() {

        // A stopped character has no depth left and reports false at once; otherwise the distance
        // shrinks by 70% of itself per second and the method returns true while it stays above 1.
        if (speed <= 0.0f) {
            submergeDist = 0.0f;
        }

        if (submergeDist > 1.0f) {
            submergeDist -= submergeDist * 0.7f * Time.deltaTime;
            return true;
        } else {
            return false;
        }
    }
}
