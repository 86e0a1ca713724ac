/*
 * Turns platform login, profile and storage JSON into plain data objects, and saves or loads a
 * user record as XML. The ParserMgmt static methods wrap a string in a LitJson JsonReader and pass
 * it to the token-by-token readers on NMUser or to Util_Network helpers. The readers expect a
 * property-name token, read the next token as its value, fill fields for known names, and skip an
 * unknown name by reading one more token. NMUser also converts itself to JSON through LitJson and
 * to or from XML through XmlSerializer.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;

public class ExtraInfo
{
	public string svr_key; // 토큰
	public bool svr_result; // 토큰 유효 여부
}

public class PP_AutoLogin
{
	/////////////////////////////////////////////////////////////////
	// <AutoLogin>
	public string nickname; // 닉네임
	public bool adult; // 성인 여부(e.g. Y:성인, N:미성년자)
	public ExtraInfo extraInfo;
	// </AutoLogin>
	/////////////////////////////////////////////////////////////////
}
public class PP_ProfileInfo
{
	/////////////////////////////////////////////////////////////////
	// <Profile>
	public bool anonymous; // e.g. 0 : 간편가입이 아닌 회원, 1 : 간편가입 회원
	public string nickname; // 닉네임
	public long memberId;
	public string email;
	public string imageURL;
	public string feeling;
	public DateTime recent_login_dt;
	
	public bool fbConnected; // 플랫폼 가입 여부 (페이스북)
	public bool twtConnected; // 플랫폼 가입 여부 (트위터)
	public bool kxConnected; // 플랫폼 가입 여부 (카이유)
	public bool twitterInterlocked; // 트위터 인터락 여부
	public bool kaixinInterlocked; // 카이유 인터락 여부
	public bool wbConnected; // 웨이보 가입 여부
	public bool weiboInterlocked; // 웨이보 인터락 여부
	public bool facebookInterlocked; // 페이스북 인터락 여부
	// </Profile>
	/////////////////////////////////////////////////////////////////
}


/// <summary>
/// XmlSerializer writes this type with root element "User"; pp_id, session_token and the two dates
/// become attributes, and pp_Profile becomes a child element.
/// </summary>
[XmlRootAttribute("User")]
public class NMUser
{
	[XmlAttribute("pp_id")]
	public Int64 pp_id;//유저 ID
	
	[XmlAttribute("session_token")]
	public string session_token;//세션 토큰
	[XmlAttribute("crt_dt")]
	public DateTime crt_dt;
	[XmlAttribute("upd_dt")]
	public DateTime upd_dt;
	
	/////////////////////////////////////////////////////////////////
	// <Profile>
	public PP_ProfileInfo pp_Profile;
	// </Profile>
	/////////////////////////////////////////////////////////////////
	
	public override string ToString()
	{
		string ret = LitJson.JsonMapper.ToJson(this);
		
		return (ret);
	}
	
	/// <summary>
	/// Called while the reader sits on the "extraInfo" name; the first Read takes the nested
	/// object's opening brace. The loop stops at that object's closing brace or at any token that
	/// is not a property name.
	/// </summary>
	public static ExtraInfo ParseExtraInfo(LitJson.JsonReader reader)
	{
		reader.Read();
		ExtraInfo ret = new ExtraInfo();
		while(reader.Read())
		{
			if (reader.Token == LitJson.JsonToken.ObjectEnd) break;
			else if (reader.Token != LitJson.JsonToken.PropertyName) break;
			
			if (reader.Value.Equals("svr_key"))
			{
				reader.Read();
				ret.svr_key = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("svr_result"))
			{
				reader.Read();
				if (reader.Value != null)
				{
					// Only the exact string "SERVER_OK" counts as success; any other value, or
					// null, gives false.
					ret.svr_result = (reader.Value.Equals("SERVER_OK")) ? true : false;
				}
				else
				{
					ret.svr_result = false;
				}
			}
			else
			{
				// 3. 주어진 리더의 다음 값을 이동 시킨다.
				reader.Read();
			}
		}
		return (ret);
	}
	
	/// <summary>
	/// Reads flat properties after the root brace. The "extraInfo" value is handed to
	/// ParseExtraInfo, which returns positioned on the nested closing brace, so the loop carries on
	/// with the next name.
	/// </summary>
	public static PP_AutoLogin Parser_AutoLogin(LitJson.JsonReader reader)
	{
		reader.Read();
		LitJson.JsonToken old = reader.Token;
		Debug.Log("1. reader.Token=" + reader.Token);
		
		PP_AutoLogin pp_AutoLogin_Info = new PP_AutoLogin();
		
		while(reader.Read())
		{
			if (reader.Token == LitJson.JsonToken.ObjectEnd) break;
			else if (reader.Token != LitJson.JsonToken.PropertyName) break;
			
			if (reader.Value.Equals("nickname"))
			{
				reader.Read();
				pp_AutoLogin_Info.nickname = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("adult"))
			{
				reader.Read();
				if (reader.Value != null)
				{
					// Only "Y" gives true.
					pp_AutoLogin_Info.adult = (reader.Value.Equals("Y")) ? true : false;
				}
				else
				{
					pp_AutoLogin_Info.adult = false;
				}
			}
			else if (reader.Value.Equals("extraInfo"))
			{
				pp_AutoLogin_Info.extraInfo = ParseExtraInfo(reader);
			}
			else
			{
				reader.Read();
			}
		}
		
		// End of Root Container( } )
		reader.Read();
		// The token after the loop's closing brace must be ObjectEnd, otherwise a JsonException is
		// thrown.
		if (reader.Token != LitJson.JsonToken.ObjectEnd)
			throw new LitJson.JsonException();
		
		return (pp_AutoLogin_Info);
	}

	/// <summary>
	/// Expects one wrapper property holding the profile object, e.g. {"x":{"nickname":...}}; the
	/// wrapper's name is not checked. It throws JsonException when the braces or the name token are
	/// not where expected.
	/// </summary>
	public static PP_ProfileInfo Parser_ProfileInfo(LitJson.JsonReader reader)
	{
		reader.Read();
		LitJson.JsonToken old = reader.Token;
		Debug.Log("1. reader.Token=" + reader.Token);
		
		if (old != LitJson.JsonToken.ObjectStart)
			throw new LitJson.JsonException();
		
		reader.Read();
		if (reader.Token != LitJson.JsonToken.PropertyName)
			throw new LitJson.JsonException();
		Debug.Log("2. reader.Token=" + reader.Token);
		
		reader.Read();
		if (reader.Token != LitJson.JsonToken.ObjectStart)
			throw new LitJson.JsonException();
		Debug.Log("3. reader.Token=" + reader.Token);
		
		PP_ProfileInfo info = new PP_ProfileInfo();
		while(reader.Read())
		{
			if (reader.Token == LitJson.JsonToken.ObjectEnd) break;
			else if (reader.Token != LitJson.JsonToken.PropertyName) break;
			Debug.Log("reader.Value : " + reader.Value);
			if (reader.Value.Equals("anonymous"))
			{
				reader.Read();
				// The value is parsed as an integer: "0" gives false and any other integer gives
				// true.
				info.anonymous = (reader.Value != null) ? !(int.Parse(reader.Value.ToString()) == 0) : false;
			}
			else if (reader.Value.Equals("nickname"))
			{
				reader.Read();
				info.nickname = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("memberId"))
			{
				reader.Read();
				info.memberId = (reader.Value != null) ? Convert.ToInt64(reader.Value.ToString()) : 0;
			}
			else if (reader.Value.Equals("email"))
			{
				reader.Read();
				info.email = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("imageURL"))
			{
				reader.Read();
				info.imageURL = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("feeling"))
			{
				reader.Read();
				info.feeling = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
			}
			else if (reader.Value.Equals("recent_login_dt"))
			{
				reader.Read();
				if (reader.Value != null)
				{
					// The value is read as a number and converted to local time by Util_Network.
					// When it is null the field keeps DateTime's default.
					info.recent_login_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString()));
				}
			}
			else if (reader.Value.Equals("fbConnected"))
			{
				reader.Read();
				info.fbConnected = (reader.Value != null) ? !(int.Parse(reader.Value.ToString()) == 0) : false;
			}
			else if (reader.Value.Equals("twtConnected"))
			{
				reader.Read();
				info.twtConnected = (reader.Value != null) ? !(int.Parse(reader.Value.ToString()) == 0) : false;
			}
			else
			{
				reader.Read();
			}
		}
		
		// End of Root Container( } )
		reader.Read();
		// After the inner object ends, the wrapper's closing brace must follow.
		if (reader.Token != LitJson.JsonToken.ObjectEnd)
			throw new LitJson.JsonException();
		
		return (info);
	}
	
	/// <summary>
	/// xml 파일로 출력
	/// </summary>
	/// <param name='path'>
	/// Path.
	/// </param>
	public void Save(string path)
	{
		var serializer = new XmlSerializer(typeof(NMUser));
		// FileMode.Create replaces any existing file at path.
		using(var stream = new FileStream(path, FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}
	
	/// <summary>
	/// xml 파일 로드
	/// </summary>
	/// <returns>
	/// The load.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	public static NMUser Load(string path)
	{
		var serializer = new XmlSerializer(typeof(NMUser));
		using(var stream = new FileStream(path, FileMode.Open))
		{
			// The as cast yields null rather than throwing when the result is not an NMUser.
			return serializer.Deserialize(stream) as NMUser;
		}
	}
	
	/// <summary>
	/// xml 텍스트로 불러오기
	/// </summary>
	/// <returns>
	/// The from text.
	/// </returns>
	/// <param name='text'>
	/// Text.
	/// </param>
	public static NMUser LoadFromTest(string text)
	{
		var serializer = new XmlSerializer(typeof(NMUser));
		return serializer.Deserialize(new StringReader(text)) as NMUser;
	}
}


public class NMVirtualAccounts
{
}

public class PP_Basket
{
	public string key_;
	public string val_;
}

public class ParserMgmt
{
	public ParserMgmt ()
	{
	}
	
	////////////////////////////////////////////////////////////
	// <NMVirtualAccounts class>
	// <NMGlobal class>
	// <PP IDX>
	public static PP_ProfileInfo parserPPProfileInfo(string jsonString)
	{
		LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
		PP_ProfileInfo pp_ProfileInfo = NMUser.Parser_ProfileInfo(reader);
		// A profile without a nickname or with memberId 0 or below is reported as null.
		if (!string.IsNullOrEmpty(pp_ProfileInfo.nickname) && pp_ProfileInfo.memberId > 0)
		{
			return (pp_ProfileInfo);
		}
		else
		{
			return (null);
		}
	}
	
	public static PP_AutoLogin parserPPAutoLogin(string jsonString)
	{
		LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
		return (NMUser.Parser_AutoLogin(reader));
	}
	// </PP IDX>
	// </NMGlobal class>
	// </NMVirtualAccounts class>
	////////////////////////////////////////////////////////////
	
	////////////////////////////////////////////////////////////
	// <Permanently Packet>
	public static string parserSetPPStorage(string jsonString)
	{
		string result;
		LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
		if (!Util_Network.Check_StartParse(reader)) return null;
		
		// Returns the "result" value only when the token left by Check_StartParse is that name;
		// otherwise null.
		if (reader.Value.Equals("result"))
		{
			result = Util_Network.Get_String(reader);
			return (result);
		}
		return null;
	}
	
	/// <summary>
	/// Always returns a new PPStorage once Check_StartParse succeeds, even if neither field is
	/// present. Only the "data" property nested inside the outer "data" object is stored.
	/// </summary>
	public static PPStorage parserGetPPStorage(string jsonString)
	{
		PPStorage result = new PPStorage();
		LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);
		if (!Util_Network.Check_StartParse(reader)) return null;
		
		// A do-while is used so the token Check_StartParse stopped on is examined before the first
		// Read.
		do
		{
			if (reader.Token == LitJson.JsonToken.ObjectEnd) break;
			
			if (reader.Value.Equals("data"))
			{
				reader.Read();
				if (reader.Token == LitJson.JsonToken.ObjectStart)
				{
					while (reader.Read())
					{
						if (reader.Token == LitJson.JsonToken.ObjectEnd) break;
						
						if (reader.Value.Equals("data"))
						{
							result.data = Util_Network.Get_String(reader);
						}
					}
				}
			}
			else if (reader.Value.Equals("memberId"))
			{
				result.memberId = Util_Network.Get_long(reader);
			}
		}
		while (reader.Read());
		
		return (result);
	}
	// </Permanently Packet>
	////////////////////////////////////////////////////////////
}
