using UnityEngine; 
using System;
 
public enum CM_GAMEMODE
{
	TRAINING				= 0,										//일반 연습
	OLYMPIC					,											//올림픽 연습
	EN_VS					= OLYMPIC,									//network rivals
}

// BaseGame.gameMode as other callers name it: 0 training, 1 olympic (network rivals, crowd)
public enum GAME_MODE
{
	TRAIN					= (int)CM_GAMEMODE.TRAINING,
	MULTI					= (int)CM_GAMEMODE.OLYMPIC,
}

public enum EGameMode
{
	AUDIENCEMODE			= (int)CM_GAMEMODE.OLYMPIC,
	FirtGameMode			= (int)CM_GAMEMODE.OLYMPIC,
}

// playerObject: rivals named "0".."4" are read from the network data in olympic mode; slot-name
// mode is none of the race modes.
public enum EN_GM_MODE
{
	STATE_MAINMENU			= (int)CM_GAMEMODE.OLYMPIC,
	STATE_SLOTNAME			,
}

static class SceneGameMode
{
	public const int	VERSUS =				(int)CM_GAMEMODE.OLYMPIC;
}

public enum CM_GAMEMASCOT
{ 
	ATHLETICS				= 0,										//육상
	SWIM					,											//수영
	CANOE					,											//카누
	TRAP					,											//사격
	ARCHERY			 		,											//양궁
}

public enum CM_MENU
{
	CI						= 0,
	CREATE					,
	MAIN					,
	GAME_SELECT				,
	OPTION					,
	LOCKER					,
	MISSION					,
	HELP					,
	TROPHY					,
	SHOP					,
	RANKING					,
	GAME					,
}

public enum CM_LANGUAGE
{
	KOR						= 0,										//KO
	ENG 					,										  	//EN
	CHN						,											//CH
	JPN						,											//JA
	FRA						,											//FR
	RUS						, 											//RU
	ESP						,											//ES
	DEU						,											//DE	
													
	/// <summary>
	/// Count of languages; new languages go above this.
	/// </summary>
	MAX								
}


public enum CM_GAMEINDEX
{
	/// <summary>
	/// Explicit values 0 to 3 for the athletics events; SWIMFREE is 4 and the rest count on from
	/// it, so TOTALGAME is the count of events (9).
	/// </summary>
	RUN100					= 0,										//100m
	RUN110					= 1,										//110mH
	RUNTRI					= 2,										//Triple Jump
	POLE					= 3,										//Pole vault
	SWIMFREE				= 4,										//Swimming FreeStyle
	SWIMBUTT				,											//Butterfly
	CANOE					,											//Kayak
	TRAP					,											//Double Trap Shooting
	ARCHERY					,											//Archery
	/// <summary>
	/// Event count; used as the size bound for per-event data such as the record arrays.
	/// </summary>
	TOTALGAME				,
	MAX						= TOTALGAME,
}

// BaseGame.gameIndex as other callers name it
public enum EGameIndex
{
	CAN						= (int)CM_GAMEINDEX.CANOE,
	SHO_					= (int)CM_GAMEINDEX.TRAP,
	ARC						= (int)CM_GAMEINDEX.ARCHERY,
}

public enum GAME_INDEX
{
	ATHEL_RUN_TRI			= (int)CM_GAMEINDEX.RUNTRI,
	LOCATE					,											//3: no race of cm_chr uses it
}

public enum EGameType
{
	Marathon				= (int)CM_GAMEINDEX.POLE,						//result paths 15 to 17
}

static class GameIndex
{
	public const int	KAYAK =					(int)CM_GAMEINDEX.CANOE;
	public const int	DTRAP =					(int)CM_GAMEINDEX.TRAP;
	public const int	ARC =					(int)CM_GAMEINDEX.ARCHERY;
}

static class MyConstants
{
	public const int	KAYAK =					(int)CM_GAMEINDEX.CANOE;
	public const int	DTRAP =					(int)CM_GAMEINDEX.TRAP;
	public const int	ARC =					(int)CM_GAMEINDEX.ARCHERY;
}

public enum CM_TEXT
{
	MENU					= 0,
	MISSION					,
	TROPHY					,
	ITEM					,
	POPUP					,
	ETC						,
	TIP						,
	TOTAL					,
}

public enum CM_REWARD
{
    /// <summary>
    /// NULL is -1 so that WORLD starts at 0; TOTAL is the count of the three real rewards.
    /// </summary>
    NULL                    = -1,
	WORLD					= 0,
	OLYMPIC					,
	PERSON					,
	TOTAL					,
}

public enum CM_GROUNDTYPE
{
	DAY						= 0,
	NIGHT					,
	GRAY					,
	ORANGE					,
}

public enum CM_PATICLE
{
	START					= 0,
	FAST					,
	SPURT					,
	TOTAL					,
}

public enum CM_NATIONAL
{
	AUS						= 0,										//AUS
	AUT						,											//AUT
	BLR						,											//BLR
	BRA						,											//BRA
	CAN						,											//CAN
	CHN						,											//CHN
	CUB						,											//CUB
	DEU						,											//DEU
	ESP						,											//ESP
	ETH						,											//ETH
	FRA						,											//FRA
	GBR						,											//GBR
	GRE						,											//GRE
	HUN						,											//HUN
	IRI						,											//IRI
	ITA						,											//ITA
	JPN						,											//JPN
	KOR						,											//KOR
	NED						,											//NED
	NOR						,											//NOR
	NZL						,											//NZL
	POL						,											//POL
	ROU						,											//ROU
	RUS						,											//RUS
	SVK						,											//SVK
	SWE						,											//SWE
	THA						,											//THA
	TUR						,											//TUR
	UKR						,											//UKR
	USA						,											//USA
	/// <summary>
	/// Count of flags (30); new countries go above it so the count holds.
	/// </summary>
	FLAGTOTAL				,
}

