using UnityEngine;

namespace CommonVariables
{
	/// <summary>
	/// Common shop item row.
	/// NOTE!!! - If you making a new class derived from 'Common_ShopItemRow'
	///		      do not forget to add a new item in 'ShopManager' 'TelrevioFilesList'과 'ShopItemParser'
	/// </summary>
	public abstract class Common_ShopItemRow : CDATA
	{
		/// <summary>
		/// Column indices of the common part of a row. Index 1 has no entry, so LOCAL_NAME is 2 and
		/// MAX_CommonField is 10. Subclass fields number on from 10.
		/// </summary>
		public enum ECommonField
		{
			KEY_ID = 0,
			LOCAL_NAME = 2,
			CURRENCY_TYPE,
			PRICE_ORG,
			PP_ID,
			INAPP_ID,
			DISPLAY_YN,
			LIST_ORDER,
			RES_NAME,
			MAX_CommonField
		}
		
		/// <summary>
		/// The codes after er_existing count up from -100, so er_null_key_id is -99 and
		/// er_common_write_field is -96.
		/// </summary>
		public enum EReadResultCode
		{
			success = 0,			// 성공
			er_existing = -100,		// 이미 존재함 (실패)
			er_null_key_id,			// 키가 CDATA_MaxData.MinID 보다 작음 (실패)
			er_currency_type,		// currency_type 받아오지 못함 (실패)
			er_common_read_field,	// 필드 읽기 오류. SeekReadOrg.cs 에 구조 맞는지 체크할 것.
			er_common_write_field,
		}
		
		public int Item_key_id;
		public string Local_name;
		public string Currency_type;
		public float Price_org;
		public int PP_id;
		public string Inapp_id;
		public string Display_yn;
		public int List_order;
		public string Res_name;
		public string NameKey;
		public string ExplainKey;

		public Common_ShopItemRow() : base() { Item_key_id = 0; }

		/// <summary>
		/// Reads one record in the exact binary order below, and subclasses read their own fields
		/// right after it, so this order must match the file. Returns er_existing without reading
		/// when Item_key_id is already nonzero, so an instance is filled only once.
		/// </summary>
		public virtual int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			// check already exist
			if (Item_key_id != 0)
				return (int) EReadResultCode.er_existing;
			
			this.Item_key_id		= reader.ReadInt32();	// KEY_ID
			this.Local_name			= ReadString(ref reader);	// LOCAL_NAME
			this.Currency_type		= ReadString(ref reader);	// CURRENCY_TYPE
			this.Price_org			= reader.ReadSingle();	// PRICE_ORG
			this.PP_id				= reader.ReadInt32();	// PP_ID
			this.Inapp_id			= ReadString(ref reader);	// INAPP_ID
			this.Display_yn			= ReadString(ref reader);	// DISPLAY_YN
			this.List_order			= reader.ReadInt32();	// LIST_ORDER
			this.Res_name			= ReadString(ref reader);	// RES_NAME
			
			LocalLanguageSplit();
			
			return (int) EReadResultCode.success;
		}
		
		public virtual bool IsRecommend()
		{
			return false;
		}
		
		public virtual bool IsBasicItem()
		{
			return false;
		}
		
		/// <summary>
		/// Read string data from reader.
		/// </summary>
		/// <param name="reader">
		/// System.IO.BinaryReader
		/// </param>
		protected string ReadString(ref System.IO.BinaryReader reader)
		{
			// A string is a 4-byte little-endian length followed by that many bytes, decoded with
			// @global.utf_8. ReadBytes returns fewer bytes, without throwing, if the stream ends
			// early.
			int	string_length	= reader.ReadInt32();
			return @global.utf_8.GetString(reader.ReadBytes(string_length));
		}
		
		/// <summary>
		/// Write string data to writer.
		/// </summary>
		/// <param name="writer">
		/// System.IO.BinaryWriter
		/// </param>
		/// <param name="str">
		/// A <see cref="System.String"/> to write
		/// </param>
		protected void WriteString(ref System.IO.BinaryWriter writer, string str)
		{
			// Mirror of ReadString: "abc" is written as 03 00 00 00 followed by three bytes. The
			// length counts bytes, not characters.
			byte[]	str_utf8_byte	= @global.utf_8.GetBytes(str);
			writer.Write(str_utf8_byte.Length);
			writer.Write(str_utf8_byte);
		}

		/// <summary>
		/// Localizing Key Spliter (separaor=|)
		/// NameKey			= AAA_NAME
		/// ExplainKey		= AAA_EXPLAIN
		/// </summary>
		protected void LocalLanguageSplit()
		{
			// "A_NAME|A_EXPLAIN|X" gives NameKey A_NAME and ExplainKey A_EXPLAIN, and later parts
			// are dropped. "A_NAME" alone leaves ExplainKey empty.
			NameKey			= string.Empty;
			ExplainKey		= string.Empty;

			if (this.Local_name != null && this.Local_name.Length > 0)
			{
				string[] splits			= this.Local_name.Split(new char[]{'|'});
				
				if(splits.Length >= 2)
				{
					NameKey			= splits[0];
					ExplainKey		= splits[1];
				}
				else
				{
					NameKey			= splits[0];
				}
			}
		}
		
		protected int INT_Parse(string strData)
		{
			// Only an empty string maps to 0. null reaches int.Parse and throws
			// ArgumentNullException, and non-numeric text throws FormatException.
			if(strData == string.Empty)	return 0;
			return int.Parse(strData);
		}
		
		protected float FLOAT_Parse(string strData)
		{
			if(strData == string.Empty)	return 0.0f;
			return float.Parse(strData);
		}
	}
}
