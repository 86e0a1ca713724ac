/*
 * Draws a 0.25-radius wire sphere gizmo at this object's position in gizmos_color.
 */
using UnityEngine;

public class LookPoint : MonoBehaviour {
	public Color gizmos_color = Color.cyan;
	
	public Color Gizmos_color
	{
		get { return gizmos_color; }
		set { gizmos_color = value; }
	}
	
	void OnDrawGizmos () {
		Gizmos.color = gizmos_color;
		Gizmos.DrawWireSphere (transform.position, 0.25f);
	}		
}
