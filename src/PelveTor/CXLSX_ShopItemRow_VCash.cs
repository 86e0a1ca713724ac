/*
 * Shop item loader and view for the VCash table: class name ShopItemRow_VCash, 11 fields, and one
 * extra 60-pixel column, VCash_recharge.
 */
using CommonVariables;
using UnityEngine;

namespace PelveTor
{
	public sealed class CXLSX_ShopItemRow_VCash : CXLSX_Common_ShopItemRow
	{
		/// <summary>
		/// The name must match what the file stores; the field count of 11 is the same as the
		/// stamina table's.
		/// </summary>
		public CXLSX_ShopItemRow_VCash()
		{
			this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_VCASH;
			this.ClassName = "ShopItemRow_VCash";
			this.ShopItemFieldCount = 11;
			this.m_nFieldCount = this.ShopItemFieldCount;
		}

		public override void Draw_Data(Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			base.Draw_Data(shopItemRow);
			ShopItemRow_VCash shopItemRow_VCash = (ShopItemRow_VCash)shopItemRow;
			GUILayout.TextField(shopItemRow_VCash.VCash_recharge.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(60f),
				GUILayout.Height(20f)
			});
			GUILayout.EndHorizontal();
		}

		protected override Common_ShopItemRow AllocateShopItemRow()
		{
			return new ShopItemRow_VCash();
		}
	}
}
