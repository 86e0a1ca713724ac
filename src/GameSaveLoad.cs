/*
 * Keeps one UserData in memory for the game's lifetime and moves it to and from an encrypted file.
 * The first use of instance builds the object and runs Load, which starts from a fresh UserData
 * and fills it field by field from the decrypted bytes. Get_Data hands out that same object, so
 * changes reach disk only when Save runs. Save writes the same fields in the same order, so any
 * field added or moved must change both methods together.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The local save: UserData in SaveGameData.dat under Util.writeablePath, written the way
/// SaveMemberItem.dat is (the two version numbers, the fields, DES over the whole file). Without the
/// file a new game's data is used until the first Save.
/// </summary>
public class GameSaveLoad
{
	private static GameSaveLoad _instance = null;
	public static GameSaveLoad instance
	{
		get {
			// Load runs only here on its own, so the file is read on first access and again only
			// when Load is called directly.
			if (_instance == null) {
				_instance = new GameSaveLoad();
				_instance.Load();
			}
			return _instance;
		}
	}

	private UserData m_data = new UserData();

	private static string FilePath
	{
		get { return Util.writeablePath + "/SaveGameData.dat"; }
	}

	public UserData Get_Data()
	{
		return m_data;
	}

	// Full stamina, no paid stamina, regeneration clock from now.
	public void Init_Stamina(int slot)
	{
		Init_Stamina(slot, UserData.DEFAULT_STAMINA_MAX);
	}

	public void Init_Stamina(int slot, int staminaMax)
	{
		// Current stamina starts equal to the new maximum; none of this is written to disk until
		// Save runs.
		m_data.staminaMax[slot] = staminaMax;
		m_data.stamina[slot] = staminaMax;
		m_data.staminaPay[slot] = 0;
		m_data.last_stamina_upd_dt[slot] = DateTime.Now;
	}

	public void Load()
	{
		// Replacing the data first means a missing file or a version mismatch leaves a new game's
		// defaults rather than the previous values.
		m_data = new UserData();
		if ( !File.Exists(FilePath) ) {
			return;
		}

		MemoryStream memStream = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(FilePath);
		using ( BinaryReader reader = new BinaryReader(memStream) )
		{
			int libVer1 = reader.ReadInt32();
			int libVer2 = reader.ReadInt32();
			// A file written under other version numbers is dropped whole: its remaining bytes are
			// not read and the defaults stay.
			if (libVer1 != CommonVariables.global.g_nVersion1 || libVer2 != CommonVariables.global.g_nVersion2) {
				Debug.LogError("GameSaveLoad.Load - Not match version. Check version!!");
				return;
			}

			UserData d = m_data;
			d.star = reader.ReadInt32();
			d.language = reader.ReadByte();
			d.istilt = reader.ReadBoolean();
			d.issoundfx = reader.ReadBoolean();
			d.isvibration = reader.ReadBoolean();
			d.isguide = reader.ReadBoolean();
			d.firstGame = reader.ReadBoolean();
			d.downloadExtData = reader.ReadBoolean();
			ReadArray(reader, d.firstPlay, r => r.ReadBoolean());
			ReadArray(reader, d.gameslot, r => r.ReadByte());
			ReadArray(reader, d.chrslot, r => r.ReadByte());
			ReadArray(reader, d.slotname, r => Olympic_ShopItem_DES.Instance.ReadString(r));
			ReadArray(reader, d.world_record, r => r.ReadInt16());
			ReadArray(reader, d.olympic_record, r => r.ReadInt16());
			ReadArray(reader, d.temp, r => r.ReadInt16());
			ReadArray(reader, d.stamina, r => r.ReadInt32());
			ReadArray(reader, d.staminaMax, r => r.ReadInt32());
			ReadArray(reader, d.staminaPay, r => r.ReadInt32());
			ReadArray(reader, d.totalmedal, r => r.ReadInt32());
			// Dates are stored as the Int64 from DateTime.ToBinary, which keeps their kind (local
			// or UTC) through the round trip.
			ReadArray(reader, d.last_stamina_upd_dt, r => DateTime.FromBinary(r.ReadInt64()));
			d.slotCreateCount = reader.ReadInt32();
			d.purchase_type = Olympic_ShopItem_DES.Instance.ReadString(reader);
			reader.Close();
		}
	}

	public void Save()
	{
		UserData d = m_data;
		using ( MemoryStream memStream = new MemoryStream() )
		{
			using ( BinaryWriter writer = new BinaryWriter(memStream) )
			{
				writer.Write(CommonVariables.global.g_nVersion1);
				writer.Write(CommonVariables.global.g_nVersion2);

				writer.Write(d.star);
				writer.Write(d.language);
				writer.Write(d.istilt);
				writer.Write(d.issoundfx);
				writer.Write(d.isvibration);
				writer.Write(d.isguide);
				writer.Write(d.firstGame);
				writer.Write(d.downloadExtData);
				WriteArray(writer, d.firstPlay, (w, v) => w.Write(v));
				WriteArray(writer, d.gameslot, (w, v) => w.Write(v));
				WriteArray(writer, d.chrslot, (w, v) => w.Write(v));
				WriteArray(writer, d.slotname, (w, v) => Olympic_ShopItem_DES.Instance.WriteString(w, v));
				WriteArray(writer, d.world_record, (w, v) => w.Write(v));
				WriteArray(writer, d.olympic_record, (w, v) => w.Write(v));
				WriteArray(writer, d.temp, (w, v) => w.Write(v));
				WriteArray(writer, d.stamina, (w, v) => w.Write(v));
				WriteArray(writer, d.staminaMax, (w, v) => w.Write(v));
				WriteArray(writer, d.staminaPay, (w, v) => w.Write(v));
				WriteArray(writer, d.totalmedal, (w, v) => w.Write(v));
				WriteArray(writer, d.last_stamina_upd_dt, (w, v) => w.Write(v.ToBinary()));
				writer.Write(d.slotCreateCount);
				Olympic_ShopItem_DES.Instance.WriteString(writer, d.purchase_type);

				// Closing the writer flushes it into memStream; ToArray still works on the closed
				// MemoryStream, so the full buffer is what gets encrypted.
				writer.Close();
				Olympic_ShopItem_DES.Instance.FileWriterEncrypt(FilePath, memStream.ToArray());
			}
		}
	}

	// An array is its int32 length, then its elements. Reading fills the array a new game has, so
	// an array that has grown since the file was written keeps its new entries.
	public static void ReadArray<T>(BinaryReader reader, T[] array, Func<BinaryReader, T> read)
	{
		int count = reader.ReadInt32();
		for ( int i = 0 ; i < count ; ++i ) {
			T value = read(reader);
			// Elements past the array's end are still read and then dropped, so the fields after
			// this array stay aligned; for example, a count of 6 read into a 5-long array reads
			// six values and keeps five.
			if ( i < array.Length ) {
				array[i] = value;
			}
		}
	}

	public static void WriteArray<T>(BinaryWriter writer, T[] array, Action<BinaryWriter, T> write)
	{
		writer.Write(array.Length);
		for ( int i = 0 ; i < array.Length ; ++i ) {
			write(writer, array[i]);
		}
	}
}
