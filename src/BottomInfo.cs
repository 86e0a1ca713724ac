/*
 * Keeps the scores of a game's sets in per-set lists, where each Score collects the values added
 * for one set. BottomInfo reads the scores back one by one, as a per-set sum or as a total over
 * every set. The set number, the set count and the storage are static, so all instances share
 * them, and each construction rebuilds them from BaseGame.gameIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class Score
{
	public List<int> val;
	
	public Score()
	{
		val  = new List<int>();
	}
};

public class BottomInfo
{
    protected static int setNo;
	static public int maxSet = 4;
	
	public int SetNo
	{
		get{return setNo;}
		set{setNo = value;}
	}
	
	public static int[] setScore;
	
	public static Score[] _score;
	
	public BottomInfo()
	{
		if(BaseGame.gameIndex==7)	{
			SetNo = 0;
			maxSet = 4;
			_score = new Score[maxSet];
		}
		else if(BaseGame.gameIndex==8)	{
			SetNo = 0;
			maxSet = 4;
			_score = new Score[maxSet];
		}
		else {
			SetNo = 0;
			maxSet = 0;
			_score = new Score[10];
		}
		
		// Only the first maxSet slots get a Score object; when maxSet is 0, none of the 10 slots
		// is filled.
		for(int i=0; i<maxSet; ++i) {
			_score[i] = new Score();
		}
	}
	
	public void setSetScore(int setNo, int score)
	{
		_score[setNo].val.Add(score);
	}
	public int getSetScore(int setNo, int idx)
	{
		// An out-of-range set or entry reads as 0; for example, idx 3 on a set with 2 entries
		// returns 0.
		if ((setNo >= maxSet)||(idx >= _score[setNo].val.Count)) {
            return 0;
        }
		
		return _score[setNo].val[idx];
	}
	public int getSetScore(int setNo)
	{
		int ret = 0;
		for(int i=0; i<_score[setNo].val.Count; ++i) {
			ret += _score[setNo].val[i];
		}
		return ret;
	}
	
	public void clearAll()
	{
		for(int i=0; i<maxSet; ++i) {
			_score[i].val.Clear();
		}
	}
	public void clear()
	{
		// Zeroes the entries of the static current set but keeps their count.
		for(int i=0; i<_score[setNo].val.Count; ++i) {
			_score[setNo].val[i] = 0;
		}
	}
	
	public int getTotalScore()
	{
		int ret = 0;
		for(int i=0; i<maxSet; ++i) {
			ret += getSetScore(i);
		}		
		return ret;
	}
}
