using UnityEngine;

/// <summary>
/// Places and animates the five double trap shooters for each game state; the rest of the player
/// state comes from cm_PlayerManager.
/// </summary>
public class DtrapPlayerManager : cm_PlayerManager
{
	// Facing of the local shooter before LookAtPlayer turned it towards a clay.
	private Quaternion _baseRotation;
	private bool _isLooking = false;

	public DtrapPlayerManager()
	{
		// Needs an object named "DtrapStarter" with a DtrapMain in the scene before this is built.
		GameObject objStarter	= GameObject.Find("DtrapStarter");
			_dtrapMain			= objStarter.GetComponent<DtrapMain>();

		AttachedObject();
	}

	public void Restart(bool isCreate)
	{
		for(int i=0; i<BaseGame.humanObj.Length; i++){
			playersData[i].init();
		}
		ClearLookAtPlayer();
		if(isCreate){ setPlayerPosition(GGameState.BEGINNING_START); }
	}

	// The gun hangs from the hand bone, so moving the body moves the gun too.
	private void SetBody(int index, Vector3 pos)
	{
		BaseGame.humanObj[index]._body.transform.position = pos;
	}

	public void setPlayerPosition(GGameState state)
	{
		ExternalValueMgmt exValueMgmt = _dtrapMain.getExternalValueMgmt();
		int me = BaseGame.myLineNumber;

		switch(state)
		{
		case GGameState.PROCESSING:
			break;
		case GGameState.BEGINNING_START:
		case GGameState.INTRODUCE:
		case GGameState.INTRODUCE_ALL_PLAYER:
			// All five stand in a row for the player list, facing the camera.
			for(int i=0; i<BaseGame.humanObj.Length; i++)
			{
				SetBody(i, exValueMgmt.pos_intro_playerlist[i].position);
				BaseGame.humanObj[i]._body.transform.rotation = Quaternion.Euler(0, 0, 0);
			}
			break;
		case GGameState.INTRODUCE_EACH_PLAYER:
			ShowOtherPlayer(false);
			SetBody(me, exValueMgmt.pos_intro_player[0].position);
			break;
		case GGameState.MISSION:
		case GGameState.ROUND:
		case GGameState.ROUND_START:
			// The shooter takes the station of the current set; the others are out of view.
			ShowOtherPlayer(false);
			SetBody(me, exValueMgmt.pos_start_play[BaseGame.setNumber].position);
			break;
		case GGameState.PERSON_RECORD:
			ShowOtherPlayer(false);
			break;
		case GGameState.AWARDS_INIT:
			// Only the top three stay for the podium; DtrapManager places them afterwards.
			for(int i=0; i<BaseGame.humanObj.Length; i++)
			{
				if(i == BaseGame.ranking[0] || i == BaseGame.ranking[1] || i == BaseGame.ranking[2]) continue;
				Vector3 pos = BaseGame.humanObj[i]._body.transform.position;
				SetBody(i, new Vector3(pos.x, 2000, pos.z));
			}
			break;
		default:
			Debug.Log("state" + state);
			break;
		}
	}

	public void playStayAnimation(int lineNumber, bool AniStartIdle)
	{
		string Motion = GetIdelName();
		playersData[lineNumber].AniStartIdle(BaseGame.humanObj[lineNumber]._body, Motion, 0.4f, false, AniStartIdle);
	}

	public void View_Character(bool _isview, int _index)
	{
		BaseGame.humanObj[_index]._body.SetActiveRecursively(_isview);
	}

	// The podium clips come from the AWARD state of UpdateAni; here the shooter only puts the gun
	// away.
	public void Set_AwardAnimation(int _rank, int _index)
	{
		BaseGame.humanObj[_index]._body.animation.Stop();
		SetActiveRecursivelyEquip(_index, false);
	}

	/// <summary>
	/// Turns the local shooter, about the vertical axis only, towards the first clay in the air.
	/// </summary>
	public void LookAtPlayer()
	{
		Transform body = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform;
		GameObject[] targets = GameObject.FindGameObjectsWithTag("target");
		for(int i=0; i<targets.Length; i++)
		{
			obj_move clay = targets[i].GetComponent<obj_move>();
			if(clay == null || !clay.Get_state()) continue;

			if(!_isLooking)
			{
				_baseRotation = body.rotation;
				_isLooking = true;
			}
			Vector3 pos = targets[i].transform.position;
			body.LookAt(new Vector3(pos.x, body.position.y, pos.z));
			return;
		}
	}

	public void ClearLookAtPlayer()
	{
		if(!_isLooking) return;

		BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.rotation = _baseRotation;
		_isLooking = false;
	}

	// Raises the gun and aims, then goes back to the play idle (cm_PlayerManager).
	public void playAimAndWaitAnimation()
	{
		playAimingAnimation();
	}

	// Out of shells: reloads, then returns to the idle.
	public void playEmptyIsBulletAnimation()
	{
		UpdateAni_PlayEmpty();
	}
}
