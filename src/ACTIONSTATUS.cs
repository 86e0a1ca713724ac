/*
 * Action states numbered from -1, where ACTION_EMPTY (-1) marks no action.
 */
using UnityEngine; 

public enum ACTIONSTATUS{ 
	ACTION_EMPTY			= -1,
	DT_AIM_AND_WAIT			= 0,
	DT_WAITING_IN_HAND		= 1,
	/// <summary>
	/// Numbering restarts at 0, so READY_STAND equals DT_AIM_AND_WAIT and RUN_READY (1) equals
	/// DT_WAITING_IN_HAND.
	/// </summary>
	READY_STAND				= 0,
	RUN_READY				,
	RUN_RELOAD				, 
	RUN_SIGHT				, 
	RUN_SHOT				, 
	CLAY_MOVING				, 
	CLAY_DESTRUCTION		, 
	RESULT_WIN				,
	RESULT_LOSE				,
	ACTIONS_MAX				,
};
