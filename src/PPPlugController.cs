/*
 * Wraps one Android Java facade object held in the static ppFacade. Initialization creates it
 * against the current Unity activity. Every other method forwards its arguments to the same-named
 * Java method through AndroidJavaObject.Call, and only methods typed bool or string return a
 * result to C#. Each wrapper dereferences ppFacade without a check, so initialization must succeed
 * before any other call.
 */
using UnityEngine;
using System;

public class PPPlugController : MonoBehaviour
{
	static AndroidJavaObject 		ppFacade					= null;
	
	/// <summary>
	/// Builds a 20-character string of uppercase letters A to Z. Each step maps NextDouble in [0,1)
	/// to floor(26·x + 65), so x = 0.5 gives 78, which is 'N'. The generator is seeded from the
	/// tick count cast to int, so calls within the same tick produce the same string.
	/// </summary>
	private static string trasactionId() {		
		System.Random r = new System.Random((int) (System.DateTime.Now.Ticks));
		
		string s = string.Empty;
		char c;
		
		for (int i = 0; i < 20; i++) {
			c = System.Convert.ToChar(System.Convert.ToInt32(System.Math.Floor(26 * r.NextDouble() + 65)));
			s += c;
		}
		
		return s;
	}
	
	/// <summary>
	/// Returns false and does nothing if the facade already exists, so a second call never replaces
	/// it. If UnityPlayer's static currentActivity is null, ppFacade stays null and false is
	/// returned. Otherwise the Java initializer's bool is returned. ppFacade is kept even when that
	/// bool is false, so any retry returns false at the first check.
	/// </summary>
	public static bool initializePmangPlus(string gameObject, int appId, string appKey, string appSecret, bool isStandalone, int apiServer, Country country, ScreenOrientation screenOrientation, LogLevel logLeven, PG pg)
	{
		if ( ppFacade != null )
			return false;
		
		AndroidJavaClass	currentPlayer		= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject	currentActivity	=	currentPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		if ( currentActivity != null )
		{
			ppFacade				= new AndroidJavaObject("com.pmangplus.unity3d.PPFacade");
			
			// The four enum arguments go over as their member names through ToString, not as
			// numbers; appId and apiServer are passed as plain ints.
			return ppFacade.Call<bool>("initializePmangPlus", currentActivity, gameObject, appId, appKey, appSecret, isStandalone, apiServer, country.ToString(), screenOrientation.ToString(), logLeven.ToString(), pg.ToString());
		}
		else
			return false;
	}

	public static void initializePurchase(string[] key, string[] value)
	{
		ppFacade.Call("initializePurchase", key, value);
	}
	public static void displaySDKVersion(bool display)
	{
		ppFacade.Call("displaySDKVersion", display);
	}

	public static void setArea(string area)
	{
		ppFacade.Call("setArea", area);
	}

	public static void myProfile()
	{
		ppFacade.Call("myProfile");
	}

	public static void autoLogin()
	{
		ppFacade.Call("autoLogin");
	}

	public static void openLogin()
	{
		ppFacade.Call("openLogin");
	}
	
	public static void openHome(int index)
	{
		ppFacade.Call("openHome", index);
	}

	public static void openLeaderboard()
	{
		ppFacade.Call("openLeaderboard");
	}

	public static void openLeaderboardDetail(int leaderboardID)
	{
		ppFacade.Call("openLeaderboardDetail", leaderboardID);
	}

	public static void openAchievement()
	{
		ppFacade.Call("openAchievement");
	}

	/// <summary>
	/// The score goes over as a long, so the bridge matches it to a 64-bit parameter on the Java
	/// method.
	/// </summary>
	public static void updateMyScore(long score, int leaderboard, string area)
	{
		ppFacade.Call("updateMyScore", score, leaderboard, area);
	}

	public static void updateMyAchievement(int achievement)
	{
		ppFacade.Call("updateMyAchievement", achievement);
	}

	public static void unlockMyAchievement(int achievement)
	{
		ppFacade.Call("unlockMyAchievement", achievement);
	}

	public static void postToFacebook(string message)
	{
		ppFacade.Call("postToFacebook", message);
	}

	public static void postToTwitter(string message)
	{
		ppFacade.Call("postToTwitter", message);
	}

	/// <summary>
	/// sns_type is sent as a plain int; no enum conversion is applied here.
	/// </summary>
	public static void openMessagePosting(int sns_type, string message)
	{
		ppFacade.Call("openMessagePosting", sns_type, message);
	}

	public static void listAreas(int area)
	{
		ppFacade.Call("listAreas", area);
	}

	public static void listLeaderboards()
	{
		ppFacade.Call("listLeaderboards");
	}

