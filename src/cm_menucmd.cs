/*
 * Drives the main menu's top bar and its switching between screens. Start wires named scene
 * buttons to methods of this component by name and keeps the toggle-type buttons in menuBtns,
 * which SetMenuBtnState uses to highlight the current screen. Each tab_btn_* callback must pass a
 * shared press lock (menuBtnPressed, counted down in Update); it then highlights its tab and
 * starts loading through MenuLoader. The set_btn_* methods do the actual transition: they tear
 * down whatever screen BaseMenu.menuIndex names, bring in the new panels, record the new state
 * with Util.Set_MenuState and refresh the buttons. set_btn_back returns any screen to MAIN, and
 * the star and stamina popups toggle through one shared state field.
 */
using UnityEngine;

public class cm_menucmd : MonoBehaviour {
	/// <summary>
	/// Which top-bar popup set_btn_star and set_btn_stamina last opened; NULL means neither, and
	/// Active_StaminaPanel forces it to STAMINA.
	/// </summary>
	private TOPPANEL_TYPE		m_topPanelType;
	private GameSaveLoad	m_saveload=null;
	private PPManager _ppManager = null;

	/// <summary>
	/// Holds toggle buttons in the order Start finds them; the indices 0 to 6 chosen in
	/// SetMenuBtnState refer to this order.
	/// </summary>
	private UIStateToggleBtn[] menuBtns = new UIStateToggleBtn[6];
	/// <summary>
	/// Press lock flag and its remaining seconds. Because it starts true with 2 seconds, menu
	/// presses are refused until Update has counted those two seconds down.
	/// </summary>
	private bool	menuBtnPressed = true;
	private float	menuBtnPressedTime = 2.0f;

	/** 메뉴버튼을 일정 시간마다 누를수 있게 한다.
	 * @param time 버튼누르는 방지시간
	 * @return 버튼을 누를수 있으면 true, 아니면 false
	 */
	public	bool	PressMenuBtn(float time)
	{
		// While locked, a refused press re-applies the highlight for BaseMenu.menuIndex, so the
		// toggle the user just clicked shows the current screen again instead of the click.
		if(menuBtnPressed) {
			SetMenuBtnState(BaseMenu.menuIndex);
			return false;
		}
		
		// An accepted press starts a new lock of time seconds; with the default 1.0, a second tap
		// 0.5 s later is refused.
		menuBtnPressed = true;
		menuBtnPressedTime = time;
		
		return true;
	}
	
	/// <summary>
	/// Same check with the standard one-second lock.
	/// </summary>
	public	bool	PressMenuBtn()
	{
		return PressMenuBtn(1.0f);
	}
	
	private	bool	PressMenuBtnWait()
	{
		if(menuBtnPressed) {
			SetMenuBtnState(BaseMenu.menuIndex);
			return false;
		}
		
		menuBtnPressed = true;
		// 200000 seconds is about 55 hours, so this lock in practice lasts until GoHome or
		// RunMenuBtnEnable replaces it.
		menuBtnPressedTime = 200000.0f;
		
		return true;
	}
	
	void	GoHome()
	{
		// Clearing the lock first lets set_btn_back pass its own PressMenuBtn check, which then
		// starts a fresh one-second lock.
		menuBtnPressed = false;
		menuBtnPressedTime = 0.0f;
		set_btn_back();
	}

	void	RunMenuBtnEnable()
	{
		// Keeps the lock on but shortens it to one second, so presses resume once Update counts it
		// down; this also ends the long lock from PressMenuBtnWait.
		menuBtnPressed = true;
		menuBtnPressedTime = 1.0f;
	}
	
	/// <summary>
	/// Static so the static View_DummyCharacter can reach it; assigned in Awake and left null when
	/// the scene has no dummy_body, in which case View_DummyCharacter does nothing.
	/// </summary>
	static GameObject dummy_body = null;

	void Awake()
	{
		// Cached for Set_TopMenu, which reads the star count through it.
		m_saveload = GameSaveLoad.instance;

		// The idle animation is set to loop so the dummy keeps animating while shown.
		dummy_body = GameObject.Find("dummy_body");
		if(dummy_body != null)
			dummy_body.animation["idle"].wrapMode = WrapMode.Loop;

		MenuLoader.MainMenuLoad();

		// PPManager is optional; _ppManager stays null when no object of that name exists.
		GameObject ppObj = GameObject.Find("PPManager");
		if (ppObj)
		{
			_ppManager = ppObj.GetComponent<PPManager>();
		}
	}

	void OnDestroy()
	{
		// None Use Menu Resource
		MenuLoader.ShopUnload();
		MenuLoader.LockerUnload();
		MenuLoader.TrophyUnload();
		MenuLoader.OptionUnload();
	}
	
