using UnityEngine;

public enum AC_AnimationState
{
	FIRST_SCENE				= 0,				//첫 화면
	SECOND_FACE				,					//얼굴화면
	SECOND_HAIR				,					//머리화면
	SECOND_COUNTRY			,					//국가화면
	SECOND_STAT				,					//스텟화면

	/// <summary>
	/// Count of screens.
	/// </summary>
	MAX_ANIMATIONSTATE		,					//옵션갯수		
}

public enum AC_MenuState										// 화면 정보 
{
	FIRST_VIEW				= 0,				//첫 화면
	SECOND_VIEW				,					//두번쨰 화면 
	THIRD_VIEW				,					//세번쨰 화면
	SERVER_VIEW				,					//서버 반영
	DELAY_VIEW				,					//딜레이 
	MAX_VIEW				,					//옵션갯수		
}

public enum AC_SecondState										// 화면 정보 
{
	FACE_VIEW				= 0,				//얼굴 화면
	HAIR_VIEW				,					//머리 화면 
	COUNTRY_VIEW			,					//국가 화면
	STAT_VIEW				,					//스텟화면

	/// <summary>
	/// Count of second-screen views.
	/// </summary>
	MAX_VIEW				,					//옵션갯수
}

public enum AC_NetState
{
	EMPTY					= 0,			
	SEND_WEARSBASIC			,
	RECV_WEARBASIC			,
	SEND_CHA_ADD			,
	RECV_CHA_ADD			,
	FINISH					,
	MAX						,
}
