/*
 * Once Set_ProcessCount arms it, each Update_ProcessCount call advances game_count, which wraps to
 * 0 past 100000. When the count passes the target, it sends Change_state with the stored next
 * state to the object's components.
 */
using UnityEngine;

public class cm_process : MonoBehaviour {
	
	public bool isStrartCount;
	public int game_count;
	public int game_next_count;
	public GAME_STATE game_next_state;
	
	public void Set_ProcessCount(GAME_STATE _state , int _count)
	{
		game_next_state = _state ;
		game_next_count = _count ;
		isStrartCount = true;	
	} 
	public void Game_counting()
	{
		game_count++;
		if(game_count > 100000)
		{
			game_count = 0 ;
		}
	}
	public void Update_ProcessCount()
	{
		if(isStrartCount)
		{
			Game_counting();
			if(game_count > game_next_count )
			{
				gameObject.SendMessage("Change_state",game_next_state);
			}
		}
	}
}
