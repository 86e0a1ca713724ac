/*
 * Provides a forward-only JSON reader on top of LitJson's JsonReader. Every helper consumes tokens
 * as it checks them, so callers must call the helpers in the same order as the JSON layout. The
 * structural helpers throw JsonException on a layout mismatch. The name-matched getters compare
 * the current property name and take the value through Util_Network. PPRequestFindParser uses
 * these helpers to find a "UserInfo" object and scan it for a single property, returning a default
 * when that property is absent.
 */
using System;
using UnityEngine;

//------------------------------------------------------------------------------------
// JSON 파서
//------------------------------------------------------------------------------------
public class PPParserJson : LitJson.JsonReader
{
	public PPParserJson(string jsonText) : base(jsonText)
	{
	}

	/// <summary>
	/// Expects "{" followed by a property name and leaves the reader on that name. Anything else
	/// throws.
	/// </summary>
	public bool PropertyStart()
	{
		Read();
		if(Token == LitJson.JsonToken.ObjectStart)
		{
			Read();
			if(Token == LitJson.JsonToken.PropertyName)
			{
				return true;
			}
		}
		throw new LitJson.JsonException();
	}

	// 오브젝트 시작
	public bool ObjectStart(string propertyName)
	{
		// Matches only when the first property of the object is propertyName and its value is an
		// object. Any other layout throws.
		Read();
		if(Token == LitJson.JsonToken.ObjectStart)
		{
			Read();
			if(Token == LitJson.JsonToken.PropertyName)
			{
				if(Value.Equals(propertyName))
				{
					Read();
					if(Token == LitJson.JsonToken.ObjectStart)
					{
						return true;
					}
				}
			}
		}
		throw new LitJson.JsonException();
	}

	// 오브젝트 시작
	public bool FindObjectStart(string propertyName)
	{
		// Depth counter for the objects seen so far. The search ends with false once the outer
		// object closes.
		int startObjectIndex = 0;

		Read();
		if(Token != LitJson.JsonToken.ObjectStart)
		{
			throw new LitJson.JsonException();
		}

		startObjectIndex++;
		while(true)
		{
			Read();
			if(Token == LitJson.JsonToken.PropertyName)
			{
				// The name is matched at any depth, not only in the outermost object. A match
				// whose value is not an object throws.
				if(Value.Equals(propertyName))
				{
					Read();
					if(Token == LitJson.JsonToken.ObjectStart)
					{
						return true;
					}
					throw new LitJson.JsonException();
				}
				// Consumes the value of a non-matching property. If that value opens an object,
				// the check below counts it.
				Read();
			}

			if(Token == LitJson.JsonToken.ObjectStart)
			{
				startObjectIndex++;
			}
			else if(Token == LitJson.JsonToken.ObjectEnd)
			{
				startObjectIndex--;
				// Example: for {"a":{"b":1}}, depth goes 1, 2, back to 1 and then 0, so the search
				// returns false.
				if(startObjectIndex <= 0)
					return false;
			}
		}
	}

	// 오브젝트 종료
	public bool ObjectEnd()
	{
		// The token is consumed even when it is not ObjectEnd, so the caller continues from the
		// next token.
		Read();
		if(Token == LitJson.JsonToken.ObjectEnd)
		{
			return true;
		}
		return false;
	}

	// 배열 시작
	public bool ArrayStart(string propertyName)
	{
		// Same layout check as ObjectStart, but the value must be an array.
		Read();
		if(Token == LitJson.JsonToken.ObjectStart)
		{
			Read();
			if(Token == LitJson.JsonToken.PropertyName)
			{
				if(Value.Equals(propertyName))
				{
					Read();
					if(Token == LitJson.JsonToken.ArrayStart)
					{
						return true;
					}
				}
			}
		}
		throw new LitJson.JsonException();
	}

	// 배열 종료
	public bool ArrayEnd()
	{
		Read();
		if(Token == LitJson.JsonToken.ArrayEnd)
		{
			return true;
		}
		return false;
	}

    public bool IsValueEquals(string compareValue)
    {
        return(Value.Equals(compareValue));
    }

	// string 값 추출
	public string GetValueString()
	{
		return Util_Network.Get_String(this);
	}
	
    // string 값 추출
	public bool GetValueString(string compareValue, ref string refString)
	{
	   // Reads a value only when the current property name matches. Otherwise the reader is left
	   // where it was.
	   if(Value.Equals(compareValue))
	   {
		  refString = Util_Network.Get_String(this);
          return true;
       }
       return false;	
	}

	// long 값 추출
	public long GetValueLong()
	{
		return Util_Network.Get_long(this);
	}
	
	// long 값 추출
	public bool GetValueLong(string compareValue, ref long refLong)
	{
		if(Value.Equals(compareValue))
		{
			refLong = Util_Network.Get_long(this);
		    return true;
        }
		return false;
    }

	// int 값 추출
	public int GetValueInt()
	{
		return Util_Network.Get_int(this);
	}
	
    // int 값 추출
	public bool GetValueInt(string compareValue, ref int refInt)
	{
		if(Value.Equals(compareValue))
		{
		    refInt = Util_Network.Get_int(this);
		    return true;
        }

		return false;
    }

	// float 값 추출
	public float GetValueFloat()
	{
		return Util_Network.Get_float(this);
	}
	
	// float 값 추출
	public bool GetValueFloat(string compareValue, ref float refFloat)
	{
		if(Value.Equals(compareValue))
		{
			refFloat = Util_Network.Get_float(this);
	    	return true;
        }
		return false;
	}

	// Bool 값 추출
	public bool GetValueBool()
	{
		return Util_Network.Get_Bool(this);
	}
	
	// Bool 값 추출
	public bool GetValueBool(string compareValue, ref bool refBool)
	{
		if(Value.Equals(compareValue))
		{
			refBool = Util_Network.Get_Bool(this);
		    return true;
        }
		return false;
	}

}

/// <summary>
/// Both lookups fall back to their default string when the payload has no "UserInfo" object or no
/// matching field in it.
/// </summary>
public class PPRequestFindParser
{
	public PPRequestFindParser()
    {
	
    }
	
	
	public static string failedToPPRequestCode(string msg)
	{	
		string result_code = "0";
		
		PPParserJson parser = new PPParserJson(msg);
		
		if(parser.FindObjectStart("UserInfo"))
		{
			while(true)
			{
				// Each pass reads one token. A property name is either the target, which is read
				// and ends the loop, or skipped together with its value by Read. The loop assumes
				// UserInfo holds only flat name–value pairs.
				if(parser.ObjectEnd()) break;
				if(parser.GetValueString("result_code", ref result_code)) break;
				parser.Read();
			}
		}
		parser = null;
		return result_code;
	}

	/// <summary>
	/// Same scan as failedToPPRequestCode, but for "result_msg".
	/// </summary>
	public static string failedToPPRequest(string msg)
	{
		string result_msg = "find error message failed";

		PPParserJson parser = new PPParserJson(msg);

		if(parser.FindObjectStart("UserInfo"))
		{
			while(true)
			{
				if(parser.ObjectEnd()) break;
				if(parser.GetValueString("result_msg", ref result_msg)) break;
				parser.Read();
			}
		}
		parser = null;
		return result_msg;
	}
}