	void Start()
	{
		// An existing sound manager is reused; Sound_mgmt is looked up only when none is set,
		// since every handler here plays through BaseGame.sound.
		if(BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}

		//Status Btn
		//BackBtn, Shop, Help, Trophy, locker, option, star, Stamina, Social
		string[] btnNameArr = new string[] {"01_btn_back", 
											"02_btn_shop", 
											"08_btn_help", 
											"04_btn_trophy",
											"05_btn_locker", 
											"06_btn_option",
											"07_btn_pshop",
											 "08_btn_sshop", 
											 "03_star_poup_bgBtn", 
											 "03_stamina_poup_bgBtn",
											 "09_btn_social"};
		// Runs parallel to btnNameArr: entry i is the method of this component that button i
		// invokes, so the two arrays must keep the same length and order.
		string[] msgStrArr = new string[] {"set_btn_back",
										   "tab_btn_shop",
										   "tab_btn_help",
										   "tab_btn_trophy",
										   "tab_btn_locker",
										   "tab_btn_option",
										   "set_btn_star",
										   "set_btn_stamina",
										   "set_btn_star",
										   "set_btn_stamina",
									       "set_btn_social"};
		// array_index counts only toggle buttons, so menuBtns is filled in the order the
		// toggle-type names appear above; plain UIButtons and names missing from the scene take no
		// slot.
		int array_index = 0;
		for(int i=0; i<btnNameArr.Length; ++i) {
			GameObject obj = GameObject.Find(btnNameArr[i]);
			if(obj != null) {
				// A plain UIButton is only wired; an object without one is taken as a
				// UIStateToggleBtn, wired the same way and also recorded for highlighting.
				UIButton comp_btn = obj.GetComponent<UIButton>();
				if(comp_btn != null) {
					comp_btn.scriptWithMethodToInvoke = this;
					comp_btn.methodToInvoke = msgStrArr[i];
				}
				else {
					UIStateToggleBtn comp_state = obj.GetComponent<UIStateToggleBtn>();
					comp_state.scriptWithMethodToInvoke = this;
					comp_state.methodToInvoke = msgStrArr[i];
					menuBtns[array_index++] = comp_state;
				}
			}
		}
		
		// 메인 버튼만 상태 변경을 못하도록 함.
		menuBtns[0].controlIsEnabled = false;
		// The first recorded toggle is the main button; it starts active and disabled because the
		// scene opens on the main screen.
		menuBtns[0].SetToggleState("active");
	}

	void Update()
	{
		// The lock ends on the first frame where the remainder drops below zero; a 1.0 s lock at
		// 60 frames per second lasts about 60 frames.
		if(menuBtnPressed) {
			menuBtnPressedTime -= Time.deltaTime;
			
			if(menuBtnPressedTime < 0) {
				menuBtnPressed = false;
			}
		}
	}
	
	/// <summary>
	/// Makes the main button clickable and shown normal again, undoing the locked active state
	/// Start gives it.
	/// </summary>
	public void MenuBtnSetate()
	{
		menuBtns[0].controlIsEnabled = true;
		menuBtns[0].SetToggleState("normal");
	}

	// set menu state
	public void SetMenuBtnState(CM_MENU menu)
	{
		Debug.Log(menu);
		// Any screen other than game select clears the Olympic flag.
		if(menu != CM_MENU.GAME_SELECT)
			BaseGame.isOlympic = false;

		// Menus without a case, such as GAME_SELECT or MISSION, keep -1, and RANKING's 6 lies past
		// the six entries of menuBtns, so in those cases no button is highlighted and all become
		// clickable.
		int menuIndex = -1;
		switch(menu) {
		case CM_MENU.MAIN:		menuIndex = 0; break;
		case CM_MENU.SHOP:		menuIndex = 1; break;
		case CM_MENU.HELP:		menuIndex = 2; break;
		case CM_MENU.TROPHY:	menuIndex = 3; break;
		case CM_MENU.LOCKER:	menuIndex = 4; break;
		case CM_MENU.OPTION:	menuIndex = 5; break;
		case CM_MENU.RANKING:   menuIndex = 6; break;
		}

		// The chosen button is disabled as well as shown active, so it cannot be clicked again
		// while its screen is open; every other button is re-enabled.
		for(int i=0; i<menuBtns.Length; i++) {
			if(i == menuIndex) {
				menuBtns[i].controlIsEnabled = false;
				menuBtns[i].SetToggleState("active");
			}
			else {
				menuBtns[i].controlIsEnabled = true;
				menuBtns[i].SetToggleState("normal");
			}
		}
	}

	/// <summary>
	/// Shows the ability panel and its stat panel together; DismissBack_05_ability_panel hides the
	/// same pair.
	/// </summary>
	public static void BringInForward_05_ability_panel()
	{
		ObjectTools.panelBringInForward("05_ability_panel");
		ObjectTools.panelBringInForward("ability_stat_panel");
	}
	public static void DismissBack_05_ability_panel()
	{
		ObjectTools.panelDismissBack("05_ability_panel");
		ObjectTools.panelDismissBack("ability_stat_panel");
	}


	public static void BringInForward_menu_modeSelect_panel()
	{
		// The panel's Set_Data_Init method is invoked before the game select panel and its
		// sub-panels are brought in.
		ObjectTools.Use_GameObj_Method("menu_modeSelect_panel", "Set_Data_Init");
		ObjectTools.panelBringInForward("menu_modeSelect_panel");
		ObjectTools.panelBringInForward("menu_modeSelect_bl1_panel");
		ObjectTools.panelBringInForward("menu_modeSelect_bl2_panel");
		ObjectTools.panelBringInForward("menu_modeSelect_bl3_panel");
		ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
	}
	public static void DismissBack_menu_modeSelect_panel()
	{
		ObjectTools.panelDismissBack("menu_modeSelect_panel");
		ObjectTools.panelDismissBack("menu_modeSelect_bl1_panel");
		ObjectTools.panelDismissBack("menu_modeSelect_bl2_panel");
		ObjectTools.panelDismissBack("menu_modeSelect_bl3_panel");
		ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
	}

