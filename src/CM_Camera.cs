/*
 * Camera move areas, then camera states laid out in shot order: intro, play, personal record,
 * records, win or fail, and awards.
 */
using UnityEngine;
 
public enum ARC_CAMERA_MOVE_AREA
{
	AREA_LEFT				= 0,										// 좌
	AREA_CENTER				,											// 중
	AREA_RIGHT				,											// 우
	AREA_UP					,											// 상
	AREA_DOWN				,											// 하
	AREA_LEFT_UP			,											// 좌상
	AREA_LEFT_DOWN			,											// 좌하
	AREA_RIGHT_UP			,											// 우상
	AREA_RIGHT_DOWN			,											// 우하
	AREA_CENTER_UP			,											// 중상
	AREA_CENTER_DOWN		,											// 중하
	/// <summary>
	/// AREA_OTHER is 11, after the centre, four edge, four corner and two centre-edge areas.
	/// </summary>
	AREA_OTHER				,
}

public enum CameraState
{
	/// <summary>
	/// -1 marks no state, so the real states run 0 to 16 and CAM_STATE_MAX (17) equals their count.
	/// </summary>
	CAM_STATE_EMPTY				= -1,
	CAM_STATE_INTRO_PLAYERS_1	= 0,
	CAM_STATE_INTRO_PLAYERS_2	,
	CAM_STATE_INTRO_USER		,
	CAM_STATE_PLAY_1			,
	CAM_STATE_PLAY_2			,
	CAM_STATE_PLAY_3			,
	CAM_STATE_PLAY_4			,
	CAM_STATE_PLAY_5			,
	CAM_STATE_PERSON_RECORD		,
	CAM_STATE_RECORD_1			,
	CAM_STATE_RECORD_2			,
	CAM_STATE_RECORD_3			,
	CAM_STATE_WIN_OR_FAILED		,
	CAM_STATE_AWARD_1			,
	CAM_STATE_AWARD_2			,
	CAM_STATE_AWARD_3			,
	CAM_STATE_AWARD_4			,
	CAM_STATE_MAX				,
}

