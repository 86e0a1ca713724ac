using System;
using System.IO;
using UnityEngine;
using Xunit;

// The menu jobs that talk to the game server: the locker's coupon panel (menu_coupon) against the
// server stand-in, started in-process on a free loopback port.
public class MenuJobTests : IDisposable
{
	const string Rewards = "{\"gifts\":[],\"coupons\":[{\"serial_no\":\"SPRING2012AB\",\"coupon_id\":7,\"type\":\"GOLD\",\"gold\":30,\"name\":\"Spring\"}]}";

	readonly GameServer.Server server;

	public MenuJobTests()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "menujobtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		File.WriteAllText(Path.Combine(dir, "rewards.json"), Rewards);
		server = new GameServer.Server(Path.Combine(dir, "rewards.json"), null) { Quiet = true };
		server.Start(0);
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", "api.gameserver.example=127.0.0.1:" + server.Port);
		GameSaveLoad.instance.Load();
		LanguageManager.init_LanguageFile((int)CM_TEXT.TOTAL);
		Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, CM_LANGUAGE.ENG);
	}

	public void Dispose()
	{
		server.Dispose();
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
	}

	// Signed in as the title leaves it: platform sign-in, then the server's /user/login.
	static Network_Mgmt SignedIn()
	{
		Network_Mgmt net = new GameObject("Network_Mgmt").AddComponent<Network_Mgmt>();
		Data_NetWork.instance.netmgmt = net;
		Data_NetWork.instance.auth_token = string.Empty;
		PPManager pp = new GameObject("PPManager").AddComponent<PPManager>();
		new GameObject("PPDelegate").AddComponent<PPDelegate>();
		Data_NetWork.instance.ppmgmt = pp;
		pp.InitPmangPlus();
		net.Check_AutoLogin();
		for (int i = 0; i < 600 && net.netstate != NET_STATE.AUTO_SUCCESS; i++) EngineHost.Step();
		return net;
	}

	// The menu's sound manager and the notice (104) and coupon reward (453) popups with their parts,
	// laid out as a scene holds them (placeholders that give the components asked of them).
	static void MenuObjects()
	{
		AssetBundleManager._assetBundle = new AssetBundle();
		GameObject sound = new GameObject("Sound_mgmt");
		BaseGame.sound = sound.AddComponent<cm_sound>();
		BaseGame.sound.audio_effect = sound.AddComponent<AudioSource>();
		BaseGame.sound.audio_oneshot = BaseGame.sound.audio_effect;
		Transform root = GameObject.Find("PopupMgmt").transform;
		foreach (string type in new[] { "type_104", "type_453" })
			foreach (string part in new[] { "ok", "no", "message_1", "message_title", "icon_bg", "icon_img", "pay_img", "pay_text" })
				root.Find(type + "/" + part);
	}

	// Types the code into the panel's field and taps OK, then runs frames until a popup has its text.
	static void Enter(GameObject panel, string code)
	{
		PopupMgmt._text = null;
		UIManager.TypeText(panel.transform.Find("CouponField").gameObject, code);
		UIManager.Tap(panel.transform.Find("OkBtn").gameObject);
		for (int i = 0; i < 600 && PopupMgmt._text == null; i++) EngineHost.Step();
	}

	[Fact]
	public void CouponOfTheGiftFileGivesItsStarsOnceAndServerErrorsShowTheirOwnText()
	{
		SignedIn();
		MenuObjects();
		GameObject panel = new GameObject("PanelCoupon_3");
		new GameObject("OkBtn", typeof(UIButton)).transform.parent = panel.transform;
		GameObject field = new GameObject("CouponField", typeof(UITextField));
		field.transform.parent = panel.transform;
		new GameObject("control_text", typeof(SpriteText)).transform.parent = field.transform;
		panel.AddComponent<menu_coupon>();
		EngineHost.Step();
		int stars = GameSaveLoad.instance.Get_Data().star;

		Enter(panel, "spring2012ab");
		Assert.Equal(POPUP_ID.P_ID_PP_453, PopupMgmt._slectpopup);
		Assert.Equal(stars + 30, GameSaveLoad.instance.Get_Data().star);

		Enter(panel, "SPRING2012AB");
		Assert.Equal("This coupon has already been used.", PopupMgmt._text);
		Enter(panel, "NOSUCHCOUPON1");
		Assert.Equal("This coupon does not exist.", PopupMgmt._text);
		Assert.Equal(stars + 30, GameSaveLoad.instance.Get_Data().star);
	}
}
