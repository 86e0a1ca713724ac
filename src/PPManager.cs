/*
 * Keeps one scene-surviving component that drives the plugin through PPPlugController and tracks
 * the outcome in a small state machine. Each request method that calls Set_StateProcess with START
 * records the pending command, shows the network popup and bumps the retry count. Plugin answers
 * arrive through Recv_PPMessage. It first settles the state with Set_Process, which hides the
 * popup, then routes the message. Login, profile, storage and social-post payloads go to
 * ParsingToMsg, which writes into Data_NetWork and the login flags. Quest messages go to QuestMgmt
 * and achievement messages to AchievementMgmt. A user counts as logged in only after the profile
 * reply has been parsed, not when the login reply arrives.
 */
using System;
using UnityEngine;


public class PPManager : MonoBehaviour
{
    /// <summary>
    /// Set true only by the parsed profile reply and cleared by a successful login reply. A
    /// successful logout sets it false, and a failed logout sets it true.
    /// </summary>
    public bool _ppLogin = false;
	/// <summary>
	/// True after an explicit login succeeded but before the profile was fetched. It makes the next
	/// AutoLogin ask for the profile instead of auto-logging in, and parsing a login or auto-login
	/// reply clears it.
	/// </summary>
	public bool _ppDidLogin = false;
	public bool _ppInitialize = false;
	public bool _ppShowView = false;
	public bool _ppNoticeView = false;

	/// <summary>
	/// Only Set_StateProcess changes this. It keeps the last started command until another request
	/// replaces it or a logout or close-view message resets it to PPC_EMPTY. AutoLogin and OpenHome
	/// read it to skip duplicate requests.
	/// </summary>
	public PPCommand _ppCommand = PPCommand.PPC_EMPTY;
	public PP_PROCESS _ppProcess;
	public PPInfo _ppInfo;

	public bool isDebug = false;

	/// <summary>
	/// Read once when the component is created, and passed to the plugin as an int during
	/// initialization.
	/// </summary>
	private ApiServer _api_server = Util_Setting.Get_PPServer();
	
	/// <summary>
	/// Incremented on every START and reset to zero only when a reply succeeds.
	/// </summary>
	public int _retryCount = 0;
	
	void Awake()
	{
		// Keeps this component alive across scene loads, so the flags and pending command persist
		// between scenes.
		DontDestroyOnLoad(this);
		
	    _ppLogin = false;
		_ppDidLogin = false;
		_ppInfo = new PPInfo();

        // These instance() calls run for their effect of creating the singletons when the
        // component wakes. Stored data is then loaded before trophy completion is checked.
        TelrevioManager.instance();
		BaseTrophy.instance();
		BaseQuest.instance();
        
        PPData.instance().LoadData();
        PPData.instance().CheckToCompleteTrophy();
    }
	
	public bool IsLogin()
	{
		return _ppLogin;
	}

	public bool IsInitialize()
	{
		return _ppInitialize;
	}
	
