/*
 * Holds match progress: one dtrapInfo for each of five lines, one set and turn counter shared by
 * every line, a bullet count, a shot cooldown and the clay left in the set. gameInit resets scores
 * and counters for a new game.
 */
using UnityEngine;

public class DtrapGameState
{
	public GGameState state; 
	public GGameState tmp_state;
	public dtrapInfo[]	info;				// 개별 플레이어 정보..
	public int			nowSet;				// 1~4까지 set 판별..
	public int			nowTurn;			// 한 set에 5턴 구성...
	public int			remainedBullet;		// 6개 장전하여 연속 발사 가능..
	
	// 추가..
	public float		lastCoolTime;		// 마지막 사격했을 때...
	
	public int			_left_set_clay;		// 한 스테이지의 총알값은 10개 발사한다.
	public int			_max_set_clay = 10;
	

	public DtrapGameState()
	{
		Debug.Log("[DtrapGameState] DTRAP state = " + state);
		tmp_state = state = GGameState.NONE;
		info = new dtrapInfo[5];
		for( int i = 0; i < 5; i++ )
		{ info[i] = new dtrapInfo();	}
		_left_set_clay = _max_set_clay;
	}
	
	public void bullerIsReloaded()	
	{	remainedBullet = 10;	}
	
	public int bullerIsAdd(int count)
	{	return remainedBullet += count;	}
	
	public int	getRemainedBullet()	
	{	return remainedBullet;	}

	/// <summary>
	/// Succeeds only when at least myMnd seconds have passed since the last success, and only a
	/// success restarts the wait. lastCoolTime starts at 0, so the first check measures from game
	/// start.
	/// </summary>
	public	bool	isPassedCooltime(float myMnd)
	{
		float now = Time.time;
		if( (now-lastCoolTime) < myMnd ){ return false; }
		lastCoolTime = now;
		return true;
	}

	/// <summary>
	/// line_ is not read; every line shares one clay count.
	/// </summary>
	public int	getSetLeftClay(int line_)
	{	return _left_set_clay;	}

	public void gameInit()
	{
		BaseGame.setNumber = nowSet = 0;
		_left_set_clay = _max_set_clay;
		for(int i = 0; i < 5; i++)
		{	info[i].initDefault();	}
		nowTurn = 0;
	}

	public dtrapTurn	getInfoTurn(int lineNum)
	{	return info[lineNum].infoSets[nowSet].getTurn(nowTurn);	}

	public int getTotalClayForSet(int lineNum)
	{ return( info[lineNum].infoSets[nowSet].getTotalClay()) ;		}

	/// <summary>
	/// Turns run from 0 to 4. Turn 4 of set 2 moves to set 3, turn 0, with the clay refilled, while
	/// turn 4 of set 3 returns RET_END_GAME_SET and changes nothing. lineNum only supplies the set
	/// limit.
	/// </summary>
	public DT_RET_NEXTTURN	nextTurn(int lineNum)
	{
		if(nowTurn < 4) {	nowTurn++; 	return DT_RET_NEXTTURN.RET_TURN_IS_NEXT;	}
		else
		{
			if(nowSet >= 0 && nowSet < info[lineNum].maxSet() - 1)
			{	nowSet ++; BaseGame.setNumber = nowSet; nowTurn = 0; _left_set_clay = _max_set_clay; return DT_RET_NEXTTURN.RET_NEXT_IS_SET;	}
			return DT_RET_NEXTTURN.RET_END_GAME_SET;
		}
	}

	public	int	getTotalScore(int lineNum)
	{
		int ret = 0;
		for(int i = 0; i < info[lineNum].maxSet(); i++)
		{	ret += info[lineNum].infoSets[i].Score;		}
		return ret;
	}
	
	public int getSetScore(int lineNum, int setNo)
	{
		return info[lineNum].infoSets[setNo].Score;
	}
	
	public	int	getSetScore(int lineNum)
	{	return info[lineNum].infoSets[nowSet].Score;		}
	
	/// <summary>
	/// Adds to the current set's score rather than replacing it.
	/// </summary>
	public	void	setSetScore(int lineNum, int score)
	{	info[lineNum].infoSets[nowSet].Score += score;		}

	public int TotalCountForCaly(int lineNum)
	{
		int sum = 0;
		for(int i = 0; i < info[lineNum].maxSet(); i++)
		{ sum += info[lineNum].infoSets[i].getTotalClay(); }
		return sum;
	}
	
	/// <summary>
	/// Returns the clay count after the decrement. Once the count is below zero it stays where it
	/// is and 0 is returned.
	/// </summary>
	public	int	DecClay()
	{
		if( _left_set_clay < 0 )
		{ return 0; }
		return --_left_set_clay;
	}
	
}
