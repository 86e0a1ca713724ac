/*
 * Holds round state for a shooting mode: score, combo, shots left, target frame and whether the
 * aim is on target. These values are static, so all instances share them, and Init (also run by
 * the constructor) resets them; the two Rects belong to each instance. Shots start at, and reset
 * to, max_fire, which is 10.
 */
using UnityEngine;

public class UIDtrapMain
{
	public int max_clay = 10;
	private const int max_fire = 10;

	public static int total_score;
	public static int combo;
	public static int fireCnt = max_fire;
	public static int target_frame;
	public static bool isOnTarget;
	
	public Rect rcTarget;
	public Rect rcArea;
	
	public UIDtrapMain()
	{
		Init();
	}
	
	public void Init()
	{
		total_score = 0;
		combo = 0;
		fireCnt = max_fire;
		target_frame = 0;
		isOnTarget = false;
		
		rcArea = new Rect(0,0,0,0);
		rcTarget = new Rect(0,0,0,0);
	}
	
	public void setTotalScore(int _score)
	{
		total_score = _score;
	}
	
	public int getTotalScore()
	{
		return total_score;
	}
	
	public void setCombo(int cnt)
	{
		combo = cnt;
	}
	
	public int getCombo()
	{
		return combo;
	}
	
	public void setFireCnt(int cnt)
	{
		fireCnt = cnt;
	}
	
	public int getFireCnt()
	{
		return fireCnt;
	}
	
	public void setIsOnTarget(bool isOn)
	{
		isOnTarget = isOn;
	}
	
	public bool getIsOnTarget()
	{
		return isOnTarget;
	}
	
	public int getMaxFireCnt()
	{
		return max_fire;
	}
}
