/*
 * Runs the in-game pause panel and its option toggles. Start wires the pause button and each panel
 * button to methods on this script by name, and syncs the toggles with the saved data held by
 * GameSaveLoad. set_pause stores Time.timeScale in saveTime, freezes time and hides the HUD chosen
 * by BaseGame.gameIndex. set_continue restores both, and go_menu restores time before leaving the
 * scene. Button handlers share the brnPressed flag through PressBtn, so a second press within
 * about 34 frames of the first is ignored.
 */
using UnityEngine;
using System.Collections;

public class cm_pause : MonoBehaviour
{
	/// <summary>
	/// Time scale captured by set_pause just before it sets 0. set_continue and go_menu put it
	/// back, so they restore the right value only after a set_pause has run.
	/// </summary>
	private float saveTime;			// 시간 저장
	private GameSaveLoad m_saveload;

	/// <summary>
	/// Popup chosen in set_menu. set_ok and set_cancel act on this same id, so set_menu has to run
	/// before either of them.
	/// </summary>
	private POPUP_ID m_slectpopup;
	
	/// <summary>
	/// Filled in Start only for gameIndex 7 and 8 and stays null otherwise, which the
	/// SetActiveRecursively helpers check before use.
	/// </summary>
	private GameObject UI_Rankers_Prefab_Object = null;
    private GameObject UI_Arc_Main_Prefab_Object		= null;
	private GameObject UI_Dtrap_Main_Prefab_Object		= null;
	/// <summary>
	/// First object named button_pause in the scene, found in Start. It is hidden on pause and
	/// shown again by EnablePauseBtn.
	/// </summary>
	UIButton pauseButton = null;
	
	/// <summary>
	/// Debounce flag shared by the button handlers through PressBtn and cleared by EnablePressed.
	/// </summary>
	private bool brnPressed = false;
	
	/// <summary>
	/// Option panel atlases, loaded in set_pause and released in set_continue and go_menu.
	/// </summary>
	private string[] _materialPaths = new string[] {
		"Sprite Atlases/Option/option 0",
		"Sprite Atlases/Option/option 1 - 16bit",
		"Sprite Atlases/Option/option 2"
	};
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so timeScale is forced back to 1 first; at 0 the wait
	/// would never finish. After half a second the pause button is shown again.
	/// </summary>
	IEnumerator EnablePauseBtn() {
		if (Time.timeScale <= 0f) {
			Time.timeScale = 1f;	
		}
		yield return new WaitForSeconds(0.5f);
		if (pauseButton != null) {
			pauseButton.Hide(false);	
		}
	}
	
