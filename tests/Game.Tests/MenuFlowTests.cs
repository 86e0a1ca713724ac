using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

// The menu jobs from the start's scene table (Scenes.Register), driven by taps on their controls: the
// main menu on a save with one character (slot unlock, event select, locker, options, trophies,
// ranking), the title's gift inbox and the loading scene's first-play trophy; the server stand-in runs
// in-process on a free loopback port where a job talks to it.
public class MenuFlowTests : IDisposable
{
	readonly string dir;
	readonly List<string> scenes = new List<string>();
	readonly Action<string> onScene;
	GameServer.Server server;

	public MenuFlowTests()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		dir = Path.Combine(Path.GetTempPath(), "menuflowtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = new AssetBundle();
		typeof(ShopItemMgmt).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ShopItemMgmt.Instance.Install();
		TelrevioManager.OpenData();							// the trophy goals start open
		BaseTrophy.instance().Init();
		typeof(PushNotiManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scenes.Register();
		onScene = name => scenes.Add(name);
		EngineHost.SceneLoaded += onScene;
	}

	public void Dispose()
	{
		EngineHost.SceneLoaded -= onScene;
		if (server != null) server.Dispose();
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
	}

	// The server stand-in on a free loopback port, with the gifts given; the code's host mapped to it.
	void Server(string gifts)
	{
		File.WriteAllText(Path.Combine(dir, "rewards.json"), "{\"gifts\":[" + gifts + "],\"coupons\":[]}");
		server = new GameServer.Server(Path.Combine(dir, "rewards.json"), null) { Quiet = true };
		server.Start(0);
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", "api.gameserver.example=127.0.0.1:" + server.Port);
		Data_NetWork.instance.auth_token = string.Empty;
		Data_NetWork.instance.member_id = 0;
	}

	void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 900 && !done(); i++) EngineHost.Step();
		Assert.True(done(), "timed out");
	}

	// A character of Korea in the slot (0 if not given), as AddCharacter leaves it.
	static void Character(int slot = 0)
	{
		BaseChar chr = new BaseChar { _gender = BaseChar.EN_GENDER.DEF_MALE, _playerName = "Runner", _nationality = (byte)Util.Get_NationIndex("KOR") };
		chr.BasicWear();
		GameSaveLoad.instance.Init_Stamina(slot);
		Util.Create_PlayerData("134110000000" + slot, slot, chr);
		GameSaveLoad.instance.Get_Data().temp[1] = 1;		// the first-item popup already seen
		BaseGame.slotIndex = slot;
	}

	// The character, and the main menu loaded.
	void MenuWithCharacter()
	{
		Character();
		EngineHost.LoadScene("menu_main");
		Data_NetWork.instance.netmgmt = Util_Network.Get_Network_Mgmt();
		Data_NetWork.instance.ppmgmt = Util_Network.Get_PP_Mgmt();
		EngineHost.RunSeconds(3);							// the top bar takes no press for its first 2 s
		scenes.Clear();
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void Unlock_ThirdSlotForItsStarPriceIsEmptyAndSaved()
	{
		MenuWithCharacter();
		UserData data = GameSaveLoad.instance.Get_Data();
		int star = data.star;
		ShopItem slot = ShopItemMgmt.Instance.GetShopItem(612);

		Tap("10_btn_back");
		Tap("10_btn_unlock");
		Tap("type_501/ok");

		Assert.Equal(star - (int)slot.PriceOrg, data.star);
		Assert.Equal((byte)CHRSLOT_TYPE.EMPTY, data.chrslot[2]);
		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		Assert.Equal((byte)CHRSLOT_TYPE.EMPTY, other.Get_Data().chrslot[2]);
	}

	// The lock screen of the selected slot: its create and unlock buttons take a tap only while their panel is in.
	// Escape (down, then up for one frame) asks to quit on the main menu and backs out of the options.
	[Fact]
	public void Input_LockButtonsOfAnotherSlotTakeNoTapAndEscapeAsksToQuitOrBacksOut()
	{
		MenuWithCharacter();
		UserData data = GameSaveLoad.instance.Get_Data();
		int star = data.star;

		Assert.False(UIManager.Tap(Program.Target("10_btn_unlock")));		// slot 0 holds the character
		Assert.False(UIManager.Tap(Program.Target("10_btn_create")));
		Tap("10_btn_back");												// slot 2, locked
		Assert.False(UIManager.Tap(Program.Target("10_btn_create")));
		EngineHost.RunSeconds(1);
		Assert.Equal(star, data.star);
		Assert.Equal(1, data.slotCreateCount);
		Assert.Empty(scenes);
		Assert.True(UIManager.Tap(Program.Target("10_btn_unlock")));
		Tap("type_501/no");

		Escape();
		Assert.Equal(LanguageManager.GetText(4, "4029"), PopupMgmt._text);			// "Do you want to quit?"
		Assert.True(GameObject.Find("type_103").GetComponent<UIPanel>().IsShown);
		Tap("type_103/cancel");
		Assert.False(UIManager.Tap(Program.Target("type_103/ok")));			// closed
		Assert.False(EngineHost.QuitRequested);

		Tap("06_btn_option");
		Assert.Equal(CM_MENU.OPTION, BaseMenu.menuIndex);
		Escape();
		Assert.Equal(CM_MENU.MAIN, BaseMenu.menuIndex);
	}

	static void Escape()
	{
		Input.SetKey(KeyCode.Escape, true);
		EngineHost.RunSeconds(0.5f);
		Input.SetKey(KeyCode.Escape, false);
		EngineHost.RunSeconds(0.5f);
	}

	[Fact]
	public void Training_LockedEventCostsStarsThenJoiningSpendsStaminaAndLoadsTheEvent()
	{
		MenuWithCharacter();
		UserData data = GameSaveLoad.instance.Get_Data();
		int star = data.star;
		int price = Util.Get_GameOpenPrice();
		int stamina = Util.Get_Stamina(0);

		Tap("10_btn_training");
		EngineHost.RunSeconds(1);
		Tap("01_Btn_100");
		Tap("type_310/ok");
		Assert.Equal(star - price, data.star);
		Assert.Equal((byte)GAMESLOT_TYPE.REGIONAL, data.gameslot[0]);

		BaseGame.gameIndex = 5;
		Tap("01_Btn_100");
		Tap("type_310/ok");
		Assert.Equal(stamina - 1, Util.Get_Stamina(0));
		Assert.Equal(0, BaseGame.gameIndex);
		Assert.Equal(Util.Get_GameSceneName(0), BaseGame.loadState);
		Assert.Contains("Loading_Scenes", scenes);
	}

	// Of two characters, the selected one is deleted from the locker's info tab; the last one left is not: the locker
	// pushes its delete button behind the panel, where it takes no tap.
	[Fact]
	public void Locker_DeletingACharacterEmptiesItsSlotAndRemovesItsFilesButNotTheLast()
	{
		Character(1);
		MenuWithCharacter();
		UserData data = GameSaveLoad.instance.Get_Data();
		string folder = Path.Combine(dir, "1341100000000");
		Assert.True(File.Exists(Path.Combine(folder, "player.dat")));

		Tap("05_btn_locker");
		EngineHost.RunSeconds(3);
		Tap("PanelTabInfo_0");
		Tap("MainBtns/DeleteBtn");
		Tap("type_102/ok");

		Assert.Equal((byte)CHRSLOT_TYPE.EMPTY, data.chrslot[0]);
		Assert.Equal(1, data.slotCreateCount);
		Assert.False(Directory.Exists(folder));
		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		Assert.Equal((byte)CHRSLOT_TYPE.EMPTY, other.Get_Data().chrslot[0]);
		Assert.Equal(string.Empty, other.Get_Data().slotname[0]);

		EngineHost.RunSeconds(3);
		Tap("05_btn_locker");
		EngineHost.RunSeconds(3);
		Tap("PanelTabInfo_0");
		Assert.False(UIManager.Tap(Program.Target("MainBtns/DeleteBtn")));
		Assert.Equal(1, data.slotCreateCount);
		Assert.True(Directory.Exists(Path.Combine(dir, "1341100000001")));
	}

	[Fact]
	public void Options_SoundToggleIsSavedAndTurnsBack()
	{
		MenuWithCharacter();
		bool sound = GameSaveLoad.instance.Get_Data().issoundfx;

		Tap("06_btn_option");
		EngineHost.RunSeconds(2);
		Tap("03_soundFx");
		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		Assert.Equal(!sound, other.Get_Data().issoundfx);

		EngineHost.RunSeconds(2);
		Tap("03_soundFx");
		other.Load();
		Assert.Equal(sound, other.Get_Data().issoundfx);
	}

	[Fact]
	public void TrophyScreen_CountsTheEarnedTrophiesOfTheGroup()
	{
		MenuWithCharacter();
		BaseGame.gameMode = 0;
		BaseGame.gameIndex = 0;
		Util.Set_GameOpen(0, GAMESLOT_TYPE.REGIONAL);
		BaseTrophy.instance().UpdateAchievement_First_Play();		// the first 100 m in training: novice group

		Tap("04_btn_trophy");
		EngineHost.RunSeconds(3);
		Tap("tglTropy11");

		Assert.Equal("1/9", GameObject.Find("sv_number_txt").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void Title_GoldGiftClaimedAddsItsStarsAndLeavesTheList()
	{
		Server("{\"reward_id\":1,\"type\":\"GOLD\",\"gold\":100,\"name\":\"Welcome gift\"}");
		PlayerPrefs.SetString("PlayerLanguage", "en");
		EngineHost.LoadScene("Title");
		EngineHost.RunSeconds(5);
		Tap("gift_first_popup/ok");
		UIScrollList list = GameObject.Find("gift_list").GetComponent<UIScrollList>();
		RunUntil(() => list.Count == 1);					// the inbox of the server's gifts
		int star = GameSaveLoad.instance.Get_Data().star;

		Tap("gift_item_button");
		Tap("type_451/ok");
		RunUntil(() => GameSaveLoad.instance.Get_Data().star != star);

		Assert.Equal(star + 100, GameSaveLoad.instance.Get_Data().star);
		Assert.Empty(Data_NetWork.instance.giftList);
		Assert.Equal(0, list.Count);
		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		Assert.Equal(star + 100, other.Get_Data().star);
		Tap("type_452/ok");									// the last gift: the title goes on
		RunUntil(() => scenes.Contains("AddCharacter"));
	}

	[Fact]
	public void FirstPlay_UnlocksItsTrophyOnceSavedWithOneToast()
	{
		Character();
		BaseGame.gameMode = 0;
		BaseGame.gameIndex = 0;
		Util.Set_GameOpen(0, GAMESLOT_TYPE.REGIONAL);
		CommonVariables.CTROPHY novice = (CommonVariables.CTROPHY)TelrevioManager.GetTrophy().m_Container[0];

		Util.Set_LoadLevel(Util.Get_GameSceneName(0));		// the loading scene checks the first play
		EngineHost.RunFrames(3);
		Util.Set_LoadLevel(Util.Get_GameSceneName(0));		// a retry: no second toast
		EngineHost.RunFrames(3);

		Assert.Equal((int)QUEST_GOAL.FIRST, novice.Goal);
		Assert.True(BaseTrophy.instance().GetTrophy(0));
		ItemInfo toast = Assert.Single(PushNotiManager.instance().items);
		Assert.Equal(novice.Title, toast._id);
		TelrevioManager.OpenData();
		PPData.instance().LoadData();						// pplus.bytes
		Assert.Equal((int)QUEST_GOAL.FIRST, ((CommonVariables.CTROPHY)TelrevioManager.GetTrophy().m_Container[0]).Goal);
	}

	[Fact]
	public void Ranking_ListsTheNationsOfTheStoredResultsByMedals()
	{
		Server("");
		MenuWithCharacter();
		new GameObject("PPDelegate").AddComponent<PPDelegate>();
		Network_Mgmt net = Data_NetWork.instance.netmgmt;
		Data_NetWork.instance.ppmgmt.InitPmangPlus();
		net.Check_AutoLogin();
		RunUntil(() => net.netstate == NET_STATE.AUTO_SUCCESS);
		// Another member's gold for the USA, then this character's silver for Korea.
		using (HttpClient http = new HttpClient())
		{
			string login = Post(http, "/user/login", "pp_id", "555", "secret", "x", "version", Util_Setting.Get_Version());
			string token = LitJson.JsonMapper.ToObject(login)["value"]["token"].ToString();
			Post(http, "/log/add", "auth_token", token, "character_id", "1", "game_id", Util_Network.Get_GameName(0), "modes", Util_Network.Get_GameModeName(1),
				"record", "990", "result", "1", "local_cd", "USA", "character_name", "Other");
		}
		BaseGame.gameIndex = 0;
		net.set_netprocess(NET_PROCESS.NULL);
		net.Request_GameLog_Add(1, 1020, 2, "", "Runner", Util.Get_NationIndex("KOR"));
		RunUntil(() => net.net_process == NET_PROCESS.SUCCESS);

		Tap("13_btn_ranking");
		EngineHost.RunSeconds(3);

		Assert.Equal(new[] { "USA", "KOR" }, Data_NetWork.instance.nationalRankingList.ConvertAll(n => n.local_cd).ToArray());
		Assert.Equal(2, GameObject.Find("national_list").GetComponent<UIScrollList>().Count);
		SpriteText myRank = GameObject.Find("00_national_rank/02_buttonbar/01_num_text").GetComponent<SpriteText>();
		Assert.Equal("2", myRank.Text);						// the bar of the character's own nation
	}

	string Post(HttpClient http, string path, params string[] fields)
	{
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		return http.PostAsync("http://127.0.0.1:" + server.Port + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}
}
