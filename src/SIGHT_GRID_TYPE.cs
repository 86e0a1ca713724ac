using UnityEngine; 
 
/// <summary>
/// Explicit values 1 to 6; SGT_END_CONDITION is 7 and marks the end of the range.
/// </summary>
public enum SIGHT_GRID_TYPE
{
	SGT_NULL_00				= 0,
	SGT_FIX_COLLECTION		= 1,										// 고정 조합 2개의 표적지
	SGT_FIX_COLLECTION_X	= 2,										// 고정 조합 2개 X1개 = > X가 나올 수 있도록
	SGT_ROUNDROULETTOE		= 3,										// 회전 3개의 표적지 !! 회전은 좌에서 우로
	SGT_COLLECTION_MONSTER	= 4,										// 고정 조합 회전 3개 X1개
	SGT_COLLECTION_LIGHT	= 5,										// 고정 조합 회전 3개 X1개
	SGT_ROUNDROULETTOE_X	= 6,										// 회전 3개의 표적지 !! 회전은 좌에서 우로
	SGT_END_CONDITION		,
}
