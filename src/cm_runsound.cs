/*
 * Plays sounds on request: Play_RunSound plays one of two footstep clips only when this object is
 * the local player's body, and Play_KayakSound plays the kayak lean clip offset by the index.
 */
using UnityEngine;

public class cm_runsound : MonoBehaviour {

	GameObject myobj ;
	// Use this for initialization
	void Start () {
		
		if(BaseGame.sound==null)
		{
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		myobj = gameObject;
	
	}
	
	public void Play_RunSound(int _soundindex)
	{
		if(myobj == BaseGame.humanObj[BaseGame.myLineNumber]._body)
		{
			if(_soundindex==0)
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_ATH_FOOT1,false);
			else
				BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_ATH_FOOT2,false);
		}
	}
	
	public void Play_KayakSound(int _soundindex)
	{

		BaseGame.sound.Play_Sound((CM_SOUND)(CM_SOUND.SFX_KYK_LEAN1 + _soundindex),false);
		
	}
}
