/*
 * Shop item loader and view for the character table. It sets the class name the file must carry,
 * creates ShopItemRow_Character rows for the base loader, and draws each row as the common columns
 * followed by the character columns.
 */
using CommonVariables;
using UnityEngine;

namespace PelveTor
{
	public sealed class CXLSX_ShopItemRow_Character : CXLSX_Common_ShopItemRow
	{
		/// <summary>
		/// ClassName must match the name written in the file, or Open_File rejects it; the field
		/// count of 29 is copied into m_nFieldCount.
		/// </summary>
		public CXLSX_ShopItemRow_Character()
		{
			this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_CHARACTER;
			this.ClassName = "ShopItemRow_Character";
			this.ShopItemFieldCount = 29;
			this.m_nFieldCount = this.ShopItemFieldCount;
		}

		public override void Draw_Data(Common_ShopItemRow shopItemRow)
		{
			// Every column of one row, the common ones included, goes on a single horizontal line
			// that EndHorizontal closes at the end.
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			base.Draw_Data(shopItemRow);
			// Rows come from AllocateShopItemRow, so after Open_File each element is a
			// ShopItemRow_Character; any other type would throw InvalidCastException here.
			ShopItemRow_Character shopItemRow_Character = (ShopItemRow_Character)shopItemRow;
			// Each stat is shown as a value and max pair, 40 pixels wide each, for Str, Bal, Agi,
			// Acc, Flx and Mnd, followed by Stamina_max.
			GUILayout.TextField(shopItemRow_Character.Str.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Str_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Bal.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Bal_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Agi.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Agi_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Acc.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Acc_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Flx.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Flx_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Mnd.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Mnd_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Stamina_max.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			// Gender and Chr_name are strings shown at 60 pixels; the face, hair and make-up ids
			// are ints shown at 40.
			GUILayout.TextField(shopItemRow_Character.Gender, new GUILayoutOption[]
			{
				GUILayout.Width(60f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Face_id.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Hair_id.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Make_up_id.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Chr_name, new GUILayoutOption[]
			{
				GUILayout.Width(60f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow_Character.Local_cd, new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.EndHorizontal();
		}

		protected override Common_ShopItemRow AllocateShopItemRow()
		{
			// The base Open_File calls this once per record, before the row reads its own fields.
			return new ShopItemRow_Character();
		}
	}
}
