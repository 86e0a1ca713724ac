/*
 * Receives plugin callbacks, each carrying a string msg, and routes them. Most go to
 * PPManager.Recv_PPMessage as a command code plus a success flag, purchase and transaction results
 * go to ShopItemMgmt.Instance.IAP_ANDROID, and product-registration results are only logged. A
 * successful login or auto-login chains a profile request, logout reopens the login view, and
 * closing a promotion banner clears a PPManager field directly. Awake must find the PPManager
 * object first, since every forwarding call uses that reference.
 */
using UnityEngine;

public class PPDelegate : PPDelegateSource
{
    public PPManager _ppManager;
    
    void Awake( )
    {
		// GameObject.Find returns null if no object named PPManager exists when this Awake runs,
		// and the chained GetComponent then throws; that object must be in the scene before this
		// one wakes.
		_ppManager = GameObject.Find("PPManager").GetComponent<PPManager>() as PPManager;

        // Keeps this object across scene loads, so callbacks arriving after a scene change still
        // have a receiver.
        DontDestroyOnLoad( this );
    }

	/////////////////////////////////////Login
	public override void didAutoLogIn( string msg )
	{
		Debug.Log("[Receive: didAutoLogIn " + msg);		
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_AutoLogIn, true, msg);
		
		// Requesting the profile here means didRetrieveMyProfile or failedToRetrieveMyProfile
		// follows an auto-login that reported success.
		PPPlugController.myProfile(); // 성공하면 호출.
	}
	
	public override void failedToAutoLogIn( string msg )
	{
		Debug.Log("[Receive: failedToAutoLogIn" + msg);		
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToAutoLogIn, false, msg);
	}
	
	public override void didLogIn( string msg )
	{
		Debug.Log("[Receive: didLogIn" + msg);		
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_LogIn, true, msg);
	
		PPPlugController.myProfile(); // 성공하면 호출.		
	}
	
	public override void failedToLogIn( string msg )
	{
		Debug.Log("[Receive: failedToLogIn" + msg);
	
		// Failure reuses PPCR_LogIn, the success code, so only the false flag tells PPManager the
		// login failed.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_LogIn, false, msg);
	}

	public override void didLogOut( string msg )
	{
		Debug.Log("[Receive: didLogOut" + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_LogOut, true, msg);

		// Reopens the login view straight away, so the user lands back in the login flow after
		// every logout.
		PPPlugController.openLogin();		
	}

	public override void didClosePmangPlusView( string msg)
	{
		Debug.Log("[Receive: didClosePmangPlusView" + msg);
	
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_ClosePmangPlusView, true, msg);
	}
    
	// Profile
	public override void didRetrieveMyProfile( string msg )
	{
		Debug.Log("[Receive: didRetrieveMyProfile" + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didRetrieveMyProfile, true, msg);
	}
			
	public override void failedToRetrieveMyProfile(string msg)
	{
		// PPManager receives the text prefixed with "failedToRetrieveMyProfile:", unlike the other
		// callbacks, which pass msg unchanged.
		msg = "failedToRetrieveMyProfile:"+msg;
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToRetrieveMyProfile, false, msg);
	}
	
