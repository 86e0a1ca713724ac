using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The data files shipped in src/Resources, read by the code that loads them: the mission, trophy
// and banned-word tables (TelrevioManager), the DES shop tables (ShopItemMgmt.Install) and the
// opponents' play logs (cm_logSystem).
public class DataTests
{
	// A fresh world and save; the tables are read again from the shipped files.
	private static string NewGame()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "datatests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		TelrevioManager.OpenData();
		return dir;
	}

	// What the menu scenes hold: the sound manager with its one-shot source, and the notice (104)
	// and confirm (101) popups with their message and buttons.
	private static void MenuObjects()
	{
		AssetBundleManager._assetBundle = new AssetBundle();		// this build's market takes its sounds from the bundle
		GameObject sound = new GameObject("Sound_mgmt");
		BaseGame.sound = sound.AddComponent<cm_sound>();
		BaseGame.sound.audio_oneshot = sound.AddComponent<AudioSource>();
		GameObject root = new GameObject("PopupMgmt");
		root.AddComponent<PopupMgmt>();
		foreach (string type in new[] { "type_104", "type_101" })
		{
			GameObject popup = new GameObject(type, typeof(UIPanel));
			popup.transform.parent = root.transform;
			new GameObject("message_1", typeof(SpriteText)).transform.parent = popup.transform;
			foreach (string button in new[] { "ok", "no" })
				new GameObject(button, typeof(UIButton)).transform.parent = popup.transform;
		}
	}

	[Fact]
	public void MissionOfTheTableCompletesAndItsGoalIsKept()
	{
		string dir = NewGame();
		BaseGame.gameIndex = 2;								// triple jump: "more than 14.00m"
		BaseGame.myLineNumber = 0;
		BaseGame.baseValues = new BaseValues[] { new BaseValues() };
		BaseQuest.instance().mission_id = 1012;
		QuestChecker checker = new QuestChecker();

		BaseGame.baseValues[0].record = 1380;
		Assert.False(checker.CheckRecord());
		BaseGame.baseValues[0].record = 1450;
		Assert.True(checker.CheckRecord());
		Assert.Equal((int)QUEST_GOAL.FIRST, TelrevioManager.FindQuestId(1012).Goal);
		Assert.True(File.Exists(Path.Combine(dir, "pplus.bytes")));

		// Read again: the goals start at 0 and come back from pplus.bytes by table position.
		TelrevioManager.OpenData();
		Assert.Equal(0, TelrevioManager.FindQuestId(1012).Goal);
		PPData.instance().LoadData();
		Assert.Equal((int)QUEST_GOAL.FIRST, TelrevioManager.FindQuestId(1012).Goal);
		Assert.Equal(0, TelrevioManager.FindQuestId(1011).Goal);

		// The trophy table covers every index the trophy grades read (0 to 98): none reached yet.
		Assert.Equal(100, TelrevioManager.GetTrophy().m_Container.Count);
		Assert.Equal(0, BaseTrophy.instance().IsGradePlatform());
	}

	[Fact]
	public void StarPurchaseOfAShippedItemIsGrantedAndSaved()
	{
		string dir = NewGame();
		MenuObjects();
		typeof(ShopItemMgmt).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Data_NetWork.instance.netmgmt = Util_Network.Get_Network_Mgmt();
		Data_NetWork.instance.ppmgmt = Util_Network.Get_PP_Mgmt();
		Data_NetWork.instance.ppmgmt.InitPmangPlus();					// signed out: no star log is sent
		BaseGame.slotIndex = 0;

		Assert.True(ShopItemMgmt.Instance.Install());
		Assert.Equal(3, ShopItemMgmt.Instance.GetPanelShopItemList(EItemPanelType.VCash).Count);
		Assert.Equal(ENWItemWearType.FACE, ShopItemMgmt.Instance.GetShopItem(1243).WearItemType);

		int star = GameSaveLoad.instance.Get_Data().star;
		ShopItem drink = ShopItemMgmt.Instance.GetShopItem(401);			// Strength Drink, 50 stars, 3 uses
		Assert.Equal(ECurrencyType.WWW, drink.CurrencyType);
		Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(drink));
		Assert.Equal(star - 50, GameSaveLoad.instance.Get_Data().star);
		Assert.Equal(3, drink.MemberItemAccumulated);
		Assert.Same(drink, ShopItemMgmt.Instance.MemberConsumeItems[(int)BASE_STATE.STR]);

		// SaveMemberItem.dat: DES over the versions, then (key, count) pairs.
		Dictionary<int, int> saved = new Dictionary<int, int>();
		using (BinaryReader r = new BinaryReader(Olympic_ShopItem_DES.Instance.FileOpenDecrypt(Path.Combine(dir, "SaveMemberItem.dat"))))
		{
			r.ReadInt64();
			for (int i = r.ReadInt32(); i > 0; i--) saved[r.ReadInt32()] = r.ReadInt32();
		}
		Assert.Equal(3, saved[401]);

		// Too few stars: refused, nothing taken or granted.
		GameSaveLoad.instance.Get_Data().star = 10;
		Assert.False(ShopItemMgmt.Instance.PaymentVaProduct(drink));
		Assert.Equal(10, GameSaveLoad.instance.Get_Data().star);
		Assert.Equal(3, drink.MemberItemAccumulated);
	}

	[Fact]
	public void NewPlayersOpponentsLoadTheShippedPlayLogsOfEveryEvent()
	{
		NewGame();
		BaseGame.gameMode = 0;
		BaseGame.myLineNumber = 0;
		BaseGame.humanObj = new playerObject[] { new playerObject() };
		BaseGame.humanObj[0]._playerAttrs = new BaseChar();				// no record yet in any event
		for (int g = 0; g < 9; g++)
		{
			BaseGame.gameIndex = g;
			foreach (int n in Util.Select_LogData())
			{
				cm_logSystem log = new GameObject("lane").AddComponent<cm_logSystem>();
				log.Set_Start(false, true);
				log.Init_LoadSaveData(Util.Get_LogGameName(g) + n, true);
				Assert.True(log.Log_Record > 0, Util.Get_LogGameName(g) + n);

				// The same bytes as a server ghost pass its checks (15 gates, 40 clays, 12 arrows).
				byte[] bytes = ((TextAsset)Resources.Load("game_data/" + Util_Network.Get_GameName(g) + "/" + Util.Get_LogGameName(g) + n, typeof(TextAsset))).bytes;
				cm_logSystem ghost = new GameObject("ghost").AddComponent<cm_logSystem>();
				ghost.Set_Start(false, false);
				ghost.Init_LoadSaveData("ghost", true);
				Assert.True(ghost.LoadData(Convert.ToBase64String(bytes)), Util.Get_LogGameName(g) + n);
			}
		}
	}

	[Fact]
	public void NameOnTheBannedWordTableIsRefused()
	{
		NewGame();
		MenuObjects();
		ac_ThirdView view = new GameObject("ThirdView").AddComponent<ac_ThirdView>();
		EngineHost.Step();
		UITextField edit = GameObject.Find("edit").GetComponent<UITextField>();

		edit.Text = "Operator";
		view.OnButtonToNext();
		Assert.Equal(LanguageManager.GetText(4, "4007"), PopupMgmt._text);	// "This name cannot be used."

		// Only a whole-name match is banned: a longer name holding the word goes on to confirmation.
		edit.Text = "Operators";
		view.OnButtonToNext();
		Assert.Equal(LanguageManager.GetText(4, "4010"), PopupMgmt._text);
	}
}