public enum EN_GAMETYPE
{
	EN_SWIM					= 0,
	EN_RUN					,
	EN_POLEJUMP				,
	EN_SHOOT				,
	EN_KAYAK				,
	EN_ARCHERY				,
	EN_TOPMENU				= EN_RUN,									//menu wear: the athletics set
}

public enum CM_SOUND
{
	VOICE_ONYOURMARK		= 0,
	VOICE_GETSET			,
	VOICE_READY				,
	VOICE_GO				,
	VOICE_FOUL				,
	VOICE_TIMEOUT			,
	VOICE_FIRST_TRIAL		,
	VOICE_SECOND_TRIAL		,
	VOICE_THIRD_TRIAL		,
	VOICE_WR				,
	VOICE_PB				,
	VOICE_OR				,
	VOICE_LEVEL_UP			,
	VOICE_100M				,
	VOICE_HURDLES			,
	VOICE_TRIPLE_JUMP		,
	VOICE_POLEVAULT			,
	VOICE_FREESTYLE			,
	VOICE_BUTTERFLY			,
	VOICE_KAYAK				,
	VOICE_DOUBLE_TRAP		,
	VOICE_ARCHERY			,
	VOICE_TRAINING			,
	VOICE_OLYMPIC			,
	VOICE_CHALLENGE			,
	SFX_SPEED_LOCK			,
	SFX_ATH_FOOT1			,
	SFX_ATH_FOOT2			,
	SFX_ATH_JUMP			,
	SFX_ATH_LAND1			,
	SFX_ATH_LANDFAIL		,
	SFX_ATH_HURDLE			,
	SFX_PLAY_BUTTON			,
	SFX_GO1_GUN				,
	SFX_EXP_EFF				,
	SFX_LOCK_EFF			,
	SFX_REWARD_POPUP		,
	BG_MODE_MENU			,
	BG_OLYMPIC_EVENT		,
	BG_POPUP_START			,
	BG_POPUP_RESULT			,
	SFX_START_LINE01		,
	VOICE_DISQUALIFIED		,
	SFX_POLE_LAND1			,
	SFX_SWIM_SWIM1			,
	SFX_SWIM_SWIM2			,
	SFX_SWIM_DIVING			,
	SFX_SWIM_TURN			,
	BG_TITLE_MENU			,
	BG_CHARACTER_MENU		,
	VOICE_EVSAVO			,
	VOICE_SET1				,
	VOICE_SET2				,
	VOICE_SET3				,
	VOICE_SET4				,
	VOICE_SET5				,
	VOICE_SET6				,
	VOICE_SET7				,
	VOICE_SET8				,
	VOICE_1					,
	VOICE_2					,
	VOICE_3					,
	VOICE_4					,
	VOICE_5					,
	VOICE_6					,
	VOICE_7					,
	VOICE_8					,
	VOICE_9					,
	VOICE_10				,
	SFX_CLAY_RELOAD			,
	SFX_CLAY_START			,
	SFX_CLAY_SHOOT			,
	SFX_CLAY_EMPTY			,
	SFX_ARC_SHOOT			,
	SFX_ARC_TARGET			,
	SFX_ARC_TARGETX			,
	SFX_ARC_COMBO			,
	SFX_ARC_WIND1			,
	SFX_ARC_WIND2			,
	SFX_ARC_WIND3			,
	SFX_ARC_WIND4			,
	SFX_KAYAK_RAPIDS		,
	SFX_KAYAK_ROW			,
	SFX_KAYAK_WALL			,
	SFX_KAYAK_PENALTY		,
	VOICE_MISS				,
	BG_OLYMPIC_MENU			,
	BG_BASIC_MENU			,
	SFX_SLOT_MOVE			,
	SFX_BASIC_BUTTON		,
	SFX_ATH_ROLL			,
	SFX_POPUP_RESULTIND		,
	SFX_ARC_ARROW			,
	SFX_KAYAK_STAY			,
	SFX_KAYAK_ROLL			,
	SFX_KAYAK_PASS			,
	SFX_KAYAK_SKIP			,
	SFX_AUDIENCE_CLAP		,
	SFX_AUDIENCE_1ST		,
	SFX_AUDIENCE_2ND		,
	SFX_AUDIENCE_3RD		,
	SFX_STADIUM_NOISE		,
	/// <summary>
	/// Count of sounds; the order above fixes each sound's number, so new sounds go above this.
	/// </summary>
	SOUND_MAX				,

	// Other names the callers use for sounds above; each run goes on with the ids after it.
	MAX						= SOUND_MAX,
	BG_ROUND_01				= VOICE_SET1,								// + set number
	SFX_ARC_SCORE_01		= VOICE_1,									// + score - 1
	US_SD_P_5_10_S1			= VOICE_1,									// + score - 1
	SFX_KYK_LEAN1			= SFX_KAYAK_ROW,
	SFX_SWIM_SWIM			= SFX_SWIM_SWIM1,
	SFX_SWIM_BUTTER			= SFX_SWIM_SWIM2,
}
