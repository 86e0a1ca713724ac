/*
 * Holds names and scores for five ranking slots in static arrays, so every instance shares them
 * and each constructor call replaces them. The constructor's placeholder names and zeros are
 * overwritten at once from BaseGame's player objects.
 */
using UnityEngine;

#region UIRankers.cs


public	class UIRankers
{
    public static int[] score = null;
    public static string[] strName = null;

	public	UIRankers()
	{
		score = new int[5];
		for(int i=0;i<score.Length;i++){
			score[i]=0;
		}

		strName = new string[5];
		for(int i=0;i<strName.Length;i++){
			strName[i]="name"+i;
		}
		updateToGameData();
	}

	/// <summary>
	/// Indices outside 0 to 4 throw IndexOutOfRangeException, as in every accessor here.
	/// </summary>
	public void setScore(int idx,int _score)
	{
		score[idx]=_score;
	}

	public void addScore(int idx,int _score)
	{
		score[idx]+=_score;
	}

	public int getScore(int idx)
	{
		return score[idx];
	}
	
	public void setName(int idx,string name)
	{
		strName[idx] = name;
	}

    public string getName(int setNo)
    {
        return strName[setNo];
    }

    /// <summary>
    /// Sets the player count to 5 itself, so BaseGame.humanObj needs at least five entries.
    /// </summary>
    public void updateToGameData()
    {
        BaseGame.playerMaxCout = 5;

		for(int i=0;i<BaseGame.playerMaxCout;i++) {
			strName[i] = BaseGame.humanObj[i]._playerAttrs._playerName;
			score[i] = 0;
		}
    }
}
#endregion //UIRankers.cs
