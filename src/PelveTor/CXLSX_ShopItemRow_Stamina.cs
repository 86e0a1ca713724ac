/*
 * Shop item loader and view for the stamina table: class name ShopItemRow_Stamina, 11 fields, and
 * one extra column, Add_stamina_cnt, drawn after the common ones.
 */
using CommonVariables;
using UnityEngine;

namespace PelveTor
{
	public sealed class CXLSX_ShopItemRow_Stamina : CXLSX_Common_ShopItemRow
	{
		public CXLSX_ShopItemRow_Stamina()
		{
			this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_STAMINA;
			this.ClassName = "ShopItemRow_Stamina";
			this.ShopItemFieldCount = 11;
			this.m_nFieldCount = this.ShopItemFieldCount;
		}

		public override void Draw_Data(Common_ShopItemRow shopItemRow)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			base.Draw_Data(shopItemRow);
			// Rows created by AllocateShopItemRow pass this cast; any other type throws
			// InvalidCastException.
			ShopItemRow_Stamina shopItemRow_Stamina = (ShopItemRow_Stamina)shopItemRow;
			GUILayout.TextField(shopItemRow_Stamina.Add_stamina_cnt.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.EndHorizontal();
		}

		protected override Common_ShopItemRow AllocateShopItemRow()
		{
			return new ShopItemRow_Stamina();
		}
	}
}
