/*
 * Reads a virtual-currency shop row. After the base reader fills the shared fields, one 32-bit
 * integer follows: the recharge amount.
 */
using UnityEngine;

namespace CommonVariables
{
	public class ShopItemRow_VCash : Common_ShopItemRow
	{
		#region FIELD/PROPERTY
		
		public enum EField
		{
			VCASH_RECHARGE = 0 + (int) CommonVariables.Common_ShopItemRow.ECommonField.MAX_CommonField,	// VCASH 충전량
			MAX_FIELD
		}
		
		public int VCash_recharge;
		
		#endregion
		
		public ShopItemRow_VCash() : base() {}
		
		public override int ReadTelrevioFile(ref System.IO.BinaryReader reader)
		{
			int readRet = base.ReadTelrevioFile(ref reader);
			if(readRet != (int) Common_ShopItemRow.EReadResultCode.success)
				return readRet;
			
			// Read directly after the shared fields, since the stream carries no field markers.
			this.VCash_recharge		= reader.ReadInt32();	// VCASH_RECHARGE
			
			return (int) Common_ShopItemRow.EReadResultCode.success;
		}
	}
}
