/*
 * Drives the game's Title and AddCharacter scenes through the engine host and asserts on the
 * scenes they reach and the save they leave. Each test instance gets a fresh data directory with
 * the save loaded from it, and a local game server whose port is mapped in for the API host name.
 * A handler hooked in the constructor records every scene name in load order, so tests step frames
 * until a scene shows up. Tap presses a named control and then runs half a second so its effects
 * land before the next step. Dispose unhooks the handler, stops the server and clears the host
 * map, because all three are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The start's scene table (Scenes.Register) driving the game's own entry scripts: Title on a new save
// against the game server stand-in, and character creation in the AddCharacter scene.
public class StartTests : IDisposable
{
	readonly GameServer.Server server;
	readonly List<string> scenes = new List<string>();
	/// <summary>
	/// Kept in a field so Dispose removes the same delegate instance it added; a new lambda there
	/// would not match and the handler would stay.
	/// </summary>
	readonly Action<string> onScene;

	public StartTests()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		// GAME_DATA_DIR is set before Load, so the save is read from this empty directory.
		string dir = Path.Combine(Path.GetTempPath(), "starttests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		File.WriteAllText(Path.Combine(dir, "rewards.json"), "{\"gifts\":[],\"coupons\":[]}");
		server = new GameServer.Server(Path.Combine(dir, "rewards.json"), null) { Quiet = true };
		// The server is started before its Port is read into GAME_HOST_MAP below.
		server.Start(0);
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", "api.gameserver.example=127.0.0.1:" + server.Port);
		// Cleared so Title starts signed out; the Title test then expects member_id 1 from the
		// server.
		Data_NetWork.instance.auth_token = string.Empty;
		Data_NetWork.instance.member_id = 0;
		Scenes.Register();
		onScene = name => scenes.Add(name);
		EngineHost.SceneLoaded += onScene;
	}

	public void Dispose()
	{
		EngineHost.SceneLoaded -= onScene;
		server.Dispose();
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
	}

	void RunUntilScene(string name, int seconds)
	{
		// Steps up to seconds × 30 frames, for example 60 → 1800, and stops as soon as the scene
		// is recorded.
		for (int i = 0; i < seconds * 30 && !scenes.Contains(name); i++) EngineHost.Step();
		Assert.Contains(name, scenes);
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void Title_OnANewSave_SignsInAndGoesToCharacterCreation()
	{
		PlayerPrefs.SetString("PlayerLanguage", "en");			// the language popup confirms itself
		AssetBundleManager._assetBundle = new AssetBundle();	// as the logo scene leaves it
		EngineHost.LoadScene("Title");
		EngineHost.RunSeconds(5);
		Tap("gift_first_popup/ok");

		RunUntilScene("AddCharacter", 60);

		// An exact sequence, so any extra or reordered scene fails the test.
		Assert.Equal(new[] { "Title", "Loading_Scenes", "AddCharacter" }, scenes);
		Assert.Equal(1, Data_NetWork.instance.member_id);
		Assert.False(GameSaveLoad.instance.Get_Data().firstGame);
	}

	[Fact]
	public void AddCharacter_CreatesTheCharacterInTheFirstSlotAndGoesToTheMenu()
	{
		AssetBundleManager._assetBundle = new AssetBundle();
		ShopItemMgmt.Instance.Install();
		BaseGame.slotIndex = 0;
		EngineHost.LoadScene("AddCharacter");
		EngineHost.RunSeconds(1);

		Tap("button_man");
		Tap("g_face/12/face_prefab/5_empty_cell");
		Tap("button_next");								// hair
		Tap("button_next");								// country
		Tap("country_line(Clone)[1]/flag2/focus");		// the second row's second flag
		Tap("button_next");								// main stat
		Tap("btn_agility");
		Tap("button_next");								// name
		Assert.True(UIManager.TypeText(GameObject.Find("edit"), "Runner1"));
		Tap("tv_btn_next");
		Tap("type_101/ok");
		RunUntilScene("menu_main", 10);

		UserData data = GameSaveLoad.instance.Get_Data();
		Assert.Equal(1, data.slotCreateCount);
		Assert.Equal((byte)CHRSLOT_TYPE.USE, data.chrslot[0]);
		BaseChar saved = new BaseChar();
		saved.chr_readfile(Util.writeablePath + "/" + data.slotname[0] + "/player.dat");
		Assert.Equal("Runner1", saved._playerName);
		Assert.Equal(BaseChar.EN_GENDER.DEF_MALE, saved._gender);
		Assert.Equal(1, saved._faceIndex);
		Assert.Equal(Util.Get_NationIndex(Avatar.instance()._country[5]), saved._nationality);
		Assert.Equal(3, saved._mainstet);						// agility (stat 2) + 1
		Assert.Equal(250, saved._playerStats[3, 0]);

		// A save cut short in its records reads as failed.
		byte[] cut = saved.char_write();
		Assert.False(new BaseChar().chr_read(new MemoryStream(cut, 0, cut.Length - 4)));
	}
}
