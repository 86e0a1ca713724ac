/*
 * Loads rows of two strings into CNGWORD objects, after the same header, version and name checks
 * as the mission loader, followed by a row count.
 */
using CommonVariables;
using System.IO;

namespace PelveTor
{
	public sealed class CNMB_NGWORD : CNMB
	{
		public CNMB_NGWORD()
		{
			this.m_nFieldCount = 2;
			this.m_eFileType = ENUM_FILETYPE.EFT_NGWORD;
		}

		public override bool Open_File(BinaryReader reader)
		{
			if (reader == null)
			{
				return false;
			}
			if (this.m_Container != null)
			{
				this.m_Container.Clear();
			}
			string header = new string(reader.ReadChars(global.g_sHeaderString.Length));
			if (header != global.g_sHeaderString)
			{
				UnityEngine.Debug.LogError("Not a valid TELREVIO file. check header string!");
				return false;
			}
			int version1 = (int)reader.ReadInt32();
			int version2 = (int)reader.ReadInt32();
			if (version1 != global.g_nVersion1 || version2 != global.g_nVersion2)
			{
				UnityEngine.Debug.LogError("Not match version. Check version!");
				return false;
			}
			byte nameLength = reader.ReadByte();
			global.utf_8.GetString(reader.ReadBytes((int)nameLength));
			// rowCount comes straight from the file; a count of zero leaves the list empty and
			// still returns true.
			int rowCount = (int)reader.ReadInt32();
			try
			{
				CNGWORD cngword = null;
				for (int i = 0; i < rowCount; i++)
				{
					using (cngword = new CNGWORD())
					{
						if (cngword == null)
						{
							return false;
						}
					}
					byte length = 0;
					int longLength = 0;
					string text = string.Empty;
					for (byte field = 0; field < this.m_nFieldCount; field += 1)
					{
						// Both fields use the same prefix: one length byte, or 128 followed by a
						// 32-bit length, and then that many UTF-8 bytes.
						length = reader.ReadByte();
						if (length == 128)
						{
							longLength = (int)reader.ReadInt32();
							text = global.utf_8.GetString(reader.ReadBytes(longLength));
						}
						else
						{
							text = global.utf_8.GetString(reader.ReadBytes((int)length));
						}
						// Field 0 goes to Korean and field 1 to English, always in that order.
						switch (field)
						{
						case 0:
							cngword.Korean = text;
							break;
						case 1:
							cngword.English = text;
							break;
						}
					}
					this.m_Container.Add(cngword);
				}
			}
			catch (EndOfStreamException)
			{
			}
			// If the stream ends early, the rows already added are kept and the method still
			// returns true.
			return true;
		}
	}
}
