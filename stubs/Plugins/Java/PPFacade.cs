// Stand-in of the platform SDK's Java side, com.pmangplus.unity3d.PPFacade (a sign-in service): it
// initialises, signs in a local account (kept with the storage values in pp_platform.json under the data
// folder), gives that account's profile, keeps storage values, has no promotion banners, posts messages
// nowhere and never takes a payment. Each answer goes to the object the game named at initialisation
// through UnitySendMessage, on a later frame, as JSON of the shape the game's parsers read.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using com.unity3d.player;
using UnityEngine;

namespace com.pmangplus.unity3d
{
	public class PPFacade
	{
		string receiver = "PPDelegate";

		void Send(string method, string message)
		{
			UnityPlayer.UnitySendMessage(receiver, method, message);
		}

		static string Error(string code)
		{
			return new JsonObject { ["error"] = new JsonObject { ["Error Domain"] = "PPFacade", ["Code"] = code } }.ToJsonString();
		}

		// ---- the local account and its storage -------------------------------------------------

		static string AccountFile { get { return Path.Combine(Application.persistentDataPath, "pp_platform.json"); } }

		/// <summary>The account (memberId, nickname, svrKey, storage), made on first use.</summary>
		static JsonObject Account()
		{
			string path = AccountFile;
			if (File.Exists(path)) return JsonNode.Parse(File.ReadAllText(path)).AsObject();
			System.Random random = new System.Random();
			JsonObject account = new JsonObject
			{
				["memberId"] = random.Next(100000, int.MaxValue),
				["nickname"] = "Player",
				["svrKey"] = Guid.NewGuid().ToString("N"),
				["storage"] = new JsonObject()
			};
			Save(account);
			return account;
		}

		static void Save(JsonObject account)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(AccountFile));
			File.WriteAllText(AccountFile, account.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		static string LoginAnswer()
		{
			JsonObject account = Account();
			return new JsonObject
			{
				["nickname"] = (string)account["nickname"],
				["adult"] = "N",
				["extraInfo"] = new JsonObject { ["svr_key"] = (string)account["svrKey"], ["svr_result"] = "SERVER_OK" }
			}.ToJsonString();
		}

		// ---- sign-in -----------------------------------------------------------------------------

		public bool initializePmangPlus(object activity, string gameObject, int appId, string appKey, string appSecret, bool isStandalone,
			int apiServer, string country, string screenOrientation, string logLevel, string pg)
		{
			receiver = gameObject;
			return true;
		}

		public void initializePurchase(string[] keys, string[] values) { }

		public void autoLogin() { Send("didAutoLogIn", LoginAnswer()); }

		public void openLogin() { Send("didLogIn", LoginAnswer()); }

		public void myProfile()
		{
			JsonObject account = Account();
			Send("didRetrieveMyProfile", new JsonObject
			{
				["profile"] = new JsonObject
				{
					["anonymous"] = 0,
					["nickname"] = (string)account["nickname"],
					["memberId"] = (int)account["memberId"],
					["email"] = "",
					["imageURL"] = "",
					["feeling"] = "",
					["recent_login_dt"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
					["fbConnected"] = 0,
					["twtConnected"] = 0
				}
			}.ToJsonString());
		}

		/// <summary>The SDK's own screens: nothing to show, so the view closes at once.</summary>
		public void openHome(int index) { Send("didClosePmangPlusView", "{}"); }

		// ---- storage -----------------------------------------------------------------------------

		public void saveValueToStorage(int storageType, string data, string key)
		{
			JsonObject account = Account();
			account["storage"][(int)account["memberId"] + "/" + key] = data;
			Save(account);
			Send("didSaveValueToStorage", new JsonObject { ["result"] = "OK" }.ToJsonString());
		}

		public void getValueFromStorage(int storageType, int memberId, string key)
		{
			JsonNode value = Account()["storage"][memberId + "/" + key];
			if (value == null)
				Send("failedToGetValueFromStorage", Error("not found"));
			else
				Send("didGetValueFromStorage", new JsonObject { ["data"] = new JsonObject { ["data"] = (string)value }, ["memberId"] = memberId }.ToJsonString());
		}

		// ---- banners and messages ----------------------------------------------------------------

		public void listPromotionBanners() { Send("didListPromotionBanners", new JsonObject { ["banners"] = new JsonArray() }.ToJsonString()); }

		public bool openPromotionBanner(string keyword) { return false; }

		/// <summary>1 Facebook, 2 Twitter: the message is taken and posted nowhere.</summary>
		public void openMessagePosting(int snsType, string message)
		{
			Debug.Log("[PPFacade] message not posted anywhere (stand-in): " + message);
			Send("didPostMessage", new JsonObject { ["result"] = true }.ToJsonString());
		}

		// ---- purchases: never paid ---------------------------------------------------------------

		public string getGeneratedTransactionID() { return Guid.NewGuid().ToString("N").Substring(0, 20).ToUpperInvariant(); }

		public void firstPurchaseOfNonconsumable(int productId) { Send("didFirstPurchaseOfNonconsumable", new JsonObject { ["result"] = true }.ToJsonString()); }

		public string openPurchaseProduct(int productId, string gameAuth)
		{
			Send("failedToOpenPurchaseProduct", Error("not paid"));
			return getGeneratedTransactionID();
		}

		public string openPurchaseGameCurrencyProduct(int productId)
		{
			Send("failedToOpenPurchaseGameCurrencyProduct", Error("not paid"));
			return getGeneratedTransactionID();
		}

		/// <summary>No answer message exists for this purchase; no transaction is made.</summary>
		public string purchaseProductsSingleId(int productId, int accountId, int amount, string gameAuth) { return string.Empty; }

		public void getTransaction(string transactionId)
		{
			Send("didGetTransaction", new JsonObject
			{
				["transaction"] = new JsonObject { ["pg_transaction_id"] = transactionId, ["pay_status"] = "FAIL" }
			}.ToJsonString());
		}

		public void registerProductOfTstore(string tstoreAppId, string productId, string payId, string tid)
		{
			Send("failedToRegisterProductOfTstore", Error("not paid"));
		}

		public void registerGameCurrencyProductOfTstore(string tstoreAppId, string productId, string payId, string tid, int toMemberId)
		{
			Send("failedToRegisterGameCurrencyProductOfTstore", Error("not paid"));
		}

		public void listProducts() { Send("failedToListProducts", Error("no products")); }

		public void listGameCurrencyProducts() { Send("failedToListGameCurrencyProducts", Error("no products")); }

		public void listAccounts() { Send("failedToListAccounts", Error("no accounts")); }

		// ---- quests and achievements: none on this service ---------------------------------------

		public void listQuestgroups() { Send("failedToListQuestgroups", Error("no quests")); }

		public void listQuests(int questgroupId, string repeatType, string completeType) { Send("failedToListQuests", Error("no quests")); }

		public void getQuest(int questId) { Send("failedToGetQuest", Error("no quests")); }

		public void completeQuest(int questId, string completeType, int amount, string gameAuth) { Send("failedToCompleteQuest", Error("no quests")); }

		public void updateMyAchievement(int achievement) { Send("failedToUpdateMyAchievement", Error("no achievements")); }
	}
}
