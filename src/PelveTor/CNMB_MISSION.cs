/*
 * Loads the mission table from a binary stream into CMISSION rows. Open_File checks the header
 * text and both version numbers from global, skips a length-prefixed name and reads a row count.
 * It then reads eighteen fields per row, and the slot number decides the type: int, the one
 * double, or a length-prefixed UTF-8 string. ResetGoal later clears Goal on every loaded row.
 */
using CommonVariables;
using System.IO;
using UnityEngine;

namespace PelveTor
{
	public sealed class CNMB_MISSION : CNMB
	{
		public CNMB_MISSION()
		{
			this.m_nFieldCount = 18;
			this.m_eFileType = ENUM_FILETYPE.EFT_MISSION;
		}

		public void ResetGoal()
		{
			// Each element is cast to CMISSION, so a row of any other type would throw
			// InvalidCastException.
			foreach (CMISSION cmission in this.m_Container)
			{
				cmission.Goal = 0;
			}
		}

		public override bool Open_File(BinaryReader reader)
		{
			if (reader == null)
			{
				Debug.LogError("Open_File - Invalid reader");
				return false;
			}
			if (this.m_Container != null)
			{
				this.m_Container.Clear();
			}
			// The characters are decoded with the reader's own encoding; a mismatch returns false
			// before any row is added, so the list stays empty.
			string header = new string(reader.ReadChars(global.g_sHeaderString.Length));
			if (header != global.g_sHeaderString)
			{
				Debug.LogError("Not a valid TELREVIO file. check header string!");
				return false;
			}
			int version1 = (int)reader.ReadInt32();
			int version2 = (int)reader.ReadInt32();
			if (version1 != global.g_nVersion1 || version2 != global.g_nVersion2)
			{
				Debug.LogError("Not match version. Check version!");
				return false;
			}
			// The name is decoded and discarded; its bytes only need to be skipped.
			byte nameLength = reader.ReadByte();
			global.utf_8.GetString(reader.ReadBytes((int)nameLength));
			int rowCount = (int)reader.ReadInt32();
			try
			{
				for (int i = 0; i < rowCount; i++)
				{
					CMISSION cmission = null;
					// CDATA.Dispose only suppresses finalization, so the row can still be used
					// after this block.
					using (cmission = new CMISSION())
					{
						if (cmission == null)
						{
							Debug.LogError("Failed to create MISSION!!");
							return false;
						}
					}
					byte length = 0;
					int longLength = 0;
					string text = string.Empty;
					// m_nFieldCount is 18, so field runs from 0 to 17 and fits in a byte.
					for (byte field = 0; field < this.m_nFieldCount; field += 1)
					{
						switch (field)
						{
						case 0:
							cmission.Goal = (int)reader.ReadInt32();
							break;
						case 1:
							cmission.Id = (int)reader.ReadInt32();
							break;
						case 4:
							cmission.DataCreateValue = (int)reader.ReadInt32();
							break;
						case 5:
							cmission.DataPercent = (int)reader.ReadInt32();
							break;
						case 7:
							cmission.DataType = (int)reader.ReadInt32();
							break;
						case 8:
							cmission.DataValue = reader.ReadDouble();
							break;
						case 10:
							cmission.DataSucessitemFirst = (int)reader.ReadInt32();
							break;
						case 11:
							cmission.DataSucessitemRetry = (int)reader.ReadInt32();
							break;
						case 12:
							cmission.DataSucesssFirst = (int)reader.ReadInt32();
							break;
						case 13:
							cmission.DataSucesssRetry = (int)reader.ReadInt32();
							break;
						case 16:
							cmission.DataStaminaCost = (int)reader.ReadInt32();
							break;
						case 17:
							cmission.DataIcon = (int)reader.ReadInt32();
							break;
						default:
							// A string slot starts with a length byte. A value of 128 means a
							// 32-bit length follows: 128 then 300 reads 300 bytes, while 5 reads 5
							// bytes directly.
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
							break;
						}
						// The int and double slots leave text unchanged, but none of them appears
						// here, so only freshly read strings are stored.
						switch (field)
						{
						case 2:
							cmission.DataEvent = text;
							break;
						case 3:
							cmission.DataCreate = text;
							break;
						case 6:
							cmission.DataMode = text;
							break;
						case 9:
							cmission.DataUpdown = text;
							break;
						case 14:
							cmission.DataAthnat = text;
							break;
						case 15:
							cmission.DescKorean = text;
							break;
						}
					}
					this.m_Container.Add(cmission);
				}
			}
			catch (EndOfStreamException)
			{
			}
			// A stream that ends early is not treated as an error: rows completed so far stay in
			// the list and the result is still true, while a row cut off partway is not added.
			return true;
		}

		public int start_num = 1000;
	}
}
