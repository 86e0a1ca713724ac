using UnityEngine;

/// <summary>
/// One runner of Game_Data.player_data. The transforms and the log are set by the character scripts
/// and kept by clean().
/// </summary>
public class Player
{
	// Player.stopSpeed while no deceleration is chosen (DEFINE_STOPCHR of Athletics_chr and Triple_chr).
	private const int STOP_SPEED_NONE = 10000;

	public int state;
	public int restate;
	public float speed;
	public float speed_Max;
	public float stopSpeed = STOP_SPEED_NONE;
	public bool isSpurt;
	public string nowAniName;
	public int ramdomCount = -1;
	public Transform head_transform;
	public Transform shadow_transform;
	public cm_logSystem cm_Log;

	// Back to the start line: standing, no speed, no pending random action.
	public void clean()
	{
		state = 0;
		restate = 0;
		speed = 0;
		speed_Max = 0;
		stopSpeed = STOP_SPEED_NONE;
		isSpurt = false;
		nowAniName = null;
		ramdomCount = -1;
	}
}
