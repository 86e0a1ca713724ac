using UnityEngine; 
 
public enum BASE_STATE
{
	LV						= 0,										// 레벨
	STR						,											// 힘
	BAL						,											// 균형
	AGI						,											// 적응력
	ACC						,											// 정확성
	FLX						,											// 유연성
	MND						,											// 정신력
	/// <summary>
	/// STATE_MAX counts LV plus the six stats (7); ALL comes after it and is not counted.
	/// </summary>
	STATE_MAX				,
	ALL						,

	// Other names of the rows above: GENERAL is the level row, GRIPTOKEEN the first stat.
	GENERAL					= LV,
	GRIPTOKEEN				= STR,
	STRENGTH				= STR,
	BALANCE					= BAL,
	AGILITY					= AGI,
	ACCURACY				= ACC,
	FLEXIBILITY				= FLX,
	MIND					= MND,
	MAX						= STATE_MAX,

	// States of the item list's stat badge: MAINSTAT_1 + i for STR..MND, + 6 for ALL.
	MAINSTAT_NONE			= 0,
	MAINSTAT_1				= STR,
	MAINSTAT_2				,
	MAINSTAT_3				,
	MAINSTAT_4				,
	MAINSTAT_5				,
	MAINSTAT_6				,
	MAINSTAT_EMPTY			= MAINSTAT_6 + 2,

	// States of the price icon, in ECurrencyType order.
	MONEY_COIN				= 0,
	MONEY_USD				,
	MONEY_RMB				,
	MONEY_KRW				,
}

public enum BASE_VALUE
{
	NUM						= 0,
	EXPNOW					,
	EXPMAX					,
	NUMMAX					, 
	VALUE_MAX				,
	TRY						= EXPNOW,
	MAX						= EXPMAX,
}

public enum AvatarStat
{
	STRENGHT				= 0,										// 힘
	BALANCE					,											// 균형
	AGILITY					,											// 적응력
	ACCURACY				,											// 정확성
	FLEXIBILITY				,											// 유연성
	MENTALITY				,											// 정신력
	/// <summary>
	/// Count of the six stats; the order here differs from BASE_STATE, which puts LV at 0.
	/// </summary>
	MAX				 		,											// 총 스텟 수
}
