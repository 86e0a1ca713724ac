/*
 * Reads a game-open shop row. After the shared fields, three length-prefixed strings are read in
 * the order EField lists them. IsRecommend reports true only when the flag is exactly "Y".
 */
using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_GameOpen : Common_ShopItemRow
	{
		#region FIELD/PROPERTY
		
		public enum EField
		{
			RECOMMEND_YN	= 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// 추천 여부
			GAME_OPEN_TYPE,	// 게임 오픈 종류
			OPEN_GAME,		// 오픈 게임
			MAX_FIELD
		}
		
		public string Recommend_yn;
		public string Game_open_type;
		public string Open_game;
		
		#endregion
		
		public ShopItemRow_GameOpen() : base() {}
		
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			// A non-success base code, such as er_existing for a row whose key is already set, is
			// passed straight back with no further reads.
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;
			
			this.Recommend_yn	= ReadString(ref reader);	// RECOMMEND_YN
			this.Game_open_type	= ReadString(ref reader);	// GAME_OPEN_TYPE
			this.Open_game		= ReadString(ref reader);	// OPEN_GAME
			
			return (int) Common_ShopItemRow.EReadResultCode.success;
		}
		
		/// <summary>
		/// Any value other than "Y", including null or "N", yields false.
		/// </summary>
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
