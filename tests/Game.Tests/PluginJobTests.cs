using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs that run through the plug-in stand-ins: a store purchase that the billing answers unpaid, and
// a screen's buttons run by EZ GUI taps.
public class PluginJobTests
{
	private static void NewWorld()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "pluginjobtests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = new AssetBundle();		// this market takes its sounds from the bundle
	}

	[Fact]
	public void StarPackBoughtWithTheStoreEndsUnpaidAndGrantsNothing()
	{
		NewWorld();
		// A new start's shop, as the title installs it.
		typeof(ShopItemMgmt).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.True(ShopItemMgmt.Instance.Install());
		// The popup manager of the menu scenes, and the notice popup's parts that it finds.
		new GameObject("PopupMgmt").AddComponent<PopupMgmt>();
		GameObject notice = GameObject.Find("type_104");
		notice.transform.Find("message_1");
		notice.transform.Find("ok");
		Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, Util_Language.instance.m_defaultLanguage);	// as the title does
		EngineHost.Step();										// OlympicsIAPAndroid.Start: billing up
		ShopItem pack = ShopItemMgmt.Instance.GetPanelShopItemList(EItemPanelType.VCash).Find(i => i.CurrencyType == ECurrencyType.USD);
		int star = GameSaveLoad.instance.Get_Data().star;

		Assert.True(ShopItemMgmt.Instance.PaymentVaProduct(pack));
		UIPanel progress = GameObject.Find("type_602").GetComponent<UIPanel>();
		Assert.True(progress.IsShown);
		EngineHost.RunFrames(3);								// the store's answer comes on a later frame

		Assert.Equal(star, GameSaveLoad.instance.Get_Data().star);
		Assert.False(progress.IsShown);
		Assert.True(PopupMgmt.Instance.IsOpenNoticePopup);
		Assert.True(notice.GetComponent<UIPanel>().IsShown);
		Assert.Equal(LanguageManager.GetText(4, "4040"), notice.transform.Find("message_1").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void TopBarButtonsTappedSwitchBetweenTheStarAndStaminaPopups()
	{
		NewWorld();
		new GameObject("UI_Toppoint_Prefab").AddComponent<cm_toppoint>();	// Awake brings the two popups
		EngineHost.Step();										// Start wires the buttons it finds by name
		UIPanel star = GameObject.Find("10_star_poup").GetComponent<UIPanel>();
		UIPanel stamina = GameObject.Find("11_stamina_poup").GetComponent<UIPanel>();

		Assert.True(UIManager.Tap(GameObject.Find("07_btn_pshop")));
		Assert.True(star.IsShown);
		UIManager.Tap(GameObject.Find("08_btn_sshop"));
		Assert.False(star.IsShown);
		Assert.True(stamina.IsShown);
		UIManager.Tap(GameObject.Find("03_stamina_poup_bgBtn"));
		Assert.False(stamina.IsShown);
		Assert.False(star.IsShown);
	}
}
