/*
 * Reads a consumable shop row. The base reader fills the shared fields first, then four fields
 * specific to this kind follow in the binary stream. A Recommend_yn of "Y" marks the row as
 * recommended.
 */
using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_Consume : Common_ShopItemRow
	{
		#region FIELD/PROPERTY
		
		public enum EField
		{
			RECOMMEND_YN = 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// 추천 여부
			PRODUCT_AMOUNT,	// 구매 수량
			ADD_TARGET_TYPE,	// 추가 대상 종류
			ADD_EXP_CNT,		// 추가 EXP 수량
			MAX_FIELD
		}
		
		public string Recommend_yn;
		public int Product_Amount;
		public string Add_target_type;
		public int Add_exp_cnt;

		#endregion
		
		public ShopItemRow_Consume() : base() {}
		
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			// The base read must run first because it consumes the shared fields from the stream.
			// If it fails, nothing more is read and its code is returned as is.
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;
			
			this.Recommend_yn		= ReadString(ref reader);	// RECOMMEND_YN
			this.Product_Amount		= reader.ReadInt32();	// PRODUCT_AMOUNT
			this.Add_target_type	= ReadString(ref reader);	// ADD_TARGET_TYPE
			this.Add_exp_cnt		= reader.ReadInt32();	// ADD_EXP_CNT
			
			return (int) Common_ShopItemRow.EReadResultCode.success;
		}
		
		public override bool IsRecommend()
		{
			if(this.Recommend_yn == "Y")
				return true;
			
			else if(this.Recommend_yn == "N")
				return false;

			return false;
		}
	}
}
