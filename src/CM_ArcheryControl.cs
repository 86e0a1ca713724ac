/*
 * Next-set codes: -1 continues the current set, 0 moves to the next set, 1 ends the game.
 */
using UnityEngine; 
 
public enum ARC_RET_NEXTSET
{
	RET_IS_CONTINUE			= -1,
	RET_NEXT_IS_SET			= 0,
	RET_END_GAME_SET		,
}
