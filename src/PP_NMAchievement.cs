/*
 * Defines the data classes for achievement results and fills them by hand from LitJson tokens.
 * Each parse method checks for an outer object whose first token is a key, then reads that key's
 * value. The list parsers walk an array and hand each element, or the "result" object, to a helper
 * that loops over property names until the object ends. A failed update reuses
 * NMCommon.parseCommonToError for its "error" object, while a failed retrieval parses its own key
 * names.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using LitJson;

/// <summary>
/// Result of a failed achievement update: the achievement number and the error parsed from the
/// payload.
/// </summary>
public class PP_FailedToMyAchievement
{
	public int achievement;           /**< achievement id */
	public PP_FailedToError error;
}

public class PP_Achievementinfo
{
	public int achievementId;           /**< achievement id */
	public string title;          /**< title */
	public string description;    /**< description */
	public bool achieved;         /**< YES : achieved, NO : progress */
	public bool locked;           /**< YES : locked, NO : unlocked */
	public int points;            /**< achievement point */
	public string imageUrl;       /**< achievement image url */
	public string userData;       /**< A unique identifier used to reference your achievement. You can use the unique identifier to localize the title and description, */
}

/// <summary>
/// Filled by parseCommonToResult, which reads only desc, title, app_id, disable_yn, lock_yn, point
/// and achievement_id; the other fields keep their defaults.
/// </summary>
public class PP_MyAchievementInfo
{
	public string desc;     /**< Description ofEvent. */
	public string title;    /**< Title of EVent. */
	public int app_id;       /**< App identity code ( APP_ID of client applicaiton ) */
	public bool disable_yn;
	public bool lock_yn;     /**< Achievement unlock is executing */
	public int point;        /**< Won Event point */
	public int account_cash;
	public int account_point;
	public int app_cash_id;
	public int achievement_id;    /**< Achievement ID */
	public bool don_yn;     /**< Achievement complete is executing */
	public int list_order;
	public bool unlock_yn;  /**< Achievement unlock is executing */
	public string img_ur;   /**< Image URL */
	public DateTime unlock_dt;
	public DateTime done_dt;
	public DateTime upd_dt;
	public DateTime crt_dt;
}

public class PP_Achievementinfos
{
	public List<PP_Achievementinfo> achieveInfos;
}

public class PP_MyAchievement
{
	public int achievement; 
	public PP_MyAchievementInfo result;
}

public class NMAchievement
{
	public NMAchievement()
	{
	}

	/// <summary>
	/// The token after the first property name is checked for ObjectStart; any other value
	/// returns null after the two validity checks.
	/// </summary>
	public static PP_FailedToMyAchievement parseCommon_failedToUpdateMyAchievement(string jsonString)
	{
		Debug.Log("parseCommon_failedToUpdateMyAchievement start");

		JsonReader reader = new JsonReader(jsonString);

		reader.Read();
		if(reader.Token != JsonToken.ObjectStart) throw new JsonException(); // not matching object

		reader.Read();
		if(reader.Token != JsonToken.PropertyName) throw new JsonException();

		PP_FailedToMyAchievement info = new PP_FailedToMyAchievement();
		reader.Read();
		if(reader.Token == JsonToken.ObjectStart)
		{
			while(reader.Read())
			{
				if(reader.Token == JsonToken.ObjectEnd) break;
				if(reader.Token != JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("achievement"))
				{
					reader.Read();
					// The value is converted through its string form, so both JSON numbers and
					// numeric strings work. A JSON null gives 0, and text that is not a whole
					// number throws FormatException.
					info.achievement = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("error"))
				{
					reader.Read();
					// NMCommon.parseCommonToError expects the reader on the object's start, which
					// this Read has just reached; a value that is not an object leaves error null.
					if(reader.Token == JsonToken.ObjectStart)
					{
						info.error = NMCommon.parseCommonToError(reader);
					}
					
				}
				else reader.Read();
			}

			return info;
		}
		
		return null;
	}

