/*
 * Places and animates the archery players' characters. Spawn points come from the
 * ExternalValueMgmt held by the ArcMain on the ArcStarter object, and they are written onto each
 * BaseGame.humanObj body; any attached _equip object is kept at the body's position.
 * setPlayerPosition picks the layout by game state: all five players in the intro line-up, or only
 * the local player (BaseGame.myLineNumber) at the shooting spot with the others hidden. Idle and
 * reversed aiming clips run through playersData at the same index, on both the body and the equip
 * object.
 */
using UnityEngine;

public class ArcPlayerManager : cm_PlayerManager
{
	public ArcPlayerManager()
	{
		// The constructor needs a scene object named ArcStarter that carries ArcMain, because
		// every positioning method later reads its spawn points through _arcMain.
		GameObject objStarter	= GameObject.Find("ArcStarter");
			_arcMain			= objStarter.GetComponent<ArcMain>();

		AttachedObject();
	}
	
	public void Restart(bool isCreate)
	{
		for(int i=0; i<BaseGame.humanObj.Length; i++){
			playersData[i].init();
			// This call sits inside the loop, so with isCreate it runs once per entry, and each
			// run places all five players.
			if(isCreate){ setPlayerPosition(GGameState.BEGINNING_START); }
		}
	}
	
	//- set player's postion data into model
	public void SetWorldPositionOfPlayer( int nIndex, Vector3 pos ){
		// Indices of 5 and above are dropped, which matches the five intro spawn points; a null
		// slot is skipped as well.
		if ( nIndex >= 5 )		return;
		if ( BaseGame.humanObj[nIndex] == null )	return;
		
		BaseGame.humanObj[nIndex]._body.transform.position = pos;
	}
	
	public void SetPlayerPosition_Single()
	{
		// nStyle is fixed at 0, so only the first entry of pos_intro_player is ever used.
		int nStyle = 0;
		ExternalValueMgmt exValueMgmt = _arcMain.getExternalValueMgmt();
		ShowOtherPlayer(false);
		BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position = exValueMgmt.pos_intro_player[nStyle].position;
		if(BaseGame.humanObj[BaseGame.myLineNumber]._equip != null)
		{
			BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position; 
		}
	}//SetPlayerPosition_Single
	
	public void setPlayerPosition(GGameState state)
	{
		ExternalValueMgmt exValueMgmt = _arcMain.getExternalValueMgmt();
		
		int nStyle = 0;
		switch(state)
		{
		case GGameState.PROCESSING:
			break;
		// Unlike the intro cases below, this loop indexes humanObj[0..4] directly, so all five
		// slots must be filled.
		case GGameState.BEGINNING_START:
			for(int i=0; i<5; i++)
			{
				BaseGame.humanObj[i]._body.transform.position = exValueMgmt.pos_intro_playerlist[i].position;
				BaseGame.humanObj[i]._body.transform.rotation = Quaternion.Euler(0, 0, 0); 
				
				if(BaseGame.humanObj[i]._equip != null)
				{
					BaseGame.humanObj[i]._equip.transform.position = BaseGame.humanObj[i]._body.transform.position;
				}
			}
			break;
		// Goes through SetWorldPositionOfPlayer, which skips null slots, and null-checks each slot
		// before moving its equip object.
		case GGameState.INTRODUCE:
		case GGameState.INTRODUCE_ALL_PLAYER:
			singlePlayer(false);
			for(int i=0; i<5; i++)
			{
				SetWorldPositionOfPlayer( i, exValueMgmt.pos_intro_playerlist[i].position);
				
				if(BaseGame.humanObj[i] != null && BaseGame.humanObj[i]._equip != null)
				{
					BaseGame.humanObj[i]._equip.transform.position = BaseGame.humanObj[i]._body.transform.position;
				}
			}
			break;
		case GGameState.INTRODUCE_EACH_PLAYER:
			SetPlayerPosition_Single();
			break;
		// ROUND_START hides the other players before moving the local one; ROUND moves the player
		// to the same spot and leaves visibility unchanged.
		case GGameState.ROUND_START:
			ShowOtherPlayer(false);
			BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position = exValueMgmt.pos_start_play[nStyle].position;
			if(BaseGame.humanObj[BaseGame.myLineNumber]._equip != null)
			{
				BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position;
			}
			
			
			break;
			
		case GGameState.ROUND:
			BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position = exValueMgmt.pos_start_play[nStyle].position;
			if(BaseGame.humanObj[BaseGame.myLineNumber]._equip != null)
			{
				BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position;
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
		if(BaseGame.humanObj[lineNumber]._equip != null)
		{
			playersData[lineNumber].AniStartIdle(BaseGame.humanObj[lineNumber]._equip, GetIdleNameToEquip(Motion), 0.4f, false, AniStartIdle);
		}
	}
		
	public void Reverse_AimingAnimation(float percent)	{
		
		// The equip object is snapped to the body's position and rotation first, so both reversed
		// clips start from one pose; the local player must have an _equip object.
		BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position;
		BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.rotation = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.rotation;
		playersData[BaseGame.myLineNumber].ReverseAniStartPercent(BaseGame.humanObj[BaseGame.myLineNumber]._body, "chr_arc_02", percent);
		playersData[BaseGame.myLineNumber].ReverseAniStartPercent(BaseGame.humanObj[BaseGame.myLineNumber]._equip, "obj_arc_bow_02", percent);
	}
	
	public void playFireAnimation()
	{
	}
	
	public void View_Character(bool _isview, int _index)
	{
		// Only the body hierarchy is toggled; an _equip object keeps its current state.
		BaseGame.humanObj[_index]._body.SetActiveRecursively(_isview);
	}
	
	public void Set_AwardAnimation( int _rank, int _index )
	{}
	
	public void playPersonRecordAnimation()
	{
	}

}
