using UnityEngine;

/// <summary>
/// Editor-only magenta wire sphere marking a move point.
/// </summary>
public class MovePoint : MonoBehaviour {
	public Color Color = Color.magenta;
	
	void OnDrawGizmos () {
		Gizmos.color = Color;
		Gizmos.DrawWireSphere (transform.position, 0.25f);
	}		
}
