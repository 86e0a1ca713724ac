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
}

public enum BASE_VALUE
{
	NUM						= 0,
	EXPNOW					,
	EXPMAX					,
	NUMMAX					, 
	VALUE_MAX				,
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
