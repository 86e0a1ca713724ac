/*
 * Keeps the best-rank table in memory and in an encrypted file. The first use of instance loads
 * it, and Save writes it back. The file holds the two version ints, then the rank array, with DES
 * over the whole file. A file with other version numbers is logged and left unread, so every rank
 * stays 0.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// The save of the best ranks: NewUserData in SaveBestRank.dat under Util.writeablePath, written like
/// GameSaveLoad's file (version numbers, then the ranks, DES over the whole file).
/// </summary>
public class NewSaveLoad
{
	private static NewSaveLoad _instance = null;
	public static NewSaveLoad instance
	{
		get {
			if (_instance == null) {
				_instance = new NewSaveLoad();
				_instance.Load();
			}
			return _instance;
		}
	}

	private NewUserData m_data = new NewUserData();

	private static string FilePath
	{
		get { return Util.writeablePath + "/SaveBestRank.dat"; }
	}

	public NewUserData Get_Data()
	{
		return m_data;
	}

	// Clears the nine events of a slot.
	public void Init_bestRank(int slot)
	{
		// Nine events per slot, matching the 3 * 9 ranks of NewUserData.
		for ( int i = 0 ; i < 9 ; ++i ) {
			m_data.best_rank[Util.Get_ArraySlotIndex(slot, i)] = 0;
		}
	}

	private void Load()
	{
		m_data = new NewUserData();
		if ( !File.Exists(FilePath) ) {
			return;
		}

		MemoryStream memStream = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(FilePath);
		using ( BinaryReader reader = new BinaryReader(memStream) )
		{
			int libVer1 = reader.ReadInt32();
			int libVer2 = reader.ReadInt32();
			if (libVer1 != CommonVariables.global.g_nVersion1 || libVer2 != CommonVariables.global.g_nVersion2) {
				Debug.LogError("NewSaveLoad.Load - Not match version. Check version!!");
				return;
			}
			GameSaveLoad.ReadArray(reader, m_data.best_rank, r => r.ReadInt32());
			reader.Close();
		}
	}

	public void Save()
	{
		using ( MemoryStream memStream = new MemoryStream() )
		{
			using ( BinaryWriter writer = new BinaryWriter(memStream) )
			{
				writer.Write(CommonVariables.global.g_nVersion1);
				writer.Write(CommonVariables.global.g_nVersion2);
				GameSaveLoad.WriteArray(writer, m_data.best_rank, (w, v) => w.Write(v));

				writer.Close();
				// The bytes are taken after the writer is closed, so all it wrote is in the
				// stream; MemoryStream.ToArray still works on a closed stream.
				Olympic_ShopItem_DES.Instance.FileWriterEncrypt(FilePath, memStream.ToArray());
			}
		}
	}
}
