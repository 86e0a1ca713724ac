/*
 * Shared loader and debug view for the shop item tables. Open_TELREVIOFile decrypts a byte array
 * and checks the two version numbers. It then hands the reader to Open_File, which checks the
 * stored class name against ClassName and builds one row per record through the subclass's
 * AllocateShopItemRow and each row's ReadTelrevioFile. GUI_Draw_Data passes every loaded row to
 * Draw_Data, which subclasses extend with their own columns.
 */
using CommonVariables;
using System;
using System.IO;
using UnityEngine;

namespace PelveTor
{
	public abstract class CXLSX_Common_ShopItemRow : CNMB
	{
		protected CXLSX_Common_ShopItemRow()
		{
		}

		/// <summary>
		/// Factory that each subclass supplies, so Open_File creates the row type that matches its
		/// table.
		/// </summary>
		protected abstract Common_ShopItemRow AllocateShopItemRow();

		public override void GUI_Draw_Data()
		{
			foreach (Common_ShopItemRow shopItemRow in this.m_Container)
			{
				this.Draw_Data(shopItemRow);
			}
		}

		/// <summary>
		/// Draws the nine columns every shop row has, at fixed widths and a height of 20. The
		/// TextField results are not stored, so the values are only shown. It opens no horizontal
		/// group itself, so callers wrap it.
		/// </summary>
		public virtual void Draw_Data(Common_ShopItemRow shopItemRow)
		{
			GUILayout.TextField(shopItemRow.Item_key_id.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Local_name, new GUILayoutOption[]
			{
				GUILayout.Width(80f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Currency_type, new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Price_org.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.PP_id.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(40f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Inapp_id, new GUILayoutOption[]
			{
				GUILayout.Width(240f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Display_yn, new GUILayoutOption[]
			{
				GUILayout.Width(20f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.List_order.ToString(), new GUILayoutOption[]
			{
				GUILayout.Width(30f),
				GUILayout.Height(20f)
			});
			GUILayout.TextField(shopItemRow.Res_name, new GUILayoutOption[]
			{
				GUILayout.Width(150f),
				GUILayout.Height(20f)
			});
		}

		public bool Open_TELREVIOFile(byte[] bytes)
		{
			// Unlike the CNMB loaders, this stream has no header text: the two version ints come
			// first, followed directly by the name that Open_File reads.
			MemoryStream input = Olympic_ShopItem_DES.Instance.Decrypt(bytes);
			bool result;
			using (BinaryReader binaryReader = new BinaryReader(input, System.Text.Encoding.UTF8))
			{
				int version1 = (int)binaryReader.ReadInt32();
				int version2 = (int)binaryReader.ReadInt32();
				if (version1 != global.g_nVersion1 || version2 != global.g_nVersion2)
				{
					Debug.LogError("Open_TELREVIOFile - Not match version. Check version!!");
					result = false;
				}
				else
				{
					bool opened = this.Open_File(binaryReader);
					binaryReader.Close();
					result = opened;
				}
			}
			return result;
		}

		public override bool Open_File(BinaryReader reader)
		{
			if (reader == null)
			{
				Debug.LogError(this.ClassName + " - Open_File() - Invalid reader");
				return false;
			}
			if (this.m_Container != null)
			{
				this.m_Container.Clear();
			}
			byte nameLength = reader.ReadByte();
			string text = global.utf_8.GetString(reader.ReadBytes((int)nameLength));
			// The name stored in the file must equal ClassName, which each subclass sets, so a
			// file for another table is rejected before any row is read.
			if (!text.Equals(this.ClassName))
			{
				Debug.LogError(this.ClassName + " - Open_File() - Class ERROR - / open_ClassName : " + text);
				return false;
			}
			int rowCount = (int)reader.ReadInt32();
			for (int i = 0; i < rowCount; i++)
			{
				Common_ShopItemRow common_ShopItemRow = this.AllocateShopItemRow();
				// A nonzero code stops loading and returns false, and rows read before it stay in
				// the list. There is no EndOfStreamException handler here, so a short stream
				// throws to the caller.
				int errorCode = common_ShopItemRow.ReadTelrevioFile(ref reader);
				if (errorCode != 0)
				{
					Debug.LogError(string.Concat(new object[]
					{
						this.ClassName,
						" - ReadTelrevioFile() - ERROR Code : ",
						errorCode,
						" / Cnt : ",
						i
					}));
					return false;
				}
				this.m_Container.Add(common_ShopItemRow);
			}
			return true;
		}

		public int ShopItemFieldCount;

		public string ClassName = "Common_ShopItemRow";
	}
}
