/*
 * Runs the title scene as a step machine over TITLE_STEP. Set_Step enters a step and does its
 * one-time work, clearing m_isupdate so Update skips the current step while that work runs. Update
 * then polls each frame for the step's outcome, using the network manager, the promotion manager
 * or the music, and calls Set_Step to move on or to re-enter the same step. The main path goes
 * from the start animation through shop install, a one-time stamina compensation, manager init,
 * login, per-slot rank upload, notice banners and the gift list to the next scene. Flags in the
 * saved data's temp array make some of these steps run only once per save.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

public class Title : MonoBehaviour {
	private bool _StartLabel = true;
	private float _labelBlink;
	
	/// <summary>
	/// Declaration order matters: the PP_INIT branch of Update advances with m_titleIndex+1, so
	/// SERVER_LOGIN must stay directly after PP_INIT.
	/// </summary>
	public enum TITLE_STEP{
		NULL,
		PLAY_MOVIE,
		FIRST_START,
		FIRST_GIFT,
		START_ANI,
		SHOP_ITEM_INSTALL,
		CHARGED_COMPENSATE,
		PP_INIT,
		SERVER_LOGIN,
		PBDATA_INIT,
		NOTICE_POPUP_INIT,
		NOTICE_POPUP_VIEW,
		SERVER_GIFT_LIST,
		GIFT_POPUP,
		NEXT_SCENE,
		END,
	};
	int tempLanguage = 0;
	
	// load 가능한 캐릭터 갯수
	private int m_chrLoadCount =0;
	/// <summary>
	/// Cached GameSaveLoad.instance, set in Start before the first Update reads firstGame from it.
	/// </summary>
	private GameSaveLoad m_saveload;
	/// <summary>
	/// Gate for Update. Set_Step clears it on entry and sets it on exit, so the current step is not
	/// polled until its entry work has finished.
	/// </summary>
	private bool m_isupdate;
	private TITLE_STEP m_titleIndex;
	private bool m_playTitleSound;
	/// <summary>
	/// Shared material of the title_bg renderer. Awake assigns its texture and OnDestroy clears it
	/// again.
	/// </summary>
	private Material _titleBg1Mtrl;
	//device 값을 알기 위한 bool 
	public bool m_isDeviceInfoDebug = false; 
	
	//====================================================
	//처음 타이틀 씬이 실행될때 
	//====================================================
	void Awake()
	{
		// 타이틀 Material을 ResoureManager.Load 로 하면 128m 용량의 원본 Texture 가 낭비됨.
		_titleBg1Mtrl = GameObject.Find("title_bg").GetComponent<Renderer>().sharedMaterial;
		// Google market builds take the background from the asset bundle and preload two popup
		// materials; other builds load the background from Resources.
		if (Util_Setting.Is_Google_Maket())
		{
			_titleBg1Mtrl.mainTexture = AssetBundleManager._assetBundle.Load("Title Bg", typeof(Texture2D)) as Texture2D;

			string[] mtrlPath = new string[]{
				"Sprite Atlases/Popup/popup_mtrl Bg",
				"Sprite Atlases/Popup/popup_mtrl Bg 1",
			};
			MaterialLoader.Load(mtrlPath, null, string.Empty, 1f, true);
		}
		else
		{
			_titleBg1Mtrl.mainTexture = Resources.Load("Sprite Atlases/Title/Title Bg") as Texture2D;
		}
		
		// Touching these instances here creates them while the title scene is up.
		TelrevioManager.instance();
		BaseTrophy.instance();
		BaseQuest.instance();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Object.DontDestroyOnLoad(GameObject.Find("MaterialHolder"));  // 320m 소비하기 때문에, 게임시작중에는 빼고 Title 에서만 들어가게 수정.
	}

	/// <summary>
	/// Dropping the texture reference from the shared material before UnloadUnusedAssets lets the
	/// background texture count as unused, so it can be freed.
	/// </summary>
	void OnDestroy()
	{
		_titleBg1Mtrl.mainTexture = null;
		_titleBg1Mtrl = null;

		Resources.UnloadUnusedAssets();
	}
	
	void Start () {
		m_saveload = GameSaveLoad.instance;
		if(BaseGame.sound ==null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		
		// PLAY_MOVIE does nothing on entry. The first Update chooses FIRST_START or START_ANI from
		// the save's firstGame flag.
		Set_Step(TITLE_STEP.PLAY_MOVIE);
		
		Data_NetWork.instance.netmgmt = Util_Network.Get_Network_Mgmt();
		Data_NetWork.instance.ppmgmt  = Util_Network.Get_PP_Mgmt();
		
		StartCoroutine(Init_ALL_Localization_Text());
		
		Debug_CheckDevice();
	}
	
	/// <summary>
	/// Loads localized text for CM_TEXT values 0 to 6 in the default language, one per frame, so
	/// the work is spread over seven frames.
	/// </summary>
	IEnumerator Init_ALL_Localization_Text()
	{
		for(int i=0;i<7;i++)
		{
			Util_Language.instance.Init_Localization_Text((CM_TEXT)i, Util_Language.instance.m_defaultLanguage);
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Enters a step. Several branches call Set_Step again before returning, so a single call can
	/// chain through steps. Entering SHOP_ITEM_INSTALL runs the install, then the compensation,
	/// then PP_INIT, and m_titleIndex ends on PP_INIT.
	/// </summary>
	public void Set_Step(TITLE_STEP _index)
	{
		m_isupdate = false;
		m_titleIndex =  _index;
		switch(m_titleIndex)
		{
		case TITLE_STEP.PLAY_MOVIE:
			break;
		case TITLE_STEP.FIRST_START:
			string[] mtrlPath = new string[1];
			mtrlPath[0] = "Sprite Atlases/Language Selector/language selector 0";
			MaterialLoader.Load(mtrlPath, null, string.Empty, 0, false);
			// When a stored language preference matches, SelectLanguage applies it and the popup
			// is not shown.
			if(!SelectLanguage()){
				ObjectTools.panelBringInForward("UI_Language_popup");
			}
			break;
		case TITLE_STEP.FIRST_GIFT:
			Set_FirtstGift_Popup();
			ObjectTools.panelBringInForward("gift_first_popup");
			BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_POPUP_RESULTIND);
			break;
		case TITLE_STEP.START_ANI:		
			m_playTitleSound =true;
			ObjectTools.panelBringInForward("title_logo_panel");
			ObjectTools.panelBringInForward("title_line1_panel");
			ObjectTools.panelBringInForward("title_line2_panel");
			ObjectTools.panelBringInForward("title_line3_panel");
			ObjectTools.panelBringInForward("title_line4_panel");
			ObjectTools.panelBringInForward("title_line5_panel");
			ObjectTools.panelBringInForward("title_loading_panel");
			Change_ChrData();
			
			break;
		case TITLE_STEP.SHOP_ITEM_INSTALL:
			ShopItemMgmt.Instance.Install();
			Set_Step(TITLE_STEP.CHARGED_COMPENSATE);
			break;
		case TITLE_STEP.CHARGED_COMPENSATE:
			// Runs once per save. temp[3] set to 2 marks it done. For charged builds, each
			// occupied slot 0 to 2 gets its stamina maximum raised by 5 and its stamina refilled,
			// for example max 20 becomes 25 and stamina becomes 25.
			if(GameSaveLoad.instance.Get_Data().temp[3] == 0 && 
				Util_Setting.Get_Purchase_type() == "CHARGED")
			{
				for(int i = 0 ; i < 3 ; i ++)
				{
					if(Util.Check_SlotEmpty(i) == false)
					{
						GameSaveLoad.instance.Get_Data().staminaMax[i] += 5;
						GameSaveLoad.instance.Get_Data().stamina[i] = GameSaveLoad.instance.Get_Data().staminaMax[i];
					}
				}
				GameSaveLoad.instance.Get_Data().temp[3] = 2;
				GameSaveLoad.instance.Save();
			}
			Set_Step(TITLE_STEP.PP_INIT);
			break;
		case TITLE_STEP.PP_INIT:
			Data_NetWork.instance.ppmgmt.InitPmangPlus();
			break;
		// If auto-login reports true, the rank upload starts at once. Otherwise Update waits on
		// netstate.
		case TITLE_STEP.SERVER_LOGIN:
			if(Data_NetWork.instance.netmgmt.Check_AutoLogin())
			{
				Set_Step(TITLE_STEP.PBDATA_INIT);
				m_chrLoadCount = 0;
			}
			break;
		case TITLE_STEP.PBDATA_INIT:
			// temp[2] holds the next slot to upload and is saved after every slot. Each entry
			// resumes where the last one stopped, and a value of 3 or more skips the upload
			// entirely.
			if(GameSaveLoad.instance.Get_Data().temp[2] < 3)
			{
				bool isStart = true;
				m_chrLoadCount = GameSaveLoad.instance.Get_Data().temp[2];
				Data_NetWork.instance.netmgmt.set_netprocess(NET_STATE.CHARACTER_RANK_INIT,NET_PROCESS.NULL);
				
				// Scans forward from m_chrLoadCount and sends at most one rank request per entry.
				// Example: temp[2]=0, slot 0 empty, slot 1 used. Slot 0 is skipped and the count
				// becomes 1. The request goes out for slot 1 and the count becomes 2. Update waits
				// for the reply, then re-enters this step to check slot 2.
				while(isStart)
				{
					if(Util.Check_SlotEmpty(m_chrLoadCount)==false)
					{
						BaseChar data = Load_ChrData(m_chrLoadCount);
						Data_NetWork.instance.netmgmt.Request_CharacterRank_INIT(data._my_record[0],data._my_record[1],data._my_record[2],data._my_record[3],data._my_record[4],
						                                                         data._my_record[5],data._my_record[6],data._my_record[7],data._my_record[8], 
						                                                         Util.Get_SlotName(m_chrLoadCount),data._playerName,Util.Get_NationName(data._nationality));
						isStart = false;
					}
					
					m_chrLoadCount++;
					GameSaveLoad.instance.Get_Data().temp[2] = (short)m_chrLoadCount;
					GameSaveLoad.instance.Save();
					// Slots run 0..2. When the last slot has been passed, the move to notices
					// happens here if this pass sent no request; otherwise Update makes that
					// move when the reply arrives.
					if(m_chrLoadCount > 2)
					{
						isStart = false;
						if(Data_NetWork.instance.netmgmt.net_process != NET_PROCESS.START)
						{
							Set_Step(TITLE_STEP.NOTICE_POPUP_INIT);
						}
					}
				}
			}
			else
			{
				Set_Step(TITLE_STEP.NOTICE_POPUP_INIT);
			}
			break;
		// Requests the promotion banner list. Update watches _ppCommand and _ppProcess for the
		// result.
		case TITLE_STEP.NOTICE_POPUP_INIT:
			if(Data_NetWork.instance.netmgmt.Check_AutoLogin())
			{
				Data_NetWork.instance.ppmgmt.listPromotionBanners();
				Data_NetWork.instance.ppmgmt._ppNoticeView = false;
			}
			break;
		case TITLE_STEP.NOTICE_POPUP_VIEW:
			// When a banner opens, _ppNoticeView stays true until something clears it. Update then
			// moves on to the gift list.
			if(Data_NetWork.instance.ppmgmt.openPromotionBanner(string.Empty))
			{
				Data_NetWork.instance.ppmgmt._ppNoticeView = true;
			}
			else
			{
				Set_Step(TITLE_STEP.SERVER_GIFT_LIST);
			}
			break;
		case TITLE_STEP.SERVER_GIFT_LIST:
			if(Data_NetWork.instance.netmgmt.Check_AutoLogin())
			{
				Data_NetWork.instance.netmgmt.Request_GiftLists_Get();
			}
			break;
		case TITLE_STEP.GIFT_POPUP:
			GameObject.Find("gift_list_poup").SendMessage("Set_StartGiftStep");
			break;			
		case TITLE_STEP.NEXT_SCENE:
			break;
		}
		m_isupdate = true;
	}
	
	/// <summary>
	/// Polls the current step for completion. Steps that are not listed here wait for a call from
	/// elsewhere, such as the gift popup's OK button.
	/// </summary>
	void Update () {
		if(m_isupdate ==false)
		{
			return;
		}
		
		switch(m_titleIndex){
		//====================================================
		//무비가 실행되는 단계
		//====================================================
		case	TITLE_STEP.PLAY_MOVIE :
			if(m_saveload.Get_Data().firstGame == true)
			{
				Set_Step(TITLE_STEP.FIRST_START);
			}
			else
			{
				Set_Step(TITLE_STEP.START_ANI);
				// Only the returning-player path loads POPUP text here. The first-start path goes
				// through the language step instead.
				Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, Util_Language.instance.m_defaultLanguage);
			}
			break;
		//====================================================
		//처음 시작시가 아닌 TITLE FADEOUT 기다릴때
		//====================================================
		case	TITLE_STEP.START_ANI :
			// m_playTitleSound is set on entry to START_ANI, so the title music starts once, on
			// the first polled frame.
			if(m_playTitleSound)
			{
				m_playTitleSound =false;
				BaseGame.sound.Play_Music(CM_SOUND.BG_TITLE_MENU);
			}
			Update_AniStart();
			break;
		case TITLE_STEP.PP_INIT:
			if(Data_NetWork.instance.ppmgmt._ppInitialize == true)
			{
				Set_Step(m_titleIndex+1);
			}
			break;
		case TITLE_STEP.SERVER_LOGIN:
			if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
			{
				// Re-entering SERVER_LOGIN runs its Set_Step branch again, which retries the
				// auto-login check.
				Set_Step(m_titleIndex);
			}
			else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
			{
				Set_Step(TITLE_STEP.NEXT_SCENE);
			}
			else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.LOGIN)
			{
				if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
				{
					Set_Step(TITLE_STEP.PBDATA_INIT);
				}
				else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
				{
					Set_Step(TITLE_STEP.NEXT_SCENE);	
				}
			}
			break;
		case TITLE_STEP.PBDATA_INIT:
			if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.CHARACTER_RANK_INIT)
			{
				if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
				{
					if(m_chrLoadCount >2)
					{
						Set_Step(TITLE_STEP.NOTICE_POPUP_INIT);
					}
					else
					{
						// The request for this slot succeeded but slots remain, so the step is
						// re-entered to upload the next occupied slot.
						Set_Step(m_titleIndex);
					}
				}
				else if(Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
				{
					Set_Step(TITLE_STEP.NEXT_SCENE);	
				}
			}
			break;
		case TITLE_STEP.NOTICE_POPUP_INIT:
			if(Data_NetWork.instance.ppmgmt._ppCommand == PPCommand.PPC_LISTPROMOTIONBANNERS)
			{
				if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.SUCCESS)
				{
					Set_Step(TITLE_STEP.NOTICE_POPUP_VIEW);
				}
				else if(Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.FAIL)
				{
					Set_Step(TITLE_STEP.SERVER_GIFT_LIST);
				}
			}
			break;
		case TITLE_STEP.NOTICE_POPUP_VIEW:
			if(Data_NetWork.instance.ppmgmt._ppNoticeView == false)
			{
				Set_Step(TITLE_STEP.SERVER_GIFT_LIST);
			}
			break;
		case TITLE_STEP.SERVER_GIFT_LIST:
			if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
			{
				Set_Step(m_titleIndex);
			}
			else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
			{
				Set_Step(TITLE_STEP.NEXT_SCENE);
			}
			else if(Data_NetWork.instance.netmgmt.netstate == NET_STATE.GIFTLISTS_GET)
			{
				if(Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.SUCCESS)
				{
					if(Data_NetWork.instance.giftList.Count >0)
					{
						Set_Step(TITLE_STEP.GIFT_POPUP);
					}
					else
					{
						Set_Step(TITLE_STEP.NEXT_SCENE);						
					}
				}
				else if(Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.FAIL)
				{
					// A failed gift list request is retried by re-entering the step while
					// retrycount is 0; once retrycount is above 0, the title moves on to the next
					// scene.
					if(Data_NetWork.instance.netmgmt.retrycount >0)
					{
						Set_Step(TITLE_STEP.NEXT_SCENE);
					}
					else
					{
						Set_Step(m_titleIndex);
					}
				}
			}
			break;
		case TITLE_STEP.NEXT_SCENE:
			Update_DelayNextScene();
			break;
		}
		
	}
	
	/// <summary>
	/// Ensures the fade panel is dismissed only once while waiting for the title music.
	/// </summary>
	bool _fade;
	
	/// <summary>
	/// Starts the fade when GetLifeTime for the title music drops below 0.7. The scene is loaded
	/// only after the music stops playing, and m_isupdate is then cleared so this is not polled
	/// again.
	/// </summary>
	void Update_DelayNextScene()
	{
		if(!_fade)
		{
			float lifeTime = BaseGame.sound.GetLifeTime(CM_SOUND.BG_TITLE_MENU);
			if(lifeTime<0.7f)
			{
				_fade = true;
				ObjectTools.panelDismissBack("title_fade_panel");
			}
		}
		if(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BG_TITLE_MENU))
		{
			return;
		}
		
		NextScene();
		m_isupdate = false;
	}

	/// <summary>
	/// Resets the slot index. Sends the player to the main menu if any character slot has been
	/// created, otherwise to character creation.
	/// </summary>
	public void NextScene()
	{
		BaseGame.slotIndex = 0;
		int myCreateCount = GameSaveLoad.instance.Get_Data().slotCreateCount;
		if(myCreateCount > 0)
		{
			Util.Set_LoadLevel("menu_main");
		}
		else
		{
			Util.Set_LoadLevel("AddCharacter");
		}
		
	}

	/// <summary>
	/// Timer for the start label. The true phase ends after 0.3 s and the false phase after 1.2 s,
	/// so about 1.5 s after START_ANI is entered the title moves on to SHOP_ITEM_INSTALL.
	/// </summary>
	void Update_AniStart()
	{
		_labelBlink += Time.deltaTime;
		
		if(_StartLabel)
		{
			if(_labelBlink > 0.3f )
			{
				_labelBlink =0;
				_StartLabel = false;
			}
		}
		else
		{
			if(_labelBlink > 1.2f )
			{
				_labelBlink =0;
				_StartLabel = true;	
				Set_Step(TITLE_STEP.SHOP_ITEM_INSTALL);
			}
		}
		
	}

	//==============================================
	//처음 시작시 123패키지 보우스 호출 이펙트 하는 곳 
	//==============================================
	public void Set_FirtstGift_Popup()
	{
		// Fills the first-gift popup. The popup is brought forward by the FIRST_GIFT branch of
		// Set_Step.
		GameObject gift;
		gift = gift = GameObject.Find("gift_first_popup");
		
		{
			UIButton button;
			string[] buttons = new string[]	{"ok"};
			string[] invokeMethod = new string[]{"set_btn_ok"};
			
			// buttons and invokeMethod are parallel arrays. The child named at index i calls the
			// method named at the same index on this component.
			for(int i = 0; i < buttons.Length; i++) {
				button = ObjectTools.findChild(gift, buttons[i]).GetComponent<UIButton>();
				button.scriptWithMethodToInvoke = this;
				button.methodToInvoke = invokeMethod[i];
			}
		}
		
		SpriteText pay_text;
		
		pay_text = ObjectTools.findChild(gift, "pay_text").GetComponent<SpriteText>();
		pay_text.Text = m_saveload.Get_Data().star + string.Empty;
		
		// Clearing firstGame and saving means later launches go straight to START_ANI and skip the
		// language and gift steps.
		m_saveload.Get_Data().firstGame = false;
		m_saveload.Save();
		
	}
	//첫 기프트 확인 버튼 눌렀을때 
	public void set_btn_ok()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		ObjectTools.panelDismissBack("gift_first_popup");
		Set_Step(TITLE_STEP.START_ANI);
	}
		
		
		
	// 괴현상 캐릭터 데이타 얻어오는 배열에 넣기 
	void Change_ChrData()
	{
		// Runs once per save, guarded by temp[0]. For each of slots 0 to 2 that has a name and a
		// directory, reads player.dat and saves it back through Util.Save_playerData. One BaseChar
		// instance is reused for every slot.
		if(GameSaveLoad.instance.Get_Data().temp[0] == 0)
		{
			BaseChar data = null;
			data = new BaseChar();
			{
				for(int i= 0;i<3;i++)
				{
					string slotName;
					string filePath;
					
					
					slotName = Util.Get_SlotName(i);
					if(slotName !=string.Empty)
					{
						filePath = Util.writeablePath + "/"+ slotName ;
						
						if(Directory.Exists(filePath))
						{
							{
								data.chr_readfile(filePath +"/player.dat");
								Util.Save_playerData(slotName,data);
							}
						}
					}	
				}
			}
			GameSaveLoad.instance.Get_Data().temp[0] = 1;
			GameSaveLoad.instance.Save();
		}
	}
	
	/// <summary>
	/// Always returns a new BaseChar. It is filled from player.dat and re-saved only when the slot
	/// has a name and its directory exists. Otherwise the default-constructed object is returned.
	/// </summary>
	BaseChar Load_ChrData(int _index)
	{
		BaseChar data = null;
		data = new BaseChar();
		string slotName;
		string filePath;
		slotName = Util.Get_SlotName(_index);
		if(slotName !=string.Empty)
		{
			filePath = Util.writeablePath + "/"+ slotName ;
			
			if(Directory.Exists( filePath))
			{
				data.chr_readfile(filePath + "/player.dat");
				Util.Save_playerData(slotName,data);
			}
		}
		return data;
	}


	/// <summary>
	/// Does nothing unless m_isDeviceInfoDebug is set. It first logs a line of 1s or 0s for the
	/// input-problem device check, then the device properties.
	/// </summary>
	private void Debug_CheckDevice()
	{
		if(m_isDeviceInfoDebug){
			if(Util_DevieceSetting.Get_InputproblemDevice())
				Debug.Log("1111111111111111111111111111111111111");
			else
				Debug.Log("000000000000000000000000000000000000");
			
			
			Debug.Log(" SystemInfo.deviceModel = " +SystemInfo.deviceModel) ;
			Debug.Log(" SystemInfo.deviceName = " +SystemInfo.deviceName) ;
			Debug.Log(" SystemInfo.deviceType = " +SystemInfo.deviceType) ;
			Debug.Log(" SystemInfo.deviceUniqueIdentifier = " +SystemInfo.deviceUniqueIdentifier) ;
			Debug.Log(" SystemInfo.graphicsDeviceID = " +SystemInfo.graphicsDeviceID) ;
			Debug.Log(" SystemInfo.graphicsDeviceName = " +SystemInfo.graphicsDeviceName) ;
			Debug.Log(" SystemInfo.graphicsDeviceVendor = " +SystemInfo.graphicsDeviceVendor) ;
			Debug.Log(" SystemInfo.graphicsDeviceVendorID = " +SystemInfo.graphicsDeviceVendorID) ;
			Debug.Log(" SystemInfo.graphicsDeviceVersion = " +SystemInfo.graphicsDeviceVersion) ;
			Debug.Log(" SystemInfo.graphicsMemorySize = " +SystemInfo.graphicsMemorySize) ;
			Debug.Log(" SystemInfo.graphicsPixelFillrate = " +SystemInfo.graphicsPixelFillrate) ;
			Debug.Log(" SystemInfo.graphicsShaderLevel = " +SystemInfo.graphicsShaderLevel) ;
			Debug.Log(" SystemInfo.operatingSystem = " +SystemInfo.operatingSystem) ;
			Debug.Log(" SystemInfo.processorCount = " +SystemInfo.processorCount) ;
			Debug.Log(" SystemInfo.processorType = " +SystemInfo.processorType) ;
			Debug.Log(" SystemInfo.supportedRenderTargetCount = " +SystemInfo.supportedRenderTargetCount) ;
			Debug.Log(" SystemInfo.supportsAccelerometer = " +SystemInfo.supportsAccelerometer) ;
			Debug.Log(" SystemInfo.supportsGyroscope = " +SystemInfo.supportsGyroscope) ;
			Debug.Log(" SystemInfo.supportsImageEffects = " +SystemInfo.supportsImageEffects) ;
			Debug.Log(" SystemInfo.supportsLocationService = " +SystemInfo.supportsLocationService) ;
			Debug.Log(" SystemInfo.supportsRenderTextures = " +SystemInfo.supportsRenderTextures) ;
			Debug.Log(" SystemInfo.supportsShadows = " +SystemInfo.supportsShadows) ;
			Debug.Log(" SystemInfo.supportsVertexPrograms = " +SystemInfo.supportsVertexPrograms) ;
			Debug.Log(" SystemInfo.supportsVibration = " +SystemInfo.supportsVibration) ;
			Debug.Log(" SystemInfo.systemMemorySize = " +SystemInfo.systemMemorySize) ;
		}
	}

	/// <summary>
	/// Returns true only when the PlayerPrefs "PlayerLanguage" string exactly matches an entry in
	/// defaultLang. The entry's index becomes the language and the popup's OK is triggered; for
	/// example, "ja" gives 3.
	/// </summary>
	private bool SelectLanguage()
	{
		string[] defaultLang = new string[]{"ko","en","zh-Hans","ja","fr","ru","es","de"};
		string strLang = PlayerPrefs.GetString("PlayerLanguage", string.Empty);

		cm_pause_popup langpop = GameObject.Find("UI_Language_popup").GetComponent<cm_pause_popup>();
		if(langpop == null)
		{
			return false;
		}

		// Presets the popup with the saved language, so when no preference matches the popup opens
		// on the current setting.
		langpop.tempLanguage = m_saveload.Get_Data().language;

		for(int i=0;i<defaultLang.Length; i++)
		{
			if(strLang.Equals(defaultLang[i],System.StringComparison.Ordinal))
			{
				langpop.tempLanguage = i;
				langpop.set_btn_ok();
				return true;
			}
		}

		return false;
	}

}
