using UnityEngine; 

/// <summary>
/// Motion control numbers used by the character; order fixes each number.
/// </summary>
public enum KAYAK_COM_CTL												// 캐릭터 모션 컨트롤 번호
{
	KCC_BAND_LEFT			= 0,										// 밴드 왼 정지상황
	KCC_BAND_RIGHT			,											// 밴드 오른쪽 정지상황
	KCC_ROW_LEFT			,											// 패들 왼쪽 정지상황
	KCC_ROW_RIGHT			,											// 패들 오른쪽 정지상황
	KCC_STAY				,											// 정지상황
}

public enum RETURN_TYPE
{
	RT_MOTION01				= 0,
	RT_MOTION02				,
	RT_RIVER_LEFT			,
	RT_RIVER_RIGHT			,
	RT_SKIP					,
	RT_REVERS				,
	RT_RENEW				,
	RT_STAY					,
	/// <summary>
	/// Count of return types.
	/// </summary>
	RT_TYPE_TOTAL			,
}

public enum KAY_HP_STATE
{
	NULL					= 0,
	NORMAL					,
	DAMAGED					,
	DESTRUCT				,
	/// <summary>
	/// Count of HP states including NULL at 0.
	/// </summary>
	MAX						,
}

public enum KAY_GIVE_BODY_DAMAGE
{
	NULL					= 0,
	PATH_0					,
	PATH_1					,
	PATH_MAX				,
}

public enum KAY_GIVE_ROW_DAMAGE										// 정면 충돌
{
	NULL					= 0,
	PATH_0					,
	PATH_1					,
	PATH_MAX				,
}
