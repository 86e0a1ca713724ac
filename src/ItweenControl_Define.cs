using UnityEngine; 

/// <summary>
/// TYPE_IS_MAX counts the four callback types (4).
/// </summary>
public enum DT_ITWEEN_CALLBACK_TYPE
{
	TYPE_IS_SHOW_SCORE		= 0,										// 스코어가 보이는 형태
	TYPE_IS_HIDE_SCORE		= 1,										// 스코어가 사라지는 형태
	TYPE_IS_SHOW_COMBO		= 2,										// 콤보가 서서히 보이게 되는 것
	TYPE_IS_HIDE_COMBO		= 3,										// 콤보가 서서히 사라지게 되는 것
	TYPE_IS_MAX				,											// 갯수
}

/// <summary>
/// Same values as DT_ITWEEN_CALLBACK_TYPE; keep the two in step if either changes.
/// </summary>
public enum ARC_ITWEEN_CALLBACK_TYPE
{
	TYPE_IS_SHOW_SCORE		= 0,										// 스코어가 보이는 형태
	TYPE_IS_HIDE_SCORE		= 1,										// 스코어가 사라지는 형태
	TYPE_IS_SHOW_COMBO		= 2,										// 콤보가 서서히 보이게 되는 것
	TYPE_IS_HIDE_COMBO		= 3,										// 콤보가 서서히 사라지게 되는 것
	TYPE_IS_MAX				,											// 갯수
	TYPE_IN_TARGET_MIDDLE	= TYPE_IS_SHOW_SCORE,
}
