/*
 * Slides a rail camera along Z to follow the runner who was furthest ahead when Init_railcamera
 * last ran. X and Y are left alone.
 */
using UnityEngine;

// 육상 레일 카메라 

public class obj_railcam : MonoBehaviour {

	private Transform target;
	private bool isUpdate;
	private float cameraGapz = 1.0f;
	
	
	/// <summary>
	/// Triple (gameIndex 2) places the camera 1 unit behind the target in Z; other games place it 1
	/// unit ahead. The target is chosen only here, so a change of leader needs another call.
	/// </summary>
	public void Init_railcamera()
	{
		if(BaseGame.gameIndex == 2){ //triple
			cameraGapz = -1.0f;
		}
		else{
			cameraGapz = 1.0f;
		}
		isUpdate = true;
		target = Get_FirstPlayerTranform();
	}

	/// <summary>
	/// Picks the body with the largest Z; a tie keeps the lower lane. If every Z is -100 or below,
	/// lane 0 is returned.
	/// </summary>
	public Transform Get_FirstPlayerTranform()
	{
		int Line = 0;
		float max_vector = -100;
		float _target = 0;
		for(int i = 0; i < BaseGame.playerMaxCout; i++ )
		{
			_target = BaseGame.humanObj[i]._body.GetComponent<Transform>().position.z;
			if(max_vector < _target) {
				Line = i;
				max_vector = _target;
			}
		}
		return BaseGame.humanObj[Line]._body.GetComponent<Transform>();
	}
	
	/// <summary>
	/// Moves in LateUpdate so it reads the target's position after it has moved this frame.
	/// </summary>
	void LateUpdate() {

		if(!isUpdate || transform == null || target == null) {
			return;
		}
		transform.position = new Vector3(transform.position.x, transform.position.y , 
			target.transform.position.z + cameraGapz);

	}
}
