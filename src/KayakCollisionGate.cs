/*
 * Trigger on one part of a gate, acting on entries by an object tagged canoe_body and branching on
 * its own object name. The success areas mark the gate as passed cleanly. A gate pole plays a
 * penalty sound and animation, records a crash, switches the camera by type and shows +2. The skip
 * area fires once until Init, updates the gate number and reports either a clean pass or +5. Init
 * clears the flags for a new run.
 */
using UnityEngine;

public class KayakCollisionGate : MonoBehaviour {
	
	public	GameObject	_parent;
	public	Type		type;
	public	int			_idx;
	
	KayakControl		_kayakControl;
	public	int			_clash_cnt;
	bool				_isSucc, _isSkip, _isCrash;
	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.Find ("KayakControl");
		_kayakControl = obj.GetComponent<KayakControl>();
	}
	
	public void Init()
	{
		_clash_cnt = 0;
		_isSkip = _isSucc = _isCrash = false;
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Once this object's skip area has fired, every later entry here is ignored until Init.
		if (this._isSkip) return;
		if( other.tag.Equals ("canoe_body"))
			this.SendCrashGate();
	}
	
	void SendCrashGate ()
	{
		if (name.Equals ("succ_area_lt") || name.Equals ("succ_area_rt")) {
			_isSucc = true;
			_kayakControl.SetGate_Succ(_idx, _isSucc);
		}  else if ( name.Equals ("can_gate_lt_01") || name.Equals ("can_gate_lt_02") || name.Equals ("can_gate_rt_01") || name.Equals ("can_gate_rt_02")  ) {
			PlaySound();
			PlayAnimation();
			_isCrash = true;
			// Counts every pole hit; only Init resets it.
			_clash_cnt++;
			_kayakControl.SetGate_Crash(_idx, _isCrash);
			_kayakControl.ChangeCamera(type);
            BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_KAYAK_SKIP, false);
            Display_Util.Show_FontUI("font_score_kayak","score_num","+2");
            Display_Util.Show_FontUI("font_card_yellow");
		} else if (name.Equals ("skip_area")) {
			if( _isSkip ) return;
			_isSkip = true;
			if (UIKayakMainMgmt._isCreate) 
				UIKayakMainMgmt.SetGateNumber(_idx +1);
			_kayakControl.SetGate_Skip(_idx, _isSkip);
			// Checked after SetGate_Skip, so any success-area entry earlier in this pass has
			// already been recorded.
			if( _kayakControl.IsSuccess(_idx) == true )
                BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_KAYAK_PASS, false);
			else
            {
                BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_KAYAK_SKIP, false);
                Display_Util.Show_FontUI("font_score_kayak","score_num","+5");
                Display_Util.Show_FontUI("font_card_red");
            }
		}
	}
	
	void PlaySound ()
	{
		switch( this.type ) {
		case Type.GATE_LT_01 :
		case Type.GATE_LT_02 :
		case Type.GATE_RT_01 :
		case Type.GATE_RT_02 :
            BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_KAYAK_PENALTY, false);
			break;
		case Type.WALL_L :
		case Type.WALL_R :
            BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_KAYAK_WALL, false);
			break;
		}
	}
	
	void PlayAnimation ()
	{
		switch (type) 
		{
		case Type.GATE_LT_01 :
			_parent.animation.CrossFade("can_gate_lt_01");
			break;
		case Type.GATE_LT_02 :
			_parent.animation.CrossFade("can_gate_lt_02");
			break;
		case Type.GATE_RT_01 :
			_parent.animation.CrossFade("can_gate_rt_01");
			break;
		case Type.GATE_RT_02 :
			_parent.animation.CrossFade("can_gate_rt_02");
			break;
			
		}
	}
}
