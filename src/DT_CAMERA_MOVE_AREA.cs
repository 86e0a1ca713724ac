/*
 * Nine areas, a column at a time (left, centre, right), each as centre, up, then down, followed by
 * AREA_OTHER (9) and AREA_NONE (10).
 */
using UnityEngine;
 
public enum DT_CAMERA_MOVE_AREA
{
	AREA_LEFT_CENTER				= 0,										// 좌
	AREA_LEFT_UP					,
	AREA_LEFT_DOWN					,
	AREA_CENTER_CENTER				,											// 중
	AREA_CENTER_UP					,
	AREA_CENTER_DOWN				,
	AREA_RIGHT_CENTER				,											// 우
	AREA_RIGHT_UP					,
	AREA_RIGHT_DOWN					,
	AREA_OTHER						,
	AREA_NONE						,											// not yet chosen
}
