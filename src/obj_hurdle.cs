using UnityEngine;

//육상 트리플 장애물(궤도별트리거에실장) 
//플레이어가 지나면 장애물 파괴
public class obj_hurdle : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		gameObject.animation.Play("hur_down");
		gameObject.collider.enabled = false;
	}
}
