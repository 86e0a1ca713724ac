/*
 * Animation states, each given an explicit number from EMPTY (0) to NOT_THING (19); MAX (20) is
 * one past the last state.
 */
using UnityEngine;

public enum AniStateType
{
	EMPTY			=0,
	IDLE_ALL		=1,
	IDLE_EACH		=2,
	RELOADED		=3,
	PLAYAIMING		=4,
	PLAY			=5,
	PLAY_SIGHTING	=6,
	PLAY_FIRE		=7,
	PLAY_EMPTY		=8,
	PLAY_IDLE		=9,
	PLAY_STAY		=10,
	MISTAKE			=11,
	WIN				=12,
	LOSE			=13,
	WINER			=14,
	AWARD			=15,
	PERSON_RECORD	=16,
	RESULT			=17,
	ABILITY			=18,
	NOT_THING		=19,
	MAX				=20
}
