/*
 * Turns JSON responses from the game server into data objects, walking LitJson's forward-only
 * JsonReader token by token. Most public parse methods first call Check_ResultSuccess, which
 * parses the whole text separately and records the result_msg outcome in
 * Data_NetWork.instance.errorMsg. They then build a fresh reader, require the key named value, and
 * pass the reader to Get_ methods. Each Get_ method does one Read, expects ObjectStart or
 * ArrayStart, fills fields by property name until the matching end token, and returns null
 * otherwise, which list readers treat as their stop signal. Because every helper shares one
 * reader, each must leave it on the last token it consumed.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// NWParser holds no fields of its own. Every public parse method builds its own JsonReader from
/// the string it is given, so separate calls never share reader state. The one shared value any of
/// them touch is Data_NetWork.instance.errorMsg, which the static Check_ResultSuccess writes.
/// </summary>
public class NWParser
{
    // login
    public logData parseLoginFromJsonString(string jsonString)
    {
        // Parses the login reply into a logData holding member_id, pp_id, token, check_yn, the
        // nested pack object and the check array. A failed result check, a failed start, a first
        // key not named value, or a value that is not an object each return null. Once the object
        // is entered, the filled logData is returned whichever keys appeared.
        JsonReader jsonReader = new JsonReader(jsonString);
        logData _log = new logData();

        // Runs before any token is read. It parses the full text on its own and sets
        // Data_NetWork.instance.errorMsg, so a caller that receives null here can still read the
        // server's outcome from errorMsg.
        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {

            return null;
        }

        // Check_StartParse gets the fresh reader. When it returns true, the next step compares the
        // reader's current Value with "value", so the parse goes on only when the key at that
        // position is named value.
        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            // Steps from the value name onto its value. Only an object continues; any other token
            // falls through to the final return null.
            jsonReader.Read();
            if (jsonReader.Token == JsonToken.ObjectStart)
            {
                // Each pass reads one property name. A matched name hands the reader to a
                // Util_Network getter or a nested block while the reader still sits on that name.
                // An unmatched name skips one token in the else branch. The loop stops at value's
                // ObjectEnd, or when Read reports no more input.
                while (jsonReader.Read())
                {
                    if (jsonReader.Token == JsonToken.ObjectEnd)
                        break;
                    if (jsonReader.Value.Equals("member_id"))
                    {
                        _log.member_id = Util_Network.Get_long(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("pp_id"))
                    {
                        _log.pp_id = Util_Network.Get_long(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("token"))
                    {
                        _log.token = Util_Network.Get_String(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("check_yn"))
                    {
                        _log.check_yn = Util_Network.Get_String(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("pack"))
                    {
                        // pack is read inline. One Read moves onto its ObjectStart, then an inner
                        // loop writes into the pack object that logData already holds. pack's own
                        // ObjectEnd breaks only the inner loop, so the outer loop goes on with
                        // value's next key. If pack is not an object, nothing is written and the
                        // outer loop's next Read moves past it.
                        jsonReader.Read();
                        if (jsonReader.Token == JsonToken.ObjectStart)
                        {
                            while (jsonReader.Read())
                            {
                                if (jsonReader.Token == JsonToken.ObjectEnd)
                                    break;
                                if (jsonReader.Value.Equals("package_id"))
                                {
                                    _log.pack.package_id = Util_Network.Get_long(jsonReader);
                                }
                                else if (jsonReader.Value.Equals("app_store"))
                                {
                                    _log.pack.app_store = Util_Network.Get_String(jsonReader);
                                }
                                else if (jsonReader.Value.Equals("app_store_url"))
                                {
                                    _log.pack.app_store_url = Util_Network.Get_String(jsonReader);
                                }
                                else if (jsonReader.Value.Equals("version"))
                                {
                                    _log.pack.version = Util_Network.Get_String(jsonReader);
                                }
                                else if (jsonReader.Value.Equals("force_update_yn"))
                                {
                                    _log.pack.force_update_yn = Util_Network.Get_String(jsonReader);
                                }
                                else { jsonReader.Read(); }

                            }
                        }
                    }
                    else if (jsonReader.Value.Equals("check"))
                    {
                        // _run is never set to false, so the loop leaves only through a break.
                        bool _run = true;
                        jsonReader.Read();
                        // check must be an array. Any other value, JSON null for example, sets
                        // _log.check to null, so callers see either a list or null here.
                        if (jsonReader.Token == JsonToken.ArrayStart)
                        {
                            while (_run)
                            {
                                // When this is tested, the reader sits on ArrayStart or on the
                                // previous element's ObjectEnd. The loop actually ends when
                                // Get_Check's own first Read reaches ArrayEnd and it returns null.
                                // For an empty array [] that happens on the first pass.
                                if (jsonReader.Token == JsonToken.ArrayEnd)
                                    break;

                                Check check = null;
                                // Get_Check consumes one element from its ObjectStart through its
                                // ObjectEnd, which leaves the reader ready for the next element or
                                // the closing ArrayEnd.
                                check = Get_Check(jsonReader);

                                if (check != null)
                                {
                                    // Adds to the list held by _log.check, keeping the order of
                                    // the array.
                                    _log.check.Add(check);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            _log.check = null;
                        }

                    }
                    else { jsonReader.Read(); }
                }

                // Returned once value's ObjectEnd is reached. Keys the reply left out keep
                // whatever values logData starts with.
                return _log;
            }
        }
        return null;
    }

    /// <summary>
    /// Reads a reply whose value key holds a bare string. No Check_ResultSuccess call is made here,
    /// so errorMsg is not updated and a result_msg error is not detected. Null stands for both a
    /// failed start and a first key other than value.
    /// </summary>
    public string parseStringResultGetFromJsonString(string jsonString)
    {
        string retString = null;
        JsonReader jsonReader = new JsonReader(jsonString);
        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }


        if (jsonReader.Value.Equals("value"))
        {
            // Get_String is called with the reader on the value name, the same position the object
            // readers use when they call their getters.
            retString = Util_Network.Get_String(jsonReader);
            return retString;
        }
        return null;
    }

    public long parseLongResultGetFromJsonString(string jsonString)
    {
        // Same shape as the string reader, but for a long, with zero as the fallback for every
        // failure path. A server value of 0 and a failed parse therefore return the same number.
        long retValue = 0;
        JsonReader jsonReader = new JsonReader(jsonString);
        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return 0;
        }

        if (jsonReader.Value.Equals("value"))
        {
            retValue = Util_Network.Get_long(jsonReader);
            return retValue;
        }
        return 0;
    }

    // Board(Competitors)
    public List<BestRecord> parseCompetitorsListFromJsonString(string jsonString)
    {


        // Parses a value array of BestRecord objects, kept in array order. A value that is not an
        // array gives null, while an empty array gives an empty list, so callers can tell a
        // malformed reply from one with no entries.
        bool _run = true;
        JsonReader jsonReader = new JsonReader(jsonString);
        List<BestRecord> retList = new List<BestRecord>();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            jsonReader.Read();
            if (jsonReader.Token == JsonToken.ArrayStart)
            {
                // Exits only through break. Get_BestRecord returns null both when its first Read
                // meets ArrayEnd and when an element is not an object, and either one ends the
                // list at that point.
                while (_run)
                {
                    if (jsonReader.Token == JsonToken.ArrayEnd)
                        break;

                    BestRecord stage = null;
                    // Worked trace for value [{"character_id":1},{"character_id":2}]: the first
                    // Read lands on ArrayStart. Each of the first two calls reads ObjectStart,
                    // fills a record and stops on that object's ObjectEnd. The third call reads
                    // ArrayEnd and returns null, so the loop breaks with 2 records.
                    stage = Get_BestRecord(jsonReader);

                    if (stage != null)
                    {
                        retList.Add(stage);
                    }
                    else
                    {
                        break;
                    }
                }

                // Returned even when empty.
                return retList;
            }
        }

        return null;
    }

    // gift
    public List<ReWard> parseRewardListFromJsonString(string jsonString)
    {
        // The list created here is only a placeholder. Get_RewardItemList replaces it and does its
        // own first Read, so a value that is not an array makes this method return null as well.
        JsonReader jsonReader = new JsonReader(jsonString);
        List<ReWard> retList = new List<ReWard>();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            retList = Get_RewardItemList(jsonReader);
            return retList;
        }
        return null;
    }



    public bool parseBoolResultGetFromJsonString(string jsonString)
    {
        // Bool counterpart of the scalar readers. It skips the result check, and false is the
        // fallback for every failure, so a failed parse and a server false look the same.
        bool retValue = false;
        JsonReader jsonReader = new JsonReader(jsonString);
        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return false;
        }


        if (jsonReader.Value.Equals("value"))
        {
            retValue = Util_Network.Get_Bool(jsonReader);
            return retValue;
        }
        return false;
    }

    public System.DateTime parseDataTimeResultGetFromJsonString(string jsonString)
    {

        // Midnight on 1 January 1970, with unspecified DateTimeKind, is returned for a failed
        // start and for a first key other than value. Like the other scalar readers, no result
        // check is made.
        System.DateTime retValue = new System.DateTime(1970, 1, 1);
        JsonReader jsonReader = new JsonReader(jsonString);
        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return retValue;
        }

        if (jsonReader.Value.Equals("value"))
        {
            // Get_DataTime turns the value token into a DateTime, replacing the fallback date.
            retValue = Util_Network.Get_DataTime(jsonReader);
            return retValue;
        }

        return retValue;
    }

    //copon
    public CouPon parseGet_CoponFromJsonString(string jsonString)
    {
        JsonReader jsonReader = new JsonReader(jsonString);
        // The new CouPon is discarded once value is found, because Get_Copon's result replaces it.
        // A value that is not an object therefore yields null.
        CouPon ret = new CouPon();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            ret = Get_Copon(jsonReader);
            return ret;
        }
        return null;
    }
    // new Rankings
    public List<RankingHistory> parseRankingHistoryFromJsonString(string jsonString)
    {
        // Returns the RankingHistory list built by Get_RankingHistoryList. It returns null when
        // the result check fails, when the start fails, when the first key is not value, or when
        // value is not an array.
        JsonReader jsonReader = new JsonReader(jsonString);
        List<RankingHistory> retSet = new List<RankingHistory>();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            retSet = Get_RankingHistoryList(jsonReader);
            return retSet;
        }
        return null;
    }

    //Rankings
    public CharacterRankingSet parseCharacterRankinginitFromJsonString(string jsonString)
    {
        // Follows the same gate sequence as the other object parsers. The set built here is
        // replaced by Get_CharacterRanking's result, which is null when value is not an object.
        JsonReader jsonReader = new JsonReader(jsonString);
        CharacterRankingSet retSet = new CharacterRankingSet();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            retSet = Get_CharacterRanking(jsonReader);
            return retSet;
        }
        return null;
    }
    public List<WeeklyLbNew> parseWeeklyLbNewFromJsonString(string jsonString)
    {
        // Reads value as a plain array of WeeklyLbNew entries. Get_WeeklyLbNewList returns null
        // for a non-array value, and that null passes straight through.
        JsonReader jsonReader = new JsonReader(jsonString);
        List<WeeklyLbNew> retSet = new List<WeeklyLbNew>();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            retSet = Get_WeeklyLbNewList(jsonReader);
            return retSet;
        }
        return null;
    }
    public WeeklyLbResultNew parseWeeklyLbResultNewFromJsonString(string jsonString)
    {
        JsonReader jsonReader = new JsonReader(jsonString);
        // Unlike the login parser, this returns retSet even when value is not an object. In that
        // case the caller gets an object whose rank and ranks keep their starting values rather
        // than null.
        WeeklyLbResultNew retSet = new WeeklyLbResultNew();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            jsonReader.Read();
            if (jsonReader.Token == JsonToken.ObjectStart)
            {
                // rank holds a single WeeklyLbNew object and ranks holds an array of them. Both
                // helpers begin with their own Read from the property name, so this loop must not
                // read again before calling them.
                while (jsonReader.Read())
                {
                    if (jsonReader.Token == JsonToken.ObjectEnd)
                        break;
                    if (jsonReader.Value.Equals("rank"))
                    {
                        // If rank is not an object, Get_WeeklyLbNew returns null and null is
                        // stored.
                        retSet.rank = Get_WeeklyLbNew(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("ranks"))
                    {
                        // A ranks value that is not an array stores null. An empty array stores an
                        // empty list.
                        retSet.ranks = Get_WeeklyLbNewList(jsonReader);
                    }
                    else
                    {
                        // Skips one token for any other key.
                        jsonReader.Read();
                    }
                }
            }
            return retSet;
        }
        return null;
    }

    public CharacterLbResult parseCharacterLbResultFromJsonString(string jsonString)
    {
        JsonReader jsonReader = new JsonReader(jsonString);
        // Mirrors the weekly result parser for CharacterLb entries. As there, a value that is not
        // an object still returns the set with its starting values.
        CharacterLbResult retSet = new CharacterLbResult();

        if (!Check_ResultSuccess(jsonString, "result_msg"))
        {
            return null;
        }

        if (!Util_Network.Check_StartParse(jsonReader))
        {
            return null;
        }

        if (jsonReader.Value.Equals("value"))
        {
            jsonReader.Read();
            if (jsonReader.Token == JsonToken.ObjectStart)
            {
                while (jsonReader.Read())
                {
                    if (jsonReader.Token == JsonToken.ObjectEnd)
                        break;
                    if (jsonReader.Value.Equals("rank"))
                    {
                        retSet.rank = Get_CharacterLb(jsonReader);
                    }
                    else if (jsonReader.Value.Equals("ranks"))
                    {
                        // The list reader named Get_Get_CharacterLbList stops at the array's end
                        // in the same way as the other null-terminated readers.
                        retSet.ranks = Get_Get_CharacterLbList(jsonReader);
                    }
                    else
                    {
                        jsonReader.Read();
                    }
                }
            }
            return retSet;
        }
        return null;
    }

    public static bool Check_ResultSuccess(string jsonStr, string _getStr)
    {
        // Decides success from a named field, usually result_msg. API_OK counts as success. Any
        // string found in upStr counts as failure, and errorMsg is set to the paired code.
        // Anything else counts as success, with errorMsg keeping the raw text. Callers test the
        // return value and read Data_NetWork.instance.errorMsg for details.
        string[] upStr = {"API_ERR_REQ_WRONG",
            "API_ERR_EXEC",
            "INVALID_AUTH_TOKEN",
            "INVALID_LOGIN_INFO",
            "SERVER_CHECKING",
            "INVALID_VERSION",
            "INVALID_USER",
            "ALEADY_USED_COUPON",
            "NOT_EXISTS_COUPON",
            "NOT_REWARD_TARGET",
            "ALEADY_GET_REWARD",
            "NOT_EXISTS_REMAIN_REWARD",
            "CHARACTER_MAKE_ONLY_THREE",
            "STAMINA_ONLY_COUNT_OUT",
            "OTHER_CHARACTER_USING_ITEM",
            "DUPLICATED_CONSUME_TYPE",
            "CHARACTER_NOT_EXISTS",
            "INVALID_GAME_AUTH_PRODUCT_DATA",
            "DUPLICATED_ITEM",
            "ITEM_NOT_EXISTS",
            "ITEM_NOT_EXISTS_IN_INVENTORY",
            "SHORTAGE",
            "EXPECT_ABUSING"
        };

        // Parallel to upStr: a message equal to upStr[i] maps to downStr[i]. Both arrays hold 23
        // entries, and any edit must keep them the same length and in the same order. For example,
        // INVALID_VERSION sits at index 5 and so maps to "130".
        string[] downStr = { "200",
            "300",
            "100",
            "110",
            "120",
            "130",
            "140", "400",
            "410",
            "420",
            "430",
            "440",
            "500",
            "510",
            "520",
            "530",
            "540",
            "600",
            "610",
            "620",
            "630",
            "640",
            "650"
       };

        string _retStr = string.Empty;
        // errorMsg is cleared before parsing. A message from an earlier call never survives, and
        // if the parse below throws, errorMsg stays empty.
        Data_NetWork.instance.errorMsg = string.Empty;

        // The whole response is parsed again into a JsonData tree, apart from any JsonReader the
        // caller holds, so this check never moves the caller's reader. The named field must be
        // present and hold a string for the cast and the Equals calls that follow.
        JsonData jsonData = JsonMapper.ToObject(jsonStr);
        _retStr = (string)jsonData[_getStr];

        // The raw result text is stored first, so for API_OK and for any unlisted message,
        // errorMsg holds the server's own string.
        Data_NetWork.instance.errorMsg = _retStr;

        if (_retStr.Equals("API_OK"))
        {
            return true;
        }

        // Linear search over the known error strings. The first match replaces errorMsg with the
        // paired code and reports failure.
        for (int _st = 0; _st < upStr.Length; _st++)
        {
            if (_retStr.Equals(upStr[_st]))
            {
                Data_NetWork.instance.errorMsg = downStr[_st];
                return false;
            }
        }

        // An unlisted message counts as success. For example, a result_msg of "SOME_NOTICE"
        // returns true and leaves errorMsg as "SOME_NOTICE".
        return true;

    }

    public Check Get_Check(JsonReader reader)
    {
        // Reads one check entry. It is entered with the reader on the token just before the entry:
        // the key name, ArrayStart, or the previous element's ObjectEnd. The first Read must land
        // on ObjectStart; otherwise it returns null, which the array loops treat as the end of the
        // list.
        Check check = new Check();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("tem_check_id"))
                {
                    check.tem_check_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("check_message"))
                {
                    check.check_message = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("start_dt"))
                {
                    // start_dt and end_dt go through Get_DataTime, so they are stored as DateTime
                    // values rather than text.
                    check.start_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("end_dt"))
                {
                    check.end_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    check.display_yn = Util_Network.Get_String(reader);
                }
                else { reader.Read(); }
            }

            return check;
        }
        return null;
    }

    //Board
    public ChaData Get_Character(JsonReader reader)
    {
        // Builds a ChaData from one object. It mixes scalar getters with two nested readers, one
        // for items and one for stat, and each nested reader consumes its whole value before
        // control returns to this loop.
        ChaData character = new ChaData();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("character_id"))
                {
                    character.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    character.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("name"))
                {
                    character.name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    character.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("max_stamina"))
                {
                    character.max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_stamina"))
                {
                    character.cur_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_level"))
                {
                    character.max_level = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_level"))
                {
                    character.cur_level = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_exp"))
                {
                    character.cur_exp = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    character.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    character.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("last_stamina_upd_dt"))
                {
                    // last_stamina_upd_dt is converted by Get_DataTime rather than stored as a
                    // string.
                    character.last_stamina_upd_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("member_charged_character_id"))
                {
                    character.member_charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("items"))
                {
                    // items is an array read by the flat-loop Get_MemberWearItemList and is stored
                    // in the memberwearitem field. An items value that is not an array stores
                    // null.
                    character.memberwearitem = Get_MemberWearItemList(reader);
                }
                else if (reader.Value.Equals("stat"))
                {
                    // stat is a nested object. Get_Stat returns null when it is not an object, and
                    // that null is stored.
                    character.stat = Get_Stat(reader);
                }
                else { reader.Read(); }
            }

            return character;
        }
        return null;
    }

    public BestRecord Get_BestRecord(JsonReader reader)
    {
        // Same single-object pattern as Get_Check. The entry point for each element of the
        // competitors array, so a null return ends that list.
        BestRecord record = new BestRecord();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("character_id"))
                {
                    record.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    record.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_id"))
                {
                    record.pp_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("record"))
                {
                    record.record = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("character_str"))
                {
                    record.character_str = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("result"))
                {
                    record.result = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("key"))
                {
                    record.key = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("data"))
                {
                    record.data = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    record.member_id = Util_Network.Get_long(reader);
                }
                else { reader.Read(); }
            }

            return record;
        }
        return null;
    }


    public PlayLogSummary Get_PlayLogSummary(JsonReader reader)
    { 
        // Reads a per-character summary of five ranked counts plus total_cnt. The total is taken
        // as sent and is not summed from the five counts.
        PlayLogSummary record = new PlayLogSummary();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("character_id"))
                {
                    record.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    record.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("first_cnt"))
                {
                    record.first_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("second_cnt"))
                {
                    record.second_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("third_cnt"))
                {
                    record.third_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("fourth_cnt"))
                {
                    record.fourth_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("fifth_cnt"))
                {
                    record.fifth_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("total_cnt"))
                {
                    record.total_cnt = Util_Network.Get_long(reader);
                }
                else { reader.Read(); }

            }



            return record;
        }
        return null;
    }

    public WearItem Get_Wearitem(JsonReader reader)
    {
        // Reads one wearable item definition: descriptive strings, six add_ stat bonuses, ordering
        // data and a nested local block.
        WearItem wearItem = new WearItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("wear_id"))
                {
                    wearItem.wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    wearItem.type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    wearItem.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    wearItem.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    wearItem.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    wearItem.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("basic_yn"))
                {
                    wearItem.basic_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_max_stamina"))
                {
                    wearItem.add_max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_str"))
                {
                    wearItem.add_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_bal"))
                {
                    wearItem.add_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_agi"))
                {
                    wearItem.add_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_acc"))
                {
                    wearItem.add_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_flx"))
                {
                    wearItem.add_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("add_mnd"))
                {
                    wearItem.add_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    wearItem.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    wearItem.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("set_type"))
                {
                    wearItem.set_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("mesh_resources"))
                {
                    wearItem.mesh_resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    wearItem.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // local is read inline into the WearItem's existing local object. When local
                    // is not an object, the reader stays on that single value token, the outer
                    // loop's next Read moves on, and local keeps its starting values.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("wear_id"))
                            {
                                wearItem.local.wear_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                wearItem.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                wearItem.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return wearItem;
        }
        return null;
    }

    public Dictionary<int, WearItem> Get_WearitemList(JsonReader reader)
    {
        // Builds a lookup keyed by wear_id instead of a list, so each wear_id in the array must be
        // unique. Dictionary.Add throws on a repeated key, which aborts the whole parse.
        bool _run = true;
        Dictionary<int, WearItem> wearItemList = new Dictionary<int, WearItem>();
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                WearItem wearItem = null;
                wearItem = Get_Wearitem(reader);

                if (wearItem != null)
                {
                    // The long wear_id is cast to int to form the key, so callers look items up by
                    // the int form of the id.
                    wearItemList.Add((int)wearItem.wear_id, wearItem);
                }
                else
                {
                    break;
                }
            }

            // Returned after Get_Wearitem's first Read meets ArrayEnd and the loop breaks. An
            // empty array gives an empty dictionary, and a non-array value gives null.
            return wearItemList;
        }

        return null;
    }

    public List<MemberWearItem> Get_MemberWearItemList(JsonReader reader)
    {
        // Uses one flat token loop instead of a per-element helper. ObjectStart creates a new
        // MemberWearItem, property names fill it, and ObjectEnd appends it. Because Get_Wearitem
        // consumes the nested item through its own ObjectEnd, the ObjectEnd this loop sees belongs
        // to the outer element.
        MemberWearItem wearItem = null;
        List<MemberWearItem> retList = new List<MemberWearItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                // An empty array [] reaches ArrayEnd on the first Read and returns an empty list.
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                if (reader.Token == JsonToken.ObjectStart)
                {
                    wearItem = null;
                    // A new instance is created for each element rather than reused, so fields
                    // read for a later element never overwrite an entry already in the list.
                    wearItem = new MemberWearItem();

                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    // Appends the item built since the last ObjectStart.
                    retList.Add(wearItem);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    wearItem.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_wear_id"))
                {
                    wearItem.member_wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("wear_id"))
                {
                    wearItem.wear_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    wearItem.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    wearItem.pp_pay_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("reward_id"))
                {
                    wearItem.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    wearItem.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    wearItem.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_charged_character_id"))
                {
                    wearItem.member_charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // item is a full WearItem nested inside the member record. A non-object value
                    // stores null.
                    wearItem.item = Get_Wearitem(reader);
                }
                else { reader.Read(); }
            }

            return retList;
        }

        return null;
    }

    public ConsumeItem Get_ConsumeItem(JsonReader reader)
    {
        // Reads one consumable item definition with the same shape as the wear item reader. Its
        // nested local block is filled inline in the same way.
        ConsumeItem consumeItem = new ConsumeItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("consume_id"))
                {
                    consumeItem.consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    consumeItem.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("target_type"))
                {
                    consumeItem.target_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    consumeItem.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    consumeItem.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("stat_type"))
                {
                    consumeItem.stat_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_stat"))
                {
                    consumeItem.add_stat = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("consume_cnt"))
                {
                    // consume_cnt is read with Get_int, unlike the Get_long fields around it.
                    consumeItem.consume_cnt = Util_Network.Get_int(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    consumeItem.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    consumeItem.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    consumeItem.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("consume_id"))
                            {
                                consumeItem.local.consume_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                consumeItem.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                consumeItem.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return consumeItem;
        }
        return null;
    }


    public Dictionary<int, ConsumeItem> Get_ConsumeItemList(JsonReader reader)
    {
        // Consumable counterpart of Get_WearitemList, keyed by the int form of consume_id. A
        // repeated consume_id makes Dictionary.Add throw.
        bool _run = true;
        Dictionary<int, ConsumeItem> consumeItemList = new Dictionary<int, ConsumeItem>();
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                ConsumeItem consumeItem = null;
                consumeItem = Get_ConsumeItem(reader);

                if (consumeItem != null)
                {
                    consumeItemList.Add((int)consumeItem.consume_id, consumeItem);
                }
                else
                {
                    break;
                }
            }

            return consumeItemList;
        }

        return null;
    }

    public List<MemberConsumeItem> Get_MemberConsumeItemList(JsonReader reader)
    {
        // Flat-loop reader for owned consumables, built like Get_MemberWearItemList. ObjectStart
        // creates an entry, ObjectEnd appends it, and the nested item is consumed whole by
        // Get_ConsumeItem.
        MemberConsumeItem consumeItem = null;
        List<MemberConsumeItem> retList = new List<MemberConsumeItem>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                if (reader.Token == JsonToken.ObjectStart)
                {
                    consumeItem = null;
                    consumeItem = new MemberConsumeItem();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    retList.Add(consumeItem);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    consumeItem.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("member_consume_id"))
                {
                    consumeItem.member_consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("consume_id"))
                {
                    consumeItem.consume_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("get_type"))
                {
                    consumeItem.get_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_pay_id"))
                {
                    consumeItem.pp_pay_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("reward_id"))
                {
                    consumeItem.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("quest_id"))
                {
                    consumeItem.quest_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("coupon_id"))
                {
                    consumeItem.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("remain_cnt"))
                {
                    // remain_cnt is read as sent. The parser does no counting of its own.
                    consumeItem.remain_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item"))
                {
                    // A nested ConsumeItem that is not an object stores null here.
                    consumeItem.item = Get_ConsumeItem(reader);
                }
                else { reader.Read(); }
            }

            return retList;
        }

        return null;
    }

    public Stat Get_Stat(JsonReader reader)
    {
        // Reads a stat block: character_id, the main_stat name, and a max, cur and exp value for
        // each of six stats (str, bal, agi, acc, flx, mnd). Missing keys keep Stat's starting
        // values.
        Stat stat = new Stat();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;
                if (reader.Value.Equals("character_id"))
                {
                    stat.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("main_stat"))
                {
                    stat.main_stat = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("max_str"))
                {
                    stat.max_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_str"))
                {
                    stat.cur_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_str"))
                {
                    stat.exp_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_bal"))
                {
                    stat.max_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_bal"))
                {
                    stat.cur_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_bal"))
                {
                    stat.exp_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_agi"))
                {
                    stat.max_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_agi"))
                {
                    stat.cur_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_agi"))
                {
                    stat.exp_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_acc"))
                {
                    stat.max_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_acc"))
                {
                    stat.cur_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_acc"))
                {
                    stat.exp_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_flx"))
                {
                    stat.max_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_flx"))
                {
                    stat.cur_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_flx"))
                {
                    stat.exp_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("max_mnd"))
                {
                    stat.max_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cur_mnd"))
                {
                    stat.cur_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("exp_mnd"))
                {
                    stat.exp_mnd = Util_Network.Get_long(reader);
                }
                else { reader.Read(); }
            }
            return stat;
        }
        return null;
    }

    public GameOpenItem Get_GameOpenItem(JsonReader reader)
    {
        // Reads one game-open product entry, including the game_id it applies to and an inline
        // local block keyed by game_open_id.
        GameOpenItem gameOpenItem = new GameOpenItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("game_open_id"))
                {
                    gameOpenItem.game_open_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    gameOpenItem.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("open_type"))
                {
                    gameOpenItem.open_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    gameOpenItem.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    gameOpenItem.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    gameOpenItem.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    gameOpenItem.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    gameOpenItem.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    gameOpenItem.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // Same inline local handling as the other item readers: a non-object local
                    // leaves the existing local unchanged.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("game_open_id"))
                            {
                                gameOpenItem.local.game_open_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                gameOpenItem.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                gameOpenItem.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return gameOpenItem;
        }
        return null;
    }

    public StaminaItem Get_StaminaItem(JsonReader reader)
    {
        // Reads one stamina product entry. add_stamina and stamina_cnt are read as longs, and
        // local is filled inline.
        StaminaItem stamina = new StaminaItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("stamina_id"))
                {
                    stamina.stamina_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    stamina.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    stamina.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    stamina.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_stamina"))
                {
                    stamina.add_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("stamina_cnt"))
                {
                    stamina.stamina_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    stamina.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    stamina.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    stamina.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("stamina_id"))
                            {
                                stamina.local.stamina_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                stamina.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                stamina.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return stamina;
        }
        return null;
    }

    public StatItem Get_StatItem(JsonReader reader)
    {
        // Reads one lasting-stat product entry, whose identity is lasting_stat_id. The local
        // block's lasting_stat_id is read independently and is never compared with the outer id.
        StatItem statItem = new StatItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("lasting_stat_id"))
                {
                    statItem.lasting_stat_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    statItem.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    statItem.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    statItem.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("target_type"))
                {
                    statItem.target_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("stat_type"))
                {
                    statItem.stat_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("add_stat"))
                {
                    statItem.add_stat = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("stamina_cnt"))
                {
                    statItem.stamina_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    statItem.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    statItem.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    statItem.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("lasting_stat_id"))
                            {
                                statItem.local.lasting_stat_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                statItem.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                statItem.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return statItem;
        }
        return null;
    }

    public CharacterItem Get_CharacterItem(JsonReader reader)
    {
        // Reads one purchasable character definition: init_max_ and init_ values for six stats,
        // plus the starting name, locale and stamina. Each field is copied as sent.
        CharacterItem charItem = new CharacterItem();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("charged_character_id"))
                {
                    charItem.charged_character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("explain"))
                {
                    charItem.explain = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_product_id"))
                {
                    charItem.pp_product_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("display_yn"))
                {
                    charItem.display_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("init_name"))
                {
                    charItem.init_name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    charItem.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("init_max_stamina"))
                {
                    charItem.init_max_stamina = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_str"))
                {
                    charItem.init_max_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_bal"))
                {
                    charItem.init_max_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_agi"))
                {
                    charItem.init_max_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_acc"))
                {
                    charItem.init_max_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_flx"))
                {
                    charItem.init_max_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_max_mnd"))
                {
                    charItem.init_max_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_str"))
                {
                    charItem.init_str = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_bal"))
                {
                    charItem.init_bal = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_agi"))
                {
                    charItem.init_agi = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_acc"))
                {
                    charItem.init_acc = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_flx"))
                {
                    charItem.init_flx = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("init_mnd"))
                {
                    charItem.init_mnd = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("sex"))
                {
                    charItem.sex = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("resources"))
                {
                    charItem.resources = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("recommend_yn"))
                {
                    charItem.recommend_yn = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("list_order"))
                {
                    charItem.list_order = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // The inline local block here is keyed by charged_character_id, matching the
                    // outer field name.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("charged_character_id"))
                            {
                                charItem.local.charged_character_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                charItem.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                charItem.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }

            return charItem;
        }
        return null;
    }


    // Gift
    public ReWard Get_RewardItem(JsonReader reader)
    {
        // Reads one reward or gift entry. give_dt becomes a DateTime, and total_cnt and used_cnt
        // are stored separately with no remaining count computed from them.
        ReWard reward = new ReWard();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("reward_id"))
                {
                    reward.reward_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    reward.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("reward_type"))
                {
                    reward.reward_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("total_cnt"))
                {
                    reward.total_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("used_cnt"))
                {
                    reward.used_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("user_type"))
                {
                    reward.user_type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    reward.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    reward.type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("status"))
                {
                    reward.status = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("give_dt"))
                {
                    reward.give_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("gold"))
                {
                    reward.gold = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item_id"))
                {
                    reward.item_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    // The local block is written into the ReWard's existing local object. A
                    // non-object local leaves it unchanged.
                    reader.Read();
                    if (reader.Token == JsonToken.ObjectStart)
                    {
                        while (reader.Read())
                        {
                            if (reader.Token == JsonToken.ObjectEnd)
                                break;
                            if (reader.Value.Equals("reward_id"))
                            {
                                reward.local.reward_id = Util_Network.Get_long(reader);
                            }
                            else if (reader.Value.Equals("lang"))
                            {
                                reward.local.lang = Util_Network.Get_String(reader);
                            }
                            else if (reader.Value.Equals("name"))
                            {
                                reward.local.name = Util_Network.Get_String(reader);
                            }
                            else { reader.Read(); }
                        }
                    }
                }
                else { reader.Read(); }
            }



            return reward;
        }
        return null;
    }

    public List<ReWard> Get_RewardItemList(JsonReader reader)
    {
        // Same termination as the other array readers: Get_RewardItem's first Read reaches
        // ArrayEnd, it returns null, and the loop breaks, so an empty array gives an empty list.
        bool _run = true;
        List<ReWard> rewardList = new List<ReWard>();
        ReWard _reWard = null;
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                _reWard = null;
                _reWard = Get_RewardItem(reader);

                if (_reWard != null)
                {
                    rewardList.Add(_reWard);
                }
                else
                {
                    break;
                }
            }

            return rewardList;
        }

        return null;
    }

    // Copon

    public CouPon Get_Copon(JsonReader reader)
    {
        // Reads one coupon. Its local block goes through CouponLocal, which returns a fresh
        // object, so a local that is not an object makes copon.local null. The item readers behave
        // differently: their inline blocks leave the existing local object untouched.
        CouPon copon = new CouPon();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("coupon_id"))
                {
                    copon.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("partner_id"))
                {
                    copon.partner_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("cnt"))
                {
                    copon.cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("start_dt"))
                {
                    // Coupon validity dates become DateTime values through Get_DataTime.
                    copon.start_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("end_dt"))
                {
                    copon.end_dt = Util_Network.Get_DataTime(reader);
                }
                else if (reader.Value.Equals("type"))
                {
                    copon.type = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("gold"))
                {
                    copon.gold = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("item_id"))
                {
                    copon.item_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local"))
                {
                    copon.local = this.CouponLocal(reader);
                }
                else { reader.Read(); }
            }

            return copon;
        }
        return null;
    }

    public CouponLocal CouponLocal(JsonReader reader)
    {
        // Reads a coupon's localized name block as its own object. It returns null when the next
        // token is not ObjectStart, and the caller stores that null.
        CouponLocal copon = new CouponLocal();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("coupon_id"))
                {
                    copon.coupon_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("lang"))
                {
                    copon.lang = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("name"))
                {
                    copon.name = Util_Network.Get_String(reader);
                }
                else { reader.Read(); }
            }

            return copon;
        }
        return null;
    }

    public List<CouPon> Get_CoponList(JsonReader reader)
    {
        // Collects CouPon objects in array order and stops when Get_Copon's first Read reaches
        // ArrayEnd. A non-array value gives null.
        bool _run = true;
        List<CouPon> copontList = new List<CouPon>();
        CouPon _copon = null;
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                _copon = null;
                _copon = Get_Copon(reader);

                if (_copon != null)
                {
                    copontList.Add(_copon);
                }
                else
                {
                    break;
                }
            }

            return copontList;
        }

        return null;
    }

    //new Rankings
    public WeeklyLbNew Get_WeeklyLbNew(JsonReader reader)
    {
        // Reads one weekly leaderboard row. Here rank is read with Get_long, whereas
        // Get_CharacterLb reads its rank with Get_int. weekly_lb_id is read as a string.
        WeeklyLbNew record = new WeeklyLbNew();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("character_id"))
                {
                    record.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("character_name"))
                {
                    record.character_name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    record.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("rank"))
                {
                    record.rank = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    record.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("total_cnt"))
                {
                    record.total_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("first_cnt"))
                {
                    record.first_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("second_cnt"))
                {
                    record.second_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("third_cnt"))
                {
                    record.third_cnt = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("weekly_lb_id"))
                {
                    record.weekly_lb_id = Util_Network.Get_String(reader);
                }
                else { reader.Read(); }
            }

            return record;
        }
        return null;
    }

    public List<WeeklyLbNew> Get_WeeklyLbNewList(JsonReader reader)
    {
        // Used both for a top-level value array and for the ranks key of the weekly result. In
        // both cases it is entered with the reader on the token before the array.
        bool _run = true;
        List<WeeklyLbNew> reRankList = new List<WeeklyLbNew>();
        WeeklyLbNew record = null;
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                record = null;
                record = Get_WeeklyLbNew(reader);

                if (record != null)
                {
                    reRankList.Add(record);
                }
                else
                {
                    break;
                }
            }

            return reRankList;
        }

        return null;
    }

    public CharacterLb Get_CharacterLb(JsonReader reader)
    {
        // Reads one character leaderboard row. It has the same fields as BestRecord plus
        // character_name, with rank read as an int.
        CharacterLb record = new CharacterLb();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("character_id"))
                {
                    record.character_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("game_id"))
                {
                    record.game_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("pp_id"))
                {
                    record.pp_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("record"))
                {
                    record.record = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("character_str"))
                {
                    record.character_str = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("character_name"))
                {
                    record.character_name = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("key"))
                {
                    record.key = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("data"))
                {
                    record.data = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("member_id"))
                {
                    record.member_id = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("rank"))
                {
                    record.rank = Util_Network.Get_int(reader);
                }
                else { reader.Read(); }
            }

            return record;
        }
        return null;
    }

    public List<CharacterLb> Get_Get_CharacterLbList(JsonReader reader)
    {
        // Null-terminated like the other list readers, so an element that is not an object also
        // ends the list at that point.
        bool _run = true;
        List<CharacterLb> reRankList = new List<CharacterLb>();
        CharacterLb record = null;
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                record = null;
                record = Get_CharacterLb(reader);

                if (record != null)
                {
                    reRankList.Add(record);
                }
                else
                {
                    break;
                }
            }

            return reRankList;
        }

        return null;
    }

    public LocalRankingHistory Get_WeekHistory(JsonReader reader)
    {
        // Reads one history pair: weekly_lb_id as a string and rank as a long.
        LocalRankingHistory record = new LocalRankingHistory();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("weekly_lb_id"))
                {
                    record.weekly_lb_id = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("rank"))
                {
                    record.rank = Util_Network.Get_long(reader);
                }
                else { reader.Read(); }
            }

            return record;
        }
        return null;
    }
    public List<LocalRankingHistory> Get_LocalRankingHistoryList(JsonReader reader)
    {
        // Unlike the other array readers, a null element does not break the loop. The loop ends at
        // the top check instead: when Get_WeekHistory's first Read reaches ArrayEnd it returns
        // null, and the reader is still on that ArrayEnd at the next test.
        bool _run = true;
        List<LocalRankingHistory> retList = new List<LocalRankingHistory>();
        LocalRankingHistory record = null;
        reader.Read();

        if (reader.Token == JsonToken.ArrayStart)
        {
            while (_run)
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                record = null;
                record = Get_WeekHistory(reader);

                // Only non-null entries are added.
                if (record != null)
                {
                    retList.Add(record);
                }
            }

            return retList;
        }

        return null;
    }
    public List<RankingHistory> Get_RankingHistoryList(JsonReader reader)
    {
        // Flat loop over history groups. data is a nested array handled by
        // Get_LocalRankingHistoryList, which stops on its own ArrayEnd. This loop then reads past
        // that token before testing, so only the outer array's end stops it.
        RankingHistory record = null;
        List<RankingHistory> retList = new List<RankingHistory>();
        reader.Read();
        if (reader.Token == JsonToken.ArrayStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ArrayEnd)
                    break;

                if (reader.Token == JsonToken.ObjectStart)
                {
                    record = null;
                    record = new RankingHistory();
                }
                else if (reader.Token == JsonToken.ObjectEnd)
                {
                    // Trace for [{"local_cd":"en","data":[{"weekly_lb_id":"w1","rank":3}]}]:
                    // ObjectStart creates a record, local_cd is read, and data yields one history
                    // entry with rank 3. ObjectEnd appends the record, then ArrayEnd stops the
                    // loop, giving one group.
                    retList.Add(record);
                }
                else if (reader.Value.Equals("local_cd"))
                {
                    record.local_cd = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("data"))
                {
                    record.data = Get_LocalRankingHistoryList(reader);
                }
                else { reader.Read(); }
            }

            return retList;
        }

        return null;
    }
    public CharacterRankingSet Get_CharacterRanking(JsonReader reader)
    {
        // Reads the ranking summary object: the result string plus current_rank and record_rank as
        // longs. It returns null when the value is not an object.
        CharacterRankingSet record = new CharacterRankingSet();
        reader.Read();

        if (reader.Token == JsonToken.ObjectStart)
        {
            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;

                if (reader.Value.Equals("result"))
                {
                    record.result = Util_Network.Get_String(reader);
                }
                else if (reader.Value.Equals("current_rank"))
                {
                    record.current_rank = Util_Network.Get_long(reader);
                }
                else if (reader.Value.Equals("record_rank"))
                {
                    record.record_rank = Util_Network.Get_long(reader);
                }
                else { reader.Read(); }
            }

            return record;
        }
        return null;
    }
}
