/*
 * Runs the pole-jump camera sequence on top of the shared iTween camera manager. It supplies the
 * camera names and counts that the base class uses. When a camera path finishes, it picks what
 * comes next: another path, a follow or look target, or a stage command. Chains such as GAME_START
 * to GAME_LIFT_FLY to GAME_READY_CONTAINER only move forward through these completion callbacks. A
 * reservation flag makes the first award path after a game start depend on the player's record
 * rank.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////
//카메라 mgmt
public class PjumpCameraMgmt : iTweenCameraMgmt
{
	/// <summary>
	/// Set again each time the GAME_START path completes. It is cleared once an award path is
	/// chosen, so later award completions go to the BASIC cycling branch.
	/// </summary>
	protected bool _isUserAwardPathReserve = true;
	
	////////////////////////////////////////////////////////////////
	public static new PjumpCameraMgmt GetInstance()
	{
		// Casts the shared base-class instance, so the cast throws if that instance is a different
		// camera manager type.
		return (PjumpCameraMgmt)s_camMgmtInstance;
	} //func end
	
	////////////////////////////////////////////////////////////////
	public static new void FindSetInstance()
	{
		// Searches the scene only when no instance is stored, so a manager registered earlier is
		// kept. The object CameraPathPolejump must exist and carry this component, or the call
		// fails.
		if(s_camMgmtInstance == null) 
		   s_camMgmtInstance = GameObject.Find("CameraPathPolejump").GetComponent<PjumpCameraMgmt>();
	} //func end
	
	protected override void  InitializeVariables()
	{
		// One name for each camera slot. The three counts come from EGameCamera: all pole-jump
		// cameras, the game cameras, and the GUI camera's index.
		_camTypeNames = new string[]{"MainCamera", "PlayCamera", "GuiCamera"};

		_cameraTypeMax = (int)EGameCamera.MAX_PJUMP;
		_gameCamTypeMax = (int)EGameCamera.GAME_MAX;
		_guiCameraIndex = (int)EGameCamera.GUI;
	} //func end
	
	
	////////////////////////////////////////////////////////////////
	//카메라 컨트롤 : callback : pathPlay 했을때 끝난경우 호출
	////////////////////////////////////////////////////////////////
	public override void OnCamPathCompleteExtend(int pathIndex)
	{
		//캐릭 어셋
		CharAsset _local_char_asset = CharManager.GetInstance().PlayerUserAsset;
		
		// pathIndex is the path that just finished. Indices not listed here end with no follow-up.
		switch(pathIndex)
		{
		case (int)EGameCamIndex.GAME_START:
			_isUserAwardPathReserve = true;
			PlayPath((int)EGameCamIndex.GAME_LIFT_FLY);
			break;
		case (int)EGameCamIndex.GAME_LIFT_FLY:
			PlayPath((int)EGameCamIndex.GAME_READY_CONTAINER);
			break;
		// After the ready-container path, the GAME_READY_POLE path is linked to the character
		// transform and the camera follows the body. A stage change to MOTION_POLETING is then
		// queued with the value 5.0f.
		case (int)EGameCamIndex.GAME_READY_CONTAINER_END:
			CameraPathLink((int)EGameCamIndex.GAME_READY_POLE, _local_char_asset.transform);
			SetCameraFollowTarget(_local_char_asset.GetPlayerBody().transform);
			
			//모션 : 폴팅
			PjumpSceneStageMgmt.GetInstance().PushOneStageCommand(ESceneCommand.SceneStateChange, (int)EPolejumpStage.MOTION_POLETING, 5.0f);
			break;
		case (int)EGameCamIndex.GAME_READY_POLE:
			SetCameraFollowTarget(_local_char_asset.GetPlayerBody().transform);
			break;
		
		case (int)EGameCamIndex.PLAY_POLE_JUMP_READY:
			PlayPath((int)EGameCamIndex.PLAY_POLE_JUMP_NORMAL);
			break;
		
		case (int)EGameCamIndex.PLAY_STANDUP_SUCCESS_START:
		case (int)EGameCamIndex.PLAY_STANDUP_SUCCESS_PRO:
		case (int)EGameCamIndex.PLAY_STANDUP_SUCCESS_SPECIAL_FIRST:
		case (int)EGameCamIndex.PLAY_STANDUP_SUCCESS_SPECIAL_SECOND:
		case (int)EGameCamIndex.PLAY_STANDUP_SUCCESS_SPECIAL_THIRD:
			SetCameraLookTarget(_local_char_asset.CharPawn.CharBipPivot.transform);
			break;
		
		//랜덤 : 이펙트 관중
		case (int)EGameCamIndex.PLAY_EFFECT_AUDIENCE_NORMAL:
		case (int)EGameCamIndex.PLAY_EFFECT_AUDIENCE_SUPER:
		case (int)EGameCamIndex.PLAY_EFFECT_AUDIENCE_PRO:
			//파라미터인덱스 + 1번 바뀔때까지 반복
			int _local_next_index = pathIndex;
			// Random.Range with ints excludes its upper bound, hence PRO + 1. The draw repeats
			// until it differs from the finished index, so the same audience path never plays
			// twice in a row.
			for(; _local_next_index == pathIndex; )
				_local_next_index = UnityEngine.Random.Range((int)EGameCamIndex.PLAY_EFFECT_AUDIENCE_NORMAL, (int)EGameCamIndex.PLAY_EFFECT_AUDIENCE_PRO + 1);
			
			//다음 카메라 플레이
			PlayPath(_local_next_index);
			break;
		
		//랜덤 : 유저 상품
		case (int)EGameCamIndex.PLAY_USER_AWARD_BASIC:
		// The first award completion after a game start chooses a path by rank. Later completions
		// hand over to BASIC, and BASIC finishing ends the chain.
		case (int)EGameCamIndex.PLAY_USER_AWARD_HOT:
		case (int)EGameCamIndex.PLAY_USER_AWARD_ENERGY:
		case (int)EGameCamIndex.PLAY_USER_AWARD_SUPER:
			//유저 상품카메라 예약됨
			if(_isUserAwardPathReserve == true)
			{
				_isUserAwardPathReserve = false;
				
				// The -1 is never played, because every rank branch either overwrites it or
				// returns.
				int _local_award_path_index = -1;
				int _played_poleRecord_rank = CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().rank;
				// Rank to path: GRADE_BASIC plays ENERGY, GRADE_HOT plays HOT, and GRADE_ENERGY
				// plays SUPER.
				switch(_played_poleRecord_rank)
				{
					case (int)EPoleRecordRank.GRADE_BASIC:
						_local_award_path_index = (int)EGameCamIndex.PLAY_USER_AWARD_ENERGY;
						break;
					
					case (int)EPoleRecordRank.GRADE_HOT:
						_local_award_path_index = (int)EGameCamIndex.PLAY_USER_AWARD_HOT;
						break;
						
					case (int)EPoleRecordRank.GRADE_ENERGY:
						_local_award_path_index = (int)EGameCamIndex.PLAY_USER_AWARD_SUPER;
						break;
						
					// Any other rank logs and returns without playing a path, and the reservation
					// stays cleared.
					default:
						Debug.LogError("OnCamPathCompleteExtend() - ERROR - ranking : " + _played_poleRecord_rank);
						return;
				} //switch end
				
				//카메라 플레이
				PlayPath(_local_award_path_index);
			}
			else//일반적 무작위 : 유저 상품
			{
				//상품카메라 순환
				if(pathIndex != (int)EGameCamIndex.PLAY_USER_AWARD_BASIC)
					PlayPath((int)EGameCamIndex.PLAY_USER_AWARD_BASIC);
			}
			break;
		} //switch end
	} //func end
	
	
} //class end
