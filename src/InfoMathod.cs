/*
 * Stores loose points and scalars. BetweenPointToInclination returns the slope dz/dx between two
 * points in the XZ plane; for example (0,_,0) to (2,_,4) gives 2, and equal x values give a float
 * division by zero.
 */
using UnityEngine;

public class InfoMathod{
	
	public Vector3 pos0;
	public Vector3 pos1;
	public Vector3 pos2;
	public Vector3 posA;
    public float x;
    public float y;
    public float a;
	
	public Vector3 Pos1
	{
		get { return pos1; }
		set { pos1 = value; }
	}
	
    public Vector3 Pos2
    {
        get { return pos2; }
        set { pos2 = value; }
    }
	
	
	public static float BetweenPointToInclination(Vector3 pos1, Vector3 pos2){
		float  a =(pos2.z - pos1.z) /(pos2.x - pos1.x);
		return a;
	}		
}
