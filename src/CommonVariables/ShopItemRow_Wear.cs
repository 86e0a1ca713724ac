/*
 * Reads a wearable shop row. The base reader fills the shared fields, then these follow in this
 * exact order: the recommend, basic-item, wear type and game group strings, a mesh index, gender,
 * and seven stat integers. IsRecommend and IsBasicItem each report true only for "Y".
 */
using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_Wear : Common_ShopItemRow
	{
		#region FIELD/PROPERTY
		
		public enum EField
		{
			RECOMMEND_YN	= 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// 추천 여부
			BASIC_YN,	// 기본 지급 아이템 여부
			WEAR_TYPE,	// 착용 체크 유형
			WEAR_GAME_GROUP,	// 게임 착용 그룹
			MESH_INDEX,	// 메쉬 인덱스 번호
			GENDER,		// 성별
			STR,			// STR
			BAL,			// BAL
			AGI,			// AGI
			ACC,			// ACC
			FLX,			// FLX
			MND,			// MND
			STAMINA_MAX,	// 스테미너 증량 한계
			MAX_FIELD
		}
		
		public string Recommend_yn;
		public string Basic_yn;
		public string Wear_type;
		public string Wear_Game_group;
		public int Mesh_index;
		public string Gender;
		public int Str;
		public int Bal;
		public int Agi;
		public int Acc;
		public int Flx;
		public int Mnd;
		public int Stamina_max;
		
		#endregion
		
		public ShopItemRow_Wear() : base() {}

		/// <summary>
		/// Resets only the seven stat values to zero; strings, mesh index and the shared fields
		/// keep their values. Because Item_key_id stays nonzero, a later ReadTelrevioFile still
		/// returns er_existing.
		/// </summary>
		public void init()
		{
			this.Str				= 0;
			this.Bal				= 0;
			this.Agi				= 0;
			this.Acc				= 0;
			this.Flx				= 0;
			this.Mnd				= 0;
			this.Stamina_max		= 0;

		}
		
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;

			this.Recommend_yn	= ReadString(ref reader);	// RECOMMEND_YN
			this.Basic_yn		= ReadString(ref reader);	// BASIC_YN
			this.Wear_type		= ReadString(ref reader);	// WEAR_TYPE
			this.Wear_Game_group	= ReadString(ref reader);	// WEAR_GAME_GROUP
			this.Mesh_index		= reader.ReadInt32();	// MESH_INDEX
			this.Gender			= ReadString(ref reader);	// GENDER
			this.Str				= reader.ReadInt32();	// STR
			this.Bal				= reader.ReadInt32();	// BAL
			this.Agi				= reader.ReadInt32();	// AGI
			this.Acc				= reader.ReadInt32();	// ACC
			this.Flx				= reader.ReadInt32();	// FLX
			this.Mnd				= reader.ReadInt32();	// MND
			this.Stamina_max	= reader.ReadInt32();	// STAMINA_MAX
			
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

		/// <summary>
		/// Returns true only when Basic_yn is exactly "Y"; null, "N" or any other text gives false.
		/// </summary>
		public override bool IsBasicItem()
		{
			if(this.Basic_yn == "Y")
				return true;
			
			else if(this.Basic_yn == "N")
				return false;
			
			return false;
		}
	}
}
