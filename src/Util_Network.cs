/*
 * Static helpers for the network layer. They cover LitJson reading shortcuts that fall back to
 * defaults on null values, an MD5 hex digest, Base64 wrappers, lookups of scene manager
 * components, two-way tables between fixed code strings and indices, server time conversion, and a
 * social image URL chosen by market type.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using UnityEngine;


class Util_Network {

	/// <summary>
	/// Consumes two tokens and throws JsonException unless they are an object start followed by a
	/// property name, leaving the reader on the first property name.
	/// </summary>
	public static bool Check_StartParse(LitJson.JsonReader reader) {
		reader.Read();
		
		if(reader.Token != LitJson.JsonToken.ObjectStart) {
			throw new LitJson.JsonException();
		}
		
		reader.Read();
		if(reader.Token != LitJson.JsonToken.PropertyName) {
			throw new LitJson.JsonException();
		}
		return true;
	}
	
	
	public static string Get_MD5(string str) {
		byte[] data = System.Text.Encoding.Default.GetBytes(str);
		try {
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] result = md5.ComputeHash(data);
			
			string re = string.Empty;
			foreach (byte eachbyte in result) {
				// Pads bytes below 16 to two digits, so 0x0a becomes "0a" and the digest is always
				// 32 lowercase hex characters.
				if(eachbyte < 16) {
					re = re + "0" + eachbyte.ToString("x");
				}
				else {
					re = re + eachbyte.ToString("x");
				}
			}
			
			return re;
        }
		catch { throw; }
	}
	
	public static Network_Mgmt Get_Network_Mgmt() {
		// GameObject.Find returns null when no object has this name, and GetComponent is then
		// called on null.
		GameObject obj = GameObject.Find("Network_Mgmt");
		return obj.GetComponent<Network_Mgmt>();
	}
	
	public static PPManager Get_PP_Mgmt() {
		GameObject obj = GameObject.Find("PPManager");
		return obj.GetComponent<PPManager>();
	}

	/// <summary>
	/// Each Get_X and Get_XIndex pair uses the same order, so they invert each other. An index
	/// outside the table throws IndexOutOfRangeException, and an unknown name gives -1.
	/// </summary>
	public static string Get_LanguageName(int _index) {
		string[] languages = {"KOR", "USA", "CHN", "JPN", "FRA", "RUS", "ESP", "DEU"};
		return languages[_index];
	}

	public static int Get_LanguageIndex(string _language) {
		string[] languages = {"KOR", "USA", "CHN", "JPN", "FRA", "RUS", "ESP", "DEU"};
		for(int i=0; i<languages.Length; i++) {
			// The comparison is exact and case-sensitive, and a null name throws.
			if(_language.Equals(languages[i]))
				return i;
		}
		
		return -1;
	}
	
	public static string Get_GameName(int _index) {
		string[] games = {	
				"100M", "110MH","TJ", "PV", "100MF", "100MB", "CS", "DT","AR",
		};
		return games[_index];
	}
	
	public static int Get_GameIndex(string _game) {
		string[] games = {	
				"100M", "110MH","TJ", "PV", "100MF", "100MB", "CS", "DT","AR",
		};
		for(int i=0; i<games.Length; i++) {
			if(_game.Equals(games[i]))
				return i;
		}
		return -1;
	}
	
	public static string Get_MainStatName(int _index) {
		string[] stats = {	
				"STR", "BAL", "AGI", "ACC", "FLX", "MND", "ALL"
		};
		return stats[_index];
	}
	
	public static int Get_MainStatIndex(string _stat) {
		string[] stats = {	
				"STR", "BAL", "AGI", "ACC", "FLX", "MND", "ALL"
		};
		for(int i=0; i<stats.Length; i++) {
			if(_stat.Equals(stats[i]))
				return i;
		}
		
		return -1;
	}
	
	public static int Get_GameModeIndex(string _gamemode) {
		string[] modes = {	
				"TRAINNING", "REGIONAL", "NATIONAL", "OLYMPIC"
		};
		for(int i=0; i<modes.Length; i++) {
			if(_gamemode.Equals(modes[i]))
				return i;
		}
		
		return -1;
	}
	
	public static string Get_GameModeName(int _gamemod) {
		string[] modes = {	
				"TRAINNING", "REGIONAL", "NATIONAL", "OLYMPIC"
		};
		return modes[_gamemod];
	}
	
	public static int Get_SexIndex(string _sexname) {
		string[] sexs = {"MALE", "FEMALE"};
		for(int i=0; i<sexs.Length; i++) {
			if(_sexname.Equals(sexs[i]))
				return i;
		}
		
		return -1;
	}
	
	public static string Get_SexName(int _sexindex) {
		string[] sexs = {"MALE", "FEMALE"};
		return sexs[_sexindex];
	}
	
	public static DateTime convertServerTimeToLocalTime(long serverTicks) {
		// serverTicks is treated as milliseconds since 1970-01-01 00:00; multiplying by 10000
		// gives 100-ns TimeSpan ticks, and 9 hours are then added. Example: 3600000 gives
		// 1970-01-01 10:00. The DateTimeOffset keeps that clock value, so .DateTime returns it
		// unchanged.
		TimeSpan serverGameTime = new TimeSpan(serverTicks * 10000);
		DateTime serverInitTimeDate = new DateTime(1970, 1, 1, 0, 0, 0);
		DateTime serverTime = serverInitTimeDate.Add(serverGameTime);
		serverTime = serverTime.AddHours(9);
		return (new DateTimeOffset(serverTime, new TimeSpan(9, 0, 0))).DateTime;
	}
	
	
	public static string Get_String(LitJson.JsonReader reader) {
		reader.Read();
		return (reader.Value != null) ? reader.Value.ToString() : string.Empty;
	}
	
	public static bool Get_Bool(LitJson.JsonReader reader) {
		reader.Read();
		// Convert.ToBoolean accepts "true" or "false" in any case; other text throws
		// FormatException, as the numeric readers below do for non-numeric text.
		return (reader.Value != null) ? Convert.ToBoolean(reader.Value.ToString()) : false;
	}
	
	public static long Get_long(LitJson.JsonReader reader) {
		reader.Read();
		return (reader.Value != null) ? Convert.ToInt64(reader.Value.ToString()) : 0;
	}
	
	public static int Get_int(LitJson.JsonReader reader) {
		reader.Read();
		return (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
	}

	public static float Get_float(LitJson.JsonReader reader) {
		reader.Read();
		return (reader.Value != null) ? Convert.ToSingle(reader.Value.ToString()) : 0.0f;
	}
	
	public static DateTime Get_DataTime(LitJson.JsonReader reader) {
		reader.Read();
		
		if(reader.Value != null)
			return convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString()));
		else
		{
			// A null value gives 1970-01-01 00:00, without the 9-hour shift applied to real
			// values.
			DateTime nullDateTime = new DateTime(1970, 1, 1, 0, 0, 0);
			return nullDateTime;
		}
	}
	
	public static string EncodeTo64(byte[] toEncode)
    {
    	string converBase64 = Convert.ToBase64String(toEncode);
    	return converBase64;
    }

    public static byte[] DecodeFrom64(string encodedData)
    {
		byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
		return encodedDataAsBytes;
    }
    
    public static string Get_SocialImage(int _typeindex) {
    	// Indices 0 to 2 share one file, and 3 to 5 each name their own file; any other index
    	// throws.
    	string[] socialImage = {
			"1339565968_ui_title_2012.png",			// 2012 Title
			"1339565968_ui_title_2012.png",			// 2012 Title
			"1339565968_ui_title_2012.png",			// 2012 Title
			"1339565957_ui_result_big_gold.png",
			"1339565962_ui_result_big_silver.png",
		 	"1339565949_ui_result_big_bronze.png",
		}; 	
		
		string url;
		string today;
		string checkDate;
		
		string maket_type = Util_Setting.Get_Maket_type();
		
		// "GOOGLE_KOR" and "TSTORE" use one image host; every other market type uses the other.
		switch(maket_type)
		{
		case "GOOGLE_KOR":
		case "TSTORE":
			checkDate = "http://img.market-a.example/OLYMPIC2012/IMAGES/";
			break;
		default:
			checkDate = "http://img.market-b.example/OLYMPIC2012/IMAGES/";
			break;
		}
		
		// The date query changes the URL once a day, so caches keyed on the full URL fetch the
		// image again on a new day.
		today = "?v=" + DateTime.Now.ToString("yyyyMMdd");
		url = checkDate + socialImage[_typeindex] + today;
		return url;
    }
}
