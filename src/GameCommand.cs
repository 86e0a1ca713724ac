/*
 * Holds a command's two integer type codes, float parameter and delay time, with the accrued time
 * counter starting at zero.
 */
using UnityEngine;


public class GameCommand
{
	public		int			MainType;
	public		int			SubType;
	public		float		Parameter;
	
	public		float		DelayTime;									// 딜레이 타임 후 커멘드는 실행된다.
	public		float		AccrueTime;									// 흐른 시간.
	
	public GameCommand( int mainType, int subType, float parameter, float delayTime )
	{
		MainType	= mainType;
		SubType 	= subType;
		Parameter 	= parameter;
		
		DelayTime	= delayTime;
		
		AccrueTime = 0.0f;
	}
}
