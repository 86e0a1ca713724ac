/*
 * Destroys its game object once about two seconds of fixed-step time have accumulated since Start.
 */
using UnityEngine;

public class ArcArrow : MonoBehaviour {

    float m_Elapse;

	// Use this for initialization
    void Start() {
        m_Elapse = 0.0f;
	}
	
    void FixedUpdate()
    {
        m_Elapse += Time.deltaTime;

        if (m_Elapse >= 2.0f) {
            Debug.Log("Destroy is Bullet");
            Destroy(gameObject);
        }
    }
}