	/// <summary>
	/// Clears brnPressed after 34 end-of-frame waits. These waits still advance while timeScale is
	/// 0, so the guard lifts even during a pause.
	/// </summary>
	IEnumerator EnablePressed()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        brnPressed = false;
        yield return null;
	}

    /// <summary>
    /// Returns false on the first press, sets the flag and starts the reset coroutine. Returns true
    /// while the flag is set, and handlers then return early. For two taps three frames apart, the
    /// first runs and the second is dropped.
    /// </summary>
    bool PressBtn()
    {
		if(brnPressed == false)
		{
			brnPressed = true;
			StartCoroutine(EnablePressed());
			return false;
		}
		
        return true;
    }
	
	/// <summary>
	/// On each repaint, if the game is not paused but time is stopped, time restarts at 1 and the
	/// pause button is hidden.
	/// </summary>
	void OnGUI() {
		if (Event.current.type == EventType.Repaint) {
			if (!BaseGame.isPause && Time.timeScale == 0f) {
				Time.timeScale = 1f;
				pauseButton.Hide(true);
			}
		}
	}

	void Start()
	{
		BaseGame.isPause = false;
		m_saveload = GameSaveLoad.instance;

        if (BaseGame.sound == null)
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

        /*value*/
		Set_ValueChange();

		/*button on method*/
        Set_MethodToInvoke();

		UIButton pauseBtn = null;
		GameObject obj = null;
		// pauseButton comes from a scene-wide search, independent of the per-game parent chosen
		// below.
		obj = GameObject.Find("button_pause");
		if (obj != null) pauseButton = obj.GetComponent<UIButton>();
		
        // Games 8 and 7 each have their own main prefab and also cache the rankers and main
        // objects for the pause helpers. Every other game uses UI_Game_Prefab.
        switch (BaseGame.gameIndex)
        {
			case 8: {
				obj = GameObject.Find("UI_Arc_Main_Prefab");
				
				UI_Rankers_Prefab_Object = GameObject.Find("UI_Rankers_Prefab");
				UI_Arc_Main_Prefab_Object = GameObject.Find("UI_Arc_Main_Prefab");
				break;
			}
            case 7:
            {
                 obj = GameObject.Find("UI_Dtrap_Main_Prefab");
				 
				 UI_Rankers_Prefab_Object = GameObject.Find("UI_Rankers_Prefab");
				 UI_Dtrap_Main_Prefab_Object = GameObject.Find("UI_Dtrap_Main_Prefab");
				break;
            }
            default:
            {
                obj = GameObject.Find("UI_Game_Prefab");
                break;
            }
        }

		// Prefers the button_pause child of the chosen prefab. If that prefab is absent, the
		// scene-wide button_pause is wired to set_pause instead.
		if(obj != null)
		{
			pauseBtn = ObjectTools.findChild(obj, "button_pause").GetComponent<UIButton>();
            pauseBtn.scriptWithMethodToInvoke = this;
			pauseBtn.methodToInvoke = "set_pause";
		}
		else
		{
			obj = GameObject.Find("button_pause");
			if(obj != null)
			{
				pauseBtn = obj.GetComponent<UIButton>();
		        pauseBtn.scriptWithMethodToInvoke = this;
				pauseBtn.methodToInvoke = "set_pause";
			}
		}
	}

	/// <summary>
	/// Turns the rankers and archery main UI off on pause and back on at continue. Null objects are
	/// skipped.
	/// </summary>
	public void ARCHERY_PAUSE_SetActiveRecursively(bool enable)
    {
		if(UI_Rankers_Prefab_Object != null) UI_Rankers_Prefab_Object.SetActiveRecursively(enable);
		if(UI_Arc_Main_Prefab_Object != null) UI_Arc_Main_Prefab_Object.SetActiveRecursively(enable);
	}
	
	public void TRAP_PAUSE_SetActiveRecursively(bool enable)
    {
		if(UI_Rankers_Prefab_Object != null) UI_Rankers_Prefab_Object.SetActiveRecursively(enable);
		if(UI_Dtrap_Main_Prefab_Object != null) UI_Dtrap_Main_Prefab_Object.SetActiveRecursively(enable);
    }

    /// <summary>
    /// OptionUnload runs whenever this object is destroyed, including when the scene changes.
    /// </summary>
    void OnDestroy()
    {
		MenuLoader.OptionUnload ();
    }
    
	void TextureLoaded()
	{
	}
	
	/// <summary>
	/// Swaps the guide and tilt toggles for their disabled copies and sets those copies to the
	/// saved values, so the settings are shown but cannot be changed here.
	/// </summary>
	void DisableOptBtn(){
		UIStateToggleBtn toggle = null;
		
		GameObject obj = GameObject.Find("UI_Pause_Prefab");
		toggle = ObjectTools.findChild(obj, "05_guideui").GetComponent<UIStateToggleBtn>();
		toggle.Hide(true);
		toggle = ObjectTools.findChild(obj, "06_tilt").GetComponent<UIStateToggleBtn>();
		toggle.Hide(true);
		toggle = ObjectTools.findChild(obj, "05_guideui_disabled").GetComponent<UIStateToggleBtn>();
		toggle.Hide(false);
		toggle = ObjectTools.findChild(obj, "06_tilt_disabled").GetComponent<UIStateToggleBtn>();
		toggle.Hide(false);
		
		fine_setValue(obj, "05_guideui_disabled", m_saveload.Get_Data().isguide);
		fine_setValue(obj, "06_tilt_disabled", m_saveload.Get_Data().istilt);
	}
	
	/// <summary>
	/// In the GAME menu the disabled copies are shown. Elsewhere the disabled copies are hidden and
	/// the live toggles show the saved values.
	/// </summary>
	void UpdateBtn(){
		UIStateToggleBtn toggle = null;
		
		GameObject obj = GameObject.Find("UI_Pause_Prefab");
		if(BaseMenu.menuIndex == CM_MENU.GAME)
		{
			DisableOptBtn();
		}
		else
		{
			toggle = ObjectTools.findChild(obj, "05_guideui_disabled").GetComponent<UIStateToggleBtn>();
			toggle.Hide(true);
			toggle = ObjectTools.findChild(obj, "06_tilt_disabled").GetComponent<UIStateToggleBtn>();
			toggle.Hide(true);
			
			fine_setValue(obj, "05_guideui", m_saveload.Get_Data().isguide);
			fine_setValue(obj, "06_tilt", m_saveload.Get_Data().istilt);
		}
	}
	
	/// <summary>
	/// Syncs the toggles with saved data. It is public because cm_pause_popup calls it by name
	/// after a language change. The language toggle uses the saved language index directly as its
	/// state.
	/// </summary>
	public void Set_ValueChange()
	{
		UIStateToggleBtn toggle = null;
		
		GameObject obj = GameObject.Find("UI_Pause_Prefab");
		fine_setValue(obj, "03_soundFx", m_saveload.Get_Data().issoundfx);
		fine_setValue(obj, "04_vibration", m_saveload.Get_Data().isvibration);
		// Guide and tilt toggles are refreshed here only in the menu_main scene.
		if(Application.loadedLevelName == "menu_main")
			UpdateBtn();
		
		toggle = ObjectTools.findChild(obj, "00_language").GetComponent<UIStateToggleBtn>();
		toggle.SetState(m_saveload.Get_Data().language);
	}
	
	void Set_MethodToInvoke()
	{
		UIButton p_btn = null;
		UIStateToggleBtn t_btn = null;
		
		GameObject root = GameObject.Find("UI_Pause_Prefab");
		GameObject obj;
		// toggle and toggleInvoke are parallel arrays, as are obj_Array and invoke_Array: entry i
		// of a name array is wired to entry i of its method array. 08_close maps to set_continue,
		// so closing the panel acts like continuing.
		string[] toggle = new string[] {
			"03_soundFx", "04_vibration", "05_guideui", "06_tilt"
		};
		string[] toggleInvoke = new string[] {
			"set_soundFx", "set_vibration", "set_guideui", "set_tilt"
		};
		string[] obj_Array = new string[] {
			"07_btn_language", "09_continue", "09_menu", "09_help", "08_close", "quit_ok_btn", "quit_cancel_btn"
		};
		string[] invoke_Array = new string[] {
			"set_language", "set_continue", "set_menu", "set_help", "set_continue", "set_ok", "set_cancel"
		};
		
		
		// Toggles that cannot be found are skipped.
		for(int i = 0; i < toggle.Length; i++)
		{
			obj = ObjectTools.findChild(root, toggle[i]);
			if(obj != null)
			{
				t_btn = obj.GetComponent<UIStateToggleBtn>();
				t_btn.scriptWithMethodToInvoke = this;
				t_btn.methodToInvoke = toggleInvoke[i];
			}
		}
		
		// The option scene wires only the language button (index 0) and the help button (index 3).
		if(Application.loadedLevelName == "menu_option"){
			p_btn = ObjectTools.findChild(root, obj_Array[0]).GetComponent<UIButton>();
			p_btn.scriptWithMethodToInvoke = this;
			p_btn.methodToInvoke = invoke_Array[0];
			
			p_btn = ObjectTools.findChild(root, obj_Array[3]).GetComponent<UIButton>();
			p_btn.scriptWithMethodToInvoke = this;
			p_btn.methodToInvoke = invoke_Array[3];
		}
		else{
			for(int i = 0; i < obj_Array.Length; i++)
			{
				obj = ObjectTools.findChild(root, obj_Array[i]);
				if(obj != null)
				{
					p_btn = obj.GetComponent<UIButton>();
					p_btn.scriptWithMethodToInvoke = this;
					p_btn.methodToInvoke = invoke_Array[i];
				}
			}
		}
	}

	public void set_pause()
	{
		BaseQuest.instance().ShowMission(false);
		
		pauseButton.Hide(true);
		
		DisableOptBtn();
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		BaseGame.isPause = true;
		
		// The current scale is saved before it is set to zero so set_continue can restore it; a
		// scale of 1.0 comes back as 1.0.
		saveTime = Time.timeScale;
		Time.timeScale = 0f;
		
		ObjectTools.panelBringInForward("UI_Pause_Prefab");
		MaterialLoader.Load(_materialPaths, gameObject, "TextureLoaded", 1f, false);

		// Each game hides its own HUD. Games 0–2 dismiss the guide, game and button panels, plus
		// the control panel when tilt is off. Games 3–5 switch the control UI and camera. Games 7
		// and 8 deactivate the cached objects. Game 6 dismisses the ranker and kayak panels.
		switch(BaseGame.gameIndex)
		{
			case 0:
			case 1:
			case 2:
			{
				Util.Set_3dSoundPlay(false);
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
				if(m_saveload.Get_Data().isguide) ObjectTools.panelDismissBack("game_guide");
				ObjectTools.panelDismissBack("UI_Game_Prefab");
				ObjectTools.panelDismissBack("UI_Button_Prefab");
				if(!m_saveload.Get_Data().istilt)
				ObjectTools.panelDismissBack("UI_Button_Control_Prefab");
				break;
			}
			case 3:
			case 4:
			case 5:
			{
				Util.Set_3dSoundPlay(false);
				SceneStageManager.GetInstance().ShowControlUI(3);
                iTweenCameraMgmt.GetInstance().SetActiveGuiPauseCamera(true);
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
				break;
			}
            case 7:
            {
				TRAP_PAUSE_SetActiveRecursively(false);
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
				break;
			}
				
			case 8:
			{
				ARCHERY_PAUSE_SetActiveRecursively(false);
				GameObject inputObj = GameObject.Find("Input Mgmt");
				if(inputObj)
					inputObj.GetComponent<InputMgmt>().Pause();
				
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
				break;
			}	
			case 6:
			{				
				ObjectTools.panelDismissBack("UI_Rankers_Prefab");
				ObjectTools.panelDismissBack("UI_Kayak_Main_Prefab");
				BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
				break;
			}
		}
		
		// Colliders on the disabled copies are switched off so those copies take no input.
		GameObject guideui = GameObject.Find("05_guideui_disabled");
        if (guideui != null)
            guideui.GetComponent<Collider>().enabled = false;
		GameObject tilt = GameObject.Find("06_tilt_disabled");
		if (tilt != null)
            tilt.GetComponent<Collider>().enabled = false;
	}

    public void set_continue()
    {
        // A debounced second press returns here without resuming.
        if (PressBtn()) return;

		BaseQuest.instance().ShowMission(true);

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        BaseGame.isPause = false;
		
		// Restores the scale only while time is still stopped, so a scale set elsewhere is kept.
		if(Time.timeScale == 0f)
			Time.timeScale = saveTime;
		ObjectTools.panelDismissBack("UI_Pause_Prefab");
		
		switch(BaseGame.gameIndex)
		{
			case 0:
			case 1:
			case 2:
				{
				    if (BaseGame.standType != STARDIUM_STAND.NULL)
						Util.Set_3dSoundPlay(true);
					// HUD panels come back only while the race is in one of these active states;
					// in any other state they stay dismissed. The guide and control panels follow
					// the current saved settings, which may have changed during the pause.
					if(Game_Data.state == GAME_STATE.GETSET ||
						Game_Data.state == GAME_STATE.GO ||
						Game_Data.state == GAME_STATE.RUN ||
						Game_Data.state == GAME_STATE.LOCK1 ||
						Game_Data.state == GAME_STATE.LOCK2 ||
						Game_Data.state == GAME_STATE.JUMP1 ||
						Game_Data.state == GAME_STATE.JUMP2 ||
						Game_Data.state == GAME_STATE.JUMP3)
					{
						if(m_saveload.Get_Data().isguide) ObjectTools.panelBringInForward("game_guide");
						else ObjectTools.panelDismissBack("game_guide");
						ObjectTools.panelBringInForward("UI_Game_Prefab");
						ObjectTools.panelBringInForward("UI_Button_Prefab");
						if(!m_saveload.Get_Data().istilt)
							ObjectTools.panelBringInForward("UI_Button_Control_Prefab");
						else ObjectTools.panelDismissBack("UI_Button_Control_Prefab");
					}
					break;
				}
			case 3:
			case 4:
			case 5:
				{
    			    if (BaseGame.gameMode == 1)
						Util.Set_3dSoundPlay(true);

					SceneStageManager.GetInstance().ShowControlUI(2);
					iTweenCameraMgmt.GetInstance().SetActiveGuiPauseCamera(false);
					break;
				}
            case 7:
            {
				TRAP_PAUSE_SetActiveRecursively(true);
				// Kept hidden here; EnablePauseBtn below shows it half a second later.
				pauseButton.Hide(true);
				break;
			}
				
			case 8:
			{
				ARCHERY_PAUSE_SetActiveRecursively(true);
				pauseButton.Hide(true);
				break;
			}
			case 6:
			{
				ObjectTools.panelBringInForward("UI_Rankers_Prefab");
				ObjectTools.panelBringInForward("UI_Kayak_Main_Prefab");
				break;
			}
		}
		menu_modeHelp.Close();
		MaterialLoader.Unload(_materialPaths, 0.1f);
		
		StartCoroutine(EnablePauseBtn());
		
        PressBtn();
    }

    void go_menu()
    {
		if(Time.timeScale == 0f)
			Time.timeScale = saveTime;
        // Games 3–5 leave through a stage manager command and return early, which skips the atlas
        // unload and scene load below. Game 7 resets its total score to 0 and then goes on to
        // both.
        switch (BaseGame.gameIndex)
        {
			case 3:
			case 4:
			case 5:
			{
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0.0f, 0.5f);
				return;
			}
            case 7:
            {
               UIDtrapMainMgmt.updateTotalScore(0);
                break;
			}
        }
		
		MaterialLoader.Unload(_materialPaths, 0.1f);
        Util.Set_LoadLevel("menu_main");
    }

    public void set_ok()
    {
		// Makes the same PopupMgmt call as set_menu, on the same popup id but with true instead of
		// false, and then leaves through go_menu.
		PopupMgmt.startMoveList(m_slectpopup, true);
		

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        go_menu();
    }

    public void set_cancel()
    {
		PopupMgmt.startMoveList(m_slectpopup, true);
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
    }

    public void set_menu()
    {
        if (PressBtn()) return;

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        
        // The popup depends on gameMode. The message uses key 4030 when gameMode is 1 or
        // isStaminainGame is set, and 4029 otherwise. The ok and no buttons route back to set_ok
        // and set_cancel.
        if (BaseGame.gameMode == 1) m_slectpopup = POPUP_ID.P_ID_PP_211;
		else m_slectpopup = POPUP_ID.P_ID_PP_311;
		
		PopupMgmt.setListData(m_slectpopup);
		if (BaseGame.gameMode == 1) PopupMgmt._text = LanguageManager.GetText(4, "4030");
		else if (BaseGame.isStaminainGame) PopupMgmt._text = LanguageManager.GetText(4, "4030");
		else PopupMgmt._text = LanguageManager.GetText(4, "4029");
		
		PopupMgmt.popup_title = Util.Get_GameViewName(BaseGame.gameIndex);
		PopupMgmt.popup_gameindex = BaseGame.gameIndex;
		PopupMgmt.AddButtonInputDelegate("ok", this, "set_ok");
		PopupMgmt.AddButtonInputDelegate("no", this, "set_cancel");
        PopupMgmt.startMoveList(m_slectpopup, false);
    }

    public void set_help()
    {
        if (PressBtn()) return;

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
        
		GameHelp.panelBringInForwardGameHelp();
        PressBtn();
    }

    public void set_soundFx()
    {
        // On a debounced press the toggle is set back to the saved value, so what it shows matches
        // the unchanged setting.
        if (PressBtn())
        {
            fine_setValue(GameObject.Find("UI_Pause_Prefab"), "03_soundFx", m_saveload.Get_Data().issoundfx);
            return;
        }
        
        GameObject root = GameObject.Find("UI_Pause_Prefab");

        // Flips the saved flag, shows it, writes it to storage and then switches sound output to
        // match.
        m_saveload.Get_Data().issoundfx = m_saveload.Get_Data().issoundfx == true ? false : true;
        fine_setValue(root, "03_soundFx", m_saveload.Get_Data().issoundfx);
        m_saveload.Save();

        if (m_saveload.Get_Data().issoundfx)
            BaseGame.sound.Play_SoundOn();
        else BaseGame.sound.Play_SoundOff();

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);

        PressBtn();
    }

    public void set_vibration()
    {
        // Follows the same pattern as set_soundFx, for vibration.
        if (PressBtn())
        {
            fine_setValue(GameObject.Find("UI_Pause_Prefab"), "04_vibration", m_saveload.Get_Data().isvibration);
            return;
        }
        
        GameObject root = GameObject.Find("UI_Pause_Prefab");

        m_saveload.Get_Data().isvibration = m_saveload.Get_Data().isvibration == true ? false : true;
        fine_setValue(root, "04_vibration", m_saveload.Get_Data().isvibration);
        m_saveload.Save();
		
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);

        PressBtn();
    }
    
	public void set_guideui()
    {
        // Follows the same pattern as set_soundFx, for the guide display.
        if (PressBtn())
        {
            fine_setValue(GameObject.Find("UI_Pause_Prefab"), "05_guideui", m_saveload.Get_Data().isguide);
            return;
        }
        
        GameObject root = GameObject.Find("UI_Pause_Prefab");

        m_saveload.Get_Data().isguide = m_saveload.Get_Data().isguide == true ? false : true;
        fine_setValue(root, "05_guideui", m_saveload.Get_Data().isguide);
        m_saveload.Save();

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);

        PressBtn();
    }
    
	public void set_tilt()
    {
        // Follows the same pattern as set_soundFx, for tilt control.
        if (PressBtn())
        {
            fine_setValue(GameObject.Find("UI_Pause_Prefab"), "06_tilt", m_saveload.Get_Data().istilt);
            return;
        }
        
        GameObject root = GameObject.Find("UI_Pause_Prefab");

        m_saveload.Get_Data().istilt = m_saveload.Get_Data().istilt == true ? false : true;
        fine_setValue(root, "06_tilt", m_saveload.Get_Data().istilt);
        m_saveload.Save();

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);

        PressBtn();
    }

    void fine_setValue(GameObject root, string objectName, bool _isvalue)
    {
		// Maps true to state 0 and false to state 1; for example, issoundfx set to true gives
		// SetState(0).
		int isCase = (_isvalue == true) ? 0 : 1;
		GameObject obj = ObjectTools.findChild(root, objectName);
		UIStateToggleBtn toggle = (UIStateToggleBtn)obj.GetComponent("UIStateToggleBtn");
		toggle.SetState(isCase);
    }

	public void set_language()
	{
        if (PressBtn()) return;
        
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		// Loads the language selector atlas before bringing in its popup. cm_pause_popup releases
		// the same path when it is destroyed.
		string[] materialPaths = new string[] {
			"Sprite Atlases/Language Selector/language selector 0"
		};
		MaterialLoader.Load(materialPaths, null, string.Empty, 0f, false);
		ObjectTools.panelBringInForward("UI_Language_popup");
		PressBtn();
	}
}
