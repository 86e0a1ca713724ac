/*
 * Nested score data: each dtrapInfo holds four dtrapSet entries, and each set holds five dtrapTurn
 * entries that track clay thrown against the turn's maximum.
 */
using UnityEngine;

public class dtrapTurn
{
	public int thisCntClay;
	public int maxCntClay;
	public	float	delayDiffFire;
	public	int		position;
	
	public	dtrapTurn()
	{
		thisCntClay = 0;
		maxCntClay  = 0;
		delayDiffFire = 1.0f;
		position   = 0;
	}
	/// <summary>
	/// For example, maxCntClay 2 with thisCntClay 1 gives 1.
	/// </summary>
	public int leftClay() { return maxCntClay - thisCntClay ;}
}

public class dtrapSet
{
	/// <summary>
	/// The constructor sizes _turn from this value, and the loops in getTotalClay and initDefault
	/// also read it, so it must not exceed the array's length later.
	/// </summary>
	public	int		maxTurn = 5;
	
	private dtrapTurn[]	_turn;
	protected	int score;
	
	public	dtrapSet()
	{
		_turn = new dtrapTurn[maxTurn];
		score = 0;
		for(int i = 0; i < maxTurn; i++)
		{
			_turn[i] = new dtrapTurn();
			setTurn(i, 0, 0, 1.0f, 0);
		}
	}
	
	public int Score
	{
		get { return score; }
		set { score = value; }
	}
	
	public dtrapTurn getTurn(int turn)
	{	return _turn[turn]; }
	
	public void setTurn(int idx, int thisClay, int maxClay, float delay, int position)
	{
		_turn[idx].thisCntClay = thisClay;
		_turn[idx].maxCntClay = maxClay;
		_turn[idx].delayDiffFire = delay;
		_turn[idx].position = position;
	}
	
	/// <summary>
	/// Sums each turn's maximum rather than the clay thrown; after initDefault that gives 5 × 2 =
	/// 10 per set.
	/// </summary>
	public	int	getTotalClay()
	{
		int sum = 0;
		for(int i = 0; i < maxTurn; i++)
		{
			sum += _turn[i].maxCntClay;
		}
		return sum;
		
	}
}
public class dtrapInfo
{
	private const int MAX_SET = 4;
	public	dtrapSet[]	infoSets;
	
	public	dtrapInfo()
	{
		infoSets = new dtrapSet[MAX_SET];
		for( int i = 0; i < MAX_SET; i++ )
		{
			infoSets[i] = new dtrapSet();
		}
		initDefault();
	}
	
	public int maxSet() { return MAX_SET; }
	/// <summary>
	/// Returns null for an index of 4 or more; a negative index throws.
	/// </summary>
	public dtrapSet getSet(int nSet)
	{
		if( nSet >= MAX_SET ) { return null; }
		return infoSets[nSet];
	}
	
	public	void	initDefault()
	{
		for(int i = 0; i < MAX_SET; i++)
		{
			infoSets[i].Score = 0;
			for(int j = 0; j < infoSets[i].maxTurn; j++)
			{
				infoSets[i].setTurn(j, 0, 2, 0.5f, 0);
			}
		}
	}
}
