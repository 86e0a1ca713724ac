/*
 * Runs the main menu scene. It shows the three character slots with their stats, and its buttons
 * start the training, Olympic and challenge modes. Start finds the scene objects, caches the sound
 * manager, loads localized text and picks a slot. It then applies the slot layout through
 * Change_Slot and binds the UI buttons to methods on this component by name. Change_Slot switches
 * between the lock, create and ability panels, depending on whether the selected slot is empty and
 * unlocked. Popups are driven through the static PopupMgmt, with ok and cancel wired to methods
 * named by string. All slot state lives in BaseGame.slotIndex, which stays in the range 0 to 2.
 */
using UnityEngine;

public class menu_main : MonoBehaviour
{
    /// <summary>
    /// Holds one toggle per slot, indexed by slot number. Start fills it, and Change_Slot and Start
    /// depend on it.
    /// </summary>
    UIStateToggleBtn[] slotindexobj;
    
    menu_chr m_menuchr;
    obj_background m_background;
    // Call After Scene Startup
    private void Awake()
    {
    }

    private cm_menucmd _cm_menucmd;
    /// <summary>
    /// This is true only while CHANGE_SLOTBACK or CHANGE_SLOTNEXT runs Change_Slot. It adds the
    /// slide sounds and brings the ability panel in from the back instead of the front.
    /// </summary>
    private bool _changeSlot;

    // Call Before Scene Active
    private void Start()
    {
        // If "menu_cmd" is missing, _cm_menucmd stays null and the button handlers skip their
        // PressMenuBtn gate.
        GameObject gobj = GameObject.Find("menu_cmd");
        if (gobj != null)
        {
            _cm_menucmd = gobj.GetComponent<cm_menucmd>();
        }

        Util.Set_MenuState(CM_MENU.MAIN);

        // The sound manager is looked up only once and then cached on BaseGame for later scenes.
        if(BaseGame.sound == null)
            BaseGame.sound =  GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();

        BaseGame.sound.Play_Music(CM_SOUND.BG_BASIC_MENU, true);

        m_menuchr = GameObject.Find("Game_Chr").GetComponent<menu_chr>();
        m_menuchr.Local_Start();

        // background connection (استعمال خلفية في القائمة الرئيسية )
        m_background = GameObject.Find("Game_BackGround").GetComponent<obj_background>();
        // The background is set up by hand, with Local_Awake called before Local_Start.
        m_background.Local_Awake();
        m_background.Local_Start();

        slotindexobj = new UIStateToggleBtn[3];

        for (int i = 0; i < 3; i++)
        {   
             // The names are built from the loop index, giving "00_slot_index", "01_slot_index"
             // and "02_slot_index".
             slotindexobj[i] = (UIStateToggleBtn)GameObject.Find("0"+i+"_slot_index").GetComponent("UIStateToggleBtn");           
        }

        Util_Language.instance.Init_Localization_Text(CM_TEXT.MENU,Util_Language.instance.m_defaultLanguage);
        Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP , Util_Language.instance.m_defaultLanguage);
        
        // This must come after slotindexobj is filled, because it reaches Change_Slot, which
        // toggles those buttons.
        Set_Data_Init();

        ChangeLockText();

        // Load Chracter
        if (!Util.Check_SlotEmpty(BaseGame.slotIndex))
        {
            CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
        }

        // ذهاب للشخصية الجديدة
        if (ShopItemMgmt.Instance.NewCharacterSlotIndex != -1)
        {            
            // The shop records a new character's slot here, and -1 means there is none. The value
            // is reset to -1 below, so the jump happens only once.
            BaseGame.slotIndex = ShopItemMgmt.Instance.NewCharacterSlotIndex;

            for (int i = 0; i < 3; i++)
            {
                if (BaseGame.slotIndex == i)
                {
                    slotindexobj[i].SetToggleState("on");

                    if (!Util.Check_SlotEmpty(i))
                    {
                        m_menuchr.cm_chrscprit.View_Character(true, i);
                    }
                }
                else
                {
                    slotindexobj[i].SetToggleState("off");

                    if (!Util.Check_SlotEmpty(i))
                    {
                        m_menuchr.cm_chrscprit.View_Character(false, i);
                    }
                }
            }

            ShopItemMgmt.Instance.NewCharacterSlotIndex = -1;
            // Asks the named scene object to run its Set_Data_Init, so the mode select panel shows
            // the newly chosen slot.
            ObjectTools.Use_GameObj_Method("menu_modeSelect_panel", "Set_Data_Init");
        }

