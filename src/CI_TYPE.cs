using UnityEngine; 
 
public enum CI_TYPE
{
	/// <summary>
	/// Explicit values fix the order of the intro steps; CI_MAX is 6.
	/// </summary>
	EMPTY					= -1,
	CI_NWI_SHOW				= 0,										// 제작사 로고 보이기
	CI_NWI_HIDE				= 1,										// 제작사 로고 숨기기
	CI_PP_SHOW				= 2,										// 서비스 로고 보이기
	CI_PP_HIDE				= 3,										// 서비스 로고 숨기기
	CI_PP_Intro				= 4,										// 인트로 
	CI_NEXT					= 5,
	CI_MAX					= 6,
}
