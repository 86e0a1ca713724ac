/*
 * Three enums with identical members and values, from EMPTY (0) to MAX (5).
 */
using UnityEngine;

public enum UIRWMState
{
	EMPTY			= 0,
	RW				,
	OR				,
	ME				,
	AD				,
	MAX				,
}

public enum UIORState
{
	EMPTY			= 0,
	RW				,
	OR				,
	ME				,
	AD				,
	MAX				,
}

public enum UIMEState
{
	EMPTY			= 0,
	RW				,
	OR				,
	ME				,
	AD				,
	MAX				,
}
