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

// 100m/110mH
public enum CM_ATH_MODE
{
	EN_100M					= (int)CM_GAMEINDEX.RUN100,
	EN_110H					= (int)CM_GAMEINDEX.RUN110,
}

/// <summary>
/// Camera paths Athletics_process plays; the scene's paths are numbered as Athletics_PathType
/// (cm_TriggerEnter links paths 9 to 12 and 25 to the runner at the goal).
/// </summary>
public enum Athletics_cam_index
{
	LOGO					= (int)Athletics_PathType.Intro01Path,
	PLAYER_REF				= (int)Athletics_PathType.IntroUserPath,
	ONYOURMARK				= (int)Athletics_PathType.Ready_getsetPath,
	NEW_FINISH				= (int)Athletics_PathType.Run_spurtPath,
	FOUL					= (int)Athletics_PathType.Foul_01Path,
	TIMEOUT					= (int)Athletics_PathType.Foul_02Path,
	BRINGIN					= (int)Athletics_PathType.Screen01Path,		// + 0..2
	AWARDS					= (int)Athletics_PathType.Awarding01Path,
	PLAYER_GROUND			= (int)Athletics_PathType.Endgame_personalPath,
	AEOUT_GROUND			= (int)Athletics_PathType.DisqualifyPath,
}

/// <summary>
/// Paths Athletics_CameraMgmt chains on completion, in the same numbering. GOAL1 to GOAL3 and
/// SHOW_RANKING_01 to 03 are consecutive; the title and demo paths lie past MaxCamPathType.
/// </summary>
public enum CameraPath_index
{
	CAMPATH_GOAL1_01		= (int)Athletics_PathType.Run_goalPath,
	CAMPATH_GOAL2_01		= (int)Athletics_PathType.Endgame_userForcus01Path,
	CAMPATH_GOAL3_01		= (int)Athletics_PathType.Endgame_userForcus02Path,
	CAMPATH_GOAL4_01		= (int)Athletics_PathType.Endgame_userForcus03Path,
	CAMPATH_SHOW_RANKING_01	= (int)Athletics_PathType.EndGame_result01Path,
	CAMPATH_SHOW_RANKING_02	= (int)Athletics_PathType.EndGame_result02Path,
	CAMPATH_SHOW_RANKING_03	= (int)Athletics_PathType.EndGame_result03Path,
	CAMPATH_GOAL1_RANKING	= (int)Athletics_PathType.Endgame_personalPath,
	CAMPATH_BOOT_01			= (int)Athletics_PathType.MaxCamPathType,
	CAMPATH_BOOT_02			,
	CAMPATH_TITLE_01		,
	CAMPATH_DEMO_02			,
	CAMPATH_DEMO_03			,
	CAMPATH_DEMO_04			,
}

/// <summary>
/// Runner states of 100m/110mH. They index cm_chr's animation table (see PLAYER_STATE): the ten
/// end states are the goal clips (27 to 29) and the finish poses (31 to 37).
/// </summary>
public enum CHR_STATE
{
	GetReady				= 12,
	Run						= 13,
	ENDStart				= 20,		// spurt
	Handbrake				= 21,
	HURDLEJump				= 24,
	ENDRun					= 27,
	ENDRun_next				= 28,
	ENDRun_back				= 29,
	GroundView				= 30,		// false start
	ENDStop					= 31,
	HandBallStop			= 32,
	HandBall				= 33,
	SpurtRun				= 34,
	ENDRun_back_next		= 35,
	ENDRun_result			= 36,
	ENDRun_result_next		= 37,
}

/// <summary>
/// The same states as Athletics_chr names them; ranges and offsets run over consecutive clips.
/// </summary>
static class chr_state
{
	public const int	EN_STOP_NORMAL =		0;		// + 0..9 idle
	public const int	EN_STOP_READY =			9;
	public const int	EN_READY =				12;
	public const int	EN_RUN =				13;
	public const int	EN_LOSER =				14;
	public const int	EN_JUMP =				18;
	public const int	EN_SPURT =				19;
	public const int	EN_READY_SPRINT =		20;
	public const int	EN_LOSE =				21;
	public const int	EN_STUMBLE =			22;
	public const int	EN_FAIL =				23;
	public const int	EN_GAME_JUMP =			24;
	public const int	EN_RESULT_NORMAL =		27;
	public const int	EN_RESULT_GOOD =		28;
	public const int	EN_RESULT_FAIL =		29;
	public const int	EN_WAVE_STOP =			30;		// false start: slows to a halt
	public const int	EN_FAIL_NORMAL =		31;		// + 0..3 top three
	public const int	EN_FAIL_ROLL =			34;
	public const int	EN_WAVE_NORMAL =		35;		// + 0..2 the others
	public const int	EN_WAVE_PERFECT =		37;
	public const int	EN_JUMP_FAIL =			38;		// + 0..5
	public const int	EN_JUMP_BOW =			43;
}

/// <summary>
/// Menu runner states in the same table: READY to READY + 2 are the three idle clips.
/// </summary>
static class CharaState
{
	public const int	READY =					0;
	public const int	HAPPY =					4;
	public const int	WIN =					31;
}

// Effect slots of Athletics_chr: 0 start, 1 fast, 2 spurt.
public enum EN_PARTICLE
{
	EN_FAST					= 1,
}

public enum ranking_index
{
	RANK_1					= 0,
	RANK_2					,
	RANK_3					,
}

public enum state_setting
{
	/// <summary>
	/// The on-your-mark clip every runner plays at ONYOURMARK.
	/// </summary>
	MAX						= (int)PLAYER_STATE.READY,
}
