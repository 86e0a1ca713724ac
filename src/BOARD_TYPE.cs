/*
 * Two board kinds numbered from 0: WR_RECORD, then GAME_NAME.
 */
using UnityEngine; 

public enum BOARD_TYPE
{
	WR_RECORD				= 0,
	GAME_NAME				,
}
