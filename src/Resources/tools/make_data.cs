// Writes the binary data files under src/Resources that the code loads with Resources.Load:
// the mission, trophy and banned-word tables (telrevio_file/*.bytes), the shop tables of the
// GOOGLE market, FREE purchase type (telrevio_file/Shop/shop_goo_*.bytes, DES through the
// project's own Olympic_ShopItem_DES) and the opponents' play logs (game_data/<GAME>/Log_*.bytes).
// Rows are made-up values. From the project root (the output is deterministic):
//   BUILD_SLOT=<name> dotnet run src/Resources/tools/make_data.cs [-- firstLog lastLog]
// firstLog..lastLog: the log numbers to write for each game (default 0 89: every band that
// Util.Select_LogData draws from, by the player's record in the event).
#:project ../../Game.csproj
#:property Nullable=disable
#:property NoWarn=CS8981;SYSLIB0021;CA2022
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using CommonVariables;

static class MakeData
{
	static string root;

	static void Main(string[] args)
	{
		root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Here()), ".."));
		WriteMission();
		WriteTrophy();
		WriteNgWord();
		WriteShop();
		int first = args.Length > 1 ? int.Parse(args[0]) : 0, last = args.Length > 1 ? int.Parse(args[1]) : 89;
		for (int g = 0; g < 9; g++)
			for (int n = first; n <= last; n++)
				WriteLog(g, n);
		Console.WriteLine("written under " + root);
	}

	static string Here([CallerFilePath] string path = "") { return path; }

	static void Save(string rel, byte[] bytes)
	{
		string path = Path.Combine(root, rel);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, bytes);
	}

	static byte[] Build(Action<BinaryWriter> write)
	{
		using (MemoryStream m = new MemoryStream())
		using (BinaryWriter w = new BinaryWriter(m))
		{
			write(w);
			w.Flush();
			return m.ToArray();
		}
	}

	// ---- CNMB tables: header string, the two versions, byte-length table name, row count, rows.
	// Their strings are a length byte (or 128 and an int32 length) and UTF-8 bytes.
	static void Head(BinaryWriter w, string table, int rows)
	{
		w.Write(Encoding.ASCII.GetBytes(global.g_sHeaderString));
		w.Write(global.g_nVersion1);
		w.Write(global.g_nVersion2);
		Str8(w, table);
		w.Write(rows);
	}

	static void Str8(BinaryWriter w, string s)
	{
		byte[] b = Encoding.UTF8.GetBytes(s);
		if (b.Length >= 128) { w.Write((byte)128); w.Write(b.Length); }
		else w.Write((byte)b.Length);
		w.Write(b);
	}

	static readonly string[] Events = { "RUN100", "RUN110", "RUNTRI", "POLE", "SWIMFREE", "SWIMBUTT", "CANOE", "TRAP", "ARCHERY" };
	static readonly string[] Games = { "100M", "110MH", "TJ", "PV", "100MF", "100MB", "CS", "DT", "AR" };

	// Five missions an event, ids 1000 + 5 * game + k (the code finds a mission at index id - 1000).
	// Target record of mission k = 2 in the code's units (seconds, metres or points).
	static readonly double[] Targets = { 13.5, 16.0, 14.0, 4.8, 58.0, 62.0, 110.0, 40, 60 };
	static readonly bool[] Timed = { true, true, false, false, true, true, true, false, false };

	static void WriteMission()
	{
		Save("telrevio_file/mission.bytes", Build(w => {
			Head(w, "MISSION", 45);
			for (int g = 0; g < 9; g++)
				for (int k = 0; k < 5; k++)
				{
					// type: 0 rank, 1 record, 6 best record, 7 world record (Ms_SecondView.MsDataType)
					int[] type = { 0, 0, 1, 6, 7 };
					double[] value = { 4, 2, Targets[g], 0, 0 };
					string updown = k < 2 ? "smaller" : (Timed[g] ? "smaller" : "greater");
					string[] desc = { "M_TOP3", "M_WIN", "M_REC_" + Games[g], "M_BEST", "M_WR" };
					int[] stars = { 10, 20, 30, 30, 50 };
					w.Write(0);							// 0 goal
					w.Write(1000 + g * 5 + k);			// 1 id
					Str8(w, Events[g]);					// 2 event
					Str8(w, "normal");					// 3 create
					w.Write(0);							// 4 create value (no earlier mission needed)
					w.Write(100);						// 5 percent
					Str8(w, k == 4 ? "olympic mode" : "training mode");	// 6 mode
					w.Write(type[k]);					// 7 type
					w.Write(value[k]);					// 8 value (double)
					Str8(w, updown);					// 9 updown
					w.Write(0);							// 10 item first
					w.Write(0);							// 11 item retry
					w.Write(stars[k]);					// 12 stars first
					w.Write(stars[k] / 2);				// 13 stars retry
					Str8(w, "ALL");						// 14 athlete nation
					Str8(w, desc[k]);					// 15 text key (mission table)
					w.Write(k == 4 ? 2 : 1);			// 16 stamina cost
					w.Write(k);							// 17 icon
				}
		}));
	}

	// 100 trophies in the 16 tabs of the trophy screen (TpSecondView.GetDbNo): Id 1..100,
	// Title 2101 + tab, text key 2000 + Id (list text and notice text).
	static void WriteTrophy()
	{
		int[] tabEnd = { 9, 18, 27, 36, 45, 54, 57, 61, 64, 70, 76, 82, 88, 92, 96, 100 };
		Save("telrevio_file/trophy.bytes", Build(w => {
			Head(w, "TROPHY", 100);
			int tab = 0;
			for (int id = 1; id <= 100; id++)
			{
				if (id > tabEnd[tab]) tab++;
				w.Write(0);						// goal
				w.Write(id);
				w.Write(2101 + tab);			// title
				w.Write(2000 + id);				// before desc
				w.Write(2000 + id);				// after desc
				w.Write(5000 + id);				// platform id (QA)
				w.Write(6000 + id);				// platform id (live)
				w.Write(tab < 6 ? 10 : 20);		// point
			}
		}));
	}

	static void WriteNgWord()
	{
		string[,] words = {
			{ "관리자", "admin" }, { "운영자", "operator" }, { "공식", "official" },
			{ "바보", "idiot" }, { "멍청이", "stupid" }, { "사기꾼", "cheater" },
		};
		Save("telrevio_file/ngword.bytes", Build(w => {
			Head(w, "NGWORD", words.GetLength(0));
			for (int i = 0; i < words.GetLength(0); i++) { Str8(w, words[i, 0]); Str8(w, words[i, 1]); }
		}));
	}

	// ---- Shop tables: versions, byte-length class name, row count, rows; the whole file DES.
	// Common row: key, "NAMEKEY|EXPLAINKEY", currency ("WWW" = stars), price, PP product id,
	// in-app id, display Y/N, list order, icon; strings are an int32 length and UTF-8 bytes.
	static void Str32(BinaryWriter w, string s) { Olympic_ShopItem_DES.Instance.WriteString(w, s); }

	static void Common(BinaryWriter w, int key, string text, string currency, float price, int ppId, string inapp, int order, string icon)
	{
		w.Write(key);
		Str32(w, text + "_NAME|" + text + "_EXPLAIN");
		Str32(w, currency);
		w.Write(price);
		w.Write(ppId);
		Str32(w, inapp);
		Str32(w, "Y");
		w.Write(order);
		Str32(w, icon);
	}

	static void Table(string type, string className, int rows, Action<BinaryWriter> write)
	{
		byte[] plain = Build(w => {
			w.Write(global.g_nVersion1);
			w.Write(global.g_nVersion2);
			w.Write((byte)className.Length);
			w.Write(Encoding.ASCII.GetBytes(className));
			w.Write(rows);
			write(w);
		});
		Save("telrevio_file/Shop/shop_goo_" + type + ".bytes", Olympic_ShopItem_DES.Instance.Encrypt(plain).ToArray());
	}

	static void WriteShop()
	{
		Table("vcash", "ShopItemRow_VCash", 3, w => {
			int[] stars = { 100, 550, 1200 };
			float[] usd = { 0.99f, 4.99f, 9.99f };
			for (int i = 0; i < 3; i++)
			{
				Common(w, 100 + i, "STAR_" + stars[i], "USD", usd[i], 10001 + i, "star_" + stars[i], i + 1, "icon_star_0" + (i + 1));
				w.Write(stars[i]);
			}
		});
		Table("stamina", "ShopItemRow_Stamina", 3, w => {
			Common(w, 200, "STAMINA_5", "WWW", 30, 0, "", 1, "icon_stamina_01"); w.Write(5);
			Common(w, 201, "STAMINA_10", "USD", 0.99f, 10011, "stamina_10", 2, "icon_stamina_02"); w.Write(10);
			Common(w, 202, "STAMINA_30", "USD", 1.99f, 10012, "stamina_30", 3, "icon_stamina_03"); w.Write(30);
		});
		Table("character", "ShopItemRow_Character", 2, w => {
			Common(w, 300, "CHAR_SPRINTER", "WWW", 500, 0, "", 1, "icon_char_01");
			foreach (int v in new[] { 300, 600, 250, 500, 350, 700, 200, 400, 250, 500, 200, 400, 25 }) w.Write(v);
			Str32(w, "MAN"); w.Write(1243); w.Write(1181); w.Write(0);
			Str32(w, "Jack|Joshua|Lachlan|William"); Str32(w, "AUS|AUS|AUS|AUS");
			Common(w, 301, "CHAR_SWIMMER", "USD", 2.99f, 10021, "char_swimmer", 2, "icon_char_02");
			foreach (int v in new[] { 250, 500, 300, 600, 300, 600, 250, 500, 350, 700, 250, 500, 30 }) w.Write(v);
			Str32(w, "WOMAN"); w.Write(1244); w.Write(1184); w.Write(0);
			Str32(w, "Ella|Emily|Isabella|Olivia"); Str32(w, "AUS|AUS|AUS|AUS");
		});
		// 401..411: the first gift of a new athlete by main stat (Util.Get_FirstItemIndex).
		Table("consume", "ShopItemRow_Consume", 7, w => {
			string[] stat = { "STR", "BAL", "AGI", "ACC", "FLX", "MND" };
			for (int i = 0; i < 6; i++)
			{
				Common(w, 401 + i * 2, "EXP_" + stat[i], "WWW", 50, 0, "", i + 1, "icon_exp_0" + (i + 1));
				Str32(w, i == 0 ? "Y" : "N"); w.Write(3); Str32(w, stat[i]); w.Write(10);
			}
			Common(w, 402, "EXP_STR_PACK", "USD", 0.99f, 10031, "exp_str_pack", 7, "icon_exp_07");
			Str32(w, "N"); w.Write(10); Str32(w, "STR"); w.Write(30);
		});
		Table("stat", "ShopItemRow_Stat", 2, w => {
			Common(w, 500, "STAT_STR_MAX", "WWW", 200, 0, "", 1, "icon_stat_01");
			Str32(w, "Y"); Str32(w, "MAX"); Str32(w, "STR"); w.Write(20);
			Common(w, 501, "STAT_AGI_CUR", "USD", 0.99f, 10041, "stat_agi", 2, "icon_stat_02");
			Str32(w, "N"); Str32(w, "CUR"); Str32(w, "AGI"); w.Write(30);
		});
		// 600..602 open the event modes for every event, 612 the third athlete slot (menu_main).
		Table("gameopen", "ShopItemRow_GameOpen", 4, w => {
			Common(w, 600, "PACK_REGIONAL", "USD", 1.99f, 10051, "pack_regional", 1, "icon_pack_01"); Str32(w, "N"); Str32(w, "TRAINING_PACK"); Str32(w, "ALL");
			Common(w, 601, "PACK_NATIONAL", "USD", 2.99f, 10052, "pack_national", 2, "icon_pack_02"); Str32(w, "N"); Str32(w, "NATIONAL_PACK"); Str32(w, "ALL");
			Common(w, 602, "PACK_OLYMPIC", "USD", 4.99f, 10053, "pack_olympic", 3, "icon_pack_03"); Str32(w, "Y"); Str32(w, "OLYMPIC_PACK"); Str32(w, "ALL");
			Common(w, 612, "SLOT_3", "WWW", 300, 0, "", 4, "icon_slot_01"); Str32(w, "N"); Str32(w, "SLOT"); Str32(w, "ALL");
		});
		// Hair and face of character creation (AddCharacterMgmt.GetItemInfo; mesh = the choice
		// index), three basic track items every new athlete wears, two to buy.
		int[] hairM = { 1181, 1182, 1183, 1187, 1188, 1189, 1193, 1194, 1195 };
		int[] hairF = { 1184, 1185, 1186, 1190, 1191, 1192, 1196, 1197, 1198 };
		int[] faceM = { 1243, 1259, 1251, 1245, 1249, 1255, 1247, 1253, 1257 };
		int[] faceF = { 1244, 1260, 1252, 1246, 1250, 1256, 1248, 1254, 1258 };
		Table("wear", "ShopItemRow_Wear", 41, w => {
			Action<int, string, string, float, string, string, string, string, int, string, int> wear =
				(key, text, cur, price, rec, basic, type, group, mesh, gender, agi) => {
					Common(w, key, text, cur, price, 0, "", key, "icon_" + text.ToLower());
					Str32(w, rec); Str32(w, basic); Str32(w, type); Str32(w, group); w.Write(mesh); Str32(w, gender);
					foreach (int v in new[] { 0, 0, agi, 0, 0, 0, 0 }) w.Write(v);
				};
			for (int i = 0; i < 9; i++)
			{
				wear(hairM[i], "HAIR", "WWW", 100, "N", "N", "HAIR", "NONE", i, "MAN", 0);
				wear(hairF[i], "HAIR", "WWW", 100, "N", "N", "HAIR", "NONE", i, "WOMAN", 0);
				wear(faceM[i], "FACE", "WWW", 100, "N", "N", "FACE", "NONE", i, "MAN", 0);
				wear(faceF[i], "FACE", "WWW", 100, "N", "N", "FACE", "NONE", i, "WOMAN", 0);
			}
			wear(1100, "TRACK_TOP", "WWW", 0, "N", "Y", "TOP", "TRACK_FIELD", 0, "ALL", 0);
			wear(1101, "TRACK_PANTS", "WWW", 0, "N", "Y", "BOTTOM", "TRACK_FIELD", 0, "ALL", 0);
			wear(1102, "TRACK_SHOES", "WWW", 0, "N", "Y", "SHOES", "TRACK_FIELD", 0, "ALL", 0);
			wear(1103, "SPIKES", "USD", 0.99f, "Y", "N", "SHOES", "TRACK_FIELD", 1, "ALL", 10);
			wear(1104, "SWIM_CAP", "WWW", 150, "Y", "N", "CAP", "SWIM", 1, "ALL", 5);
		});
	}

	// ---- Play logs (cm_logSystem.Load_FileData): byte game, int32 record, float max speed,
	// int32 event count, int32 end frame, then (int32 frame, byte event, float value) each.
	// Records follow the table Util.Select_LogData picks the log band by.
	static readonly int[,] Bands = {
		{ 840, 860, 880, 900, 920, 940, 960, 1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500 },
		{ 920, 940, 960, 1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500, 1550, 1600, 1650, 1700 },
		{ 2200, 2150, 2100, 2050, 2000, 1950, 1900, 1850, 1800, 1750, 1700, 1650, 1600, 1550, 1500, 1450, 1400, 1350 },
		{ 690, 680, 670, 660, 650, 640, 630, 620, 610, 600, 590, 580, 570, 560, 540, 520, 500, 480 },
		{ 4200, 4300, 4400, 4500, 4600, 4700, 4800, 4900, 5000, 5100, 5200, 5300, 5400, 5500, 5600, 5700, 5800, 5900 },
		{ 4500, 4600, 4700, 4800, 4900, 5000, 5100, 5200, 5300, 5400, 5500, 5600, 5700, 5800, 5900, 6000, 6100, 6200 },
		{ 5100, 5300, 5495, 5850, 6100, 6250, 6650, 7000, 7240, 7700, 8100, 8300, 9000, 9600, 10100, 10500, 10800, 12000 },
		{ 165, 160, 155, 150, 145, 140, 135, 130, 120, 110, 100, 90, 80, 70, 60, 50, 40, 30 },
		{ 115, 115, 110, 105, 100, 95, 90, 85, 80, 75, 70, 65, 60, 55, 50, 45, 40, 35 },
	};

	// Seconds a swimming race loses to the dive and the turn against the strokes' speed (the play logs' top speed).
	const float Lost = 1.5f;

	struct Ev { public int frame; public byte ev; public float value; public Ev(int f, int e, float v) { frame = f; ev = (byte)e; value = v; } }

	static void WriteLog(int g, int n)
	{
		Random rnd = new Random(g * 1000 + n);
		int band = Math.Min(n / 5, 17);
		int step = band < 17 ? Bands[g, band + 1] - Bands[g, band] : Bands[g, 17] - Bands[g, 16];
		int record = Bands[g, band] + step * (n % 5) / 5;
		float maxSpeed = 0;
		List<Ev> evs = new List<Ev>();
		int endFrame = 0;
		switch (g)
		{
		case 0: case 1:
			// 100m / 110m hurdles (Athletics_chr): LOG_EVENT 1 state, 2 speed plus, by fixed step
			// (50 a second). Start spurt, then the run states with a tap every 8 steps; a hurdle
			// state over each hurdle (13.72 m, then every 9.14 m); the goal state (27) at the record.
			maxSpeed = 100 - band;
			int run = record * 50 / 100, hurdle = 0;
			evs.Add(new Ev(1, 1, 20));
			evs.Add(new Ev(1, 2, 14 + rnd.Next(5)));
			evs.Add(new Ev(12, 1, 15));
			for (int f = 16; f < run; f += 8)
			{
				if (g == 1 && hurdle < 10 && f >= run * (13.72f + 9.14f * hurdle) / 110) { hurdle++; evs.Add(new Ev(f, 1, 24)); evs.Add(new Ev(f + 8, 1, 15)); f += 8; continue; }
				evs.Add(new Ev(f, 2, 3.2f + (float)rnd.NextDouble()));
			}
			evs.Add(new Ev(run, 1, 27));
			endFrame = run + 30;
			break;
		case 2:
			// Triple jump: only the record and top speed are read.
			maxSpeed = 90;
			endFrame = 300;
			break;
		case 3:
			// Pole vault: the score of each of the three sets (PjumpCharMgmt, event 5).
			int[] tries = { record - 20, record, rnd.Next(2) == 0 ? 0 : record - 10 };
			for (int s = 0; s < 3; s++) evs.Add(new Ev(s, 5, tries[s]));
			break;
		case 4: case 5:
			// Swimming (CharControl by stage frame, a fixed step of 0.02 s from the start; the race clock adds 9
			// every second step, so the record is read at frame record * 2 / 9). The start force at frame 0
			// (event 1), then the strokes as the player's slides give them after the rate cut (event 3):
			// freestyle a slide every 10 frames (about 12 against the decay of 10 in that time: the force holds
			// near 92), butterfly both sliders every 20 frames (about 24: near 80); a miss now and then (event 4)
			// and the turn's boost (event 2) half way. The top speed brings the two lengths (about 96 m at that
			// force) and what the dive and turn lose (Lost seconds) to the record.
			int swim = record * 2 / 9, every = g == 4 ? 10 : 20;
			maxSpeed = 96f / ((g == 4 ? 0.92f : 0.8f) * (swim / 50f - Lost));
			evs.Add(new Ev(0, 1, 75 + rnd.Next(15)));
			for (int f = every, i = 0; f <= swim + 50; f += every, i++)
			{
				if (Math.Abs(f - swim / 2) < every / 2) evs.Add(new Ev(f, 2, 20 + rnd.Next(6)));
				else if (i % 9 == 8) evs.Add(new Ev(f, 4, 5 + rnd.Next(3)));
				else evs.Add(new Ev(f, 3, (g == 4 ? 11.5f : 23f) + 2.5f * (float)rnd.NextDouble()));
			}
			endFrame = swim + 30;
			break;
		case 6:
			// Canoe slalom: time so far (hundredths) at each of 15 checkpoints (KayakLogMgmt).
			for (int i = 0; i < 15; i++) evs.Add(new Ev(i, 5, i == 14 ? record : record * (i + 1) / 15 + rnd.Next(-20, 20)));
			break;
		case 7: case 8:
			// Double trap: points of each of 40 clays; archery: of each of 12 arrows (event 5).
			int count = g == 7 ? 40 : 12, most = g == 7 ? 5 : 10;
			int[] pts = new int[count];
			for (int left = record; left > 0; )
			{
				int i = rnd.Next(count);
				if (pts[i] < most) { pts[i]++; left--; }
			}
			for (int i = 0; i < count; i++) evs.Add(new Ev(g == 7 ? i / 10 : i, 5, pts[i]));
			break;
		}
		if (endFrame == 0) endFrame = evs.Count;
		Save("game_data/" + Games[g] + "/Log_" + Games[g] + "_" + n + ".bytes", Build(w => {
			w.Write((byte)g);
			w.Write(record);
			w.Write(maxSpeed);
			w.Write(evs.Count);
			w.Write(endFrame);
			foreach (Ev e in evs) { w.Write(e.frame); w.Write(e.ev); w.Write(e.value); }
		}));
	}
}
