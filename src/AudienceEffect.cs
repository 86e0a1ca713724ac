/*
 * Shows an animated audience effect only in audience mode. Outside that mode, Start hides the
 * renderer and deactivates the flag and camera-flash objects found by name. Update does nothing
 * until set_update(true). It then cycles a 30-frame texture sequence at 30 frames per second, and
 * for the SHO_, ARC and CAN games it loads the current frame either from the asset bundle or from
 * Resources, depending on Util_Setting.Is_Google_Maket.
 */
using UnityEngine;

public class AudienceEffect : MonoBehaviour {
    private float startTime;
	private bool isupdate=false;
	int latestindex =-1;
	
	public AudienceEffect ()
	{
	}

	// Use this for initialization
	void Start () {
		if(BaseGame.gameMode != (int)EGameMode.AUDIENCEMODE){
			renderer.enabled = false;
		
			string[] _s= { 
				"sho_camera_flash_point",
				"sho_flag_point",
				"arc_flag_point",
				"arc_camera_flash_point",
					"can_flag_point",
					"can_camera_flash_point",
				};

			// GameObject.Find returns only active objects, and names that are not found are
			// skipped.
			for(int i=0;i<_s.Length;i++){
				GameObject _user=GameObject.Find(_s[i]);
				if(_user != null){
					_user.SetActiveRecursively(false);
				}
			}
		}
	}
	
	public void set_update(bool _isupdate){
		this.isupdate=_isupdate;
	}
	
	// Update is called once per frame
	void Update () {
		if(isupdate==false)
			return;

		bool isEffectAsset = false;
		string effectFileName = string.Empty;
		if (BaseGame.gameMode == (int)EGameMode.AUDIENCEMODE) {			
			if(Util_Setting.Is_Google_Maket()){
				isEffectAsset = true;
				effectFileName = "chr_opex2_0";
			}else{
				effectFileName = "Effect/doubletrap/chr_opex2_0";
			}
		}
		else {
			// Leaving audience mode at run time hides the renderer again on the next frame.
			renderer.enabled = false;
			return;
		}

		if(BaseGame.gameIndex==(int)EGameIndex.SHO_){
			if(renderer.enabled == false)
				return;
			
			// A start time of zero means "not yet started", so the animation clock begins on the
			// first frame that reaches this point.
			if (this.startTime == 0f) {
				this.startTime = Time.time;
			}
			
			// Elapsed seconds times 30 gives a frame count that wraps to 1..30. For example, 1.5 s
			// gives 45, 45 % 30 + 1 = 16, suffix "16"; 0.1 s gives 3, then 4, suffix "04".
			int _index = (int)((Time.time - this.startTime) * 30);
			int _nowfram=_index%30+1;
			
			if(_nowfram!=latestindex){
				// Frames below 10 are zero-padded so resource names always end in two digits.
				string _temp = (_nowfram<10)?"0" + _nowfram:""+_nowfram;
				
				if(Util_Setting.Is_Google_Maket()){
					if(isEffectAsset){	
						renderer.material.mainTexture = AssetBundleManager._assetBundle.Load(effectFileName+_temp, typeof(Texture2D)) as Texture2D  ;
					}else{
						renderer.material.mainTexture = (Texture2D)Resources.Load(effectFileName+_temp);
					}
				}else{
					renderer.material.mainTexture = (Texture2D)Resources.Load(effectFileName+_temp);
				}
			}
		}
		else if(BaseGame.gameIndex==(int)EGameIndex.ARC || BaseGame.gameIndex==(int)EGameIndex.CAN){
			if(renderer.enabled == false)
				return;
			
			if (this.startTime == 0f) {
				this.startTime = Time.time;
			}
			
			int index = (int)((Time.time - this.startTime) * 30);
			
			int _nowfram=index%30+1;

			if(_nowfram!=latestindex){
				string _temp = (_nowfram<10)?"0" + _nowfram:""+_nowfram;
				if(Util_Setting.Is_Google_Maket()){
					if(isEffectAsset){
						renderer.material.mainTexture = AssetBundleManager._assetBundle.Load(effectFileName+_temp, typeof(Texture2D)) as Texture2D ; 	
					}else{
						renderer.material.mainTexture = (Texture2D)Resources.Load(effectFileName+_temp);
					}
				}else{
					renderer.material.mainTexture = (Texture2D)Resources.Load(effectFileName+_temp);
				}
			}
		}
	}
}
