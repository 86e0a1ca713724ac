/*
 * Holds per-game state for the kayak mode and decides, after each try, whether to continue the
 * current set, move to the next set or end the game, using KayakGame's static sets.
 */
using UnityEngine;

public class KayakGameState
{
	private const int MAX_SET = 4;
	
	public kayakUserLayer userLayer;
	public GGameState state;
	public GGameState tmp_state;
	public int remainedArrow;
	public float lastCoolTime;
	
	public KayakGameState()
	{
		Debug.Log("[kayakGameState] KAYAKRAP state = " + state);
		userLayer = kayakUserLayer.KAYAKRAP_LAYER_CAMERA_PLAYER;
		
		KayakGame.Init();
	}
	
	public bool isPassedCooltime(float myMnd)
	{
		// Passes only when at least myMnd seconds have passed since the last pass, then restarts
		// the window; lastCoolTime starts at 0, so the first call passes once Time.time reaches
		// myMnd.
		if (Time.time - lastCoolTime < myMnd)
		{
			Debug.Log("Time.time: " + Time.time + "cooltime: " + myMnd + "lastCoolTime : " + lastCoolTime);
			return false;
		}
		
		Debug.Log("Time.time: " + Time.time + "cooltime: " + myMnd + "lastCoolTime : " + lastCoolTime);
		
		lastCoolTime = Time.time;
		return true;
	}
	
	public void gameInit()
	{
		BaseGame.setNumber = 0;
		KayakGame.Init();
	}
	
	public KAYAK_RET_NEXTSET IsNextSet()
	{	
		if (KayakGame.getSetRemainedArrow() > 0)
		{
			KayakGame._sets[BaseGame.setNumber].next();
			return KAYAK_RET_NEXTSET.RET_IS_CONTINUE;
		}
		
		if (KayakGame.isEndSet() == false)
		{
			BaseGame.setNumber++;
			return KAYAK_RET_NEXTSET.RET_NEXT_IS_SET;
		}
		
		if (BaseGame.setNumber >= (MAX_SET - 1))
		{
			return KAYAK_RET_NEXTSET.RET_END_GAME_SET;
		}
		
		return KAYAK_RET_NEXTSET.RET_IS_CONTINUE;
	}	
}
