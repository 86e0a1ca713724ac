/*
 * Spins its object clockwise about Z at 180 degrees per second while m_ismove is set, which Start
 * turns on.
 */
using UnityEngine;

public class Loading_move : MonoBehaviour {

	public bool m_ismove;
	
	void Start () {
		Set_isMove(true);
	}

	public void Set_isMove(bool _istrue)
	{
		m_ismove = _istrue;
	}
	
	void Update () {
		if( m_ismove ){
			float _angle = transform.rotation.z + (Time.time * 2.0f) * 90.0f;
			transform.rotation = Quaternion.Euler(0,0,-_angle);
		}
	}
	
}
