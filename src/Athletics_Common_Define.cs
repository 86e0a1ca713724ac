using UnityEngine;

/// <summary>
/// GuiCamera shares the value of GameCamTypeMax, so game cameras occupy 0 up to GameCamTypeMax and
/// the GUI camera takes the next slot.
/// </summary>
public enum Athletics_CamType
{
	MainCamera				= 0,
	GameCamTypeMax			,
	GuiCamera				= GameCamTypeMax,
	CameraTypeMax			,
}

public enum Athletics_PathType
{
	Intro01Path				= 0,
	Intro02Path				,
	Intro03Path				,
	IntroUserPath			,
	Ready_getsetPath		,
	Run_01Path				,
	Run_02Path				,
	Run_03Path				,
	Run_spurtPath			,
	Run_goalPath			,
	Endgame_userForcus01Path,
	Endgame_userForcus02Path,
	Endgame_userForcus03Path,
	EndGame_result01Path	,
	EndGame_result02Path	,
	EndGame_result03Path	,
	Foul_01Path				,
	Foul_02Path				,
	Screen01Path			,
	Screen02Path			,
	Screen03Path			,
	Awarding01Path			,
	Awarding02Path			,
	Awarding03Path			,
	Awarding04Path			,
	Endgame_personalPath	,
	DisqualifyPath			,
	/// <summary>
	/// Count of camera paths; new paths go above this so it stays the total.
	/// </summary>
	MaxCamPathType			,
}

public enum CollPathType
{
	PS_NOR_0                = 0,									
	PS_NOR_1				,										
	PS_NOR_2				,										
	PS_NOR_3				,										
	PS_NOR_4				,
	PS_NOR_5				,
	PS_NOR_6				,
	PS_LR_0					,										
	PS_LR_1					,										
	PS_LR_2					,
	PS_LR_3					,
	PS_RL_0					,										
	PS_RL_1					,										
	PS_RL_2					,
	PS_RL_3					,
	PS_RL_4					,
	/// <summary>
	/// Count of the PS_ groups together; new entries go above it.
	/// </summary>
	PS_MAX
}