	public bool InitPmangPlus()
	{
		// The method returns true on both paths; a second call does not reinitialize the plugin.
		if(_ppInitialize)
		{
            return true;
        }
		// The START state leaves the network popup showing until Set_Process runs from a plugin
		// reply.
		Set_StateProcess(PPCommand.PPC_INITIALIZE, PP_PROCESS.START);

		bool isInitial = false;
		LogLevel playonLogLevel = LogLevel.ERROR;
		PG EnvironmentPG = PG.MOBILI;
		
		// Only "GOOGLE_KOR" switches the payment gateway to PG.MOP and also turns on the purchase
		// setup below.
		if(Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR"))
		{
			isInitial = true;
			EnvironmentPG = PG.MOP;
		}

		// The initial CHN value is always overwritten. For example, "TSTORE" gives KOR with
		// PG.MOBILI and no purchase setup, and an unlisted market gives GLOBAL.
		Country EnvironmentCountry = Country.CHN;
		if(Util_Setting.Get_Maket_type().Equals("CHINAMOBILE"))
		{
			EnvironmentCountry = Country.CHN;
    	}
		else if(Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR") || Util_Setting.Get_Maket_type().Equals("TSTORE") || Util_Setting.Get_Maket_type().Equals("OLLEH") || Util_Setting.Get_Maket_type().Equals("OZ"))
		{
			EnvironmentCountry = Country.KOR;
        }
		else
		{
			EnvironmentCountry = Country.GLOBAL;
        }

		PPPlugController.initializePmangPlus("PPDelegate", 0, "YOUR_PP_GAME_KEY", "YOUR_PP_CONSUMER_KEY", false, (int)_api_server, EnvironmentCountry, ScreenOrientation.LANDSCAPE, playonLogLevel, EnvironmentPG);
		// 코리아 앱스토어 일때 날만.
		if(isInitial)
		{
			// A saved purchase type of "FREE" selects the free app id with isSecondService "true".
			// Any other type selects the premium id with "false".
			if(GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE"))
				PPPlugController.initializePurchase(new[] { "mopAppId", "isSecondService" }, new[] { ShopItemMgmt.MOP_FREE_APPID, "true"});
			else
				PPPlugController.initializePurchase(new[] { "mopAppId", "isSecondService" }, new[] { ShopItemMgmt.MOP_PREMIUM_APPID, "false"});
		}
		
		_ppInitialize = true;

        return true;
    }

    public void AutoLogin()
	{
		// Skips the call when already logged in or while an auto-login is the pending command.
		if(_ppLogin || _ppCommand == PPCommand.PPC_AUTOLOGIN)
		{
            return;
        }

		Set_StateProcess(PPCommand.PPC_AUTOLOGIN, PP_PROCESS.START);
		
		// After an explicit login, only the profile is still missing, and its reply is what sets
		// _ppLogin.
		if(_ppDidLogin)
		{
			PPPlugController.myProfile();
		}
		else
		{
			PPPlugController.autoLogin();
		}
    }

    /// <summary>
    /// There is no guard here, so each call starts a new login request and popup.
    /// </summary>
    public void OpenLogin()
	{
		Set_StateProcess(PPCommand.PPC_LOGIN, PP_PROCESS.START);
		PPPlugController.openLogin();
    }

    public void OpenHome()
	{	
		// Works as a chain: each missing step starts that step and returns. The caller must call
		// again to reach the home view, first after initialization and then after login.
		if(!_ppInitialize)
		{
			InitPmangPlus();
			return;
        }

		if(!_ppLogin)
		{
			OpenLogin();
			return;
        }
		
		if(_ppCommand == PPCommand.PPC_OPENHOME)
        {
            return;
        }

        Set_StateProcess(PPCommand.PPC_OPENHOME, PP_PROCESS.START);

        // _ppShowView stays true until a logout, close or view-closed message clears it, so the
        // view is not opened twice.
        if(!_ppShowView) 
        {
            Debug.Log("PPPlugController.openHome(0);");
            PPPlugController.openHome(0);
            _ppShowView = true;
        } 
    }

    public void Request_ListQuestgroups()
	{
		Debug.Log("[Request_ListQuestgroups]");
		Debug.Log("PPPlugController.listQuestgroups()");
            
        PPPlugController.listQuestgroups();
    }

	
    public void Request_listQuests()
	{
		Debug.Log("PPPlugController.Request_listQuests()");
		
		// Fixed filter: group 0, use "ALWAYS", status "ONCE".
		int questGroupId = 0;
		string inUse = "ALWAYS";
		string status = "ONCE";
		
		PPPlugController.listQuests(questGroupId, inUse, status);
    }

    public void Request_GetQuest(int quest_id_)
	{
		Debug.Log("PPPlugController.getQuest(" + quest_id_ + ")");
            
        PPPlugController.getQuest( quest_id_ );
    }

    public void Request_CompleteQuest(int quest_id_, string completeType, int amount, string gameAuth)
	{
		Debug.Log("[Request_CompleteQuest]");
		Debug.Log("quest_id = " + quest_id_);
		Debug.Log("completeType = " + completeType);
		Debug.Log("amount = " + amount);
		// Only whether gameAuth is empty is logged, so its value never reaches the log.
		Debug.Log("gameAuth = " + (string.IsNullOrEmpty(gameAuth) ? "(empty)" : "(hidden)"));

        PPPlugController.completeQuest( quest_id_, completeType, amount, gameAuth );
    }
	
	public void Request_CompleteQuests(int[] questIds, int arraySize, string completeType, int amount, string gameAuth) {	
	}

	/// <summary>
	/// This method and the product, purchase and currency requests below skip Set_StateProcess.
	/// They show no popup and leave _ppCommand unchanged, and the matching reply cases in
	/// Recv_PPMessage do nothing beyond Set_Process.
	/// </summary>
	public void RequestVirtualAccounts()
	{
		PPPlugController.listAccounts();
	}
	
	public void RequestInAppProducts()
	{
		PPPlugController.listProducts();
	}
	
	public void RequestVCashProducts()
	{
		PPPlugController.listGameCurrencyProducts();
	}
	
	public void RequestPaymentVaProduct(int productId, int accountId, int amount, string gameAuth)
	{
		PPPlugController.purchaseProductsSingleId(productId, accountId, amount, gameAuth);
	}

	
	public void Recv_PPMessage(PPCommandRecv cmd_, bool isReturn, string msg)
	{
		Debug.Log("[PPmanager] Recv_PPMessage:" + cmd_ + ", isReturn:" + isReturn + ", msg :" + msg );
		// 요청 실패시 처리
		if(msg == null || msg.Length <= 0)
		{
			// An empty or null payload ends handling here, and no per-command case runs.
			Set_Process(PP_PROCESS.FAIL);
            MainCommon.Instance.FailedPPRequest(cmd_);
			return;
		}

		// 성공여부 체크 및 에러 메시지 
		if(isReturn)
		{
			// The state is settled before the switch because the storage case reads _ppProcess. In
			// effect that case parses only when isReturn was true.
			Set_Process(PP_PROCESS.SUCCESS);
        }
		else
		{
		    Set_Process(PP_PROCESS.FAIL);
		}

		switch(cmd_)
		{
			// 자동 로그인에 대한 응답입니다.
			case PPCommandRecv.PPCR_AutoLogIn :
				this.ParsingToMsg(cmd_, msg);
				break;
			
			// 로그인에 대한 응답입니다.
			case PPCommandRecv.PPCR_LogIn :
				// ParsingToMsg clears _ppDidLogin first. The block below then sets it back to true
				// on success, leaving the user logged out until the profile arrives.
				if(isReturn)
				{
					this.ParsingToMsg(cmd_, msg);
				}

				Network_Mgmt network_mgmt = Util_Network.Get_Network_Mgmt();
				
				// The Unity object test is false when no Network_Mgmt is found, and then the flags
				// are left as they are.
				if(network_mgmt && isReturn)
				{
					_ppLogin = false;
					_ppDidLogin = true;
					Data_NetWork.instance.netmgmt.isLogin = false;
				}
				break;

			// 자동 로그인을 요청했는데 없는 경우
			case PPCommandRecv.PPCR_failedToAutoLogIn :
				this.ParsingToMsg(cmd_, msg);
				break;

			// 로그 아웃에 대한 응답입니다.
			case PPCommandRecv.PPCR_LogOut :
			// Logout and close share the reset of view and state, but only a logout changes
			// _ppLogin.
			case PPCommandRecv.PPCR_ClosePmangPlusView :
				if(cmd_ == PPCommandRecv.PPCR_LogOut)
				{
					_ppLogin = !isReturn;
				}
                _ppShowView = false;
				Set_StateProcess(PPCommand.PPC_EMPTY, PP_PROCESS.NULL);
				break;
				
			// 프로필에 대한 응답입니다.
			case PPCommandRecv.PPCR_didRetrieveMyProfile : 
				// The parse sets _ppLogin before QuestMgmt is marked ready.
				this.ParsingToMsg(cmd_, msg);
				QuestMgmt.instance().isReady = true;
				break;
				
			// 프로필을 요청한 결과입니다.
			case PPCommandRecv.PPCR_failedToRetrieveMyProfile :
				break;
				
			// view 종료에 대한 응답입니다.
			case PPCommandRecv.PPCR_pmangplusDidClosePmangPlusView :
                // Unlike the close case above, this leaves _ppCommand and _ppProcess unchanged.
                _ppShowView = false;
				break;
				
			// 퀘스트
			case PPCommandRecv.PPCR_didGetQuest :
			case PPCommandRecv.PPCR_failedToGetQuest :
			case PPCommandRecv.PPCR_didListQuestgroups :
			case PPCommandRecv.PPCR_failedToListQuestgroups :
			case PPCommandRecv.PPCR_didListQuests :
			case PPCommandRecv.PPCR_failedToListQuests :
			case PPCommandRecv.PPCR_didCompleteQuest : 
			case PPCommandRecv.PPCR_failedToCompleteQuest :
			case PPCommandRecv.PPCR_didCompleteQuests :
			case PPCommandRecv.PPCR_failedToCompleteQuests :
				QuestMgmt.instance().Recv_PPMessage(cmd_, isReturn, msg);
				break;
				
			// READ 동작의 응답입니다.
			case PPCommandRecv.PPCR_didGetValueFromStorage :
			case PPCommandRecv.PPCR_failedToGetValueFromStorage :
				// ParsingToMsg handles only the successful storage reply, so a failed one with
				// SUCCESS state still stores nothing.
				if(_ppProcess == PP_PROCESS.SUCCESS)
				{
						ParsingToMsg(cmd_, msg);
				}
				break;
				
			// 업적
			case PPCommandRecv.PPCR_didRetrieveAchievementInfos :
			case PPCommandRecv.PPCR_failedToRetrieveAchievementInfos :
			case PPCommandRecv.PPCR_didUpdateMyAchievement :
			case PPCommandRecv.PPCR_failedToUpdateMyAchievement :
				AchievementMgmt.Recv_PPMessage(cmd_, isReturn, msg);
				break;
				
			case PPCommandRecv.PPCR_didRetrieveVaccounts :
				break;
				
			case PPCommandRecv.PPCR_failedToRetrieveVaccounts :
				break;
				
			case PPCommandRecv.PPCR_didRetrieveInAppProducts :
				break;
				
		   case PPCommandRecv.PPCR_failedToRetrieveInAppProducts :
				break;

			case PPCommandRecv.PPCR_didRetrieveVCashProducts :
				break;

			case PPCommandRecv.PPCR_failedToRetrieveVCashProducts :
				break;

			case PPCommandRecv.PPCR_didRetrieveVaProductCheckout :
				break;

			case PPCommandRecv.PPCR_failedToRetrieveVaProductCheckout :
				break;
		   
			// 페이스북 or 트위터
			case PPCommandRecv.PPCR_didPostMessage:
			case PPCommandRecv.PPCR_failedToPostMessage:
				this.ParsingToMsg(cmd_, msg);
				break;
				
		   default :
				break;
		}
    }


    /// <summary>
    /// Only START shows the popup and counts a retry. Any other state is simply recorded.
    /// </summary>
    public void Set_StateProcess(PPCommand _command, PP_PROCESS _index)
	{
		_ppCommand = _command;
		_ppProcess = _index;

		if(_index == PP_PROCESS.START)
		{
			Popup_Util.View_NetWorkPopup();
			_retryCount++;

            return;
        }
    }
	
	public void Set_Process(PP_PROCESS _index)
	{
		_ppProcess = _index;
		
		// Example: DATAERROR is stored as FAIL. Every state, including NULL, hides the network
		// popup.
		if(_ppProcess == PP_PROCESS.SUCCESS)
		{	
			_retryCount = 0;
		}
        else if(_ppProcess == PP_PROCESS.DATAERROR)
        {
            _ppProcess = PP_PROCESS.FAIL;
        }

		Popup_Util.Hide_NetWorkPopup();
	}

    public void ParsingToMsg(PPCommandRecv cmd_, string jsonString)
	{
        Debug.Log("*** [PPManager:ParsingToMsg] raw string ***");
        Debug.Log(string.Empty + jsonString);

		if(cmd_ == PPCommandRecv.PPCR_didRetrieveMyProfile)
		{
			Debug.Log("[PPManager] didRetrieveMyProfile");
			PP_ProfileInfo myMsg = ParserMgmt.parserPPProfileInfo(jsonString);
			
			// The member id is copied into Data_NetWork.pp_id so other code can use it.
			_ppInfo.memberid = myMsg.memberId;
			Data_NetWork.instance.pp_id = _ppInfo.memberid;
			Debug.Log("[PPManager] Data_NetWork.instance.pp_id = " + Data_NetWork.instance.pp_id );
					
			_ppLogin = true;
		}
		else if(cmd_ == PPCommandRecv.PPCR_didGetValueFromStorage)
		{
			PPStorage getMsg =  ParserMgmt.parserGetPPStorage(jsonString); 
			// Empty or null data leaves the slot untouched. The slot index PPDataLoadCount is not
			// advanced here.
			if(getMsg != null && getMsg.data != string.Empty && getMsg.data != null)
			{
				Data_NetWork.instance.LoadgameData[Data_NetWork.instance.PPDataLoadCount] = getMsg.data;
			}
		}
		else if(cmd_ == PPCommandRecv.PPCR_AutoLogIn || cmd_ == PPCommandRecv.PPCR_LogIn)
		{
			Debug.Log("[PPManager] PPCR_AutoLogIn\t");
			PP_AutoLogin autoMsg = ParserMgmt.parserPPAutoLogin(jsonString);
			// Both auto-login and explicit login replies share this parse and store the server key
			// in Data_NetWork.
			Data_NetWork.instance.svr_key = autoMsg.extraInfo.svr_key;
			
			Debug.Log(" didAutoLogin " ); 
			Debug.Log(" nickname =" + autoMsg.nickname); 
			Debug.Log(" svr_reult =" + autoMsg.extraInfo.svr_result);
			Debug.Log(" svr_key =" + (string.IsNullOrEmpty(autoMsg.extraInfo.svr_key) ? "(empty)" : "(hidden)"));
			
			_ppDidLogin = false;
		}
		else if(cmd_ == PPCommandRecv.PPCR_failedToAutoLogIn)
		{
			// Recv_PPMessage already returns on an empty payload, so this branch runs only when
			// ParsingToMsg is called directly.
			if(jsonString.Length <= 0)
			{
				Set_Process(PP_PROCESS.FAIL);
				Debug.Log("retry AutoLogin");
				
            	return;
            }
			Debug.Log("[PPManager] PPCR_failedToAutoLogIn:\t" + jsonString);
			// The failure payload is read with the shared error parser, which yields a code
			// string.
			PP_FailedToError msg = NMAchievement.parseCommon_failedToRetrieveAchievementInfos(jsonString);

			Debug.Log(" failedToAutoLogIn");
			Debug.Log(" error.code =" + msg.code);

			// "timeout" only marks the state as failed. "request fail" opens the login view
			// without Set_StateProcess, so _ppCommand keeps its value. Other codes do nothing.
			if(msg.code.Equals("timeout"))
			{
				Set_Process(PP_PROCESS.FAIL);
				Debug.Log("retry AutoLogin");
			}
			else if(msg.code.Equals("request fail"))
			{	
				// The login view is opened straight through the plugin here, not through
				// OpenLogin.
				Debug.Log("request is OpenLogin");
				PPPlugController.openLogin();
			}
		}
		else if(cmd_ == PPCommandRecv.PPCR_didPostMessage)
		{
			// Both social managers get the same state whichever service posted.
			FacebookManager.socialstate	="SUCCESS";
			TwitterAndroidManager.socialstate = "SUCCESS";
		}
		else if(cmd_ == PPCommandRecv.PPCR_failedToPostMessage)
		{
			PP_FailedToError msg = NMAchievement.parseCommon_failedToRetrieveAchievementInfos(jsonString);			
			// 유저가 취소한 에러는 예외처리
			if( !msg.code.Equals("4001") )
			{
				// With code "4001", the previous social state is kept.
				FacebookManager.socialstate	="FAIL";
				TwitterAndroidManager.socialstate = "FAIL";
			}
		}
	}
	
	/// <summary>
	/// Note the plugin argument order: storage type, then data, then key.
	/// </summary>
	public void saveValueToStorage(string data, string key)
	{
		Set_StateProcess(PPCommand.PPC_SAVEDATA, PP_PROCESS.START);
		PPPlugController.saveValueToStorage(Storage_Type.APP, data, key);
	}
	
	/// <summary>
	/// The long member id is passed to the plugin as an int.
	/// </summary>
	public void getValueFromStorage(long memberId, string key)
	{
		Set_StateProcess(PPCommand.PPC_LOADDATA, PP_PROCESS.START);
		PPPlugController.getValueFromStorage(Storage_Type.APP, (int)memberId, key);
    }
	
    public void listPromotionBanners()
    {
        Set_StateProcess(PPCommand.PPC_LISTPROMOTIONBANNERS, PP_PROCESS.START);
        PPPlugController.listPromotionBanners();
    }

    /// <summary>
    /// Records the same command as listPromotionBanners. It returns the plugin's immediate answer,
    /// while the popup waits for a reply.
    /// </summary>
    public bool openPromotionBanner(string keyword)
    {
        Set_StateProcess(PPCommand.PPC_LISTPROMOTIONBANNERS, PP_PROCESS.START);
        return PPPlugController.openPromotionBanner(keyword);
    }
}