	/// <summary>
	/// The start and size values are forwarded unchanged. The two adjoin variants below take a size
	/// but no start.
	/// </summary>
	public static void friendListFromLeaderboard(int leaderboard, int _event, int period, string area, int start, int size)
	{
		ppFacade.Call("friendListFromLeaderboard", leaderboard, _event, period, area, start, size);
	}

	public static void fullListFromLeaderboard(int leaderboard, int _event, int period, string area, int start, int size)
	{
		ppFacade.Call("fullListFromLeaderboard", leaderboard, _event, period, area, start, size);
	}

	public static void listAchievements()
	{
		ppFacade.Call("listAchievements");
	}

	public static void adjoinfriendListFromLeaderboard(int leaderboard, int _event, int period, string area, int size)
	{
		ppFacade.Call("adjoinfriendListFromLeaderboard", leaderboard, _event, period, area, size);
	}

	public static void adjoinfullListFromLeaderboard(int leaderboard, int _event, int period, string area, int size)
	{
		ppFacade.Call("adjoinfullListFromLeaderboard", leaderboard, _event, period, area, size);
	}

	public static void listProducts()
	{
		ppFacade.Call("listProducts");
	}

	public static void getProduct(int productId)
	{
		ppFacade.Call("getProduct", productId);
	}

	public static void listProductsByCategory(string productCategory)
	{
		ppFacade.Call("listProductsByCategory", productCategory);
	}

	public static void listInventoryItems()
	{
		ppFacade.Call("listInventoryItems");
	}

	public static void consumeProduct(int productId, int buyId)
	{
		ppFacade.Call("consumeProduct", productId, buyId);
	}

	/// <summary>
	/// Methods returning string hand back the Java method's string result. What that text means is
	/// defined on the Java side, not here.
	/// </summary>
	public static string openPurchaseProduct(int productId, string gameAuth)
	{
		return ppFacade.Call<string>("openPurchaseProduct", productId, gameAuth);
	}

	public static void firstPurchaseOfNonconsumable(int productId)
	{
		ppFacade.Call("firstPurchaseOfNonconsumable", productId);
	}

	public static void listGameCurrencyProducts()
	{
		ppFacade.Call("listGameCurrencyProducts");
	}

	public static void getGameCurrencyProduct(int productId)
	{
		ppFacade.Call("getGameCurrencyProduct", productId);
	}

	public static void listGameCurrencyProductsByCategory(string productCategory)
	{
		ppFacade.Call("listGameCurrencyProductsByCategory", productCategory);
	}

	public static string openPurchaseGameCurrencyProduct(int productId)
	{
		return ppFacade.Call<string>("openPurchaseGameCurrencyProduct", productId);
	}

	public static string openPurchase(string storeInappId, int pmangplusProductId, string pmangplusProductType, string pmangplusGameAuth, int memberId)
	{
		return ppFacade.Call<string>("openPurchase", storeInappId, pmangplusProductId, pmangplusProductType, pmangplusGameAuth, memberId);
	}

	public static string purchaseProductsSingleId(int productId, int accountId, int amount, string gameAuth)
	{
		return ppFacade.Call<string>("purchaseProductsSingleId", productId, accountId, amount, gameAuth);
	}

	/// <summary>
	/// The array and its count are separate arguments. arraySize is not taken from
	/// productIds.Length here, so the caller must pass a matching count.
	/// </summary>
	public static string purchaseProductsMultiId(int[] productIds, int arraySize, int accountId, string gameAuth)
	{
		return ppFacade.Call<string>("purchaseProductsMultiId", productIds, arraySize, accountId, gameAuth);
	}

	public static string purchaseGameCurrencyProduct(int productId, int toMemberId)
	{
		return ppFacade.Call<string>("purchaseGameCurrencyProduct", productId, toMemberId);
	}

	public static void listAccounts()
	{
		ppFacade.Call("listAccounts");
	}

	public static void listGameCurrencyProductTransactions(int accountId, int start, int size)
	{
		ppFacade.Call("listGameCurrencyProductTransactions", accountId, start, size);
	}

	public static void deductAccount(int accountId, int cash, int point, int mileage, string reason)
	{
		ppFacade.Call("deductAccount", accountId, cash, point, mileage, reason);
	}

	public static void listTransactions()
	{
		ppFacade.Call("listTransactions");
	}

	public static void getTransaction(string transactionId)
	{
		ppFacade.Call("getTransaction", transactionId);
	}

	public static void listIncompleteTransactions()
	{
		ppFacade.Call("listIncompleteTransactions");
	}

	/// <summary>
	/// The transaction ID is a string, the same type that getTransaction takes and
	/// getGeneratedTransactionID returns.
	/// </summary>
	public static void completeTransaction(string transactionId, string gameAuth)
	{
		ppFacade.Call("completeTransaction", transactionId, gameAuth);
	}

