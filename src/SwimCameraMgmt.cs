using UnityEngine;

/// <summary>
/// iTween camera paths for the swim event. Handles lane-based camera placement and chaining of the
/// end paths.
/// </summary>
public class SwimCameraMgmt : iTweenCameraMgmt
{
	#region - Variable -
	// 결과 연출 카메라 패스에 지정된 Move 오브젝트 카운팅
	protected int _endGamePathCompleteCnt;

	protected bool _isUserAwardPathReserve = true;
	#endregion - Variable -

	#region - Public Method -
	// 최초 한번만 호출되는 함수	- Scene이 최초 실행되었을 때 SwimMain에서 호출
	public static SwimCameraMgmt GetInstance()
	{
		// Returns null until FindSetInstance has run.
		return (SwimCameraMgmt)s_camMgmtInstance;
	}


	public static void FindSetInstance()
	{
		if ( s_camMgmtInstance == null )
		{
			// Needs a scene object named CameraPathSwim with this component. Otherwise the Find
			// result is null and GetComponent throws.
			s_camMgmtInstance = GameObject.Find("CameraPathSwim").GetComponent<SwimCameraMgmt>();
		}
	}
	
	protected override void InitializeVariables()
	{
		// GuiCamera is index 2, matching _guiCameraIndex. The first two entries are the game
		// cameras.
		_camTypeNames =	new string[] { "IntroCamera", "PlayCamera", "GuiCamera" };
		_cameraTypeMax = 3;
		_gameCamTypeMax = 2;
		_guiCameraIndex = 2;
	}
	
	public override void CameraPathPositionRevision(Vector3 addPosition)
	{
		int playerLine = CharManager.GetInstance().PlayerUserAsset.PlayerLine;
		// Mirrors path 7 in x before the base offset, so addPosition itself is not mirrored. The
		// transforms are changed in place, so a second call flips them back.
		if (playerLine >= 3)
		{
			// 1 3 5 (3,4) 레인일 때
			
			// 물속 연출은 회전해서 돌리기
			iTweenObjPath losePath = ObjPathArray[7];
			
			for (int i = 0; i < losePath.MovePosObjArray.Length; i++)
			{
				Vector3 pos = losePath.MovePosObjArray[i].position;
				pos.x = -pos.x;
				losePath.MovePosObjArray[i].position = pos;
			}
		}
		
		base.CameraPathPositionRevision(addPosition);
	}
	#endregion - Public Method -
	
	// 로비 몇번 레인 같은 것 표시 안하기에 카메라도 왜구일 필요 없음
	public void SwitchCameraPosition(int PlayerLine, Transform followTarget, bool isReturnPlayer)
	{
		Vector3 CameraLookPos;
		Vector3 CameraPos;
		
		// Lanes 0 and 4 use the side rigs. Other lanes shift the centre rig by 2 per lane around
		// lane 2: lane 1 gives -2, lane 3 gives +2.
		if (PlayerLine == 0)
		{
			CameraLookPos = GameObject.Find("CamLeftLookPos").transform.position;
			CameraPos = GameObject.Find("CamLeftPos").transform.position;
		}
		else if (PlayerLine == 4)
		{
			CameraLookPos = GameObject.Find("CamRightLookPos").transform.position;
			CameraPos = GameObject.Find("CamRightPos").transform.position;
		}
		else
		{
			CameraLookPos = GameObject.Find("CamCenterLookPos").transform.position;
			CameraPos = GameObject.Find("CamCenterPos").transform.position;

			float movePosX = PlayerLine * 2f - 4f;
			
			CameraPos.x		+= movePosX;
			CameraLookPos.x += movePosX;
		}
		
		if (isReturnPlayer == true) // true인 경우는 물 속을 빠져서 돌아왔을 때 왜구스럽게 돌려진 카메라를 Player위치에 있을 때 왜구스럽게 보여야 하므로 뒤집는다
		{
			CameraLookPos.z	= -CameraLookPos.z;
			CameraPos.z		= -CameraPos.z;
		}
		
		// The z flip applies to the rig offset only, because the target's z is added afterwards.
		CameraLookPos.z += followTarget.position.z;
		CameraPos.z		+= followTarget.position.z;

		SetActiveCamPosition(CameraPos);
		SetCameraLookAt(CameraLookPos);
		SetCameraFollowTarget(followTarget);
	}

	public override void OnCamPathCompleteExtend(int pathIndex)
	{
		switch(pathIndex)
		{
		// Intro compulsion movement.
		case 0:
			// Path 0 finishing resets the award selection, then chains 0 to 1 to 2.
			_endGamePathCompleteCnt = 0;
			_isUserAwardPathReserve = true;
			PlayPath(1);
			break;
			
		// Player idle in camera pos
		case 1:
			PlayPath(2);
			break;

		// Last굿바이
		case 10:
		case 11:
			
			// 현재 번호와 다른 걸로 선택
			int nextCamPath = pathIndex;
			while (nextCamPath == pathIndex)
			{
				// The int overload excludes 12, so this yields 10 or 11, and the loop keeps the
				// two paths alternating.
				nextCamPath = Random.Range(10, 12);
			}
			
			PlayPath(nextCamPath);
			break;
		
		// Player in award position.
		case 12:
		case 13:
		case 14:
		case 15:
			// Only the first completion among 12 to 15 selects the player's rank path: rank 0
			// gives 14, 1 gives 13, 2 gives 15. Later completions of 13 to 15 return to 12, and 12
			// ends the chain.
			if (_isUserAwardPathReserve == true)
			{
				_isUserAwardPathReserve = false;

				int awardPath = -1;

				int rank = CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().rank;

				switch(rank)
				{
				case 0:	// 1등
					awardPath = 14;
					break;
					
				case 1: // 2등
					awardPath = 13;
					break;
					
				case 2: // 3등
					awardPath = 15;
					break;

				default:
					// The flag is already cleared, so an unknown rank leaves the camera with no
					// further path.
					Debug.LogError("OnCamPathCompleteExtend() - ERROR - ranking : " + rank);
					return;
				}
				
				PlayPath(awardPath);
			}
			else if (pathIndex != 12)
			{
				PlayPath(12);
			}
			break;
		}
	}	
}