	public void Update_Star()
	{
		// Refreshes only the star text; Set_TopMenu refreshes the star text, its scale and the
		// stamina gauge.
		GameObject obj = GameObject.Find("menu_cmd");
		if(obj != null) {
			GameObject star_text = ObjectTools.findChild(obj, "02_star_text");
			SpriteText spr = (SpriteText)star_text.GetComponent("SpriteText");
			// Appending string.Empty turns the numeric star count into display text.
			spr.Text = GameSaveLoad.instance.Get_Data().star + string.Empty;
		}
	}
	public void Set_TopMenu()
	{
		// Does nothing when the top bar object is not in the scene.
		GameObject obj_top = GameObject.Find("menu_cmd");
		if(obj_top == null) {
			return;
		}

		// Stamina Update
		Util.Update_Stamina();

		// Top Star
		GameObject obj = ObjectTools.findChild(obj_top, "02_star_text");
		SpriteText spr = (SpriteText)obj.GetComponent("SpriteText");
		spr.Text = m_saveload.Get_Data().star + string.Empty;

		// Star texts longer than seven characters, e.g. 12345678, are shrunk to 85% so they fit;
		// shorter ones are set back to full size, so a later smaller value restores the scale.
		if(spr.text.Length > 7)
		{
			spr.gameObject.transform.localScale = new UnityEngine.Vector3(0.85f, 0.85f, 1.0f); 
		}
		else
		{
			spr.gameObject.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f); 
		}
		
