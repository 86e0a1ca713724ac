/*
 * Holds store-specific purchase plumbing. OlympicsIAPIOS keeps fields only: a current IOSIAPState,
 * a list of such states and retry flags, one of them exposed through a read-only property.
 * TStoreController calls into the Android activity through a static AndroidJavaObject that Init
 * sets. Its purchaseIAP stores the pending purchase in the static iapState, then asks either for
 * item authorization (non-consumables) or for the purchase dialog. TStoreDelegate receives the
 * answers as string messages and routes error codes through a table of handlers. It shows popups
 * and registers products on success, and clears the shared iapState and the progress popup when a
 * purchase ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class OlympicsIAPIOS : MonoBehaviour
{
    protected bool                      DebugLog                    = false;
    protected bool                      _disconnectedRetry          = false;
    protected float                     _iosAccrueTime              = 0f;
    protected bool                      _disconnectedRetryProgress  = false;
    /// <summary>
    /// Because IOSIAPState is a struct held in a field, calling Clear through this field changes
    /// the stored value in place. Entries added to _disconnectedIAPList are separate copies.
    /// </summary>
    protected IOSIAPState               iapState                    = new IOSIAPState();
    protected List<IOSIAPState>         _disconnectedIAPList        = new List<IOSIAPState>();
    
    //////////////////////////////////////////////////////////////////////////
    // property
    //////////////////////////////////////////////////////////////////////////
    public bool IsDisconnectedRetryProgress
    {
        get
        {
            return _disconnectedRetryProgress;
        }
    }
    
    //////////////////////////////////////////////////////////////////////////
    // struct : IAPState
    //////////////////////////////////////////////////////////////////////////
    public struct IOSIAPState
    {
        public string   inAppProductId;
        public int      ppProductNumber;
        public bool     bIsGameCurrencyProduct;
        public int      aCustomIntegerArgument;
        public string   TransactionReceipt;
        /// <summary>
        /// This member is static, so one value is shared by every IOSIAPState instead of being
        /// stored per instance, and Clear does not reset it.
        /// </summary>
        public static float IOS_VERSION    = ( 1f );

        public void Clear()
        {
            inAppProductId          = string.Empty;
            ppProductNumber         = 0;
            bIsGameCurrencyProduct  = false;
            aCustomIntegerArgument  = 0;
            TransactionReceipt      = string.Empty;
        }
    }
}

public class TStoreController
{
    /// <summary>
    /// Shared static purchase state that TStoreDelegate callbacks read back. aCustomIntegerArgument
    /// above zero is how each callback tells that a purchase started by purchaseIAP is still
    /// pending.
    /// </summary>
    public static TStoreIAPState iapState  = new TStoreIAPState();
    public static bool DebugLog = false;
    /// <summary>
    /// Activity handle set only by Init. Every other static method calls through it, so Init has to
    /// run before any of them.
    /// </summary>
    private static AndroidJavaObject jo = null;

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public static void Init(string sendMsgObjName, string APP_ID, string BP_IP, int BP_Port)
    {
        // Gets the current Unity activity through the UnityPlayer class, then asks it to
        // initialize in-app purchasing with the message object name, app id and BP address and
        // port.
        AndroidJavaClass unity  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo  = unity.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("initIAP", sendMsgObjName, APP_ID, BP_IP, BP_Port);
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public static void RegObjName(string objName)
    {
        jo.Call("RegObjName", objName);
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public static void PopPurchaseDlg(string PID, string PPPID, string tid, string bpdata)
    {
        // The native method takes five arguments; an empty string goes in third place, between
        // PPPID and tid.
        jo.Call("_popPurchaseDlg", PID, PPPID, string.Empty, tid, bpdata);
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public static void purchaseIAP(string inAppProductId, int aCustomArgument, string ppProductId, string ppTransactionID, string ppBPData)
    {
        ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(aCustomArgument);

        if (shopItem != null)
        {
            // The progress popup opened here stays up until a callback ends the purchase:
            // OnItemPurchaseComplete, OnItemAuthInfo, or one of the cancel and error dialog
            // handlers.
            PopupMgmt.Instance.OpenProgressPopup();

            // State is filled before either native call because the callbacks read it back,
            // including _ErrItemauth when it reopens the purchase dialog.
            iapState.Clear();
            iapState.inAppProductId = inAppProductId;
            iapState.aCustomIntegerArgument = aCustomArgument;
            iapState.ppProductId = ppProductId;
            iapState.ppTransactionID = ppTransactionID;
            iapState.ppBPData = ppBPData;

            // Non-consumables first ask for item authorization. If the answer is handler 2007 with
            // code 4, _ErrItemauth opens the purchase dialog from the saved state; if auth info
            // arrives instead, OnItemAuthInfo shows the success popup. Consumables go straight to
            // the dialog and finish in OnItemPurchaseComplete.
            if (ShopItemMgmt.Instance.IsNonConsumableItem(shopItem.ShopItemDB.Item_key_id))
            {
                SendItemAuth(inAppProductId);
            }
            else
            {
                PopPurchaseDlg(inAppProductId, ppProductId, ppTransactionID, ppBPData);
            }

            if (DebugLog)
            {
                Debug.Log("IAPTStore ==> begin - TStore - purchaseIAP");
            }
        }
        else
        {
            // Neither the progress popup nor iapState is touched on this path, so an unknown item
            // id leaves any earlier pending purchase as it was.
            Debug.LogError("IAPTStore ==> begin - TStore - purchaseIAP [ ItemKEYID ERROR ] - ItemKEYID " + aCustomArgument);
        }
    }

    //------------------------------------------------------
    // PID를 인자로 아이템 이용 권한(결제정보) 요청 API
    //------------------------------------------------------
    public static void SendItemAuth(string item)
    {
        jo.Call("_sendItemAuth", item);
    }

    //------------------------------------------------------------
    // PID 가 설정되지 않은 경우 모든 아이템의 결제 정보를 가져 옴.
    //------------------------------------------------------------
    public static void SendItemWholeAuth()
    {
        jo.Call("_sendItemWholeAuth");
    }

    //------------------------------------------------------
    // PID의 사용여부 확인 요청 API
    //------------------------------------------------------
    public static void SendItemUse(string item)
    {
        jo.Call("_sendItemUse", item);
    }


    //////////////////////////////////////////////////////////////////////////
    // class : IAPState
    //////////////////////////////////////////////////////////////////////////
    public class TStoreIAPState
    {
        public string inAppProductId;
        public int aCustomIntegerArgument;
        public string ppProductId;
        public string ppTransactionID;
        public string ppBPData;

        /// <summary>
        /// Resetting aCustomIntegerArgument to zero makes later callbacks ignore their message,
        /// since each one first checks that it is above zero.
        /// </summary>
        public void Clear()
        {
            inAppProductId = string.Empty;
            aCustomIntegerArgument = 0;
            ppProductId = string.Empty;
            ppTransactionID = string.Empty;
            ppBPData = string.Empty;
        }
    }
}

public class TStoreDelegate : MonoBehaviour
{
	/// <summary>
	/// These values match the handler number that arrives as the first comma-separated field of
	/// OnError's parameter; the cast in OnError relies on them.
	/// </summary>
	private enum TSERRTYPE
    {
		HND_ERR_INIT			= 1999,
		HND_ERR_AUTH			= 2000,
		HND_ERR_ITEMINFO		= 2001,
		HND_ERR_ITEMQUERY		= 2002,
		HND_ERR_ITEMPURCHASE	= 2003,
		HND_ERR_WHOLEQUERY		= 2004,
		HND_ERR_DATA			= 2005,
		HND_ERR_USEQUERY		= 2006,
		HND_ERR_ITEMAUTH		= 2007,
		HND_ERR_NORAMALTIMEOUT	= 2008,
		HND_ERR_PAYMENTIMEOUT	= 2009,
		HND_ERR_SERVERTIMEOUT	= 2010,
		HND_ERR_MEMBERSHIP		= 2011,
		HND_ERR_PURCHASEDISSMISS = 2012,
    };

    private delegate void TSErrorDelegate(int code);
    /// <summary>
    /// Filled only in Start under the "TSTORE" market. It maps each handler number to the method
    /// that reacts to its result code.
    /// </summary>
    private Dictionary<TSERRTYPE, TSErrorDelegate> delegateTable;

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void Awake()
    {
        // Awake and Start both return early outside the "TSTORE" market, so there the object is
        // neither kept across scenes nor given its handler table.
        if (Util_Setting.Get_Maket_type() != "TSTORE")
        {
            return;
        }

        // Kept across scene loads so that messages sent to this object's name still find it after
        // a scene change.
        DontDestroyOnLoad(this);
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void Start()
    {
        if (Util_Setting.Get_Maket_type() != "TSTORE")
        {
            return;
        }

		// Holds one entry per TSERRTYPE value. Dictionary.Add throws on a repeated key, so each
		// value may appear only once.
		delegateTable = new Dictionary<TSERRTYPE, TSErrorDelegate>();
		delegateTable.Add(TSERRTYPE.HND_ERR_INIT, new TSErrorDelegate(_ErrInit));
		delegateTable.Add(TSERRTYPE.HND_ERR_AUTH, new TSErrorDelegate(_ErrAuth));
		delegateTable.Add(TSERRTYPE.HND_ERR_ITEMINFO, new TSErrorDelegate(_ErrIteminfo));
		delegateTable.Add(TSERRTYPE.HND_ERR_ITEMQUERY, new TSErrorDelegate(_ErrItemquery));
		delegateTable.Add(TSERRTYPE.HND_ERR_ITEMPURCHASE, new TSErrorDelegate(_ErrItempurchase));
		delegateTable.Add(TSERRTYPE.HND_ERR_WHOLEQUERY, new TSErrorDelegate(_ErrWholequery));
		delegateTable.Add(TSERRTYPE.HND_ERR_DATA, new TSErrorDelegate(_ErrData));
		delegateTable.Add(TSERRTYPE.HND_ERR_USEQUERY, new TSErrorDelegate(_ErrUsequery));
		delegateTable.Add(TSERRTYPE.HND_ERR_ITEMAUTH, new TSErrorDelegate(_ErrItemauth));
		delegateTable.Add(TSERRTYPE.HND_ERR_NORAMALTIMEOUT, new TSErrorDelegate(_ErrNoramaltimeout));
		delegateTable.Add(TSERRTYPE.HND_ERR_PAYMENTIMEOUT, new TSErrorDelegate(_ErrPaymentimeout));
		delegateTable.Add(TSERRTYPE.HND_ERR_SERVERTIMEOUT, new TSErrorDelegate(_ErrServertimeout));
		delegateTable.Add(TSERRTYPE.HND_ERR_MEMBERSHIP, new TSErrorDelegate(_ErrMembership));
		delegateTable.Add(TSERRTYPE.HND_ERR_PURCHASEDISSMISS, new TSErrorDelegate(_ErrPurchasedissmiss));

    }
	
	//------------------------------------------------------
	//
	//------------------------------------------------------
	public void OnError(string param)
	{
            if (TStoreController.DebugLog)
            {
                Debug.Log("IAPTStore =======> OnError : " + param);
            }
			
			// The parameter has the form "handler,result". For example, "2007,4" gives handler
			// 2007, which casts to HND_ERR_ITEMAUTH and calls _ErrItemauth(4). With fewer than two
			// fields nothing happens, and any extra fields are ignored.
			string[] tiem = param.Split(',');

			int pHandler;
			int pResult;
			
			if (tiem.Length >= 2)
			{
				pHandler = System.Convert.ToInt32(tiem[0]);
			    pResult = System.Convert.ToInt32(tiem[1]);
			
				TSERRTYPE inkey = (TSERRTYPE)pHandler;
				
			    // Handler numbers with no table entry are dropped without any message.
			    if (delegateTable.ContainsKey(inkey) == true)
				{
			        TSErrorDelegate delegateHandle = delegateTable[inkey];
					delegateHandle(pResult);
			    }
		    }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnItemQueryComplete(string param)
    {
        // Only a pending purchase is inspected, and even then the result is only logged when
        // DebugLog is set; no state or popup changes here.
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            if (TStoreController.DebugLog)
            {
                // Trace of the parse: take the fourth ':' field, drop its first character, then
                // cut at the first double quote. A field made of a quote, API_OK, a quote and a
                // comma therefore becomes API_OK.
                string[] newParams = param.Split(':');

                string pResult = newParams[3];
                pResult = pResult.Remove(0, 1);											// remove " 	["API_OK"  위치라면 1개 ", 2개 ["  
                pResult = pResult.Remove(pResult.IndexOf("\""));						// pResult		API_OK",	

                if (pResult == "API_OK")
                {
                    Debug.Log("IAPTStore ==> OnItemQueryComplete - [ API_OK ]");
                }
                else
                {
                    Debug.Log("IAPTStore ==> OnItemQueryComplete - [ API_FAIL ]");
                }
            }
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnItemPurchaseComplete(string param)
    {
        // Runs after the purchase dialog completes; nothing happens unless a purchase is pending.
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            ShopItem shopItem	= ShopItemMgmt.Instance.GetShopItem(TStoreController.iapState.aCustomIntegerArgument);
			
			// Character items pass true to PurchaseSuccessfulPopup and every other type passes
			// false. The popup appears before the API result below is checked.
			if(shopItem.NWItemType == ENWItemType.CharacterItem)
			{
				ShopItemMgmt.Instance. PurchaseSuccessfulPopup(shopItem, true);
			}
			else
			{
				ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem, false);
			}
			
			string prod_type = string.Empty;

            // The saved purchase_type picks the app id given to the registration calls: "FREE"
            // selects TSTORE_FREE_APPID, and anything else selects the premium one.
            if (GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE"))
            {
				prod_type = ShopItemMgmt.TSTORE_FREE_APPID;
			} else {
				prod_type = ShopItemMgmt.TSTORE_PREMIUM_APPID;
			}
            
            // The message splits on '$' into the four parts listed below; indexes 1 to 3 are used.
            string[] newParams = param.Split('$');
            /**
               newParams[0] : PID
               newParams[1] : 결제 정보 JSON (TransactionRespInfo, itemInfo, userInfo)
             	newParams[2] : {"HD_RES_CD":"API_OK","HD_RES_NAME":"..."} = API 통신에 대한 정보 입니다. "API_OK" 가 올 경우만 정상통신 입니다. "API_FAIL" 
             	newParams[3] : 결제 후 검증 서버에 영수증을 보내기 위한 문자열 입니다.
             */

            string[]	tokens		= newParams[2].Split(':');										// order Stock Info 관련 18Sep2013 
            // The result comes from the fourth ':' field of newParams[2] and is trimmed as in
            // OnItemQueryComplete: first character dropped, then everything from the first double
            // quote removed.
            string		pResult		= tokens[3];
            pResult					= pResult.Remove(0, 1);											// remove " 	["API_OK"  위치라면 1개 ", 2개 ["  
            pResult					= pResult.Remove(pResult.IndexOf("\""));						// pResult		API_OK",	

			if (pResult == "API_OK")
			{
				// The payment number is the second ':' field cut at its first comma; a field
				// reading 12345,RES gives 12345.
				string PaymentNo = tokens[1];
				PaymentNo		= PaymentNo.Remove(PaymentNo.IndexOf(","));

				#region 실시간 결재검증 item type 별로 다르니 구분한다,
				// Virtual-currency items use the game-currency registration, which also takes
				// pp_id converted to an int. Other items use the plain registration with the same
				// payment JSON, payment number and receipt.
				if(shopItem.NWItemType == ENWItemType.VCashItem)
				{
					PPPlugController.registerGameCurrencyProductOfTstore(prod_type, newParams[1], PaymentNo, newParams[3], System.Convert.ToInt32(Data_NetWork.instance.pp_id));
				}
				else
				{
					PPPlugController.registerProductOfTstore(prod_type, newParams[1], PaymentNo, newParams[3]);
				}
				#endregion

				if (TStoreController.DebugLog)
				{
					Debug.Log("IAPTStore =======> OnItemPurchaseComplete - [ API_OK ]");
				}
			}
			else
			{
				if (TStoreController.DebugLog)
				{
					Debug.Log("IAPTStore =======> OnItemPurchaseComplete - [ API_FAIL ]");
				}
			}
			// Runs whether or not the result was API_OK, so the pending purchase always ends here
			// and the progress popup closes.
			PopupMgmt.Instance.CloseProgressPopup();
			TStoreController.iapState.Clear();
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnItemAuthInfo(string param)
    {
        if (TStoreController.DebugLog)
        {
            Debug.Log("IAPTStore =======> OnItemAuthInfo - param : " + param );
        }

        // Answers SendItemAuth. Only non-consumable items get a success popup, but in every
        // pending case the state is cleared and the progress popup closed.
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            ShopItem			shopItem	= ShopItemMgmt.Instance.GetShopItem(TStoreController.iapState.aCustomIntegerArgument);

			if(shopItem != null)
            {
				if(ShopItemMgmt.Instance.IsNonConsumableItem(shopItem.ShopItemDB.Item_key_id))
				{
					ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem, true);
					
					if (TStoreController.DebugLog)
					{
						Debug.Log("==============> [ NonConsumableItem ]");
					}
				}
			}

			TStoreController.iapState.Clear();
			PopupMgmt.Instance.CloseProgressPopup();
		}
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnDlgPurchaseCancel(string arg)
    {
        // This handler and the next three cancel or error handlers share one rule: clear the
        // pending state and close the progress popup only when a purchase is pending, and log
        // either way.
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            TStoreController.iapState.Clear();
            PopupMgmt.Instance.CloseProgressPopup();
        }

        if (TStoreController.DebugLog)
        {
            Debug.Log("IAPTStore =======> OnDlgPurchaseCancel");
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnDlgError(string arg)
    {
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            TStoreController.iapState.Clear();
            PopupMgmt.Instance.CloseProgressPopup();
        }

        if (TStoreController.DebugLog)
        {
            Debug.Log("IAPTStore =======> OnDlgError");
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnJuminNumberDlgCancel(string arg)
    {
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            TStoreController.iapState.Clear();
            PopupMgmt.Instance.CloseProgressPopup();
        }

        if (TStoreController.DebugLog)
        {
            Debug.Log("IAPTStore =======> OnJuminNumberDlgCancel");
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnJoinDialogCancel(string arg)
    {
        if (TStoreController.iapState.aCustomIntegerArgument > 0)
        {
            TStoreController.iapState.Clear();
            PopupMgmt.Instance.CloseProgressPopup();
        }

        if (TStoreController.DebugLog)
        {
            Debug.Log("IAPTStore =======> OnJoinDialogCancel");
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnDlgAutoPurchaseInfoCancel(string arg)
    {
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    public void OnPurchaseDismiss(string arg)
    {
    }


    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrInit(int code)
    {
        // Init error
        // 초기화 하지 못하여 사용자 결제를 할 수 없습니다. 게임을 재시작 하십시요.
        // Invalid appid : appid가 잘못 되었습니다.,status_code는 2
        // bp 고정 구매  서버 연결 오류 : 패킷 실패
        // 패키지 이름 오류
        Debug.LogError("TStoreDelegate - Init - ERROR - [ code : " + code);
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrItemauth(int code)
    {
        switch (code)
        {
		// Code 4 is the only code acted on here. With a purchase still pending, it opens the
		// purchase dialog using the values purchaseIAP saved, which is how a non-consumable moves
		// on to payment.
		case 4:												// TSTORE only
            {
                if (TStoreController.iapState.aCustomIntegerArgument > 0)
                {
                    if (TStoreController.DebugLog)
                    {
                        Debug.Log("IAPTStore =======> _ErrItemauth ==> begin - PopPurchaseDlg");
                    }

                    // TStoreIAPState is a class, so state refers to the same shared object, not a
                    // copy.
                    TStoreController.TStoreIAPState     state   = TStoreController.iapState;

					TStoreController.PopPurchaseDlg(state.inAppProductId, state.ppProductId, state.ppTransactionID, state.ppBPData);
				}
            }
            break;
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrAuth(int code)
    {
        switch (code)
        {
        case 1: break;			// No have initialize inapp                                                              
        case 2: break;			// Not found PID                                                                          
        case 11: break;			// 정보 요청에 실패(서버와 통신 오류) retry plz                                  
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrIteminfo(int code)
    {
        switch (code)
        {
        case 2: break; // 서버와 통신 오류. ID 인증을 받은 후에만 사용 가능합니다.       
        case 4: break; // 서버와 통신 오류. PID는 필수 항목입니다. Retry plz !  
        case 7: break;			// Not found PID                                                                          
        case 9: break; // 허가되지 않은 사용자의 서버 접속. retry plz ! !  
        case 11: break;// 정보 요청에 실패 retry plz 등등                            
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrItemquery(int code)
    {
        switch (code)
        {
        case 1: break;                                                                                              
        case 2: break;                                                                                              
        case 3: break;                                                                                              
        case 6: break; // 서버와 통신 오류. PID는 필수 항목입니다. 해당 PID의 제품을 구매 바랍니다. 
        case 7: break; // getItemQuery 요청 request시 넘어온 PID는 필수 값입니다.
        case 8: break; // Retry plz                                             
        case 9: break; // 허가 되지 않은 사용자 retry plz   
        case 11: break;			// 정보 요청에 실패(서버와 통신 오류) retry plz                                  
        case 15: break; // 해당 item이 조회되지 않습니다. 구매를 먼저 해주세요. 
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrItempurchase(int code)
    {
        switch (code)
        {
        case 9: break;			// 허가되지 않은 비 정상 사용자 retry 필요                            
        case 11: break;			// 정보 요청에 실패(서버와 통신 오류) retry plz                                  
        case 12:
        case 14: break;
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrWholequery(int code)
    {
        switch (code)
        {
        case 9: break;			// 허가되지 않은 비 정상 사용자 retry 필요                            
        case 11: break;			// 정보 요청에 실패(서버와 통신 오류) retry plz                                  
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrData(int code)
    {
        //----- 데이타 에러 처리 -----//
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrUsequery(int code)
    {
        switch (code)
        {
        case 9: break;			// 허가되지 않은 비 정상 사용자 retry 필요                              
        case 11: break;			// 정보 요청에 실패(서버와 통신 오류) retry plz                                  
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrNoramaltimeout(int code)
    {
        //----- 타임아웃 에러 처리 -----//
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrPaymentimeout(int code)
    {
        //----- 타임아웃 에러 처리 -----//
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrServertimeout(int code)
    {
        //----- 타임아웃 에러 처리 -----//
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrMembership(int code)
    {
        switch (code)
        {
        case 9: break;											// need Server restart
        case 11: break;											// need Server restart
        default:
            break;
        }
    }

    //------------------------------------------------------
    //
    //------------------------------------------------------
    private void _ErrPurchasedissmiss(int code)
    {
        switch (code)
        {
        case 4: break;											// 결제창 표시, PID, ppProductId가 전송 되어야 함  MID, BUYERID, ITEM_PRICE, TID, OID, ITEM_NAM, BUYERNAME, PURCHASE_META, BUYERTEL
        case 9: break;											// 허가되지 않은 비 정상 사용자 retry 필요 
        default:
            break;
        }
    }
}
