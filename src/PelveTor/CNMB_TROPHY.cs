/*
 * Loads the trophy table into CTROPHY rows after the same header text, version and name checks as
 * the other loaders. Every row is eight 32-bit ints, so each row takes 32 bytes of the stream.
 * ResetGoal clears Goal on every loaded row.
 */
using CommonVariables;
using System.IO;

namespace PelveTor
{
	public sealed class CNMB_TROPHY : CNMB
	{
		public CNMB_TROPHY()
		{
			this.m_nFieldCount = 8;
			this.m_eFileType = ENUM_FILETYPE.EFT_TROPHY;
		}

		public void ResetGoal()
		{
			// Each element is cast to CTROPHY; any other row type would throw
			// InvalidCastException.
			foreach (CTROPHY ctrophy in this.m_Container)
			{
				ctrophy.Goal = 0;
			}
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
			// For example, a count of 3 makes the loop read 96 bytes, 32 per row.
			int rowCount = (int)reader.ReadInt32();
			try
			{
				CTROPHY ctrophy = null;
				for (int i = 0; i < rowCount; i++)
				{
					using (ctrophy = new CTROPHY())
					{
						if (ctrophy == null)
						{
							return false;
						}
					}
					// Fields 0 to 7 go to Goal, Id, Title, Before_desc, After_desc, Pp_id_qa,
					// Pp_id_real and Point, in that order.
					for (byte field = 0; field < this.m_nFieldCount; field += 1)
					{
						switch (field)
						{
						case 0:
							ctrophy.Goal = (int)reader.ReadInt32();
							break;
						case 1:
							ctrophy.Id = (int)reader.ReadInt32();
							break;
						case 2:
							ctrophy.Title = (int)reader.ReadInt32();
							break;
						case 3:
							ctrophy.Before_desc = (int)reader.ReadInt32();
							break;
						case 4:
							ctrophy.After_desc = (int)reader.ReadInt32();
							break;
						case 5:
							ctrophy.Pp_id_qa = (int)reader.ReadInt32();
							break;
						case 6:
							ctrophy.Pp_id_real = (int)reader.ReadInt32();
							break;
						case 7:
							ctrophy.Point = (int)reader.ReadInt32();
							break;
						}
					}
					this.m_Container.Add(ctrophy);
				}
			}
			catch (EndOfStreamException)
			{
			}
			// An EndOfStreamException drops only the partly read row, and the method still returns
			// true.
			return true;
		}
	}
}