        // الترجيب بالعاب الاولمبية أول مرة   
        if (GameSaveLoad.instance.Get_Data().temp[1] == 2)
        {
            // SendMessage goes to every component on this object, and whichever one defines
            // Set_Firstitem_popup handles it.
            gameObject.SendMessage("Set_Firstitem_popup");
        }
        
        ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");

    }

    /// <summary>
    /// It is static, so other menus can refresh these two labels too. Each label is set only if its
    /// object is found.
    /// </summary>
    public static void ChangeLockText()
    {
        GameObject gobja = GameObject.Find("04_txt_explanation_unlock");

        if (gobja != null)
        {
            SpriteText text = gobja.GetComponent<SpriteText>();
            Util_Language.instance.Set_spriteText(text, CM_TEXT.ETC, "6038");
        }

        gobja = GameObject.Find("04_txt_explanation_create");

        if (gobja != null)
        {
            SpriteText text = gobja.GetComponent<SpriteText>();
            Util_Language.instance.Set_spriteText(text, CM_TEXT.ETC, "6037");
        }
    }

    /// <summary>
    /// The quit popup built in Update calls this by name, and PopupDelegateNo only slides that
    /// popup away.
    /// </summary>
    void PopupDelegateOk()
    {
        Application.Quit();
    }

    void PopupDelegateNo()
    {
        PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_103, true);
    }

    private void Update()
    {
        // Escape is checked in this order. An open message box or a visible language popup ignores
        // it. A submenu goes back. On the main menu it asks to quit.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            //로딩 중 이거나 안드로이드 버튼 눌렀을때 문재가 된다
            if (PopupMgmt.isShowMessageBox())
                return;

            GameObject obj = GameObject.Find("UI_Language_popup");
            if(obj != null)
            {
                // The language popup counts as open when it sits at its local origin.
                if(obj.transform.localPosition.x == 0f && obj.transform.localPosition.y == 0f)
                {
                    return;
                }
            }            

            if (BaseMenu.menuIndex != CM_MENU.MAIN)
            {
                _cm_menucmd.set_btn_back();
                return;
            }

            BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

            PopupMgmt.setListData(POPUP_ID.P_ID_PP_103);
            PopupMgmt._text = LanguageManager.GetText(4, "4029");

            PopupMgmt.AddButtonInputDelegate("ok", this, "PopupDelegateOk");
            PopupMgmt.AddButtonInputDelegate("cancel", this, "PopupDelegateNo"); // cancel
            PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_103, false);
        }
    }

    /// <summary>
    /// While an equip animation plays, the character is not updated, so the animation is not reset.
    /// </summary>
    private void FixedUpdate()
    {
        // 아이템 착용 애니메이션 진행중 캐릭터 리셋되지 않도록
        if (CharacterWear.instance().isPlayEquipAni)
            return;
        
        m_menuchr.Local_FixedUpdate();
    }

    /// <summary>
    /// If the current slot is empty, the first filled slot from 0 to 2 is used. For example, if
    /// slot 0 is empty and slot 1 is filled, slot 1 is used. If all three are empty, the index is
    /// kept.
    /// </summary>
    private void Set_Data_Init()
    {

        if (Util.Check_SlotEmpty(BaseGame.slotIndex))
        {
            for (int i = 0; i < 3; i++)
            {
                if (!Util.Check_SlotEmpty(i))
                {
                    BaseGame.slotIndex = i;
                    break;
                }
            }
        }

        if (!Util.Check_SlotEmpty(BaseGame.slotIndex))
            Set_SlotData(BaseGame.slotIndex);

        GameObject gobj = GameObject.Find("00_mode");

        // Without "00_mode", both Change_Slot and the button binding are skipped.
        if (gobj == null)
            return;

        UIStateToggleBtn uiState = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");

        uiState.SetToggleState("main");

        Change_Slot();

        Set_MethodToInvoke();
    }

    /// <summary>
    /// Each name[i] is bound to invokemd[i], so both arrays must stay in the same order and have
    /// the same length. Any button that is not found makes GameObject.Find return null, and
    /// GetComponent on it throws.
    /// </summary>
    void Set_MethodToInvoke()
    {
        UIButton uiBtn;

        const string targetBtn_Invoke = "CHANGE_SLOTBACK";
        const string targetBtn_Invoke2 = "CHANGE_SLOTNEXT";

        string[] name     = new string[] { "10_btn_training", "11_btn_olympic", "12_btn_challenge", "10_btn_back", "11_btn_next", "10_btn_unlock", "10_btn_create", "13_btn_ranking"};
        string[] invokemd = new string[] { "LOAD_TRAININGMODE", "LOAD_OLYMPICMODE", "LOAD_CHALLENGE", targetBtn_Invoke, targetBtn_Invoke2, "BTN_UNLOCK", "BTN_CREATE", "BTN_RANKING" };

        for (int i = 0; i < name.Length; i++)
        {
            uiBtn                        = GameObject.Find(name[i]).GetComponent<UIButton>();
            uiBtn.scriptWithMethodToInvoke = this;
            uiBtn.methodToInvoke         = invokemd[i];
        }
    }

    /// <summary>
    /// Fills the ability panel for one slot with its level, name, flag and six stats. It returns
    /// early if the panel is absent.
    /// </summary>
    public void Set_SlotData(int _index)
    {
        GameObject gobj = GameObject.Find("05_ability_panel");

        if (gobj == null)
            return;

        UIProgressBar progressBar;
        UIStateToggleBtn uistateToggle;

        string[] statename = new string[]{"04_strength" , "05_balance" , "06_agility" , "07_accuracy" , "08_flexibility" , "09_mind"};
        SpriteText sprite;

        BaseChar playerAttrs = BaseGame.humanObj[_index]._playerAttrs;

        // ( level )
        sprite = (SpriteText)ObjectTools.findChild(gobj, "03_txt_lv").GetComponent("SpriteText");
        sprite.Text = string.Format("{0}" , Util.Get_MyAbility(_index, BASE_STATE.LV, BASE_VALUE.NUM));
        
        // ( name )
        sprite = (SpriteText)ObjectTools.findChild(gobj, "04_txt_name").GetComponent("SpriteText");
        sprite.Text = playerAttrs._playerName;
        
        // ( flags )
        uistateToggle = (UIStateToggleBtn)ObjectTools.findChild(gobj, "03_flags").GetComponent("UIStateToggleBtn");
        uistateToggle.SetState((int)playerAttrs._nationality);
        
        // ability 6 state
        GameObject mainstet_pan = GameObject.Find("15_bar_mainstat");

        // i runs from 1 to 6 and is cast to BASE_STATE, while statename[i - 1] gives the matching
        // scene object.
        for (int i = 1; i < 7; i++)
        {
            gobj = GameObject.Find(statename[i - 1]);
            
            progressBar = (UIProgressBar)ObjectTools.findChild(gobj, "02_slot_prgress").GetComponent("UIProgressBar");

            ProgressBarScroller progress_scroller = (ProgressBarScroller)((Component)progressBar).GetComponent("ProgressBarScroller");

            // The bar target is current exp over max exp, divided in float. For example, 30 and
            // 120 give 0.25.
            progress_scroller.SetTarget((float)Util.Get_MyAbility(_index, (BASE_STATE)i, BASE_VALUE.EXPNOW) / Util.Get_MyAbility(_index, (BASE_STATE)i, BASE_VALUE.EXPMAX));

            progressBar.Text = string.Format("{0}/{1}"
                , (float)Util.Get_MyAbility(_index, (BASE_STATE)i, BASE_VALUE.EXPNOW)
                , (float)Util.Get_MyAbility(_index, (BASE_STATE)i, BASE_VALUE.EXPMAX));

            // ability_lv
            sprite = (SpriteText)ObjectTools.findChild(gobj, "04_lv_txt").GetComponent("SpriteText");
            sprite.Text = string.Format("{0}", Util.Get_MyAbility(_index, (BASE_STATE)i, BASE_VALUE.NUM));
            
            // ability_main_stat 위치 설정.
            if(i == playerAttrs._mainstet && mainstet_pan != null)
            {
                mainstet_pan.transform.parent = gobj.transform;
                mainstet_pan.transform.localPosition = new Vector3(-2.790863f,-0.06f,1.402198f);
            }
        }

        // For _mainstet 8, gobj still holds the last stat object from the loop, so the marker is
        // parented there at a raised offset.
        if(playerAttrs._mainstet == 8)
        {
            mainstet_pan.transform.parent = gobj.transform;
            mainstet_pan.transform.localPosition = new Vector3(0,50,0);
        }


		// Unlock stat achievements are checked for this slot each time its data is shown.
		BaseTrophy.instance().UpdateAchievement_Unlock_Stat(_index);
    }
    
    /// <summary>
    /// Applies the current BaseGame.slotIndex to the menu. It updates the shop and locker, turns
    /// one slot toggle on, and shows the lock or create panel or the ability panel. It then dresses
    /// the character and updates the top menu buttons.
    /// </summary>
    public void Change_Slot()
    {
        if(_changeSlot)
        {
            // The two slide sounds are delayed by 0.05 and 0.4 seconds, and play only on button
            // driven slot changes.
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
            DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.4f);
        }

        // 슬롯 체인지 메뉴 디자인
        if(UIMenuShop.Instance != null)
        {   
            UIMenuShop.Instance.ChangeCharacterSlot();
        }
        if(UIMenuLocker.Instance != null)
        {   
            UIMenuLocker.Instance.ChangeCharacterSlot();
        }

        for (int i = 0; i < 3; i++)
        {   
            if (BaseGame.slotIndex == i)
            {
                slotindexobj[i].SetToggleState("on");

                if (!Util.Check_SlotEmpty(i))
                {
                    m_menuchr.cm_chrscprit.View_Character(true, i);
                }
            }
            else
            {
                slotindexobj[i].SetToggleState("off");
                
                if(!Util.Check_SlotEmpty(i))
                {
                    m_menuchr.cm_chrscprit.View_Character(false, i);
                }
            }
        }

        GameObject gobj = null;

        bool is_main = (BaseMenu.menuIndex == CM_MENU.MAIN);

        #region CHAR LOCK PROC
        // An empty slot whose chrslot entry is 0 shows the unlock panel and the lock image. Any
        // other empty slot shows the create panel with the lock image hidden. Panels move only on
        // the main menu.
        if (Util.Check_SlotEmpty(BaseGame.slotIndex))
        {

            if (GameSaveLoad.instance.Get_Data().chrslot[BaseGame.slotIndex] == 0)
            {
                if (is_main)
                {
                    ObjectTools.panelDismissBack("01_create_panel");

                    ObjectTools.panelBringInForward("00_unlock_panel");
                }

                gobj = GameObject.Find("03_img_lock");

                if (gobj != null)
                {
                    ((UIButton)gobj.GetComponent<UIButton>()).Hide(false);
                }
            }
            else
            {
                if (is_main)
                {
                    ObjectTools.panelDismissBack("00_unlock_panel");

                    ObjectTools.panelBringInForward("01_create_panel");
                }

                gobj = GameObject.Find("03_img_lock");

                if (gobj != null)
                {
                    ((UIButton)gobj.GetComponent<UIButton>()).Hide(true);
                }
            }

            cm_menucmd.DismissBack_05_ability_panel();

            gobj = GameObject.Find("lock_small_panel");

            if(gobj != null)
            {
                // The small lock panel sits at its origin for an empty slot. For a filled slot it
                // is shifted to x = -12.
                gobj.transform.localPosition = Vector3.zero;
            }
            
            if (is_main)
            {
                ObjectTools.panelBringInForward("06_lock_panel");
                ObjectTools.panelBringInForward("lock_big_panel");
                ObjectTools.panelBringInForward("lock_small_panel");
            }

            cm_menucmd.View_DummyCharacter(true);
        }
        else
        {            
            gobj = GameObject.Find("lock_small_panel");
            if(gobj != null)
            {
                gobj.transform.localPosition = new Vector3(-12f,0,0);
            }

            if (is_main)
            {
                ObjectTools.panelDismissBack("06_lock_panel");
                ObjectTools.panelDismissBack("lock_big_panel");
                ObjectTools.panelDismissBack("lock_small_panel");
            }

            if (is_main)
            {
                if (_changeSlot)
                    ObjectTools.panelBringInBack("ability_stat_panel");
                else if (is_main)
                    ObjectTools.panelBringInForward("ability_stat_panel");
            }

            DelaySlotUpdater.SlotUpdate();

            cm_menucmd.View_DummyCharacter(false);

            ObjectTools.Use_GameObj_Method("menu_modeSelect_panel", "Set_Data_Init");
        }
        #endregion

        // Load Chracter
        if (!Util.Check_SlotEmpty(BaseGame.slotIndex))
        {
            // The locker and shop use the slot change dressing path. All other menus use the main
            // menu one.
            if (BaseMenu.menuIndex == CM_MENU.LOCKER || BaseMenu.menuIndex == CM_MENU.SHOP)
                CharacterWear.instance().WearsChangeSlot(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);
            else
                CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs);

            ObjectTools.Use_GameObj_Method("menu_cmd", "Show_TopShopBtn");            
        }
        else
        {
            ObjectTools.Use_GameObj_Method("menu_cmd", "Hide_TopShopBtn2");
        }

        ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
    }

    /// <summary>
    /// Opens training mode. It passes the PressMenuBtn gate, sets camera preset 2 and the
    /// GAME_SELECT state, and uses gameMode 0. It then swaps panels, plays the voice, fades the
    /// music and sets the mode labels to training.
    /// </summary>
    void LOAD_TRAININGMODE()
    {   
        if(_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn())
                return;
        }

        BaseGame.isOlympic = false;

        cm_menucmd.SetCameraTransform(2);

        // 툭 buzzer 음향 팅         
        DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.25f);

        Util.Set_MenuState(CM_MENU.GAME_SELECT);

        BaseGame.gameMode = 0;

        // UI 패널 넘기기
        ObjectTools.panelDismissBack("01_other");
        cm_menucmd.DismissBack_05_ability_panel();
        cm_menucmd.BringInForward_menu_modeSelect_panel();

        DelaySoundPlayer.Add(CM_SOUND.VOICE_TRAINING, 0.2f);

        BaseGame.sound.FadeBgm(1f, CM_SOUND.BG_MODE_MENU);

        // btn setting
        ObjectTools.Use_GameObj_Method("menu_cmd", "MenuBtnSetate");

        // mode text anim
        GameObject gobj = GameObject.Find("00_mode");

        if(gobj!= null)
        {
            UIStateToggleBtn _uiStateToggleBtn_mode = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_mode.SetToggleState("train");
        }
        // change level icon
        gobj = GameObject.Find("mode_icon2");

        if (gobj != null)
        {
            UIStateToggleBtn _uiStateToggleBtn_icon2 = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_icon2.SetToggleState("training");
        }

        // change mode_string icon
        gobj = GameObject.Find("mode_string");

        if (gobj != null)
        {
            GameModeText _uiStateToggleBtn_string = (GameModeText)gobj.GetComponent("GameModeText");
            _uiStateToggleBtn_string.SetMode(0);
        }
    }

    /// <summary>
    /// Same flow as training, but with camera preset 3, gameMode 1 and Olympic music and labels.
    /// isOlympic is set last.
    /// </summary>
    void LOAD_OLYMPICMODE()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn())
                return;
        }

        cm_menucmd.SetCameraTransform(3);

        // 툭 buzzer 음향 팅         
         DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.25f);

        Util.Set_MenuState(CM_MENU.GAME_SELECT);

        BaseGame.gameMode = 1;

        // UI 패널 넘기기
        ObjectTools.panelDismissBack("01_other");
        cm_menucmd.DismissBack_05_ability_panel();
        cm_menucmd.BringInForward_menu_modeSelect_panel();   
        
        DelaySoundPlayer.Add(CM_SOUND.VOICE_OLYMPIC, 0.3f);

        BaseGame.sound.FadeBgm(1f, CM_SOUND.BG_OLYMPIC_MENU);

        // btn setting
        ObjectTools.Use_GameObj_Method("menu_cmd", "MenuBtnSetate");

        // mode text anim
        GameObject gobj = GameObject.Find("00_mode");

        if (gobj != null)
        {
            UIStateToggleBtn _uiStateToggleBtn_mode = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_mode.SetToggleState("olympic");
        }
        // change mode_icon1
        gobj = GameObject.Find("mode_icon2");

        if (gobj != null)
        {
            UIStateToggleBtn _uiStateToggleBtn_icon2 = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_icon2.SetToggleState("olympic");
        }

        // change mode_string icon
        gobj = GameObject.Find("mode_string");

        if (gobj != null)
        {
            GameModeText _uiStateToggleBtn_string = (GameModeText)gobj.GetComponent("GameModeText");
            _uiStateToggleBtn_string.SetMode(1);
        }

        BaseGame.isOlympic = true;
    }

    /// <summary>
    /// Challenge uses the MISSION state and camera preset 4. It leaves gameMode unchanged and shows
    /// the mission panels instead of the mode select panel.
    /// </summary>
    void LOAD_CHALLENGE()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn())
                return;
        }

        BaseGame.isOlympic = false;

        cm_menucmd.SetCameraTransform(4);
        // 툭 buzzer 음향 팅        
         DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.25f);

        Util.Set_MenuState(CM_MENU.MISSION);

        // UI 패널 넘기기
        ObjectTools.panelDismissBack("01_other");
        cm_menucmd.DismissBack_05_ability_panel();        
        cm_menucmd.DismissBack_menu_modeSelect_panel(); 
        cm_menucmd.panelBringInForwardMission();
        ObjectTools.panelBringInForward("menu_modeSelect_ability_panel");

        DelaySoundPlayer.Add(CM_SOUND.VOICE_CHALLENGE, 0.3f);

        BaseGame.sound.FadeBgm(1f, CM_SOUND.BG_OLYMPIC_MENU);

        // btn setting
        ObjectTools.Use_GameObj_Method("menu_cmd", "MenuBtnSetate");

        // mode text anim
        GameObject gobj = GameObject.Find("00_mode");

        if (gobj != null)
        {
            UIStateToggleBtn _uiStateToggleBtn_mode = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_mode.SetToggleState("mission");
        }


        gobj = GameObject.Find("Ms_FirstView");

        if (gobj != null)
        {
            Ms_FirstView firstview = (Ms_FirstView)gobj.GetComponent(typeof(Ms_FirstView).Name);
            firstview.Active_ButtonObj();
        }

        // change level icon
        gobj = GameObject.Find("mode_c_icon");

        if (gobj != null)
        {
            UIStateToggleBtn _uiStateToggleBtn_icon2 = (UIStateToggleBtn)gobj.GetComponent("UIStateToggleBtn");
            _uiStateToggleBtn_icon2.SetToggleState("challenge");
        }

        // change mode_string icon
        gobj = GameObject.Find("mode_c_string");

        if (gobj != null)
        {
            GameModeText _uiStateToggleBtn_string = (GameModeText)gobj.GetComponent("GameModeText");
            _uiStateToggleBtn_string.SetMode(2);
        }
    }

    /// <summary>
    /// Only plays the button sound.
    /// </summary>
    void LOAD_RANKING()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
    }
    
    /// <summary>
    /// Moves one slot back, wrapping around, so slot 0 goes to 2. Outside the main menu, an empty
    /// target is handed to Select_NearSlot and nothing else changes here.
    /// </summary>
    public void CHANGE_SLOTBACK()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn(0.2f))
                return;
        }

        int _slotIndex = BaseGame.slotIndex;
        _slotIndex -= 1;
        
        if (_slotIndex < 0)
            _slotIndex = 2;

        if(BaseMenu.menuIndex != CM_MENU.MAIN)
        {
            if(Util.Check_SlotEmpty(_slotIndex))
            {
                Util.Select_NearSlot(_slotIndex, true);
                return;
            }
        }

        BaseGame.slotIndex = _slotIndex;
        
        // The flag is raised only for this one Change_Slot call.
        _changeSlot = true;
        Change_Slot();
        _changeSlot = false;

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
    }

    /// <summary>
    /// Moves one slot forward, wrapping around, so slot 2 goes to 0. It has the same empty slot
    /// handling as CHANGE_SLOTBACK.
    /// </summary>
    public void CHANGE_SLOTNEXT()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn(0.2f))
                return;
        }

        int _slotIndex = BaseGame.slotIndex;
        _slotIndex += 1;

        if (_slotIndex > 2)
            _slotIndex = 0;

        if(BaseMenu.menuIndex != CM_MENU.MAIN)
        {
            if(Util.Check_SlotEmpty(_slotIndex))
            {
                Util.Select_NearSlot(_slotIndex, false);
                return;
            }
        }

        BaseGame.slotIndex = _slotIndex;
        
        _changeSlot = true;
        Change_Slot();
        _changeSlot = false;

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
    }

    // Character Unlock Event :: 캐릭터 언락 이벤트 
    private const int GameOpenSlot_ItemKeyID = 612;

    /// <summary>
    /// Opens a payment popup for item 612. The button sound plays only if Item_PaymentPopup reports
    /// that it opened. Its answers come back through POPUP_DELEGATEOK and POPUP_DELEGATENO.
    /// </summary>
    void BTN_UNLOCK()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn(0.2f))
                return;
        }

        string message = LanguageManager.GetText(5, "6038");

        if (Util.Item_PaymentPopup(GameOpenSlot_ItemKeyID, message, this, "POPUP_DELEGATEOK", "POPUP_DELEGATENO"))
        {
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
        }
    }

    void BTN_RANKING()
    {
        if (_cm_menucmd == null)
            return;

        _cm_menucmd.set_btn_ranking();
    }

    /// <summary>
    /// Records the popup id in PopupMgmt._slectpopup, so the ok and no handlers later close the
    /// same popup.
    /// </summary>
    void BTN_CREATE()
    {
        if (_cm_menucmd != null)
        {
            if (!_cm_menucmd.PressMenuBtn(0.2f))
                return;
        }

        // 교복을 구입하시겠습니까? 
        POPUP_ID target = POPUP_ID.P_ID_PP_101;        

        PopupMgmt._slectpopup = target;        
        PopupMgmt.setListData(PopupMgmt._slectpopup);

        PopupMgmt._text = LanguageManager.GetText(5, "6037");// 교복을 구입하시겠습니까?

        PopupMgmt.AddButtonInputDelegate("ok", this, "CREATE_POPUP_DELEGATEOK");
        PopupMgmt.AddButtonInputDelegate("no", this, "POPUP_DELEGATENO");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);

        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
    }

    /// <summary>
    /// Closes the popup first, then loads the AddCharacter scene.
    /// </summary>
    void CREATE_POPUP_DELEGATEOK()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

        Util.Set_LoadLevel("AddCharacter");
    }

    /// <summary>
    /// Buys item 612, the same key the unlock popup showed.
    /// </summary>
    void POPUP_DELEGATEOK()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

        // 결제 정보 및 적용은 위 함수내에 있음
        ShopItemMgmt.Instance.PaymentVaProduct(GameOpenSlot_ItemKeyID);
    }

    void POPUP_DELEGATENO()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    /// <summary>
    /// Only closes the selected popup.
    /// </summary>
    void POPUP_NOPAYDELEGATE()
    {
        // 확인을 누르면 팝업창이 닫힌다.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }
}
