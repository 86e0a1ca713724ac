/*
 * Holds a 2D shake offset that drains toward zero: SetShake loads a new amplitude, and each
 * GetShake call returns the step removed from each axis.
 */
using UnityEngine;

public class ArcShake
{	public const float	SHAKING_DELAY	= 0.1f;
	public Vector2		shaking			= Vector2.zero; //shake
	
	public
	ArcShake()
	{	Reset();	}
	
	public void
	Reset()
	{	shaking = Vector2.zero;	}
	
	void
	Dec( ref float source,  ref float inc )
	{
		// Moves at most 0.05 from source into inc per call; for example, 0.12 yields 0.05, 0.05
		// and then 0.02 over three calls.
		if ( source > 0.0f )
		{	if ( source >= 0.05f ){	source = source - 0.05f;	inc = inc + 0.05f;	}
			else 							{	inc = inc + source;					source = 0.0f;	}
		}
		else
		{	if ( source <= -0.05f ){	source = source + 0.05f;	inc = inc - 0.05f;	}
			else 						  {	inc = inc - source;					source = 0.0f;	}
		}
	}
	
	
	//floating to zero
	public Vector2
	GetShake()
	{
		Vector2	sh = Vector2.zero;
		
		Dec( ref shaking.x, ref sh.x );
		Dec( ref shaking.y, ref sh.y );
		
		return sh;
	}
	
	public void
	SetShake( Vector2 val )
	{	Reset();	shaking = val;	}
	
}
