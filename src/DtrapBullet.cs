/*
 * Destroys its own GameObject once two seconds of physics-step time have built up since Start.
 */
using UnityEngine;

public class DtrapBullet : MonoBehaviour {
	private float	m_Elapse;
	// Use this for initialization
	void Start ()
	{
		m_Elapse = 0.0f;
	}
	
	void FixedUpdate ()
	{
		m_Elapse += Time.deltaTime;
		if(m_Elapse >= 2.0f)
		{
			Debug.Log("Destroy is Bullet");
			Destroy(gameObject);
		}
	}
}
