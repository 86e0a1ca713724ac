/*
 * Runs the in-game pause menu. Pausing saves Time.timeScale and sets it to 0, and resuming or
 * leaving for the main menu restores the saved value. Start loads the save and sets the sound,
 * vibration and guide toggles from it. Each toggle handler flips one saved flag and saves at once.
 */
using UnityEngine;

public class dt_control : MonoBehaviour {
	private float saveTime;
	
	private GameSaveLoad m_saveload;
	public UIButton pauseButton;
	
	#region Start_Update
	// Use this for initialization
	void Start () {
		BaseGame.isPause = false;
		m_saveload = GameSaveLoad.instance;
		
		m_saveload.Load();
		
		GameObject pauso_panel = GameObject.Find("UI_Pause_Prefab");
		// sound fx
		fine_setValue(pauso_panel, "03_soundFx", m_saveload.Get_Data().issoundfx);
		// viration
		fine_setValue(pauso_panel, "04_vibration", m_saveload.Get_Data().isvibration);
		// guide ui
		fine_setValue(pauso_panel, "05_guideui", m_saveload.Get_Data().isguide);
	}
	#endregion
	
	#region user interface
	// continue plal
	public void set_continue() {
		BaseGame.isPause = false;
		// Restores the scale only while it is 0, using the value that set_pause saved.
		if (Time.timeScale == 0.0f)
			Time.timeScale = saveTime;
				
		ObjectTools.panelBringInForward("UI_Game_Prefab");
		ObjectTools.panelBringInForward("UI_Button_Prefab");
		ObjectTools.panelDismissBack("UI_Pause_Prefab");
	}
	// main menu iamge button
	public void set_menu() {
		// Time.timeScale carries over between scenes, so it is restored before loading.
		if (Time.timeScale == 0.0f)
			Time.timeScale = saveTime;
		
		Util.Set_LoadLevel("menu_main");
	}
	
	// play pause click
	public void set_pause() {
		// Each call flips the pause state, showing or hiding the pause panel.
		BaseGame.isPause = !BaseGame.isPause;
		if (BaseGame.isPause) {
			saveTime = Time.timeScale;
			Time.timeScale = 0.0f;
			
			ObjectTools.panelBringInForward("UI_Pause_Prefab");
		} else {
			Time.timeScale = saveTime;
			
			ObjectTools.panelDismissBack("UI_Pause_Prefab");
		}
	}
	
	// change svae data
	public void set_soundFx() {
		m_saveload.Get_Data().issoundfx = (m_saveload.Get_Data().issoundfx)? false : true;
		m_saveload.Save();
	}
	public void set_vibration() {
		m_saveload.Get_Data().isvibration = (m_saveload.Get_Data().isvibration)? false : true;
		m_saveload.Save();
	}
	public void set_guideui() {
		m_saveload.Get_Data().isguide = (m_saveload.Get_Data().isguide)? false : true;
		m_saveload.Save();
	}
	private void fine_setValue(GameObject root, string objectName, bool _isvalue) {
		// A true setting maps to toggle state 0 and a false one to state 1.
		int value = (_isvalue)? 0 : 1;
		
		GameObject so = ObjectTools.findChild(root, objectName);
		UIStateToggleBtn sot = (UIStateToggleBtn)so.GetComponent("UIStateToggleBtn");
		sot.SetState(value);
	}
	#endregion
}