	/// <summary>
	/// Storage_Type is cast to int before the call, so its numeric value is sent, unlike the enums
	/// in initialization, which go as names.
	/// </summary>
	public static void saveValueToStorage(Storage_Type storageType, string data, string key)
	{
		ppFacade.Call("saveValueToStorage", (int) storageType, data, key);
	}

	public static void getValueFromStorage(Storage_Type storageType, int memberId, string key)
	{
		ppFacade.Call("getValueFromStorage", (int) storageType, memberId, key);
	}

	public static void listKeysFromStorage(Storage_Type storageType)
	{
		ppFacade.Call("listKeysFromStorage", (int) storageType);
	}

	public static void resetDevice()
	{
		ppFacade.Call("resetDevice");
	}

	public static void listMyAppFriends(int start, int size)
	{
		ppFacade.Call("listMyAppFriends", start, size);
	}

	/// <summary>
	/// Like purchaseProductsMultiId, memberIds and arraySize are passed independently.
	/// </summary>
	public static void listMembers(int[] memberIds, int arraySize)
	{
		ppFacade.Call("listMembers", memberIds, arraySize);
	}

	public static void searchMembers(string query, int field, int start, int size, int appId)
	{
		ppFacade.Call("searchMembers", query, field, start, size, appId);
	}

	public static void showToastBanner(int bannerType)
	{
		ppFacade.Call("showToastBanner", bannerType);
	}

	/// <summary>
	/// Unlike showToastBanner, this returns the Java method's bool to the caller.
	/// </summary>
	public static bool openPromotionBanner(string keyword)
	{
		return ppFacade.Call<bool>("openPromotionBanner", keyword);
	}

	public static bool openPromotionTextBanner(string keyword)
	{
		return ppFacade.Call<bool>("openPromotionTextBanner", keyword);
	}

	public static void listPromotionBanners()
	{
		ppFacade.Call("listPromotionBanners");
	}

	public static void getQuest(int questId)
	{
		ppFacade.Call("getQuest", questId);
	}

	public static void listQuestgroups()
	{
		ppFacade.Call("listQuestgroups");
	}

	public static void listQuests(int questgroupId, string repeatType, string completeType)
	{
		ppFacade.Call("listQuests", questgroupId, repeatType, completeType);
	}

	public static void completeQuest(int questId, string completeType, int amount, string gameAuth)
	{
		ppFacade.Call("completeQuest", questId, completeType, amount, gameAuth);
	}

	/// <summary>
	/// Here too, the array and its size travel as separate arguments.
	/// </summary>
	public static void completeQuests(int[] questIds, int arraySize, string completeType, int amount, string gameAuth)
	{
		ppFacade.Call("completeQuests", questIds, arraySize, completeType, amount, gameAuth);
	}

	public static void listNotices(int start, int size)
	{
		ppFacade.Call("listNotices", start, size);
	}

	public static void getNotice(int notice)
	{
		ppFacade.Call("getNotice", notice);
	}

	/// <summary>
	/// state is cast to int, so the enum's numeric value is sent.
	/// </summary>
	public static void updateToastBannerDisplayState(TOASTBANNER_DISPLAY_STATE state, int bannerType)
	{
		ppFacade.Call("updateToastBannerDisplayState", (int) state, bannerType);
	}

	public static void registerProductOfTstore(string tstoreAppId, string pmangPlusProductId, string payId, string tid)
	{
		ppFacade.Call("registerProductOfTstore", tstoreAppId, pmangPlusProductId, payId, tid);
	}

	public static void registerGameCurrencyProductOfTstore(string tstoreAppId, string pmangPlusProductId, string payId, string tid, int toMemberId)
	{
		ppFacade.Call("registerGameCurrencyProductOfTstore", tstoreAppId, pmangPlusProductId, payId, tid, toMemberId);
	}

	public static string getGoogleIAPRequestInfoForProduct(int productId, string gameAuth)
	{
		return ppFacade.Call<string>("getGoogleIAPRequestInfoForProduct", productId, gameAuth);
	}

	public static string getGoogleIAPRequestInfoForGameCurrencyProduct(int productId, int toMemberId)
	{
		return ppFacade.Call<string>("getGoogleIAPRequestInfoForGameCurrencyProduct", productId, toMemberId);
	}

	/// <summary>
	/// Forwards the signed data and signature strings and returns the Java result string.
	/// </summary>
	public static string registerProductOfGooglePlayMarket(string signedData, string signature)
	{
		return ppFacade.Call<string>("registerProductOfGooglePlayMarket", signedData, signature);
	}

	public static void setSessionExtraString(string value)
	{
		ppFacade.Call("setSessionExtraString", value);
	}

	/// <summary>
	/// Asks the Java facade for the ID; the local trasactionId generator is not involved.
	/// </summary>
	public static string getGeneratedTransactionID()
	{
		return ppFacade.Call<string>("getGeneratedTransactionID");
	}
}
