/*
 * Reads a stamina shop row. The base class reads the shared fields, then one 32-bit integer
 * follows and is stored as the stamina increase.
 */
using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_Stamina : Common_ShopItemRow
	{
		#region FIELD/PROPERTY
		
		public enum EField
		{
			ADD_STAMINA_CNT = 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// 스테미너 단위 증가량
			MAX_FIELD
		}
		
		public int Add_stamina_cnt;
		
		#endregion
		
		public ShopItemRow_Stamina() : base() {}
		
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;
			
			// This value is read right after the last shared field, so the stream layout must
			// match that order exactly.
			this.Add_stamina_cnt	= reader.ReadInt32();	// ADD_STAMINA_CNT
			
			return (int) Common_ShopItemRow.EReadResultCode.success;
		}
	}
}