	public static PP_MyAchievement parseCommon_didUpdateMyAchievement(string jsonString)
	{
		Debug.Log("parseCommon_didUpdateMyAchievement start");

		JsonReader reader = new JsonReader(jsonString);

		reader.Read();
		if(reader.Token != JsonToken.ObjectStart) throw new JsonException(); // not matching object

		reader.Read();
		if(reader.Token != JsonToken.PropertyName) throw new JsonException();

		PP_MyAchievement info = new PP_MyAchievement();
		// result starts as an empty object, so it is non-null even when the payload has no
		// object-valued "result".
		info.result = new PP_MyAchievementInfo();
		// Only a first key named "achievementInfos" is parsed; any other first key returns null.
		if(reader.Value.Equals("achievementInfos"))
		{
			reader.Read();
			if(reader.Token == JsonToken.ArrayStart)
			{
				// Every token in the array is visited, so "achievement" and "result" keys are
				// matched at any level inside its elements, and a later match overwrites an
				// earlier one.
				while(reader.Read())
				{
					if(reader.Token == JsonToken.ArrayEnd) break;
					
					if(reader.Token == JsonToken.PropertyName && reader.Value.Equals("achievement"))
					{
						reader.Read();
						if(reader.Value != null)
						{
							info.achievement = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
						}
					}
					else if(reader.Token == JsonToken.PropertyName && reader.Value.Equals("result"))
					{
						reader.Read();
						if(reader.Token == JsonToken.ObjectStart)
						{
							// parseCommonToResult consumes the object through its closing brace,
							// so the scan resumes after it.
							info.result = parseCommonToResult(reader);
						}
					}
				}
			}
			
			Debug.Log("[parseCommon_didUpdateMyAchievement] didUpdateMyAchievement");
			Debug.Log("info_=" + info);
			
			return info;
		}
		
		return null;
	}

