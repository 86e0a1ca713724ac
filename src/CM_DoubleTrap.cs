/*
 * Turn indices 0 to 4 with TURN_IS_MAX (5) as the turn count, and next-turn codes where -1 is an
 * error.
 */
using UnityEngine; 

public enum DT_DEFINE 
{
	TURN_IS_1				= 0,
	TURN_IS_2				= 1,
	TURN_IS_3				= 2,
	TURN_IS_4				= 3,
	TURN_IS_5				= 4,
	TURN_IS_MAX				,
}

public enum DT_RET_NEXTTURN
{
	RET_IS_ERROR			= -1,
	RET_TURN_IS_NEXT		= 0,
	RET_NEXT_IS_SET			,
	/// <summary>
	/// Follows RET_NEXT_IS_SET, so it is 2.
	/// </summary>
	RET_END_GAME_SET		,
}