		//StaminaMax
		{ // slot
			UIProgressBar _bar = (UIProgressBar)ObjectTools.findChild(obj_top, "03_stamina_gauge").GetComponent("UIProgressBar");
			ProgressBarScroller _barScroll = (ProgressBarScroller)_bar.GetComponent("ProgressBarScroller");
			// For an occupied slot the gauge shows value/max and scrolls to their ratio; an empty
			// slot shows 0/0 and an empty bar.
			if(!Util.Check_SlotEmpty(BaseGame.slotIndex)) {
				int value=0, maxValue=0;
				value = Util.Get_Stamina(BaseGame.slotIndex);
				maxValue = Util.Get_StaminaMax(BaseGame.slotIndex);
				_bar.Text = string.Format("{0}/{1}", value, maxValue);
				// The float casts avoid integer division: 30 of 60 gives 0.5 here, where int
				// division would give 0.
				float pt = (float)value / (float)maxValue;
				_barScroll.SetTarget(pt);
			}
			else {
				_bar.Text = string.Format("{0}/{1}", 0, 0);
				_barScroll.SetTarget(0);
			}
 		}
	}
	
	public void set_btn_star()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		// Three-way toggle: a press opens the star popup, a second press closes it, and a press
		// while the stamina popup is open swaps one for the other.
		switch(m_topPanelType) {
		case TOPPANEL_TYPE.NULL:
			ObjectTools.panelBringInForward("10_star_poup");	// 별 포인트 표시
			m_topPanelType = TOPPANEL_TYPE.STAR;
			break;
		case TOPPANEL_TYPE.STAR:
			ObjectTools.panelDismissBack("10_star_poup");
			m_topPanelType = TOPPANEL_TYPE.NULL;
			break;
		case TOPPANEL_TYPE.STAMINA:
			ObjectTools.panelDismissBack("11_stamina_poup");
			ObjectTools.panelBringInForward("10_star_poup");
			m_topPanelType = TOPPANEL_TYPE.STAR;
			break;
		}
	}
	
	public void set_btn_stamina()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		// Mirror of set_btn_star for the stamina popup.
		switch(m_topPanelType) {
		case TOPPANEL_TYPE.NULL:
			ObjectTools.panelBringInForward("11_stamina_poup");
			m_topPanelType = TOPPANEL_TYPE.STAMINA;
			break;
		case TOPPANEL_TYPE.STAR:
			ObjectTools.panelDismissBack("10_star_poup");
			ObjectTools.panelBringInForward("11_stamina_poup");
			m_topPanelType = TOPPANEL_TYPE.STAMINA;
			break;
		case TOPPANEL_TYPE.STAMINA:
			ObjectTools.panelDismissBack("11_stamina_poup");
			m_topPanelType = TOPPANEL_TYPE.NULL;
			break;
		}		
	}

	/// <summary>
	/// Throttled by the press lock like the tab buttons; opens the social home through
	/// PPPlugController.
	/// </summary>
	public void set_btn_social()
	{
		if(!PressMenuBtn()){
			return;
		}

		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		PPPlugController.openHome(0);
	}

	public void Active_StaminaPanel()
	{
		// Setting the state to STAMINA makes the next stamina press close this popup instead of
		// reopening it.
		m_topPanelType = TOPPANEL_TYPE.STAMINA;
		ObjectTools.panelBringInForward("11_stamina_poup");
	}
	// Mode Button State Update
	private	void	setModeBtnState(string state)
	{
		// The mode button shows the current screen through its named toggle state; nothing happens
		// if 00_mode is absent.
		GameObject btn = GameObject.Find("00_mode");
		if(btn != null) {
			UIStateToggleBtn comp_state = (UIStateToggleBtn)btn.GetComponent("UIStateToggleBtn");
			comp_state.SetToggleState(state);
		}
	}
	
	public static void SetCameraTransform(int type)
	{
		// Six fixed camera poses chosen by type 0 to 5; back, shop, mission, trophy and locker use
		// 0, ranking 1 and option 5. Any other value or a missing camera leaves the camera
		// unchanged.
		GameObject camera = GameObject.Find("Main Camera");
		if(camera == null) { return; }
			
		switch(type) {
		case 0:
			camera.transform.position = new Vector3(-46.0f, 30.0f, 80.0f);
			camera.transform.rotation = Quaternion.Euler(22f, -229f, 1.3f);
			break;
		case 1:
			camera.transform.position = new Vector3(69.9f, 19.29f, -58.13f);
			camera.transform.rotation = Quaternion.Euler(17f, -65f, 0.17f);
			break;
		case 2:
			camera.transform.position = new Vector3(-68.7f, 14.4f, -30f);
			camera.transform.rotation = Quaternion.Euler(22.2f, 38.1f, -4.16f);
			break;
		case 3:
			camera.transform.position = new Vector3(-51.24f, 13.22f, -54.37f);
			camera.transform.rotation = Quaternion.Euler(9.65f, -306.7f, 0.57f);
			break;
		case 4:
			camera.transform.position = new Vector3(-73.96f, 26.39f, -6.177f);
			camera.transform.rotation = Quaternion.Euler(23.65f, -257.71f, -0.9f);
			break;
		case 5:
			camera.transform.position = new Vector3(47.52f, 16.18f, 85.1f);
			camera.transform.rotation = Quaternion.Euler(20.67f, -145.1f, 1.182f);
			break;
		}
	}
	
	public void set_btn_back()
	{
		// Refused presses during the lock do nothing here.
		if(!PressMenuBtn()){
			return;
		}
		
		// The menu music is faded in only when it is not already playing, so returning from
		// another menu does not restart it.
		if(!BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BG_BASIC_MENU)) {
			BaseGame.sound.FadeBgm(1f, CM_SOUND.BG_BASIC_MENU);
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
		Display_Util.Show_SlotBtn();
		
		SetCameraTransform(0);
		// The slot move sound is queued with a 0.4 second delay only when leaving a screen other
		// than MAIN.
		if(BaseMenu.menuIndex != CM_MENU.MAIN)
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
		
		// Each case tears down the screen named by BaseMenu.menuIndex, restores the character
		// panels and re-dresses the current slot's character in its main menu outfit.
		switch(BaseMenu.menuIndex) {
		case CM_MENU.GAME_SELECT:
			DismissBack_menu_modeSelect_panel();
			ObjectTools.panelBringInForward("01_other");
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			BringInForward_05_ability_panel();
			break;
		case CM_MENU.SHOP:
			panelDismissBackShop();
			MenuLoader.ShopUnload();
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			// Shop, locker and trophy bring in the character bar panel directly and pass false for
			// _ischr, while option, help, mission and ranking pass true so Set_BackMenu brings in
			// both character panels.
			Set_BackMenu(false, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		case CM_MENU.LOCKER:
			panelDismissBackLocker();
			MenuLoader.LockerUnload();
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			Set_BackMenu(false, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		case CM_MENU.MISSION:
			panelDismissBackMission();
			Set_BackMenu(true, true);
			break;
		case CM_MENU.TROPHY:
			panelDismissBackTrophy();
			MenuLoader.TrophyUnload();
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			Set_BackMenu(false, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		case CM_MENU.OPTION:
			MenuLoader.OptionUnload();
			ObjectTools.panelDismissBack("UI_Pause_Prefab");
			ObjectTools.panelDismissBack("Pause_popup_panel");
			Set_BackMenu(true, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		case CM_MENU.HELP:
			menu_modeHelp.UnloadHelpMainTexture();
			ObjectTools.panelDismissBack("UI_Help_Prefab");
			ObjectTools.panelDismissBack("help_main_panel");
			ObjectTools.panelDismissBack("help_btn_panel");
			menu_modeHelp.SetEnableMainMenuBarButton(true);
			
			// Undoes set_btn_help, which hides the mode button's renderer.
			GameObject obj = GameObject.Find("00_mode");
			if(obj != null) {
				UIStateToggleBtn comp_state = (UIStateToggleBtn)obj.GetComponent("UIStateToggleBtn");
				comp_state.renderer.enabled = true;
			}
			Set_BackMenu(true, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		case CM_MENU.RANKING:
			panelDismissBackRankingPanel();
			Set_BackMenu(true, true);
			CharacterWear.instance().WearsMainmenu(
				BaseGame.slotIndex, 
				BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
			break;
		}
		
		// After the teardown the state is set to MAIN and the back, next, mode and tab buttons are
		// refreshed to match.
		Util.Set_MenuState(CM_MENU.MAIN);
		UpdateMenuState();
		setModeBtnState("main");
		SetMenuBtnState(CM_MENU.MAIN);
	}

	private void Show_TopShopBtn()
	{
		Hide_TopShopBtn(false);
	}

	private void Hide_TopShopBtn2()
	{
		Hide_TopShopBtn(true);
	}

	/// <summary>
	/// Hides or shows both top shop buttons; either one missing from the scene is skipped.
	/// </summary>
	private void Hide_TopShopBtn(bool hide)
	{
		GameObject shop_btn = GameObject.Find("07_btn_pshop");
		if(shop_btn != null) {
			UIButton _btn = shop_btn.GetComponent<UIButton>();
			_btn.Hide(hide);
		}

		shop_btn = GameObject.Find("08_btn_sshop");
		if(shop_btn != null) {
			UIButton _btn = shop_btn.GetComponent<UIButton>();
			_btn.Hide(hide);
		}
	}

	public void tab_btn_shop()
	{
		// Highlights the shop tab and starts loading the shop; the panel changes themselves are in
		// set_btn_shop.
		if(!PressMenuBtn()) {
			return;
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetMenuBtnState(CM_MENU.SHOP);
		MenuLoader.ShopLoad();
	}
	
	public void tab_btn_locker()
	{
		if(!PressMenuBtn()) {
			return;
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetMenuBtnState(CM_MENU.LOCKER);
		MenuLoader.LockerLoad();
	}
	
	/// <summary>
	/// Switches to the shop screen and does nothing when the shop is already open. It shows the
	/// main character and its bar, hides the dummy and slot buttons, tears down the previous
	/// screen, then opens the shop.
	/// </summary>
	public void set_btn_shop()
	{
		// Set Shop Camera
		SetCameraTransform(0);
		setModeBtnState("shop");
		
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.SHOP) {
			ObjectTools.panelBringInForward("01_other");
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_DummyCharacter(false);
			View_MainCharacter(true);
			Display_Util.Hide_SlotBtn();
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				// Coming from MAIN, the state is set to SHOP here and again below.
				Util.Set_MenuState(CM_MENU.SHOP);
				// With an empty slot the lock panels are hidden and Util.Select_NearSlot is called
				// for the current slot index; otherwise the slot's ability panel is dismissed.
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();
				break;
			case CM_MENU.OPTION:
				MenuLoader.OptionUnload();
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				Set_BackMenu(false, false);
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				Set_BackMenu(false, false);
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				Set_BackMenu(false, false);
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			Util.Set_MenuState(CM_MENU.SHOP);
			UpdateMenuState();
			
			SetMenuBtnState(CM_MENU.SHOP);
			
			// The shop is opened last, after the state and the highlighted tab are updated.
			panelBringInForwardShop();
		}
	}
	
	public void panelBringInForwardShop()
	{
		Hide_TopShopBtn(true);
		// The top shop buttons stay hidden while the shop is open; the shop UI itself opens as a
		// ShopUIOpen command pushed to MainCommon.
		MainCommon.Instance.PushMainProcessCommand(EMainProcessType.ShopUIOpen, 0);
	}
	
	public void panelDismissBackShop()
	{
		Hide_TopShopBtn(false);

		// The shop UI is closed only if an instance exists, so calling this while the shop is
		// already closed only re-shows the top shop buttons.
		if(UIMenuShop.Instance != null)
			UIMenuShop.Instance.UIShopClose();
	}
	
	/// <summary>
	/// Unlike the tab buttons this does not check the press lock; it plays the button sound and
	/// switches to the mission screen unless it is already open.
	/// </summary>
	public void set_btn_mission()
	{
		SetCameraTransform(0);
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		setModeBtnState("mission");
		
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.MISSION) {
			ObjectTools.panelBringInForward("01_other");
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			Display_Util.Hide_SlotBtn();
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				MenuLoader.ShopUnload();	// 깜박거림 막기 위해
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();	// 깜박거림 막기 위해
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();	// 깜박거림 막기 위해
				break;
			case CM_MENU.OPTION:
				MenuLoader.OptionUnload();
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				// Leaving option, help or ranking for missions restores the character view here:
				// an empty slot shows the dummy and hides the lock panels, an occupied one shows
				// the main character and dismisses its ability panel.
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					View_MainCharacter(false);
					View_DummyCharacter(true);
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
				} else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					View_DummyCharacter(true);
				} else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					View_MainCharacter(false);
					View_DummyCharacter(true);
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
				} else {
					View_MainCharacter(true);
					View_DummyCharacter(false);
					DismissBack_05_ability_panel();
				}
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			// The mission panels are brought in after the state and highlight are set.
			Util.Set_MenuState(CM_MENU.MISSION);
			UpdateMenuState();
			
			SetMenuBtnState(CM_MENU.MISSION);
			
			panelBringInForwardMission();
		}
	}

	/// <summary>
	/// _isbringInforward chooses between bringing panels in and dismissing them, and _ischr adds
	/// the two character bar panels. In both directions an empty slot shows the dummy and moves the
	/// lock panels, while an occupied slot shows the main character and moves its ability panel.
	/// Example: (false, false) leaves the character bars alone and dismisses the lock or ability
	/// panels.
	/// </summary>
	public void Set_BackMenu(bool _ischr, bool _isbringInforward)
	{
		if(_isbringInforward)
		{
			if(_ischr) {
				ObjectTools.panelBringInForward("01_other");
				ObjectTools.panelBringInForward("03_chr_bar_panel");
			}
			
			// 슬롯 패널 아직 없슴
			if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
				ObjectTools.panelBringInForward("06_lock_panel");
				ObjectTools.panelBringInForward("lock_big_panel");
				ObjectTools.panelBringInForward("lock_small_panel");
				View_DummyCharacter(true);
			} else {
				View_MainCharacter(true);
				View_DummyCharacter(false);
				BringInForward_05_ability_panel();
			}
		}
		else
		{
			if(_ischr) {
				ObjectTools.panelDismissBack("01_other");
				ObjectTools.panelDismissBack("03_chr_bar_panel");
			}
			
			// 슬롯 패널 아직 없슴
			if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
				ObjectTools.panelDismissBack("06_lock_panel");
				ObjectTools.panelDismissBack("lock_big_panel");
				ObjectTools.panelDismissBack("lock_small_panel");
				View_DummyCharacter(true);
			} else {
				View_MainCharacter(true);
				View_DummyCharacter(false);
				DismissBack_05_ability_panel();
			}
		}
	}

	public static void panelBringInForwardMission()
	{
		// Opens the mission root, its first view and the three block panels.
		ObjectTools.panelBringInForward("Ms_Root");
		ObjectTools.panelBringInForward("Ms_FirstView");
		ObjectTools.panelBringInForward("ms_modeSelect_bl1_panel");
		ObjectTools.panelBringInForward("ms_modeSelect_bl2_panel");
		ObjectTools.panelBringInForward("ms_modeSelect_bl3_panel");
	}
	
	public static void panelDismissBackMissionFirst()
	{
		// Dismisses the first view and block panels but keeps Ms_Root, unlike
		// panelDismissBackMission.
		ObjectTools.panelDismissBack("Ms_FirstView");
		ObjectTools.panelDismissBack("ms_modeSelect_bl1_panel");
		ObjectTools.panelDismissBack("ms_modeSelect_bl2_panel");
		ObjectTools.panelDismissBack("ms_modeSelect_bl3_panel");
	}

	public static void panelDismissBackMission()
	{
		// Full teardown, including the second view that panelBringInForwardMission never opens
		// itself.
		ObjectTools.panelDismissBack("Ms_Root");
		ObjectTools.panelDismissBack("Ms_FirstView");
		ObjectTools.panelDismissBack("ms_modeSelect_bl1_panel");
		ObjectTools.panelDismissBack("ms_modeSelect_bl2_panel");
		ObjectTools.panelDismissBack("ms_modeSelect_bl3_panel");
		ObjectTools.panelDismissBack("Ms_SecondView");
	}
	
	public static void panelBringInForwardTrophy()
	{
		// Opens the trophy root and its two panels; panelDismissBackTrophy also closes
		// TpSecondView.
		ObjectTools.panelBringInForward("UI trophy_root");
		ObjectTools.panelBringInForward("trophy_pannel");
    	ObjectTools.panelBringInForward("trophy_bg_pannel");
	}
	
	public static void panelDismissBackTrophy()
	{
		ObjectTools.panelDismissBack("UI trophy_root");
		ObjectTools.panelDismissBack("trophy_pannel");
		ObjectTools.panelDismissBack("trophy_bg_pannel");
		ObjectTools.panelDismissBack("TpSecondView");
	}
	
	public void tab_btn_trophy()
	{
		// Highlights the trophy tab and starts loading trophies; set_btn_trophy does the screen
		// change.
		if(!PressMenuBtn()) {
			return;
		}

		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetMenuBtnState(CM_MENU.TROPHY);
		MenuLoader.TrophyLoad();
	}
	
	/// <summary>
	/// Switches to the trophy screen with the same steps as set_btn_shop, except that the trophy
	/// panels are brought in before the state is set and the first trophy view then refreshes its
	/// buttons.
	/// </summary>
	public void set_btn_trophy()
	{
		SetCameraTransform(0);
		setModeBtnState("trophy");
		
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.TROPHY) {
			ObjectTools.panelBringInForward("01_other");
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			Display_Util.Hide_SlotBtn();
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				Util.Set_MenuState(CM_MENU.TROPHY);
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				MenuLoader.ShopUnload();
				// Leaving shop or locker also re-dresses the current slot's character in its main
				// menu outfit.
				CharacterWear.instance().WearsMainmenu(
					BaseGame.slotIndex, 
					BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
				CharacterWear.instance().WearsMainmenu(
					BaseGame.slotIndex, 
					BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				break;
			case CM_MENU.OPTION:
				MenuLoader.OptionUnload();
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				Set_BackMenu(false, false);
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				Set_BackMenu(false, false);
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				Set_BackMenu(false, false);
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			panelBringInForwardTrophy();
			
			Util.Set_MenuState(CM_MENU.TROPHY);
			UpdateMenuState();
			SetMenuBtnState(CM_MENU.TROPHY);
			
			// TpFirstView is looked up after the trophy panels are in, so its buttons reflect the
			// just-opened view.
			TpFirstView _tpView = GameObject.Find("TpFirstView").GetComponent<TpFirstView>();
			if(_tpView)
			{
				_tpView.UpdateButton();
			}
		}
	}
	
	/// <summary>
	/// Switches to the locker screen with the same steps as set_btn_shop, ending with the locker
	/// open request.
	/// </summary>
	public void set_btn_locker()
	{
		SetCameraTransform(0);
		setModeBtnState("locker");
		
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.LOCKER) {
			ObjectTools.panelBringInForward("01_other");
			ObjectTools.panelBringInForward("03_chr_bar_panel");
			ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");
			View_MainCharacter(true);
			View_DummyCharacter(false);
			Display_Util.Hide_SlotBtn();
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				Util.Set_MenuState(CM_MENU.LOCKER);
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();
				break;
			case CM_MENU.OPTION:
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				MenuLoader.OptionUnload();
				Set_BackMenu(false, false);
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				Set_BackMenu(false, false);
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				Set_BackMenu(false, false);
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			Util.Set_MenuState(CM_MENU.LOCKER);
			UpdateMenuState();
			
			SetMenuBtnState(CM_MENU.LOCKER);
			
			panelBringInForwardLocker();
		}
	}
	
	public void panelBringInForwardLocker()
	{
		// The locker opens as a LockerUIOpen command pushed to MainCommon rather than by moving
		// panels here.
		MainCommon.Instance.PushMainProcessCommand(EMainProcessType.LockerUIOpen, 0);
	}
	
	public void panelDismissBackLocker()
	{
		// Closes the locker UI only when an instance exists.
		if(UIMenuLocker.Instance != null)
			UIMenuLocker.Instance.UILockerClose();
	}

	// 뉴-옵션
	public void tab_btn_option()
	{
		// Highlights the option tab and starts loading options; set_btn_option does the screen
		// change.
		if(!PressMenuBtn()) {
			return;
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetMenuBtnState(CM_MENU.OPTION);	
		MenuLoader.OptionLoad();
	}
	
	public void tab_btn_help()
	{
		// Highlights the help tab and loads the help main texture; set_btn_help does the screen
		// change.
		if(!PressMenuBtn()) {
			return;
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetMenuBtnState(CM_MENU.HELP);
		menu_modeHelp.LoadHelpMainTexture();
	}
	
	/// <summary>
	/// Switches to help without moving the camera; both characters and the character panels are
	/// hidden, since help covers the view.
	/// </summary>
	public void set_btn_help()
	{
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.HELP) {
			View_MainCharacter(false);
			View_DummyCharacter(false);
			ObjectTools.panelDismissBack("01_other");
			ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				Util.Set_MenuState(CM_MENU.HELP);
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				MenuLoader.ShopUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.OPTION:
				MenuLoader.OptionUnload();
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			Util.Set_MenuState(CM_MENU.HELP);
			UpdateMenuState();
			
			SetMenuBtnState(CM_MENU.HELP);
			
			// The mode button's renderer is turned off during help; panelDismissBackHelpPanel and
			// set_btn_back turn it on again.
			GameObject obj = GameObject.Find("00_mode");
			if(obj != null) {
				UIStateToggleBtn comp_state = (UIStateToggleBtn)obj.GetComponent("UIStateToggleBtn");
				comp_state.renderer.enabled = false;
			}
			
			// The help panel manager is reset to its first panel, so help always opens on page 0.
			obj = GameObject.Find("helpPanelManager");
			if(obj != null) {
				UIPanelManager comp_panel = (UIPanelManager)obj.GetComponent("UIPanelManager");
				comp_panel.BringIn(0);
			}
			// Main menu bar buttons are disabled while help is shown and re-enabled when the help
			// panel is dismissed.
			menu_modeHelp.SetEnableMainMenuBarButton(false);
			obj = GameObject.Find("UI_Help_Prefab");
			if(obj != null) {
				menu_modeHelp comp_script = (menu_modeHelp)obj.GetComponent("menu_modeHelp");
				comp_script.SetMenuInHelp();
			}
			
			ObjectTools.panelBringInForward("UI_Help_Prefab");
			ObjectTools.panelBringInForward("help_main_panel");
			ObjectTools.panelBringInForward("help_btn_panel");
		}
	}
	
	/// <summary>
	/// Switches to options with camera pose 5, hiding the character panels and bringing in the
	/// pause prefab panels.
	/// </summary>
	public void set_btn_option()
	{
		SetCameraTransform(5);
		setModeBtnState("option");
		
		if(BaseMenu.menuIndex != CM_MENU.OPTION) {
			ObjectTools.panelDismissBack("01_other");
			ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
			ObjectTools.panelBringInForward("UI_Pause_Prefab");
			ObjectTools.panelBringInForward("Pause_popup_panel");
			
			View_MainCharacter(false);
			View_DummyCharacter(false);
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				Util.Set_MenuState(CM_MENU.OPTION);
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				MenuLoader.ShopUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
				View_MainCharacter(false);
				View_DummyCharacter(false);
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				break;
			case CM_MENU.RANKING:
				panelDismissBackRankingPanel();
				break;
			}
			
			////////////////////////////////////////////////////////////////
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
			
			Util.Set_MenuState(CM_MENU.OPTION);
			UpdateMenuState();
			
			SetMenuBtnState(CM_MENU.OPTION);
		}
	}
	
	/// <summary>
	/// Uses the long press lock, so further menu presses stay refused until GoHome or
	/// RunMenuBtnEnable releases it.
	/// </summary>
	public void set_btn_ranking()
	{
		if(!PressMenuBtnWait()){
			return;
		}
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		SetCameraTransform(1);
		setModeBtnState("world");		
		
		// set ability panel
		if(BaseMenu.menuIndex != CM_MENU.RANKING) {
			ObjectTools.panelDismissBack("01_other");
			ObjectTools.panelDismissBack("03_chr_bar_panel");
			ObjectTools.panelDismissBack("menu_modeSelect_ability_panel");
			View_MainCharacter(false);
			View_DummyCharacter(false);
			// The teardown runs only when leaving another screen, but everything after this block
			// also runs when ranking is already open.
			switch(BaseMenu.menuIndex) {
			case CM_MENU.MAIN:
				Util.Set_MenuState(CM_MENU.RANKING);
				if(Util.Check_SlotEmpty(BaseGame.slotIndex)) {
					ObjectTools.panelDismissBack("06_lock_panel");
					ObjectTools.panelDismissBack("lock_big_panel");
					ObjectTools.panelDismissBack("lock_small_panel");
					Util.Select_NearSlot(BaseGame.slotIndex, false);
				} else {
					DismissBack_05_ability_panel();
				}
				break;
			case CM_MENU.GAME_SELECT:
				DismissBack_menu_modeSelect_panel();
				break;
			case CM_MENU.MISSION:
				panelDismissBackMission();
				break;
			case CM_MENU.TROPHY:
				panelDismissBackTrophy();
				MenuLoader.TrophyUnload();
				break;
			case CM_MENU.SHOP:
				panelDismissBackShop();
				MenuLoader.ShopUnload();
				break;
			case CM_MENU.LOCKER:
				panelDismissBackLocker();
				MenuLoader.LockerUnload();
				break;
			case CM_MENU.HELP:
				panelDismissBackHelpPanel();
				menu_modeHelp.UnloadHelpMainTexture();
				break;
			case CM_MENU.OPTION:
				MenuLoader.OptionUnload();
				ObjectTools.panelDismissBack("UI_Pause_Prefab");
				ObjectTools.panelDismissBack("Pause_popup_panel");
				break;
			}
		}
		
		////////////////////////////////////////////////////////////////
		DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
		
		// menu_ranking is told to run Set_RankingStep and the network popup is shown each time
		// this method gets past the press lock.
		GameObject.Find("menu_ranking").SendMessage("Set_RankingStep");

		Popup_Util.View_NetWorkPopup();
		
		// Unlike the other set_btn_* methods, ranking does not call UpdateMenuState.
		Util.Set_MenuState(CM_MENU.RANKING);
		SetMenuBtnState(CM_MENU.RANKING);		
	}

	/// <summary>
	/// Reverses set_btn_help: hides the help panels, re-enables the main menu bar buttons and shows
	/// the mode button again.
	/// </summary>
	private void panelDismissBackHelpPanel()
	{
		ObjectTools.panelDismissBack("UI_Help_Prefab");
		ObjectTools.panelDismissBack("help_main_panel");
		ObjectTools.panelDismissBack("help_btn_panel");
		menu_modeHelp.SetEnableMainMenuBarButton(true);
		GameObject obj = GameObject.Find("00_mode");
		if(obj != null) {
			UIStateToggleBtn comp_state = (UIStateToggleBtn)obj.GetComponent("UIStateToggleBtn");
			comp_state.renderer.enabled = true;
		}
	}

	private void panelDismissBackRankingPanel()
	{
		// Dismisses the national, character and weekly ranking panels.
		ObjectTools.panelDismissBack("00_national_rank");
		ObjectTools.panelDismissBack("01_chracter_rank");

		ObjectTools.panelDismissBack("02_week_rank");
	}
	
	private void UpdateMenuState()
	{
		// Back and next buttons are made visible for any screen except help, option and ranking;
		// this method never hides them.
		if(BaseMenu.menuIndex != CM_MENU.HELP && 
		   BaseMenu.menuIndex != CM_MENU.OPTION &&
		   BaseMenu.menuIndex != CM_MENU.RANKING) {
			GameObject g = GameObject.Find("10_btn_back");
			if(g!=null){
				g.renderer.enabled = true;
			}

			g = GameObject.Find("11_btn_next");
			if(g!=null){
				g.renderer.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// The dummy is shown or hidden by moving it to a fixed spot or 10000 units below, not by
	/// deactivating it.
	/// </summary>
	public static void View_DummyCharacter(bool _isview)
	{
		if(dummy_body != null)
		{
			if(_isview)
			{
				dummy_body.transform.localPosition = new Vector3(-0.65f, 1.64f, -8.5f);
			}
			else
			{
				dummy_body.transform.localPosition = new Vector3(0, -10000, 0);
			}
		}
	}
	
	private void View_MainCharacter(bool _isview)
	{
		// Every existing character body is moved under the 03_chr_bar toggle's transform before
		// the view is changed, so the bar and the characters are shown and hidden together.
		GameObject obj_parent = GameObject.Find("03_chr_bar");
		UIStateToggleBtn spr_stb = (UIStateToggleBtn)obj_parent.GetComponent("UIStateToggleBtn");
		
		for(int i=0; i<BaseGame.humanObj.Length; i++)
		{
			if(BaseGame.humanObj[i] != null && BaseGame.humanObj[i]._body.transform.parent != spr_stb.transform)
			{
				BaseGame.humanObj[i]._body.transform.parent = spr_stb.transform;
			}
		}
		
		if(_isview)
		{
			// The trophy grade is clamped to the toggle's states 0 to 3, e.g. -1 becomes 0 and 5
			// becomes 3, before it picks the bar's look.
			int trophyevel = BaseTrophy.instance().IsGradePlatform();
			if(trophyevel < 0)
				trophyevel = 0;
			else if(trophyevel > 3)
				trophyevel = 3;

			spr_stb.SetState(trophyevel);
			ObjectTools.panelBringInForward("03_chr_bar_panel");
		}
		else 
		{
			ObjectTools.panelDismissBack("03_chr_bar_panel");
		}
	}
}
