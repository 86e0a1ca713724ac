using System;

/// <summary>
/// The local save data that GameSaveLoad keeps. A new object holds the values of a first start:
/// slots 0 and 1 empty and slot 2 still to be bought, every event locked, full stamina in each slot.
/// </summary>
public class UserData
{
	// Stamina cap of a slot before any item raises it.
	public const int DEFAULT_STAMINA_MAX = 20;

	public int star = 1000;											// the first gift that Title's FIRST_GIFT shows
	public byte language = (byte)CM_LANGUAGE.ENG;
	public bool istilt = false;
	public bool issoundfx = true;
	public bool isvibration = true;
	public bool isguide = true;
	public bool firstGame = true;									// Title: language popup, then first gift
	public bool downloadExtData = false;
	public bool[] firstPlay = new bool[9];							// per event: help shown once
	public byte[] gameslot = new byte[9];							// per event: GAMESLOT_TYPE, 0 = locked
	public byte[] chrslot = new byte[] { (byte)CHRSLOT_TYPE.EMPTY, (byte)CHRSLOT_TYPE.EMPTY, (byte)CHRSLOT_TYPE.ROCK };
	public string[] slotname = new string[] { string.Empty, string.Empty, string.Empty };
	// Events 0-5: the world and Olympic records in the game's units (1/100 s, cm); kayak, double
	// trap and archery: the best bands of Util.Select_LogData's opponent table.
	public short[] world_record = new short[] { 958, 1287, 1829, 614, 4691, 4982, 5100, 165, 115 };
	public short[] olympic_record = new short[] { 969, 1291, 1809, 596, 4705, 5058, 5300, 160, 115 };
	// 0: 1 = player.dat files are DES (a new game writes no plain ones), 1: 2 = starter item popup
	// due, 2: next slot for the rank upload (3 = none), 3: CHARGED bonus given.
	public short[] temp = new short[] { 1, 2, 3, 0, 0, 0, 0, 0, 0, 0 };
	public int[] stamina = new int[] { DEFAULT_STAMINA_MAX, DEFAULT_STAMINA_MAX, DEFAULT_STAMINA_MAX };
	public int[] staminaMax = new int[] { DEFAULT_STAMINA_MAX, DEFAULT_STAMINA_MAX, DEFAULT_STAMINA_MAX };
	public int[] staminaPay = new int[3];
	public int[] totalmedal = new int[(int)TYPE_MEDAL.MAX];
	public DateTime[] last_stamina_upd_dt = new DateTime[] { DateTime.Now, DateTime.Now, DateTime.Now };
	public int slotCreateCount = 0;
	public string purchase_type = Util_Setting.Get_Purchase_type();
}
