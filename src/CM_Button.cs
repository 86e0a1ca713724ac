/*
 * Button control states, and for each state an enum of the states it can be entered from.
 */
using UnityEngine; 

/// <summary>
/// Values are fixed at 0 to 3, so stored or compared numbers keep their meaning if members move.
/// </summary>
public enum EN_CTRL_STATE
{ 
	NORMAL					= 0,
	OVER					= 1,
	ACTIVE					= 2,
	DISABLED				= 3,
}

public enum EN_STATE_NORMAL
{
	FROM_OVER				= 0,
	FROM_ACTIVE				,
	FROM_DISABLED			,
}

public enum EN_STATE_OVER
{
	FROM_NORMAL				= 0,
	FROM_ACTIVED			,
}

public enum EN_STATE_ACTIVE
{
	FROM_NORMAL				= 0,
	FROM_OVER				,
}

public enum EN_STATE_DISABLED
{
	FROM_NORMAL				= 0,
	FROM_OVER				,
	FROM_ACTIVE				,
}