// 랜킹 
	public override void didUpdateMyScore( string msg )
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didUpdateMyScore, true, msg);
	}
	
	public override void failedToUpdateMyScore(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToUpdateMyScore, false, msg);
	}
	
	// Achievements
	public override void didRetrieveAchievementInfos( string msg)
	{
		Debug.Log("[Receive: didRetrieveAchievementInofs]");
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didRetrieveAchievementInfos, true, msg);
	}
	
	public override void failedToRetrieveAchievementInfos(string msg)
	{
		Debug.Log("[Receive: failedToRetrieveAchievementInfos" + msg);		
		
		// The flag is true here although this is a failure callback, as in
		// failedToUpdateMyAchievement, so receivers must go by the command code.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToRetrieveAchievementInfos, true, msg);
	}
	
	// Achieve
	public override void didUpdateMyAchievement( string msg )
	{
		Debug.Log("[Receive: didUpdateMyAchievement]");
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didUpdateMyAchievement, true, msg);
	}
	
	public override void failedToUpdateMyAchievement(string msg)
	{
		Debug.Log("[Receive: failedToUpdateMyAchievement" + msg);		
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToUpdateMyAchievement, true, msg);
	}
	
	// Storage 
	public override void didSaveValueToStorage(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didSaveValueToStorage, true, msg);
	}
	
	public override void failedToSaveValueToStorage(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToSaveValueToStorage, false, msg);
	}
	
	public override void didGetValueFromStorage(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didGetValueFromStorage, true, msg);
	}
	
	public override void failedToGetValueFromStorage(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToGetValueFromStorage, false, msg);
	}
	
	// iab tstore 없는 제품 등록
	public override void didRegisterProductOfTstore(string msg)
	{
		// The four product-registration callbacks only write to the log; no other code is told of
		// their outcome.
		Debug.Log("===> didRegisterProductOfTstore : " + msg);
	}
	
	public override void failedToRegisterProductOfTstore(string msg)
	{
		Debug.Log("===> failedToRegisterProductOfTstore : " + msg);
	}
	
	public override void didRegisterGameCurrencyProductOfTstore(string msg)
	{
		Debug.Log("===> didRegisterGameCurrencyProductOfTstore : " + msg);
	}

	public override void failedToRegisterGameCurrencyProductOfTstore(string msg)
	{
		Debug.Log("===> failedToRegisterGameCurrencyProductOfTstore : " + msg);
	}
	
	/// <summary>
	/// Purchase results bypass PPManager; the second argument is false for regular products and
	/// true for game-currency products, in both the success and failure handlers.
	/// </summary>
	public override void didOpenPurchaseProduct(string msg)
	{
		// 구매 요청 성공 결과.
		ShopItemMgmt.Instance.IAP_ANDROID.MopPurchaseSucceededEvent(msg, false);
	}
	
	public override void didOpenPurchaseGameCurrencyProduct(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.MopPurchaseSucceededEvent(msg, true);
	}
	
	public override void failedToOpenPurchaseProduct(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.MopPurchaseFailedEvent(msg, false);
	}
	
	public override void failedToOpenPurchaseGameCurrencyProduct(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.MopPurchaseFailedEvent(msg, true);
	}
	
	public override void didFirstPurchaseOfNonconsumable(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.FirstPurchaseOfNonconsumableItemResult(msg);
	}
	
	public override void failedToFirstPurchaseOfNonconsumable(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.FirstPurchaseOfNonconsumableItemFailed(msg);
	}
	
	/// <summary>
	/// Transaction results go to the IAP handler with msg unchanged.
	/// </summary>
	public override void didGetTransaction(string msg)
	{
		ShopItemMgmt.Instance.IAP_ANDROID.TransactionResult(msg);
	}
	
	public override void failedToGetTransaction(string msg)
	{
		// msg is dropped; the only effect is switching on the IAP handler's disconnected-retry
		// state.
		ShopItemMgmt.Instance.IAP_ANDROID.SetActiveDisconnectedRetry(true);
	}
	
	// InApp
	public override void didListProducts(string msg)
	{
		// Product lists map to PPCR_didRetrieveInAppProducts and game-currency lists to
		// PPCR_didRetrieveVCashProducts, each with its own failure code.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didRetrieveInAppProducts, true, msg);
	}
	public override void failedToListProducts(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToRetrieveInAppProducts, false, msg);
	}
	
	// VCash
	public override void didListGameCurrencyProducts(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didRetrieveVCashProducts, true, msg);
	}
	public override void failedToListGameCurrencyProducts(string msg)
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToRetrieveVCashProducts, false, msg);
	}
	
	public override void didListAccounts(string msg)
	{
		Debug.Log("[Receive: didRetrieveVaccounts" + msg);
		
		// Account lists are forwarded as PPCR_didRetrieveVaccounts, the name used in the log line.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didRetrieveVaccounts, true, msg);		
	}
	
	public override void failedToListAccounts(string msg)
	{
		Debug.Log("[Receive: failedToRetrieveVaccounts" + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToRetrieveVaccounts, false, msg);
	}
	
	// quest
	public override void didGetQuest(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		// Every quest callback passes false, for success and failure alike, so PPManager can tell
		// them apart only by the command code.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didGetQuest, false, msg);
	}
	
	public override void failedToGetQuest(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToGetQuest, false, msg);
	}
	
	// quest
	public override void didListQuestgroups(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didListQuestgroups, false, msg);
	}
	
	public override void failedToListQuestgroups(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToListQuestgroups, false, msg);
	}
	
	// quest
	public override void didListQuests(string msg)
	{
		Debug.Log("[didListQuests]");
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didListQuests, false, msg);
	}
	
	public override void failedToListQuests(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToListQuests, false, msg);
	}
	
	// quest
	public override void didCompleteQuest(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didCompleteQuest, false, msg);
	}
	
	public override void failedToCompleteQuest(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToCompleteQuest, false, msg);
	}
	
	// quest
	public override void didCompleteQuests(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didCompleteQuests, false, msg);
	}
	
	public override void failedToCompleteQuests(string msg)
	{
		Debug.Log("[Receive: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToCompleteQuests, false, msg);
	}
	
	// feed
	public override void didPostMessage( string msg)
	{
		Debug.Log("[Receive: didPostMessage");
		
		// Feed callbacks, like the quest callbacks, pass false on both outcomes.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_didPostMessage, false, msg);
	}
	
	public override void failedToPostMessage(string msg)
	{
		Debug.Log("[failedToPostMessage: " + msg);
		
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_failedToPostMessage, false, msg);
	}
		
	// promotion
	public override void didListPromotionBanners( string msg )
	{
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_listPromotionBanners, true, msg);
	}
		
	public override void failedToListPromotionBanners( string msg )
	{
		// Failure uses the same PPCR_listPromotionBanners code as success; the flag alone
		// separates the two.
		_ppManager.Recv_PPMessage(PPCommandRecv.PPCR_listPromotionBanners, false, msg);
	}
	
	public override void didClosePromotionBanner( string msg )
	{
		// Closing a banner is not sent through Recv_PPMessage; it only sets the manager's
		// _ppNoticeView to false, and msg is ignored.
		_ppManager._ppNoticeView = false;
	}
}
