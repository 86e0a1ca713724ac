/*
 * Parses error JSON with LitJson into PP_FailedToError and PP_UserInfo by walking the token stream
 * by hand. The string entry point checks for an outer object and its first key, then parses that
 * key's value as the error. The static overloads take a reader that is already positioned, so
 * other parsers can hand it to them partway through a stream. Each object loop reads a property
 * name and then its value. It stops at the object's end or at any token that is not a property
 * name, and a key it does not recognise advances one token.
 */
using System;
using UnityEngine;
using LitJson;


public class NMCommon
{
    public NMCommon()
    {
    }

     /// <summary>
     /// Expects an object whose first key, whatever its name, holds the error object: the second
     /// Read leaves the reader on that key and the third on its value. Throws JsonException if the
     /// text does not open with an object followed by a key, and returns null when the value is not
     /// an object.
     /// </summary>
     public PP_FailedToError parseCommonToError(string jsonString)
    {
        UnityEngine.Debug.Log("//////////////////////// parseCommonToError start ////////////////////////");

        LitJson.JsonReader reader = new LitJson.JsonReader(jsonString);

        reader.Read();
        if (reader.Token != JsonToken.ObjectStart)
            throw new JsonException();

        reader.Read();
        if (reader.Token != JsonToken.PropertyName)
            throw new JsonException();

        UnityEngine.Debug.Log("reader 1 = "+reader);

        reader.Read();

        UnityEngine.Debug.Log("reader 2 = "+reader);

        if (reader.Token == JsonToken.ObjectStart)
        {
            PP_FailedToError error = new PP_FailedToError();

            while (reader.Read())
            {
                UnityEngine.Debug.Log("reader 3 = "+reader);

                if (reader.Token == JsonToken.ObjectEnd)
                    break;
                if (reader.Token != JsonToken.PropertyName)
                    break;

                if (reader.Value.Equals("code"))
                {
                    reader.Read();
                    // A JSON null gives an empty string, so code and domain are non-null whenever
                    // their keys appear.
                    error.code = reader.Value != null ? reader.Value.ToString() : "";
                }
                else if (reader.Value.Equals("domain"))
                {
                    reader.Read();
                    error.domain = reader.Value != null ? reader.Value.ToString() : "";
                }
                else if (reader.Value.Equals("userInfo"))
                {
                    error.userInfo = parserToUserInfo(reader);
                }
                else
                    reader.Read();
            }
            UnityEngine.Debug.Log("end");

            return error;
        }

         UnityEngine.Debug.Log("end, null");
        return null;
    }

    /// <summary>
    /// The reader must be on the error object's ObjectStart. The userInfo branch passes the reader,
    /// still on the property name, to parserToUserInfo.
    /// </summary>
    public static PP_FailedToError parseCommonToError(LitJson.JsonReader reader)
    {
        if (reader.Token == JsonToken.ObjectStart)
        {
            PP_FailedToError error = new PP_FailedToError();

            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;
                if (reader.Token != JsonToken.PropertyName)
                    break;

                if (reader.Value.Equals("code"))
                {
                    reader.Read();
                    error.code = reader.Value != null ? reader.Value.ToString() : "";
                }
                else if (reader.Value.Equals("domain"))
                {
                    reader.Read();
                    error.domain = reader.Value != null ? reader.Value.ToString() : "";
                }
                else if (reader.Value.Equals("userInfo"))
                {
                    error.userInfo = parserToUserInfo(reader);
                }
                else
                    reader.Read();
            }

            return error;
        }

        return null;
    }

    /// <summary>
    /// Called with the reader on a key; reads past the whole value that follows it.
    /// </summary>
    public static void skipValue(LitJson.JsonReader reader)
    {
        // Counts open containers so that a nested value is passed over whole. A scalar leaves
        // depth at 0 after one Read and the loop ends. For {"a":[1]} depth goes 1, 2, 1, 0 and the
        // loop stops on the closing brace, so the caller's next Read reaches the following key.
        int depth = 0;
        do
        {
            if (!reader.Read()) return;
            if (reader.Token == JsonToken.ObjectStart || reader.Token == JsonToken.ArrayStart) depth++;
            else if (reader.Token == JsonToken.ObjectEnd || reader.Token == JsonToken.ArrayEnd) depth--;
        } while (depth > 0);
    }

    /// <summary>
    /// Called with the reader on the key, so the first Read moves onto its value. A value that is
    /// not an object returns null with only that one token consumed. result_code and result_msg
    /// become "" for a JSON null.
    /// </summary>
    public static PP_UserInfo parserToUserInfo(LitJson.JsonReader reader)
    {
        reader.Read();
        if (reader.Token == JsonToken.ObjectStart)
        {
            PP_UserInfo _userInfo = new PP_UserInfo();

            while (reader.Read())
            {
                if (reader.Token == JsonToken.ObjectEnd)
                    break;
                if (reader.Token != JsonToken.PropertyName)
                    break;

                if (reader.Value.Equals("error_params"))
                {
                    // Consumes the whole error_params value, including a nested object or array.
                    skipValue(reader);
                }
                else if (reader.Value.Equals("result_code"))
                {
                    reader.Read();
                    _userInfo.result_code = reader.Value != null ? reader.Value.ToString() : "";
                }
                else if (reader.Value.Equals("result_msg"))
                {
                    reader.Read();
                    _userInfo.result_msg = reader.Value != null ? reader.Value.ToString() : "";
                }
                else
                    reader.Read();
            }
            return _userInfo;
        }
        return null;
    }
}
