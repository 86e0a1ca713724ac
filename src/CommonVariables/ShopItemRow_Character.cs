using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_Character : Common_ShopItemRow
	{
		#region FIELD/PROPERTY

		/// <summary>
		/// Numbering continues from MAX_CommonField (10): STR is 10, LOCAL_CD is 28 and MAX_FIELD
		/// is 29.
		/// </summary>
		public enum EField
		{
			STR			= 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// STR 증량치
			STR_MAX,		// STR 증량 한계
			BAL,			// BAL 증량치
			BAL_MAX,		// BAL 증량 한계
			AGI,			// AGI 증량치
			AGI_MAX,		// AGI 증량 한계
			ACC,			// ACC 증량치
			ACC_MAX,		// ACC 증량 한계
			FLX,			// FLX 증량치
			FLX_MAX,		// FLX 증량 한계
			MND,			// MND 증량치
			MND_MAX,		// MND 증량 한계
			STAMINA_MAX,	// 스테미너 증량 한계
			GENDER,		// 성별
			FACE_ID,		// 얼굴 타입
			HAIR_ID,		// 머리 타입
			MAKE_UP_ID,	// 화장 타입
			CHR_NAME,		// 캐릭터 이름 CSV ID
			LOCAL_CD,		// 지역 CSV ID
			MAX_FIELD
		}
		
		public int Str;
		public int Str_max;
		public int Bal;
		public int Bal_max;
		public int Agi;
		public int Agi_max;
		public int Acc;
		public int Acc_max;
		public int Flx;
		public int Flx_max;
		public int Mnd;
		public int Mnd_max;
		public int Stamina_max;
		
		public string Gender;
		public int Face_id;
		public int Hair_id;
		public int Make_up_id;
		public string Chr_name;
		public string Local_cd;

		#endregion

		public int		ChrChoiceIndex;		// 캐릭터 이름 선택 인덱스 [ C# DataTable UI_DisplayRandom 값 ]
		public string[]	ChrNameList;		// 캐릭터 이름 CSV ID 실제 DATA [ 랜덤 이름 확인 ]
		public string[]	LocalCDList;		// 지역 CSV ID 실제 DATA [ 랜덤 이름 확인 ]

		public ShopItemRow_Character() : base() {}

		/// <summary>
		/// After the common block come the stat value/max pairs, then stamina, gender, appearance
		/// ids and the two name fields. This order must match the file, since every field is read
		/// positionally.
		/// </summary>
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;

			this.Str				= reader.ReadInt32();	// STR
			this.Str_max			= reader.ReadInt32();	// STR_MAX
			this.Bal				= reader.ReadInt32();	// BAL
			this.Bal_max			= reader.ReadInt32();	// BAL_MAX
			this.Agi				= reader.ReadInt32();	// AGI
			this.Agi_max			= reader.ReadInt32();	// AGI_MAX
			this.Acc				= reader.ReadInt32();	// ACC
			this.Acc_max			= reader.ReadInt32();	// ACC_MAX
			this.Flx				= reader.ReadInt32();	// FLX
			this.Flx_max			= reader.ReadInt32();	// FLX_MAX
			this.Mnd				= reader.ReadInt32();	// MND
			this.Mnd_max			= reader.ReadInt32();	// MND_MAX
			this.Stamina_max		= reader.ReadInt32();	// STAMINA_MAX
			
			this.Gender			= ReadString(ref reader);	// GENDER
			this.Face_id			= reader.ReadInt32();	// FACE_ID
			this.Hair_id			= reader.ReadInt32();	// HAIR_ID
			this.Make_up_id		= reader.ReadInt32();	// MAKE_UP_ID
			this.Chr_name			= ReadString(ref reader);	// CHR_NAME
			this.Local_cd			= ReadString(ref reader);	// LOCAL_CD

			ChrNameSplit();

			return (int) Common_ShopItemRow.EReadResultCode.success;
		}

		/// <summary>
		/// Splits Chr_name and Local_cd on '|' into lists that are meant to run in parallel. "A|B"
		/// with "X|Y" gives two entries each. An empty or null field leaves its list null and
		/// counts as 0. A count mismatch is only logged, and the read still succeeds.
		/// </summary>
		protected void ChrNameSplit()
		{
			this.ChrChoiceIndex		= 0;		// 이름 설정 시 각 랜덤 인덱스를 맞춰 줄 것 이름 = CompanyName(S) + FamilyName + GivenName(S)
			this.ChrNameList		= null;
			this.LocalCDList		= null;
			
			if (this.Chr_name != null && this.Chr_name.Length > 0)
			{
				this.ChrNameList		= this.Chr_name.Split(new char[]{'|'});
			}

			if (this.Local_cd != null && this.Local_cd.Length > 0)
			{
				this.LocalCDList		= this.Local_cd.Split(new char[]{'|'});
			}

			int nameCount			= (this.ChrNameList != null) ? this.ChrNameList.Length : 0;
			int localCount			= (this.LocalCDList != null) ? this.LocalCDList.Length : 0;

			if(nameCount != localCount)
				UnityEngine.Debug.LogError("ShopItemRow_Character - ChrNameSplit() - ERROR - [ Chr_name != Local_cd ]");
		}
	}
}