	/// <summary>
	/// Needs the reader on ObjectStart and returns null otherwise, without reading. Text fields
	/// become "" for a JSON null, and numbers go through Convert.ToInt32 on their string form.
	/// </summary>
	public static PP_MyAchievementInfo parseCommonToResult(JsonReader reader)
	{
		if(reader.Token == JsonToken.ObjectStart)
		{
			PP_MyAchievementInfo achieveResult = new PP_MyAchievementInfo();
			
			while(reader.Read())
			{
				if(reader.Token == JsonToken.ObjectEnd) break;
				if(reader.Token != JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("desc"))
				{
					reader.Read();
					achieveResult.desc = reader.Value != null ? reader.Value.ToString() : "";
				}
				else if(reader.Value.Equals("title"))
				{
					reader.Read();
					achieveResult.title = reader.Value != null ? reader.Value.ToString() : "";
				}
				else if(reader.Value.Equals("app_id"))
				{
					reader.Read();
					achieveResult.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("disable_yn"))
				{
					reader.Read();
					// Only the exact string "Y" gives true; "N", "y" or any other value gives
					// false.
					achieveResult.disable_yn = reader.Value.Equals("Y") ? true : false;
				}
				else if(reader.Value.Equals("lock_yn"))
				{
					reader.Read();
					achieveResult.lock_yn = reader.Value.Equals("Y") ? true : false;
				}
				else if(reader.Value.Equals("point"))
				{
					reader.Read();
					achieveResult.point = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("achievement_Id"))
				{
					// The key matched is "achievement_Id" with a capital I, compared
					// case-sensitively, and it fills achievement_id.
					reader.Read();
					achieveResult.achievement_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else reader.Read();
			}
			
			return achieveResult;
		}
		
		return null;
	}

	public static PP_Achievementinfos parseCommon_didRetrieveAchievementInfos(string jsonString)
	{
		Debug.Log("parseCommon_didRetrieveAchievementInfos start");
		
		JsonReader reader = new JsonReader(jsonString);
		
		reader.Read();
		if(reader.Token != JsonToken.ObjectStart) throw new JsonException(); // not matching object
		
		reader.Read();
		if(reader.Token != JsonToken.PropertyName) throw new JsonException();

		PP_Achievementinfos infos = new PP_Achievementinfos();
		infos.achieveInfos = new List<PP_Achievementinfo>();
		if(reader.Value.Equals("achievementInfos"))
		{
			reader.Read();
			if(reader.Token == JsonToken.ArrayStart)
			{
				// Each object element is parsed by parseCommonToAchievementInfo, and other tokens
				// such as scalars are passed over one at a time.
				while(reader.Read())
				{
					if(reader.Token == JsonToken.ArrayEnd) break;
					
					else if(reader.Token == JsonToken.ObjectStart)
					{
						PP_Achievementinfo achieveInfo = parseCommonToAchievementInfo(reader);
						// Only entries with an achievementId of at least 3054 are kept. An entry
						// with 3053 is dropped, and so is one without the key, since it keeps the
						// default 0.
						if(achieveInfo.achievementId >= 3054)
						{
							infos.achieveInfos.Add(achieveInfo);
						}
					}
				}
			}

			Debug.Log("Achievement list");
			Debug.Log("infos_=" + infos);
			
			return infos;
		}
		
		return null;
	}

	public static PP_Achievementinfo parseCommonToAchievementInfo(JsonReader reader)
	{
		if(reader.Token == JsonToken.ObjectStart)
		{
			PP_Achievementinfo achieveInfo = new PP_Achievementinfo();
			
			while(reader.Read())
			{
				if(reader.Token == JsonToken.ObjectEnd) break;
				if(reader.Token != JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("description"))
				{
					reader.Read();
					achieveInfo.description = reader.Value != null ? reader.Value.ToString() : "";
				}
				else if(reader.Value.Equals("title"))
				{
					reader.Read();
					achieveInfo.title = reader.Value != null ? reader.Value.ToString() : "";
				}
				else if(reader.Value.Equals("achieved"))
				{
					reader.Read();
					// achieved and locked are true only for the lowercase string "yes"; "Yes", "Y"
					// or a JSON boolean true give false.
					achieveInfo.achieved = reader.Value.Equals("yes") ? true : false;
				}
				else if(reader.Value.Equals("locked"))
				{
					reader.Read();
					achieveInfo.locked = reader.Value.Equals("yes") ? true : false;
				}
				else if(reader.Value.Equals("points"))
				{
					reader.Read();
					achieveInfo.points = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("achievementId"))
				{
					reader.Read();
					achieveInfo.achievementId = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else reader.Read();
			}
			
			return achieveInfo;
		}
		
		return null;
	}

	public static PP_FailedToError parseCommon_failedToRetrieveAchievementInfos(string jsonString)
	{
		JsonReader reader = new JsonReader(jsonString);

		reader.Read();
		if(reader.Token != JsonToken.ObjectStart) throw new JsonException(); // not matching object

		
		reader.Read();
		if(reader.Token != JsonToken.PropertyName) throw new JsonException();
		Debug.Log("1 reader.Token="+reader.Token+"reader.Value"+reader.Value);

		
		// Only a first key named "error" is parsed, and any other first key returns null. The key
		// names inside differ from NMCommon's: "Error Domain", "Code" and "UserInfo".
		if(reader.Value.Equals("error"))
		{
			reader.Read();
			Debug.Log("2 reader.Token="+reader.Token+"reader.Value"+reader.Value);
			
			PP_FailedToError parser = new PP_FailedToError();
			// userInfo starts as an empty PP_UserInfo and stays empty, because the "UserInfo"
			// value is skipped below.
			parser.userInfo = new PP_UserInfo();
			if(reader.Token == JsonToken.ObjectStart)
			{
				while(reader.Read())
				{
					Debug.Log("3 reader.Token="+reader.Token+"reader.Value"+reader.Value);
					
					if(reader.Token == JsonToken.ObjectEnd) break;
					// Tokens that are not keys are passed over instead of ending the loop, so the
					// scalar value of a key not listed here is consumed on the next pass.
					if(reader.Token != JsonToken.PropertyName) continue;
					// The "UserInfo" value is read here and skipped, nested content included.
					if(reader.Value.Equals("UserInfo"))
					{
						NMCommon.skipValue(reader);
					}
					else if(reader.Value.Equals("Error Domain"))
					{
						reader.Read();
						parser.domain = reader.Value != null ? reader.Value.ToString() : "";
					}
					else if(reader.Value.Equals("Code"))
					{
						reader.Read();
						parser.code = reader.Value != null ? reader.Value.ToString() : "";
					}
				}
				
			}
			
			// The error is returned even when the "error" value is not an object, in which case
			// domain and code stay null.
			return parser;
		}

		return null;
	}
}
