using UnityEngine; 
 
public enum BG_FLAG_SPEED													// 깃발이 펄럭이는 속도
{
	NULL					= 0,
	BFS_1					,
	BFS_MAX					,
}

public enum BG_WIND_SPEED													// 바람 속도
{
	/// <summary>
	/// NULL is -1 so that BWS_0 is 0 and BWS_MAX is the count of six speeds.
	/// </summary>
	NULL					= -1,
	BWS_0					= 0,
	BWS_1					,
	BWS_2					,
	BWS_3					,
	BWS_4					,
	BWS_5					,
	BWS_MAX					,
}

public enum ARC_WIND_DIR								// 활 쏠때 바람 방향
{
	NULL					= 0,
	AWD_N					,
	AWD_NE					,
	AWD_E					,
	AWD_SE					,
	AWD_S					,
	AWD_SW					,
	AWD_W					,
	AWD_NW					,
	/// <summary>
	/// Count of directions including NULL at 0, that is 9.
	/// </summary>
	AWD_MAX					,
}
