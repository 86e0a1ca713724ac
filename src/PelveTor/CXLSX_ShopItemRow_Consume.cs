/*
 * Shop item loader and view for the consume table, with class name ShopItemRow_Consume and 14
 * fields. Rows are created as ShopItemRow_Consume and drawn with four extra columns after the
 * common ones.
 */
using CommonVariables;
using UnityEngine;

namespace PelveTor
{
	public sealed class CXLSX_ShopItemRow_Consume : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Consume()
		{
			this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_CONSUME;
			this.ClassName = "ShopItemRow_Consume";
			this.ShopItemFieldCount = 14;
			this.m_nFieldCount = this.ShopItemFieldCount;
		}

		public override void Draw_Data(Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			base.Draw_Data(shopItemRow);
			// The cast holds for rows created by AllocateShopItemRow; any other row type throws
			// InvalidCastException.
			ShopItemRow_Consume shopItemRow_Consume = (ShopItemRow_Consume)shopItemRow;
			// Recommend_yn and Add_target_type are strings; Product_Amount and Add_exp_cnt are
			// numbers converted with ToString.
			GUILayout.TextField(shopItemRow_Consume.Recommend_yn, new GUILayoutOption[]
			{
				GUILayout.Width(20f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Consume.Product_Amount.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Consume.Add_target_type, new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Consume.Add_exp_cnt.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.EndHorizontal();
		}

		protected override Common_ShopItemRow AllocateShopItemRow()
		{
			return new ShopItemRow_Consume();
		}
	}
}
