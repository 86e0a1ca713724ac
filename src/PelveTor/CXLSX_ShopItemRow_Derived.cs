/*
 * Three sealed handlers derived from CXLSX_Common_ShopItemRow, one each for stat, game-open and
 * wear shop rows. Each constructor fixes the file type, the class name and the field count.
 * AllocateShopItemRow hands the base class a row of the matching concrete type. Draw_Data draws
 * one IMGUI line: the base class draws first inside a horizontal group, then the subtype adds its
 * own columns. Rows passed to Draw_Data must be of the handler's own row type, since each method
 * casts without checking.
 */
namespace PelveTor
{
    using CommonVariables;
    using UnityEngine;

    public sealed class CXLSX_ShopItemRow_Stat : CXLSX_Common_ShopItemRow
    {
        public CXLSX_ShopItemRow_Stat()
        {
            this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_STAT;
            base.ClassName = "ShopItemRow_Stat";
            // ShopItemFieldCount is set before it is copied into m_nFieldCount; with the two lines
            // swapped, m_nFieldCount would take the old value.
            this.ShopItemFieldCount = 14;
            this.m_nFieldCount = this.ShopItemFieldCount;
        }

        public override void Draw_Data(Common_ShopItemRow shopItemRow)
        {
            // Opening the group before base.Draw_Data puts the base columns and the ones below on
            // the same line, and EndHorizontal at the end must pair with this call.
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            base.Draw_Data(shopItemRow);
            // A direct cast, so any other row type throws InvalidCastException here, after the
            // base columns are drawn and before EndHorizontal runs.
            ShopItemRow_Stat row = (ShopItemRow_Stat) shopItemRow;
            // TextField's return value is dropped, so these fields show the row's values and typed
            // edits are not stored back.
            GUILayout.TextField(row.Recommend_yn, new GUILayoutOption[] { GUILayout.Width(20f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Add_target_type, new GUILayoutOption[] { GUILayout.Width(40f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Add_stat_type, new GUILayoutOption[] { GUILayout.Width(40f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Add_stat_cnt.ToString(), new GUILayoutOption[] { GUILayout.Width(40f), GUILayout.Height(20f) });
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Rows created here are ShopItemRow_Stat, the type Draw_Data casts to.
        /// </summary>
        protected override Common_ShopItemRow AllocateShopItemRow()
        {
            ShopItemRow_Stat stat = new ShopItemRow_Stat();
            return stat;
        }
    }

    public sealed class CXLSX_ShopItemRow_GameOpen : CXLSX_Common_ShopItemRow
    {
        public CXLSX_ShopItemRow_GameOpen()
        {
            this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_GAMEOPEN;
            base.ClassName = "ShopItemRow_GameOpen";
            // 13 fields for game-open rows, one fewer than the stat handler's 14.
            this.ShopItemFieldCount = 13;
            this.m_nFieldCount = this.ShopItemFieldCount;
        }

        public override void Draw_Data(Common_ShopItemRow shopItemRow)
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            base.Draw_Data(shopItemRow);
            ShopItemRow_GameOpen row = (ShopItemRow_GameOpen) shopItemRow;
            GUILayout.TextField(row.Recommend_yn, new GUILayoutOption[] { GUILayout.Width(20f), GUILayout.Height(20f) });
            // Game_open_type gets the widest column, 120 pixels.
            GUILayout.TextField(row.Game_open_type, new GUILayoutOption[] { GUILayout.Width(120f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Open_game, new GUILayoutOption[] { GUILayout.Width(50f), GUILayout.Height(20f) });
            GUILayout.EndHorizontal();
        }

        protected override Common_ShopItemRow AllocateShopItemRow()
        {
            ShopItemRow_GameOpen open = new ShopItemRow_GameOpen();
            return open;
        }
    }

    public sealed class CXLSX_ShopItemRow_Wear : CXLSX_Common_ShopItemRow
    {
        public CXLSX_ShopItemRow_Wear()
        {
            this.m_eFileType = ENUM_FILETYPE.EFT_SHOP_WEAR;
            base.ClassName = "ShopItemRow_Wear";
            // 0x17 is 23 fields, the most of the three handlers.
            this.ShopItemFieldCount = 0x17;
            this.m_nFieldCount = this.ShopItemFieldCount;
        }

        public override void Draw_Data(Common_ShopItemRow shopItemRow)
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            base.Draw_Data(shopItemRow);
            ShopItemRow_Wear row = (ShopItemRow_Wear) shopItemRow;
            GUILayout.TextField(row.Recommend_yn, new GUILayoutOption[] { GUILayout.Width(20f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Basic_yn, new GUILayoutOption[] { GUILayout.Width(20f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Wear_type, new GUILayoutOption[] { GUILayout.Width(70f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Wear_Game_group, new GUILayoutOption[] { GUILayout.Width(100f), GUILayout.Height(20f) });
            // Mesh_index and the values from Str to Stamina_max are numbers, turned into text with
            // ToString for 30-pixel fields.
            GUILayout.TextField(row.Mesh_index.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Gender, new GUILayoutOption[] { GUILayout.Width(60f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Str.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Bal.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Agi.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Acc.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Flx.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Mnd.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.TextField(row.Stamina_max.ToString(), new GUILayoutOption[] { GUILayout.Width(30f), GUILayout.Height(20f) });
            GUILayout.EndHorizontal();
        }

        protected override Common_ShopItemRow AllocateShopItemRow()
        {
            ShopItemRow_Wear wear = new ShopItemRow_Wear();
            return wear;
        }
    }
}
