/*
 * Sets up the stadium backdrop for a scene. Local_Awake must run before Local_Start, because
 * Local_Start uses the objects it finds. Local_Start picks a crowd type into BaseGame.standType
 * and a sky type from the device's current hour. It then swaps sky and cloud textures, toggles
 * night lights, camera flashes and flags, and attaches obj_standeffect with the crowd type. In
 * single mode on the two sprint levels and the triple level, it also attaches and starts
 * obj_railcam.
 */
using UnityEngine;

public class obj_background : MonoBehaviour {

	private CM_GROUNDTYPE m_groundType;

	private GameObject obj_railcam;
	private GameObject obj_flag_point;
	private GameObject obj_night_light;
	private GameObject obj_camera_flash_point;
	private GameObject obj_standeffect;
	private GameObject obj_hide;
	
	public void Local_Awake ()
	{
		obj_standeffect = GameObject.Find("bg_star_people");

		// The triple level names its rail camera obj_railcam001; all others use obj_railcam.
		if (Application.loadedLevelName == "Athletics_triple") {
			obj_railcam = GameObject.Find("obj_railcam001");	
		} else {		
			obj_railcam = GameObject.Find("obj_railcam");
		}
		obj_flag_point  = GameObject.Find("flag_point");
		obj_night_light = GameObject.Find("night_light");
		obj_camera_flash_point = GameObject.Find("camera_flash_point");
	}

	public void Local_Start ()
	{
		// 관중석 crowd S,L,N 
		BaseGame.standType = (STARDIUM_STAND)Random.Range(0,3);

		if (Application.loadedLevelName == "menu_main") {
			BaseGame.standType = 0; // none
		}else if( BaseGame.gameMode == 1){
			if( BaseGame.standType == STARDIUM_STAND.NULL ){ BaseGame.standType = STARDIUM_STAND.LARGE; }
		}else{
			BaseGame.standType = 0; // none
		}
		
		int _time = System.DateTime.Now.Hour;
		// Hours 0 to 7 and 20 to 23 give night, and 17 to 19 give orange. Other hours give gray
		// one time in seven (Random.Range(0, 7) == 0) and day otherwise.
		if( _time <= 7 || _time >= 20 ) {
			m_groundType = CM_GROUNDTYPE.NIGHT;	
		} else if( _time >= 17 && _time <= 19 ) {
			m_groundType = CM_GROUNDTYPE.ORANGE;
		} else {
			if( Random.Range(0, 7) == 0 ) {
				m_groundType = CM_GROUNDTYPE.GRAY;
			} else {
				m_groundType = CM_GROUNDTYPE.DAY;
			}
		}
		GameObject _cgameobject;
		Texture2D _texture,_texture2;
		
		string[] _skyTextureName = { "bg_sky_blue" , "bg_sky_night" , "bg_sky_gray" , "bg_sky_orange" }; 
		// The sky name is chosen by the ground type's integer value, and the cloud texture is the
		// same name with _cloud appended.
		string _strResorceSky = "texture/stardium/" + _skyTextureName[(int)m_groundType];
		string _strResorceCloud = "texture/stardium/" + _skyTextureName[(int)m_groundType] + "_cloud";
		
		_texture = (Texture2D)Resources.Load(_strResorceSky);
		_texture2 = (Texture2D)Resources.Load(_strResorceCloud);
		
		
		_cgameobject = GameObject.Find("sky");
		
		// Day keeps the textures already in the scene. Other types replace the sky and
		// sky_cloud_01 to sky_cloud_08.
		if( m_groundType != CM_GROUNDTYPE.DAY ){
			_cgameobject.renderer.material.mainTexture = _texture;
			for( int _rcnt = 1; _rcnt < 9; _rcnt ++){
				_cgameobject = GameObject.Find("sky_cloud_0" + _rcnt);
				_cgameobject.renderer.material.mainTexture = _texture2;
			}
		}
		
		switch(m_groundType) {
		case CM_GROUNDTYPE.NIGHT : // 야간
			// At night the stadium lights turn on only in single mode, and camera flashes only
			// when a crowd is present.
			if( BaseGame.gameMode == 1){
				obj_night_light.SetActiveRecursively(true);
			}
			
			if(BaseGame.standType != STARDIUM_STAND.NULL ){
				obj_camera_flash_point.SetActiveRecursively(true);
			}else{
				obj_camera_flash_point.SetActiveRecursively(false);
			}
			break;
		case CM_GROUNDTYPE.DAY : // 주간
		case CM_GROUNDTYPE.GRAY : // 날씨 흐림	
		case CM_GROUNDTYPE.ORANGE :
			obj_night_light.SetActiveRecursively(false);
			obj_camera_flash_point.SetActiveRecursively(false);
				
			break;
		}
		
		// Attaches the crowd animator and hands it the chosen crowd type by message so it can load
		// its frames.
		obj_standeffect.AddComponent("obj_standeffect");
		obj_standeffect.SendMessage("Set_standType",BaseGame.standType);
		
		// add object
		if (BaseGame.standType == STARDIUM_STAND.NULL){	
			Util.Set_3dSoundPlay(false);
			Set_standFlag_Active(false);
			obj_flag_point.SetActiveRecursively(false);
		} else {
			Util.Set_3dSoundPlay(true);
			Set_standFlag_Active(true);
			Display_Util.Set_standFlag_RamdomSpeed();	
			obj_flag_point.SetActiveRecursively(true);		
		}

		if(BaseGame.gameMode == 1){ // single
			if (Application.loadedLevelName == "Athletics_100" ||
				Application.loadedLevelName == "Athletics_110" ||
				Application.loadedLevelName == "Athletics_triple") {
				obj_railcam.AddComponent("obj_railcam");
				obj_railcam.SendMessage("Init_railcamera");
			}
		}
	}
	
	/// <summary>
	/// Re-runs the rail camera's initialisation in single mode, which picks the current leader
	/// again.
	/// </summary>
	public void Set_ReStringRailCamera()
	{
		if(BaseGame.gameMode == 1){ // single
			obj_railcam.SendMessage("Init_railcamera");
		}
	}
	
	public void Set_standFlag_Active(bool _active)
	{
		GameObject flagEffectPrefab = GameObject.Find("flag_point_stand");
		if(flagEffectPrefab != null) {
			flagEffectPrefab.SetActiveRecursively(_active);
		}
	}
}
