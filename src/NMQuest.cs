/*
 * Turns the JSON text returned by quest calls into PP_ model objects by walking a
 * LitJson.JsonReader one token at a time. Each public parseCommon_ method builds its own reader
 * over the whole string. It requires the text to open with an object whose first token inside is a
 * property name, and throws LitJson.JsonException otherwise; most of these methods then return
 * null unless that first key has the expected name. The private helpers share the caller's reader:
 * each starts at a known token, consumes the part it parses, and stops on that part's closing
 * token, so the caller's next Read reaches the following key. On JSON null, scalar fields fall
 * back to 0, the empty string or false, and timestamps are left unset.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Quest API Call Parser
/// </summary>
public class NMQuest
{
    #region Common

	/// <summary>
	/// Reads the questLocal object that follows a key. It advances one token itself, so the caller
	/// passes the reader while it is still on the key. If that token is an object, it fills a
	/// PP_QuestLocal key by key and returns with the reader on the object's ObjectEnd. For any
	/// other value, such as a JSON null, it returns null with the reader on that value, and the
	/// caller's next Read steps past it.
	/// </summary>
	private PP_QuestLocal parseCommonToQuestLocal(LitJson.JsonReader reader){
		reader.Read();
		if(reader.Token == LitJson.JsonToken.ObjectStart){
			PP_QuestLocal questLocal = new PP_QuestLocal();

			// Each pass reads one key, and the branch for that key reads its value, so every field
			// moves the reader two tokens, whether the key is known or not.
			while (reader.Read()) {
				
				if(reader.Token == LitJson.JsonToken.ObjectEnd) break;

				// A token that is neither a key nor the closing brace also ends the loop, so the
				// partly filled object is returned rather than an exception being thrown.
				if(reader.Token != LitJson.JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("app_id")){
					reader.Read();
					// The value is turned into text and then parsed, so a JSON number 42 or the
					// string "42" gives 42, and a JSON null gives 0. Text such as "4.5", or a
					// number above Int32.MaxValue, makes Convert.ToInt32 throw, and that exception
					// reaches the public caller.
					questLocal.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("local_cd")){
					reader.Read();
					questLocal.local_cd = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("quest_id")){
					reader.Read();
                    questLocal.quest_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("image_url")){
					reader.Read();
					questLocal.image_url = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("quest_title")){
					reader.Read();
					questLocal.quest_title = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("pre_complete_dec")){
					reader.Read();
					questLocal.pre_complete_dec = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("upd_dt")){
					reader.Read();
                    // The timestamp is parsed as Int64 and passed through
                    // Util_Network.convertServerTimeToLocalTime. A JSON null leaves upd_dt at
                    // whatever a new PP_QuestLocal holds.
                    if (reader.Value != null) { questLocal.upd_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
				}
				else if(reader.Value.Equals("crt_dt")){
					reader.Read();
                    if (reader.Value != null) { questLocal.crt_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
				}
				else
				{
					// For a key it does not recognise, the method reads exactly one more token.
					reader.Read();
				}
			}			
			
			return questLocal;
		}		
		return null;		
	}

	/// <summary>
	/// Reads the value of a memberQuest key, with the reader starting on the key. A JSON null
	/// returns at once. In an array, each object element is handed to parseCommonToMemberQuest, and
	/// the method returns once it reads the array's ArrayEnd.
	/// </summary>
	private List<PP_MemberQuest> parseCommonToMemberQuests(LitJson.JsonReader reader){
		// The list is created only when the first element object appears. A JSON null and an empty
		// array [] both give null rather than an empty list, and callers store that null as it is.
		List<PP_MemberQuest> memberQuests = null;
		
		while (reader.Read()) {
			if(reader.Token == LitJson.JsonToken.Null) {
				return memberQuests;
			}
			// The first Read after the key lands on ArrayStart. Stepping once more puts the first
			// element, or the ArrayEnd of an empty array, under the checks below in this same
			// pass.
			if(reader.Token == LitJson.JsonToken.ArrayStart) {
				reader.Read();
			}
			if(reader.Token == LitJson.JsonToken.ArrayEnd) {
				break;
			}
			
			// parseCommonToMemberQuest must start on ObjectStart and stops on the element's
			// ObjectEnd, so the next Read here reaches the next element or the closing ArrayEnd.
			// For [{...},{...}] the list ends with two entries.
			if(reader.Token == LitJson.JsonToken.ObjectStart) {
				if(memberQuests == null) memberQuests = new List<PP_MemberQuest>();
				PP_MemberQuest memberQuest = parseCommonToMemberQuest(reader);
				memberQuests.Add(memberQuest);
			}
			else{
				reader.Read();
			}
		}
		
		return memberQuests;		
	}

	/// <summary>
	/// Fills one PP_MemberQuest, starting from the ObjectStart token the reader is already on;
	/// unlike parseCommonToQuestLocal, it does not read first. If the current token is not
	/// ObjectStart, it returns null and leaves the reader where it was. On success the reader is
	/// left on the object's ObjectEnd.
	/// </summary>
	private PP_MemberQuest parseCommonToMemberQuest(LitJson.JsonReader reader){
		if(reader.Token == LitJson.JsonToken.ObjectStart){
			PP_MemberQuest memberQuest = new PP_MemberQuest();
			
			while (reader.Read()) {
				
				if(reader.Token == LitJson.JsonToken.ObjectEnd) break;
				
				if(reader.Token != LitJson.JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("app_id")){
					reader.Read();
                    memberQuest.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("member_id")){
					reader.Read();
					memberQuest.member_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("quest_id")){
					reader.Read();
                    memberQuest.quest_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("date_id")){
					reader.Read();
					// date_id is kept as plain text; it is not passed through the timestamp
					// conversion used for upd_dt and crt_dt elsewhere.
					memberQuest.date_id = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("member_quest_id")){
					reader.Read();
					memberQuest.member_quest_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("complete_count")){
					reader.Read();
					memberQuest.complete_count = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else
				{
					reader.Read();
				}
			}			
			
			return memberQuest;		
		}		
		return null;		
	}

	/// <summary>
	/// Follows the same pattern as parseCommonToMemberQuest, for a questGroupLocal object. The
	/// caller must already have advanced onto its ObjectStart, and the reader ends on that object's
	/// ObjectEnd. If the current token is not ObjectStart, it returns null without moving.
	/// </summary>
	private PP_QuestGroupLocal parseCommonToQuestGroupLocal(LitJson.JsonReader reader){
		if(reader.Token == LitJson.JsonToken.ObjectStart){
			PP_QuestGroupLocal questGroupLocal = new PP_QuestGroupLocal();
			
			while (reader.Read()) {
				
				if(reader.Token == LitJson.JsonToken.ObjectEnd) break;
				
				if(reader.Token != LitJson.JsonToken.PropertyName) break;
				
				if(reader.Value.Equals("app_id")){
					reader.Read();
					questGroupLocal.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("local_cd")){
					reader.Read();
					questGroupLocal.local_cd = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("quest_group_id")){
					reader.Read();
					questGroupLocal.quest_group_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
				}
				else if(reader.Value.Equals("group_name")){
					reader.Read();
					questGroupLocal.group_name = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else if(reader.Value.Equals("group_detail")){
					reader.Read();
					questGroupLocal.group_detail = reader.Value != null ? reader.Value.ToString() : string.Empty;
				}
				else
				{
					reader.Read();
				}
			}			
			
			return questGroupLocal;		
		}		
		return null;		
	}
    #endregion

    #region List Quest Groups
    /// <summary>
    /// Reads the array under a questGroup key into PP_QuestGroup objects, with the reader starting
    /// on the key. The first Read lands on ArrayStart, which no branch matches, so it is passed
    /// over. Each ObjectStart after that starts a new group, and the first ArrayEnd this loop reads
    /// ends the method.
    /// </summary>
    private List<PP_QuestGroup> parseCommonToQuestGroups(LitJson.JsonReader reader)
    {
        // Unlike parseCommonToMemberQuests, this list is created up front, so an empty array gives
        // an empty list rather than null.
        List<PP_QuestGroup> questgroups = new List<PP_QuestGroup>();

        while (reader.Read())
        {
            if (reader.Token == LitJson.JsonToken.ArrayEnd)
            {
                break;
            }

            if (reader.Token == LitJson.JsonToken.ObjectStart)
            {
                PP_QuestGroup questgroup = new PP_QuestGroup();

                // Inside one element, each token read here is compared as a key, and a matched
                // branch then reads its value. The loop ends on the element's ObjectEnd, after
                // which the group is added to the list.
                while (reader.Read())
                {
                    if (reader.Token == LitJson.JsonToken.ObjectEnd) break;

                    if (reader.Value.Equals("app_id"))
                    {
                        reader.Read();
                        questgroup.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("quest_group_id"))
                    {
                        reader.Read();
                        questgroup.quest_group_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("show_yn"))
                    {
                        reader.Read();
                        if (reader.Value != null)
                        {
                            // Only a value equal to the string "Y" gives true. "N", "y", a JSON
                            // true or any other value gives false, as a JSON null does in the else
                            // branch.
                            questgroup.show_yn = reader.Value.Equals("Y") ? true : false;
                        }
                        else
                        {
                            questgroup.show_yn = false;
                        }
                    }
                    else if (reader.Value.Equals("questGroupLocal"))
                    {
                        // The nested object is parsed only when the value really is an object.
                        // parseCommonToQuestGroupLocal stops on that object's ObjectEnd, so this
                        // loop's next Read sees the next key and not the group's own end. A JSON
                        // null leaves questGroupLocal unset.
                        reader.Read();
                        if (reader.Token == LitJson.JsonToken.ObjectStart)
                        {
                            questgroup.questGroupLocal = parseCommonToQuestGroupLocal(reader);
                        }
                    }
                    else
                    {
                        reader.Read();
                    }
                }

                questgroups.Add(questgroup);
            }
        }// while

        // The reader is left on the array's ArrayEnd, so the caller's next Read reaches the key
        // after questGroup.
        return questgroups;
    }

    /// <summary>
    /// Fills one PP_QuestGroup from the ObjectStart token the reader is on. It keeps only app_id,
    /// quest_group_id and show_yn, and any other key is followed by a single Read. If the current
    /// token is not ObjectStart, it returns null without moving the reader; on success the reader
    /// ends on the group's ObjectEnd.
    /// </summary>
    private PP_QuestGroup parseCommonToQuestGroup(LitJson.JsonReader reader)
    {
        if (reader.Token == LitJson.JsonToken.ObjectStart)
        {
            PP_QuestGroup questGroup = new PP_QuestGroup();

            while (reader.Read())
            {
                if (reader.Token == LitJson.JsonToken.ObjectEnd) break;

                if (reader.Token != LitJson.JsonToken.PropertyName) break;

                if (reader.Value.Equals("app_id"))
                {
                    reader.Read();
                    questGroup.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("quest_group_id"))
                {
                    reader.Read();
                    questGroup.quest_group_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("show_yn"))
                {
                    reader.Read();
                    if (reader.Value != null)
                    {
                        questGroup.show_yn = reader.Value.Equals("Y") ? true : false;
                    }
                    else
                    {
                        questGroup.show_yn = false;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            return questGroup;
        }

        return null;
    }
    #endregion

    #region List Quest Groups
    /// <summary>
    /// JSON Parser for failedToListQuestgroups.
    /// </summary>
    public PP_FailedToError parseCommon_failedToListQuestgroups(string jsonString)
    {
        // Parses an error response of the form {"error": [...]}. The reader exists only for this
        // call, so no state carries over between calls.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        // The first token must open an object and the second must be that object's first key;
        // anything else raises LitJson.JsonException.
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        PP_FailedToError ferror = new PP_FailedToError();

        // Only the first key is examined. When it is not "error", the method returns null, even if
        // an error key appears later in the object.
        if (reader.Value.Equals("error"))
        {
            reader.Read();// Go to Object
            // userInfo is given a fresh PP_UserInfo before the value is inspected, so it is
            // non-null on every object this method returns.
            ferror.userInfo = new PP_UserInfo();

            // Entries are read only when the error value is an array. For any other value, the
            // object comes back with just the default userInfo and with no domain or code set.
            if (reader.Token == LitJson.JsonToken.ArrayStart)
            {
                while (reader.Read())
                {
                    if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                    if (reader.Token == LitJson.JsonToken.ObjectStart || reader.Token == LitJson.JsonToken.ObjectEnd)
                    {
                        if (reader.Value != null && reader.Value.Equals("UserInfo"))
                        {
                            ferror.userInfo = NMCommon.parserToUserInfo(reader);
                        }
                    }
                    else if (reader.Value.Equals("Error Domain"))
                    {
                        reader.Read();
                        // "Error Domain" and "Code" are matched by key text. The value after each
                        // is stored as text, so a numeric code 500 becomes "500" and a JSON null
                        // becomes the empty string.
                        ferror.domain = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                    else if (reader.Value.Equals("Code"))
                    {
                        reader.Read();
                        ferror.code = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                }
            }

            // The method returns once the array's ArrayEnd is read, or straight away when the
            // error value is not an array.
            return ferror;
        }

        return null;
    }

    /// <summary>
    /// JSON Parser for didListQuestgroups.
    /// </summary>
    public PP_QuestGroups parseCommon_didListQuestgroups(string jsonString)
    {
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        // results and its list are created before any token is read. A call that passes the two
        // structural checks below therefore always returns a non-null object with a non-null list,
        // even when no group is added. The first key is not compared with any expected name.
        PP_QuestGroups results = new PP_QuestGroups();
        results.questgroup = new List<PP_QuestGroup>();

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        if (reader.Token == LitJson.JsonToken.ArrayStart)
        {
            while (reader.Read())
			{
				if (reader.Token == LitJson.JsonToken.ArrayEnd) break;
				
				if(reader.Value.Equals("questgroups")){
					reader.Read();
					if (reader.Token == LitJson.JsonToken.ArrayStart)
					{
						PP_QuestGroup questGroup = new PP_QuestGroup();
						
						while (reader.Read())
						{
							if (reader.Token == LitJson.JsonToken.ArrayEnd) break;
							
							if(reader.Token == LitJson.JsonToken.ObjectStart)
							{
								if(reader.Value.Equals("questGroupLocal")){
									questGroup.questGroupLocal = parseCommonToQuestGroupLocal(reader);
								}
							}
							else if(reader.Value.Equals("app_id"))
							{
								reader.Read();
								questGroup.app_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
							}
							else if(reader.Value.Equals("quest_group_id"))
							{
                                reader.Read();

                                if (reader.Value != null)
                                {
                                    questGroup.quest_group_id = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                                }
							}
							else if(reader.Value.Equals("show_yn"))
							{
								reader.Read();
								if(reader.Value != null){
									questGroup.show_yn = reader.Value.Equals("Y") ? true : false;
								}
								else{
									questGroup.show_yn = false;
								}
							}
                            else if (reader.Value.Equals("upd_dt"))
                            {
                                reader.Read();
                                if (reader.Value != null) { questGroup.upd_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                            }
                            else if (reader.Value.Equals("crt_dt"))
                            {
                                reader.Read();
                                questGroup.crt_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString()));
                            }
						}
						
						results.questgroup.Add(questGroup);
					}
				}//if-else
			}//while(Parser)
        }//if

        return results;
    }
    #endregion

    #region List Quests
    /// <summary>
    /// JSON Parser for failedToGetQuests.
    /// </summary>
    public PP_FailedToError parseCommon_failedToGetQuests(string jsonString)
    {
        // Takes the same steps as parseCommon_failedToListQuestgroups, for the error response of
        // the quest list call. It returns null unless the first key is "error", and it reads
        // domain and code only from an array value.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        PP_FailedToError ferror = new PP_FailedToError();

        if (reader.Value.Equals("error"))
        {
            reader.Read();// Go to Object
            ferror.userInfo = new PP_UserInfo();

            if (reader.Token == LitJson.JsonToken.ArrayStart)
            {
                while (reader.Read())
                {
                    if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                    if (reader.Token == LitJson.JsonToken.ObjectStart || reader.Token == LitJson.JsonToken.ObjectEnd)
                    {
                        if (reader.Value != null && reader.Value.Equals("UserInfo"))
                        {
                            ferror.userInfo = NMCommon.parserToUserInfo(reader);
                        }
                    }
                    else if (reader.Value.Equals("Error Domain"))
                    {
                        reader.Read();
                        ferror.domain = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                    else if (reader.Value.Equals("Code"))
                    {
                        reader.Read();
                        ferror.code = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                }
            }

            return ferror;
        }

        return null;
    }

    /// <summary>
    /// JSON Parser for didListQuests.
    /// </summary>
    public PP_ListQuests parseCommon_didListQuests(string jsonString)
    {
        // Reads {"quests": [ {...}, {...} ]} into a PP_ListQuests, adding one PP_Quest for each
        // object closed directly inside the array.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        // A different first key gives null rather than a result with an empty list.
        if (!reader.Value.Equals("quests"))
        {
            return null;
        }

        PP_ListQuests results = new PP_ListQuests();
        results.quests = new List<PP_Quest>();

        // The outer loop runs until the input is used up. The quests array is walked by the inner
        // loop that starts at its ArrayStart, and tokens outside it, such as the root ObjectEnd,
        // are read and dropped.
        while (reader.Read())
        {
            if (reader.Token == LitJson.JsonToken.ArrayStart)
            {
                PP_Quest quest = null;

                // Object boundaries drive the build: ObjectStart makes a new PP_Quest, and the
                // matching ObjectEnd adds it. This pairing holds only because each nested helper
                // below consumes its own closing tokens, so the next ObjectEnd seen here belongs
                // to the quest itself.
                while (reader.Read())
                {
                    if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                    if (reader.Token == LitJson.JsonToken.ObjectEnd)
                    {
                        results.quests.Add(quest);
                    }
                    else if (reader.Token == LitJson.JsonToken.ObjectStart)
                    {
                        // The nested parts start as null, so a quest without questGroup,
                        // questLocal or memberQuest keys keeps them null. parseCommon_didGetQuests
                        // presets empty ones instead.
                        quest = new PP_Quest();
                        quest.questGroups = null;
                        quest.questLocal = null;
                        quest.memberQuests = null;
                    }
                    else
                    {
                        if (reader.Value != null)
                        {

                            // Each helper is handed the reader while it is still on the key.
                            // parseCommonToQuestGroups reads through the group array's ArrayEnd,
                            // parseCommonToQuestLocal through its ObjectEnd, and
                            // parseCommonToMemberQuests through its ArrayEnd or a null.
                            if (reader.Value.Equals("questGroup"))
                            {
                                quest.questGroups = new List<PP_QuestGroup>();
                                quest.questGroups = parseCommonToQuestGroups(reader);
                            }
                            else if (reader.Value.Equals("questLocal"))
                            {
                                quest.questLocal = new PP_QuestLocal();
                                quest.questLocal = parseCommonToQuestLocal(reader);
                            }
                            else if (reader.Value.Equals("memberQuest"))
                            {
                                quest.memberQuests = new List<PP_MemberQuest>();
                                quest.memberQuests = parseCommonToMemberQuests(reader);
                            }
                            else if (reader.Value.Equals("type"))
                            {
                                // A JSON null type is stored as the text NONE, not as the empty
                                // string.
                                reader.Read();
                                if (reader.Value != null)
                                {
                                    quest.type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                                }
                                else
                                {
                                    quest.type = "NONE";
                                }
                            }
                            else if (reader.Value.Equals("app_id"))
                            {
                                reader.Read();
                                quest.app_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("start_dt"))
                            {
                                reader.Read();
                                // A timestamp is stored only when present. A null start_dt or
                                // end_dt leaves the field at the value a new PP_Quest gives it.
                                if (reader.Value != null) { quest.start_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                            }
                            else if (reader.Value.Equals("disable_yn"))
                            {
                                reader.Read();
                                if (reader.Value != null)
                                {
                                    quest.disable_yn = reader.Value.Equals("Y") ? true : false;
                                }
                                else
                                {
                                    quest.disable_yn = false;
                                }
                            }
                            else if (reader.Value.Equals("account_cash"))
                            {
                                reader.Read();
                                quest.account_cash = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("account_point"))
                            {
                                reader.Read();
                                quest.account_point = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("account_mileage"))
                            {
                                reader.Read();
                                quest.account_mileage = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("app_cash_id"))
                            {
                                reader.Read();
                                quest.app_cash_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("quest_id"))
                            {
                                reader.Read();
                                quest.quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("complete_type"))
                            {
                                reader.Read();
                                quest.complete_type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                            }
                            else if (reader.Value.Equals("repeat_count"))
                            {
                                reader.Read();
                                quest.repeat_count = reader.Value != null ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("before_quest_id"))
                            {
                                reader.Read();
                                quest.before_quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("complete_amount"))
                            {
                                reader.Read();
                                quest.complete_amount = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("list_order"))
                            {
                                reader.Read();
                                quest.list_order = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else if (reader.Value.Equals("end_dt"))
                            {
                                reader.Read();
                                if (reader.Value != null) { quest.end_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                            }
                            else if (reader.Value.Equals("period_yn"))
                            {
                                reader.Read();
                                if (reader.Value != null)
                                {
                                    quest.period_yn = reader.Value.Equals("Y") ? true : false;
                                }
                                else
                                {
                                    quest.period_yn = false;
                                }
                            }
                            else if (reader.Value.Equals("complete_user_script"))
                            {
                                reader.Read();
                                quest.complete_user_script = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                            }
                            else if (reader.Value.Equals("display_chance"))
                            {
                                reader.Read();
                                quest.display_chance = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                            }
                            else
                            {
                                // For an unrecognised key, the loop reads one more token and goes
                                // on to the next key.
                                reader.Read();
                            }

                        }// if-else
                    }//if-else
                }//while
            }
        }//while


        // An empty quests array gives an empty list rather than null.
        return results;
    }

    /// <summary>
    /// JSON Parser for didGetQuests.
    /// </summary>
    public PP_Quest parseCommon_didGetQuests(string jsonString)
    {
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        PP_Quest results = new PP_Quest();

        // Any first key other than "quest" makes the method return null. The JSON must still open
        // with an object and a key, or the checks above throw first.
        if (reader.Value.Equals("quest"))
        {
            reader.Read();
            // Unlike parseCommon_didListQuests, the nested parts start as empty objects. A helper
            // that returns null still replaces them: a memberQuest value of [] or null, for
            // example, leaves memberQuests null, and a non-object questLocal leaves questLocal
            // null.
            results.questGroups = new List<PP_QuestGroup>();
            results.questLocal = new PP_QuestLocal();
            results.memberQuests = new List<PP_MemberQuest>();

            // Fields are read only when the value under quest is an array; any other value returns
            // the preset empty parts with no fields set. Object boundaries are not tracked in this
            // loop, so when the array holds two objects, a key found in both ends up with the
            // second object's value.
            if (reader.Token == LitJson.JsonToken.ArrayStart)
            {
                while (reader.Read())
                {
                    if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                    if (reader.Token == LitJson.JsonToken.ObjectStart || reader.Token == LitJson.JsonToken.ObjectEnd)
                    {
                        // The quest object's own start and end tokens carry no key and are passed over.
                    }
                    else if (reader.Value.Equals("questGroup"))
                    {
                        // As in parseCommon_didListQuests, each helper starts on the key and ends
                        // on its value's closing token, so the next Read here reaches the next
                        // key.
                        results.questGroups = parseCommonToQuestGroups(reader);
                    }
                    else if (reader.Value.Equals("questLocal"))
                    {
                        results.questLocal = parseCommonToQuestLocal(reader);
                    }
                    else if (reader.Value.Equals("memberQuest"))
                    {
                        results.memberQuests = parseCommonToMemberQuests(reader);
                    }
                    else if (reader.Value.Equals("type"))
                    {
                        reader.Read();
                        if (reader.Value != null)
                        {
                            results.type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                        }
                        else
                        {
                            results.type = "NONE";
                        }
                    }
                    else if (reader.Value.Equals("app_id"))
                    {
                        reader.Read();
                        results.app_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("start_dt"))
                    {
                        reader.Read();
                        if (reader.Value != null) { results.start_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                    }
                    else if (reader.Value.Equals("disable_yn"))
                    {
                        reader.Read();
                        if (reader.Value != null)
                        {
                            results.disable_yn = reader.Value.Equals("Y") ? true : false;
                        }
                        else
                        {
                            results.disable_yn = false;
                        }
                    }
                    else if (reader.Value.Equals("account_cash"))
                    {
                        reader.Read();
                        results.account_cash = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("account_point"))
                    {
                        reader.Read();
                        results.account_point = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("account_mileage"))
                    {
                        reader.Read();
                        results.account_mileage = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("app_cash_id"))
                    {
                        reader.Read();
                        results.app_cash_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("quest_id"))
                    {
                        reader.Read();
                        results.quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("complete_type"))
                    {
                        reader.Read();
                        results.complete_type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                    else if (reader.Value.Equals("repeat_count"))
                    {
                        reader.Read();
                        results.repeat_count = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("before_quest_id"))
                    {
                        reader.Read();
                        results.before_quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("complete_amount"))
                    {
                        reader.Read();
                        results.complete_amount = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("list_order"))
                    {
                        reader.Read();
                        results.list_order = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                    else if (reader.Value.Equals("end_dt"))
                    {
                        reader.Read();
                        if (reader.Value != null) { results.end_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                    }
                    else if (reader.Value.Equals("period_yn"))
                    {
                        reader.Read();
                        if (reader.Value != null)
                        {
                            results.period_yn = reader.Value.Equals("Y") ? true : false;
                        }
                        else
                        {
                            results.period_yn = false;
                        }
                    }
                    else if (reader.Value.Equals("complete_user_script"))
                    {
                        reader.Read();
                        results.complete_user_script = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                    else if (reader.Value.Equals("display_chance"))
                    {
                        reader.Read();
                        results.display_chance = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                    }
                }
            }

            // The method returns after the array's ArrayEnd, or at once when the value under quest
            // was not an array.
            return results;
        }

        return null;
    }
    #endregion

    #region Complete Quest
    /// <summary>
    /// JSON Parser for Complete Quest API.
    /// </summary>
    private PP_didCompleteQuest parse_completeQuest(LitJson.JsonReader reader)
    {
        // Builds one PP_didCompleteQuest from the value after the key the reader is on; both
        // parseCommon_didCompleteQuest and parseCommon_didCompleteQuests use it. It reads the
        // value token itself. When that token is not ObjectStart, it returns the preset defaults
        // without reading further.
        PP_didCompleteQuest result = new PP_didCompleteQuest();

        reader.Read();

        // These defaults are set before the value is checked, so questGroup, questLocal and
        // memberQuest are non-null unless a helper below returns null in their place.
        result.questGroup = new List<PP_QuestGroup>();
        result.questLocal = new PP_QuestLocal();
        result.memberQuest = new PP_MemberQuest();

        if (reader.Token == LitJson.JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == LitJson.JsonToken.ObjectEnd) break;

                if (reader.Value.Equals("questGroup"))
                {
                    // For "questGroup": [{a},{b}], the first Read gives ArrayStart, and the next
                    // token, a's ObjectStart, is parsed. b's ObjectStart is then parsed directly,
                    // and the following ArrayEnd stops the loop with two groups added.
                    while (reader.Read())
                    {
                        if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                        // Each ArrayStart met here adds one group parsed from the token after it,
                        // and each later ObjectStart adds one more; the loop ends at the first ArrayEnd.
                        if (reader.Token == LitJson.JsonToken.ArrayStart)
                        {
                            reader.Read();
                            // parseCommonToQuestGroup must start on ObjectStart, hence the extra
                            // Read past ArrayStart. It stops on the group's ObjectEnd, so the next
                            // Read reaches the next element or the ArrayEnd.
                            result.questGroup.Add(parseCommonToQuestGroup(reader));
                        }
                        else if (reader.Token == LitJson.JsonToken.ObjectStart)
                        {
                            result.questGroup.Add(parseCommonToQuestGroup(reader));
                        }
                    }
                }
                else if (reader.Value.Equals("questLocal"))
                {
                    // parseCommonToQuestLocal reads the value itself, so the reader is passed
                    // while still on the key. A value that is not an object replaces the preset
                    // PP_QuestLocal with null.
                    result.questLocal = parseCommonToQuestLocal(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    reader.Read();
                    if (reader.Value != null)
                    {
                        result.type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                    }
                    else
                    {
                        result.type = "NONE";
                    }
                }
                else if (reader.Value.Equals("disable_yn"))
                {
                    reader.Read();
                    if (reader.Value != null)
                    {
                        result.disable_yn = reader.Value.Equals("Y") ? true : false;
                    }
                    else
                    {
                        result.disable_yn = false;
                    }
                }
                else if (reader.Value.Equals("app_id"))
                {
                    reader.Read();
                    result.app_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("account_cash"))
                {
                    reader.Read();
                    result.account_cash = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("account_point"))
                {
                    reader.Read();
                    result.account_point = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("account_mileage"))
                {
                    reader.Read();
                    result.account_mileage = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("app_cash_id"))
                {
                    reader.Read();
                    result.app_cash_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    reader.Read();
                    result.quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("complete_type"))
                {
                    reader.Read();
                    result.complete_type = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                }
                else if (reader.Value.Equals("repeat_count"))
                {
                    reader.Read();
                    result.repeat_count = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("before_quest_id"))
                {
                    reader.Read();
                    result.before_quest_id = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("complete_amount"))
                {
                    reader.Read();
                    result.complete_amount = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("list_order"))
                {
                    reader.Read();
                    result.list_order = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else if (reader.Value.Equals("start_dt"))
                {
                    reader.Read();
                    if (reader.Value != null) { result.start_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                }
                else if (reader.Value.Equals("end_dt"))
                {
                    reader.Read();
                    if (reader.Value != null) { result.end_dt = Util_Network.convertServerTimeToLocalTime(Convert.ToInt64(reader.Value.ToString())); }
                }
                else if (reader.Value.Equals("period_yn"))
                {
                    reader.Read();
                    if (reader.Value != null)
                    {
                        result.period_yn = reader.Value.Equals("Y") ? true : false;
                    }
                    else
                    {
                        result.period_yn = false;
                    }
                }
                else if (reader.Value.Equals("complete_user_script"))
                {
                    reader.Read();
                    result.complete_user_script = (reader.Value != null) ? reader.Value.ToString() : string.Empty;
                }
                else if (reader.Value.Equals("display_chance"))
                {
                    reader.Read();
                    result.display_chance = (reader.Value != null) ? Convert.ToInt32(reader.Value.ToString()) : 0;
                }
                else
                {
                    // Unlike the other parsers here, unknown keys are handed to NMCommon.skipValue
                    // instead of being followed by a single Read.
                    NMCommon.skipValue(reader);
                }
            }
        }

        // The reader is left on the object's ObjectEnd, or on the first non-object token when the
        // value was not an object.
        return result;
    }

    /// <summary>
    /// JSON Parser for didCompleteQuest.
    /// </summary>
    public PP_didCompleteQuest parseCommon_didCompleteQuest(string jsonString)
    {
        // Parses {"result": {...}} for one completed quest. The reader is left on the result key,
        // so parse_completeQuest reads the object that follows.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        // Any first key other than "result" makes the method return null.
        if (reader.Value.Equals("result"))
        {
            PP_didCompleteQuest result = parse_completeQuest(reader);
            return result;
        }

        return null;
    }

    /// <summary>
    /// JSON Parser for didCompleteQuests.
    /// </summary>
    public PP_didCompleteQuests parseCommon_didCompleteQuests(string jsonString)
    {
        // Parses a response whose result value is an array. Each ArrayStart this loop reads makes
        // one parse_completeQuest call, which takes the token after it as the object to parse, and
        // the outcome is added to the list. The loop stops at the first ArrayEnd that it reads
        // itself.
        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != LitJson.JsonToken.ObjectStart)
        {
            throw new LitJson.JsonException();
        }

        reader.Read();
        if (reader.Token != LitJson.JsonToken.PropertyName)
        {
            throw new LitJson.JsonException();
        }

        if (reader.Value.Equals("result"))
        {
            PP_didCompleteQuests results = new PP_didCompleteQuests();
            // results.quests is created before the loop, so a response from which nothing is
            // parsed still returns an empty list rather than null.
            results.quests = new List<PP_didCompleteQuest>();

            while (reader.Read())
            {
                if (reader.Token == LitJson.JsonToken.ArrayEnd) break;

                if (reader.Token == LitJson.JsonToken.ArrayStart)
                {
                    PP_didCompleteQuest result = parse_completeQuest(reader);
                    results.quests.Add(result);
                }
            }

            return results;
        }

        return null;
    }
    #endregion
}
