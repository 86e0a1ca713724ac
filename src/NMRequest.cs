/*
 * Sends POST form requests to the game server for login, game logs, save data, rewards, coupons,
 * leaderboards, purchase logs and server time. Each Net_ method is a coroutine that does the same
 * steps: it joins the base URL with a fixed path, sometimes adding a game name or country, fills a
 * WWWForm, waits on a WWW request, then passes the finished WWW to the caller's callback. Apart
 * from login, every request sends the token held in Data_NetWork.instance, and many also read the
 * current game and character slot from BaseGame and GameSaveLoad. Those values must be set before
 * a call, and nothing runs until the returned enumerator is driven, for example by StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class NMRequest{
	/// <summary>
	/// Set once, when the instance is created, from the server setting, so a later change to that
	/// setting does not reach an NMRequest that already exists. Every request URL starts with this
	/// value followed by a path that begins with a slash.
	/// </summary>
	public string qaURL = Util_Setting.Get_ServerUrl();
	private string loginPath = "/user/login";
	private string GameLogAddPath = "/log/add";
	/// <summary>
	/// Paths that end in a slash get a segment added at call time. Competitors, storage write and
	/// the character rank get and set paths take a game name, so with a game name of g the URL ends
	/// in /log/competitors/g.
	/// </summary>
	private string CompetitorsPath = "/log/competitors/";
	private string StoragewritePath = "/log/storage/write/";
	private string GiftListPath = "/rewards/rewards";
	private string GiftGetPath = "/rewards/reward";
	private string CouponGetPath = "/rewards/coupon";
	private string Leaderboard_week = "/log/leaderboard/week/nation";
	/// <summary>
	/// Net_Week_ChrNation_GET adds the country code to this path, not a game name.
	/// </summary>
	private string Leaderboard_weekChr = "/log/leaderboard/week/";
	private string Leaderboard_character = "/log/leaderboard/character/";
	private string Chinamobile_logadd = "/payment/chinamobile/log/add";
	private string StarCoint_logadd = "/bill/log/add";
	private string WeekHistory_Path = "/log/leaderboard/week/historys";
	private string CharacterRank_InitPath = "/log/leaderboard/character/init";
	private string CharacterRank_GetPath = "/log/leaderboard/character/rank/get/";
	private string CharacterRank_SetPath = "/log/leaderboard/character/rank/set/";
	
	private string GmtTime_GetPath = "/app/what/time/is/it/now";

	public NMRequest(){}
	
	public string Get_ServerURL()
	{
		return qaURL;
	}
	
	//Request_login
	public IEnumerator Net_login(long pp_id, string secret, string timestamp, long package_id, string ip, string local_cd,
		NMRequestCallback callback){
		// Login is the only request without auth_token. The client version comes from
		// Util_Setting, not from the caller.
		string url = qaURL + loginPath;
		
		WWWForm form = new WWWForm();
		form.AddField("pp_id", pp_id.ToString());
		form.AddField("secret", secret);
		form.AddField("timestamp", timestamp);
		form.AddField("package_id", package_id.ToString());
		form.AddField("version", Util_Setting.Get_Version());
		form.AddField("ip", ip);
		form.AddField("local_cd", local_cd);
		
		// Passing a form makes WWW send a POST with these fields.
		WWW www = new WWW(url, form);
		// Waits until the request finishes. The callback runs whether the request succeeded or
		// failed, so it must check the WWW for an error before reading the response text.
		yield return www;
		callback(www);
	}
	
	//Request_GameLog_Add
	public IEnumerator Net_GameLog_Add(long _gamemode, long _record, long _result, string _chrData, string _timestamp,
		string _chrname, int _nationality, NMRequestCallback callback){
		string url = qaURL + GameLogAddPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		// The character id is the saved slot name at BaseGame.slotIndex, so that index must be
		// within slotname.
		form.AddField("character_id", GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex]);
		// The mode comes from the _gamemode argument, but game_id comes from the current
		// BaseGame.gameIndex rather than from a parameter.
		form.AddField("modes", Util_Network.Get_GameModeName((int)_gamemode));
		form.AddField("game_id", Util_Network.Get_GameName(BaseGame.gameIndex));
		form.AddField("record", _record.ToString());
		form.AddField("result", _result.ToString());
		form.AddField("character_str", _chrData);
		form.AddField("timestamp", _timestamp);
		form.AddField("character_name", _chrname);
		// The country is passed as a number and sent as its name from Util.Get_NationName.
		form.AddField("local_cd", Util.Get_NationName(_nationality));
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_Competitors_Get
	public IEnumerator Net_Competitors_Get(NMRequestCallback callback){
		string strgmaid = Util_Network.Get_GameName(BaseGame.gameIndex);
		// The game name is used twice, as the URL suffix and again as the game_id field.
		string url = qaURL + CompetitorsPath + strgmaid;

		// The mode is not passed in. It is read from the saved gameslot entry for the current
		// game.
		string modestr = Util_Network.Get_GameModeName(GameSaveLoad.instance.Get_Data().gameslot[BaseGame.gameIndex]);

		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("character_id", GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex]);
		form.AddField("modes", modestr);
		form.AddField("game_id", Util_Network.Get_GameName(BaseGame.gameIndex));
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	
	//Request_Storage_Save
	public IEnumerator Net_Storage_Save(string data, NMRequestCallback callback){
		string strgmaid = Util_Network.Get_GameName(BaseGame.gameIndex);
		// The caller's string goes unchanged into the data field. Game and character are taken
		// from the current selection.
		string url = qaURL + StoragewritePath + strgmaid;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("character_id", GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex]);
		form.AddField("data", data);
		form.AddField("game_id", Util_Network.Get_GameName(BaseGame.gameIndex));
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	
	//Reqeust_GiftLists_Get
	public IEnumerator Net_GiftLists_Get(string local_cd, NMRequestCallback callback){
		string url = qaURL + GiftListPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		// The language is read from the saved settings and turned into a name for the lang field.
		// local_cd comes from the caller.
		form.AddField("lang", Util_Network.Get_LanguageName(GameSaveLoad.instance.Get_Data().language));
		form.AddField("local_cd", local_cd);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	
	//Request_Gift_Get
	public IEnumerator Net_Gift_Get(long reward_id, NMRequestCallback callback){
		string url = qaURL + GiftGetPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		// The reward id is sent as its decimal string.
		form.AddField("reward_id", reward_id.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	
	//Request_Coupon_Get
	public IEnumerator Net_Coupon_Get(string serial_no, NMRequestCallback callback){
		string url = qaURL + CouponGetPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		// Coupon redemption sends the same saved-language field as the gift list.
		form.AddField("lang", Util_Network.Get_LanguageName(GameSaveLoad.instance.Get_Data().language));
		form.AddField("serial_no", serial_no);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	
	//Request_Week_Nation_GET
	public IEnumerator Net_Week_Nation_GET(string timestamp, NMRequestCallback callback){
		string url = qaURL + Leaderboard_week;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("timestamp", timestamp);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);		
	}
	//Request_Week_ChrNation_GET
	public IEnumerator Net_Week_ChrNation_GET(string _nationality, string timestamp, NMRequestCallback callback){
		// The country string is used both as the URL suffix and as local_cd. For a value of KR,
		// the URL ends in /log/leaderboard/week/KR.
		string url = qaURL + Leaderboard_weekChr + _nationality;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("local_cd", _nationality);
		form.AddField("timestamp", timestamp);
		form.AddField("character_id", GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex]);
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	/// <summary>
	/// Sends no mode and no timestamp, only the current game and character slot.
	/// </summary>
	public IEnumerator Net_Week_Chr_GET(NMRequestCallback callback){
		string url = qaURL + Leaderboard_character + Util_Network.Get_GameName(BaseGame.gameIndex);
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("game_id", Util_Network.Get_GameName(BaseGame.gameIndex));
		form.AddField("character_id", GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex]);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_Chinamobile_Log_ADD
	public IEnumerator Net_Chinamobile_Log_ADD(string item_id, string total_price, string item_type, NMRequestCallback callback){
		string url = qaURL + Chinamobile_logadd;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("item_id", item_id);
		// Price and tax are always sent as "0" and the currency as "CNY", so the amount is carried
		// only in total_price.
		form.AddField("price", "0");
		form.AddField("tax", "0");
		form.AddField("total_price", total_price);
		form.AddField("currency", "CNY");
		form.AddField("item_type", item_type);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_StarCoin_Log_ADD
	public IEnumerator Net_StarCoin_Log_ADD(string item_id, long star, NMRequestCallback callback){
		
		string url = qaURL + StarCoint_logadd;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("item_id", item_id);
		// star is sent as its decimal string.
		form.AddField("star", star.ToString());
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Net_WeekHistory_GET
	public IEnumerator Net_WeekHistory_GET(string timestamp, string local_cd1, string local_cd2, NMRequestCallback callback){
		string url = qaURL + WeekHistory_Path;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("timestamp", timestamp);
		form.AddField("local_cd1", local_cd1);
		form.AddField("local_cd2", local_cd2);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_CharacterRank_INIT
	public IEnumerator Net_CharacterRank_INIT(long R_100M, long R_110MH, long R_TJ, long R_PV, long R_100MF, long R_100MB,
		long R_CS, long R_DT, long R_AR, string character_id, string character_name, string local_cd, NMRequestCallback callback){
		// The nine R_ arguments are sent under their own names. All nine fields are always
		// present, even when a record is missing.
		string url = qaURL + CharacterRank_InitPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		// A value below 1, whether zero or negative, is sent as an empty field. For example,
		// R_100M = 0 gives "R_100M=", while 9580 gives "9580". The same check is repeated for each
		// of the other eight records.
		if(R_100M < 1)
			form.AddField("R_100M", string.Empty);
		else
			form.AddField("R_100M", R_100M.ToString());
		
		if(R_110MH < 1)
			form.AddField("R_110MH", string.Empty);
		else
			form.AddField("R_110MH", R_110MH.ToString());
		
		if(R_TJ < 1)
			form.AddField("R_TJ", string.Empty);
		else
			form.AddField("R_TJ", R_TJ.ToString());
		
		if(R_PV < 1)
			form.AddField("R_PV", string.Empty);
		else
			form.AddField("R_PV", R_PV.ToString());

		if(R_100MF < 1)
			form.AddField("R_100MF", string.Empty);
		else
			form.AddField("R_100MF", R_100MF.ToString());

		if(R_100MB < 1)
			form.AddField("R_100MB", string.Empty);
		else
			form.AddField("R_100MB", R_100MB.ToString());

		if(R_CS < 1)
			form.AddField("R_CS", string.Empty);
		else
			form.AddField("R_CS", R_CS.ToString());

		if(R_DT < 1)
			form.AddField("R_DT", string.Empty);
		else
			form.AddField("R_DT", R_DT.ToString());

		if(R_AR < 1)
			form.AddField("R_AR", string.Empty);
		else
			form.AddField("R_AR", R_AR.ToString());

		// Unlike most requests, character id, name and country come from the arguments, not from
		// the current selection.
		form.AddField("character_id", character_id);
		form.AddField("character_name", character_name);
		form.AddField("local_cd", local_cd);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_CharacterRank_GET
	public IEnumerator Net_CharacterRank_GET(string character_id, int game_id, NMRequestCallback callback){
		// The game is taken from the game_id argument, not from BaseGame.gameIndex, so the rank of
		// any game can be asked for. Its name is used as the URL suffix and as the game_id field.
		string strgmaid = Util_Network.Get_GameName(game_id);
		string url = qaURL + CharacterRank_GetPath + strgmaid;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("character_id", character_id);
		form.AddField("game_id", strgmaid);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	//Request_CharacterRank_SET
	public IEnumerator Net_CharacterRank_SET(string character_id, string character_name, long record, string local_cd, int game_id,
		NMRequestCallback callback){
		// As in the get request, the game name comes from the game_id argument. record is sent as
		// it is, so 0 is sent as "0" and not as an empty field as in the init request.
		string strgmaid = Util_Network.Get_GameName(game_id);
		string url = qaURL + CharacterRank_SetPath + strgmaid;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		form.AddField("character_id", character_id);
		form.AddField("character_name", character_name);
		form.AddField("record", record.ToString());
		form.AddField("local_cd", local_cd);
		form.AddField("game_id", strgmaid);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
	
	
	//Request_Gmt_time_GET
	public IEnumerator Net_Gmt_time_GET(NMRequestCallback callback){
		// Sends only the token. Reading the time from the response is left to the callback.
		string url = qaURL + GmtTime_GetPath;
		
		WWWForm form = new WWWForm();
		form.AddField("auth_token", Data_NetWork.instance.auth_token);
		
		WWW www = new WWW(url, form);
		yield return www;
		callback(www);
	}
}
