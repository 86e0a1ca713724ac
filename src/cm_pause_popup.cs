/*
 * Runs the language selection popup. tempLanguage holds the pending choice, starting from the
 * saved language. Each language button sets its index and calls set_button_Start, which rewires
 * the buttons and redraws the selection. OK writes the choice to saved data, reloads localized
 * text and refreshes the current screen, while cancel reverts the choice and closes the popup.
 */
using UnityEngine;

public class cm_pause_popup : MonoBehaviour
{
	/// <summary>
	/// Pending language index from 0 to 7, matching the button order in set_button_Start.
	/// </summary>
	public int tempLanguage;
	private float saveTime;			// 시간 저장
	private GameSaveLoad m_saveload;
	
	void Start()
	{
		m_saveload = GameSaveLoad.instance;
		tempLanguage = m_saveload.Get_Data().language;
		
		if (BaseGame.sound == null)
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
			
		set_button_Start();
	}
	
	void OnDestroy()
	{
		// Releases the atlas that cm_pause.set_language loaded.
		string[] _materialPaths = new string[] {
			"Sprite Atlases/Language Selector/language selector 0"
		};
		MaterialLoader.Unload(_materialPaths, 0f);
    }
	
    void set_button_Start()
    {
		// Runs again after each change, rebinding the buttons as well. Only the button whose index
		// equals tempLanguage gets state 1. On Title only OK is wired, found by a scene-wide
		// search.
		if(Application.loadedLevelName != "Title")
		{
        UIButton 	p_btn 	= ObjectTools.findChild(gameObject, "10_btn_cancel").GetComponent<UIButton>();
        p_btn.scriptWithMethodToInvoke = this;
		p_btn.methodToInvoke = "set_btn_cancel";
		
		p_btn 	= ObjectTools.findChild(gameObject, "11_btn_ok").GetComponent<UIButton>();
        p_btn.scriptWithMethodToInvoke = this;
		p_btn.methodToInvoke = "set_btn_ok";
		}
		else{
			UIButton 	p_btn 	= GameObject.Find("11_btn_ok").GetComponent<UIButton>();
	        p_btn.scriptWithMethodToInvoke = this;
			p_btn.methodToInvoke = "set_btn_ok";
		}
		
		// The array index is the language number used by the set_btn_ handlers; for example,
		// 21_btn_eng at index 1 pairs with set_btn_eng, which sets 1.
		string[] obj_Array = new string[] {
			"20_btn_kor", "21_btn_eng", "22_btn_chn", "23_btn_jpn", "24_btn_fra", "25_btn_rus", "26_btn_esp", "27_btn_deu"
		};
		
		string[] invoke_Array = new string[] {
			"set_btn_kor", "set_btn_eng", "set_btn_chn", "set_btn_jpn", "set_btn_fra", "set_btn_rus", "set_btn_esp", "set_btn_deu"
		};
		
		UIStateToggleBtn t_btn;
		for(int i = 0; i < obj_Array.Length; i++)
		{
			t_btn = ObjectTools.findChild(gameObject, obj_Array[i]).GetComponent<UIStateToggleBtn>();
            t_btn.scriptWithMethodToInvoke = this;
			t_btn.methodToInvoke = invoke_Array[i];
			
			if(tempLanguage == i) t_btn.SetState(1);
			else t_btn.SetState(0);
		}
	}
	
	public void set_btn_deu()
	{
		tempLanguage = 7;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_eng()
	{
		tempLanguage = 1;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_kor()
	{
		tempLanguage = 0;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_chn()
	{
		tempLanguage = 2;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_esp()
	{
		tempLanguage = 6;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_jpn()
	{
		tempLanguage = 3;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_fra()
	{
		tempLanguage = 4;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_rus()
	{
		tempLanguage = 5;
		set_button_Start();
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_cancel()
	{
		// Reverts to the saved language and redraws before hiding, so reopening the popup shows
		// the saved choice.
		tempLanguage = m_saveload.Get_Data().language;
		set_button_Start();
	ObjectTools.panelDismissBack("UI_Language_popup");
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
	}
	
	public void set_btn_ok()
	{
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		ObjectTools.panelDismissBack("UI_Language_popup");
		// Stored as a byte; every index from 0 to 7 fits.
		m_saveload.Get_Data().language = (byte)tempLanguage;
		m_saveload.Save();
		
		if(Application.loadedLevelName == "Title")
		{
			Util_Language.instance.Clear_AllLocalization_Text();
			// Reloads the text tables for CM_TEXT values 0 through 6 in the new language.
			for( int i=0; i<7; i++ )
				Util_Language.instance.Init_Localization_Text((CM_TEXT)i, (CM_LANGUAGE)tempLanguage);
			Title _title = GameObject.Find("Title").GetComponent<Title>();
			// On Title, confirming moves the title flow on to its FIRST_GIFT step.
			_title.Set_Step(Title.TITLE_STEP.FIRST_GIFT);
		}
		else{
			Util_Language.instance.Clear_AllLocalization_Text();
			for( int i=0; i<7; i++ )
				Util_Language.instance.Init_Localization_Text((CM_TEXT)i, (CM_LANGUAGE)tempLanguage);
			menu_main.ChangeLockText();
			// Resyncs the pause panel toggles through cm_pause.Set_ValueChange.
			ObjectTools.Use_GameObj_Method("UI_Pause_Prefab", "Set_ValueChange");
			
			if(Application.loadedLevelName == "menu_main")
			{
			    /* Localilze Text */
			    // Locker
			    if(UIMenuLocker.Instance != null) UIMenuLocker.Instance.UpdateItemLanguage();
			    
			    // Shop
			    if(UIMenuShop.Instance != null) UIMenuShop.Instance.UpdateItemLanguage();
			    
				
				ObjectTools.Use_GameObj_Method("menu_cmd", "StarStaminaInit");	
			}
			else ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "StarStaminaInit");
		}
	}
}
