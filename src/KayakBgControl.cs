/*
 * Loads four looping water-offset clips onto the water object at start. Water_ChangeAni then
 * cross-fades to the clip for a speed step from 0 to 3, and ignores any other value or a missing
 * water object.
 */
using UnityEngine;

public class KayakBgControl : MonoBehaviour {

	/* Change Animation - BG */

	public	GameObject	_can_water;

	// Use this for initialization
	void Start () {
		Water_AddAnimation();
	}

	void Water_AddAnimation()
	{
		if(_can_water == null)
			return;
		string[]	clipName = new string[]{"can_water_offset_01", "can_water_offset_02",
											"can_water_offset_03", "can_water_offset_04"};
		for( int i=0; i<clipName.Length; i++ )
			ObjectTools.AddAnymationClip(_can_water, "animation/kayak/bg/" + clipName[i], WrapMode.Loop);
	}
	public void Water_ChangeAni( int speed )
	{
		if(_can_water == null)	return;
		// 그래프에서의 Speed단계를 받아서, 해당 애니매이션 Clip으로 전환한다
		switch( speed ) 
		{
			case 0: _can_water.animation.CrossFade("can_water_offset_01");	break;
			case 1:	_can_water.animation.CrossFade("can_water_offset_02");	break;
			case 2:	_can_water.animation.CrossFade("can_water_offset_03");	break;
			case 3:	_can_water.animation.CrossFade("can_water_offset_04");	break;
		}
	}
}
