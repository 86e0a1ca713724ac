using System;
using System.IO;
using System.Text;
using CommonVariables;
using PelveTor;
using UnityEngine;
using Xunit;

// Jobs of the build and the engine stand-in through the game's code: the shop tables' DES
// and the table readers of PelveTor on tables written here, and the logo scene's waits that lead to
// the title.
public class EngineJobTests
{
	private static byte[] Build(Action<BinaryWriter> write)
	{
		using (MemoryStream mem = new MemoryStream())
		using (BinaryWriter w = new BinaryWriter(mem)) {
			write(w);
			w.Flush();
			return mem.ToArray();
		}
	}

	// A table's head: byte length and name, then the row count.
	private static void Name(BinaryWriter w, string name, int rows)
	{
		w.Write((byte)name.Length);
		w.Write(Encoding.ASCII.GetBytes(name));
		w.Write(rows);
	}

	// The header string and versions of mission/trophy/NG-word tables.
	private static void Head(BinaryWriter w, int version2)
	{
		w.Write(Encoding.ASCII.GetBytes(global.g_sHeaderString));
		w.Write(global.g_nVersion1);
		w.Write(version2);
	}

	// A string of the NG-word table: a length byte, or 128 and an int32 length.
	private static void Str8(BinaryWriter w, string s)
	{
		byte[] b = Encoding.UTF8.GetBytes(s);
		if (b.Length < 128) w.Write((byte)b.Length);
		else { w.Write((byte)128); w.Write(b.Length); }
		w.Write(b);
	}

	[Fact]
	public void ShopTableUnderDesIsReadOnlyByTheReaderItNames()
	{
		// As ShopItemMgmt.Install gets it: versions, class name, rows, all of it DES.
		byte[] plain = Build(w => {
			w.Write(global.g_nVersion1);
			w.Write(global.g_nVersion2);
			Name(w, "ShopItemRow_VCash", 2);
			for (int i = 0; i < 2; i++) {
				w.Write(100 + i);
				Olympic_ShopItem_DES.Instance.WriteString(w, "STAR_" + i + "_NAME|STAR_" + i + "_EXPLAIN");
				Olympic_ShopItem_DES.Instance.WriteString(w, "USD");
				w.Write(0.99f + i);
				w.Write(10001 + i);
				Olympic_ShopItem_DES.Instance.WriteString(w, "star_" + i);
				Olympic_ShopItem_DES.Instance.WriteString(w, "Y");
				w.Write(i + 1);
				Olympic_ShopItem_DES.Instance.WriteString(w, "icon_star_0" + i);
				w.Write(550 * (i + 1));
			}
		});
		byte[] file = Olympic_ShopItem_DES.Instance.Encrypt(plain).ToArray();

		CXLSX_ShopItemRow_VCash vcash = new CXLSX_ShopItemRow_VCash();
		Assert.True(vcash.Open_TELREVIOFile(file));
		Assert.Equal(2, vcash.m_Container.Count);
		ShopItemRow_VCash row = (ShopItemRow_VCash)vcash.m_Container[1];
		Assert.Equal(101, row.Item_key_id);
		Assert.Equal("STAR_1_NAME", row.NameKey);
		Assert.Equal("STAR_1_EXPLAIN", row.ExplainKey);
		Assert.Equal("star_1", row.Inapp_id);
		Assert.Equal(1100, row.VCash_recharge);

		// The stamina reader refuses a table that names another class.
		CXLSX_ShopItemRow_Stamina stamina = new CXLSX_ShopItemRow_Stamina();
		Assert.False(stamina.Open_TELREVIOFile(file));
		Assert.Empty(stamina.m_Container);
	}

	[Fact]
	public void NgWordTableReadsLongStringsAndKeepsOnlyWholeRowsOfAShortFile()
	{
		string longWord = new string('x', 300);
		byte[] table = Build(w => {
			Head(w, global.g_nVersion2);
			Name(w, "NGWORD", 3);								// three rows announced
			Str8(w, "관리자"); Str8(w, "admin");
			Str8(w, "긴단어"); Str8(w, longWord);
			Str8(w, "바보");										// the file ends inside the third
		});

		CNMB_NGWORD ngword = new CNMB_NGWORD();
		Assert.True(ngword.Open_File(new BinaryReader(new MemoryStream(table))));	// as TelrevioManager.OpenFile

		Assert.Equal(2, ngword.m_Container.Count);
		Assert.Equal("admin", ((CNGWORD)ngword.m_Container[0]).English);
		Assert.Equal("관리자", ((CNGWORD)ngword.m_Container[0]).Korean);
		Assert.Equal(longWord, ((CNGWORD)ngword.m_Container[1]).English);
	}

	[Fact]
	public void MissionTableOfAnotherVersionIsRefused()
	{
		byte[] table = Build(w => {
			Head(w, global.g_nVersion2 + 1);
			Name(w, "MISSION", 0);
		});

		CNMB_MISSION mission = new CNMB_MISSION();
		Assert.False(mission.Open_File(new BinaryReader(new MemoryStream(table))));
		Assert.Empty(mission.m_Container);
	}

	[Fact]
	public void LogoSceneWaitsThenTakesTheCachedBundleAndLoadsTheTitle()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "enginejobtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = null;
		// A returning player: the content URL of an earlier start, for this version.
		PlayerPrefs.SetInt("Is Downloaded", 1);
		PlayerPrefs.SetString("Download Url", "http://127.0.0.1/content/bundle.unity3d");
		PlayerPrefs.SetString("Version", Util_Setting.Get_Version());

		// The logo scene's objects, as the start's scene table lays them out.
		Ci_Mgmt ci = GameObject.Find("CI_MGMT").AddComponent<Ci_Mgmt>();
		ci._pp_ci = GameObject.Find("pp_ci");
		ci._pp_ci.transform.Find("pp_ci_text");
		GameObject.Find("UI Manager").AddComponent<Download>();
		GameObject.Find("AssetBundleManager").AddComponent<AssetBundleManager>();

		EngineHost.RunSeconds(1.4f);								// the logo shows 1.5 s
		Assert.Equal("", Application.loadedLevelName);
		Assert.Null(AssetBundleManager._assetBundle);

		EngineHost.RunSeconds(0.6f);								// then 0.3 s "Check for update..."
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.NotNull(AssetBundleManager._assetBundle);
		Assert.True(GameSaveLoad.instance.Get_Data().downloadExtData);
		Assert.Equal(1, PlayerPrefs.GetInt("Is Downloaded"));
	}
}
