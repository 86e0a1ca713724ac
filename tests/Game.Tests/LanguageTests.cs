using System;
using System.IO;
using UnityEngine;
using Xunit;

// The text tables (LanguageManager) through the language popup and Util_Language, and the UI
// groups that MenuLoader brings in for the screens that use them.
public class LanguageTests
{
	// A fresh world and save, and a Resources folder holding the shipped tables plus the files given.
	private static string NewWorld(params string[] files)
	{
		EngineHost.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "languagetests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dir, "save"));
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = new AssetBundle();		// this build's market takes its sounds from the bundle

		string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
		string root = Path.Combine(dir, "Resources");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(root, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		for (int i = 0; i < files.Length; i += 2)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, files[i])));
			File.WriteAllText(Path.Combine(root, files[i]), files[i + 1]);
		}
		EngineHost.ResourcesRoot = root;
		return dir;
	}

	// The language popup as cm_pause_popup finds its buttons.
	private static cm_pause_popup LanguagePopup()
	{
		GameObject popup = new GameObject("UI_Language_popup", typeof(UIPanel));
		foreach (string name in new[] { "10_btn_cancel", "11_btn_ok" })
			new GameObject(name, typeof(UIButton)).transform.parent = popup.transform;
		foreach (string name in new[] { "20_btn_kor", "21_btn_eng", "22_btn_chn", "23_btn_jpn", "24_btn_fra", "25_btn_rus", "26_btn_esp", "27_btn_deu" })
			new GameObject(name, typeof(UIStateToggleBtn)).transform.parent = popup.transform;
		cm_pause_popup comp = popup.AddComponent<cm_pause_popup>();
		EngineHost.Step();
		return comp;
	}

	[Fact]
	public void ChosenLanguageRelabelsFromItsTable()
	{
		NewWorld("etc/etc_fre.txt", "6038\tDéverrouiller cet emplacement ?\n6037\tCréer un athlète ?\\nIci.\n",
		         "popup/popup_fre.txt", "4029\tVoulez-vous quitter ?\n");
		File.Delete(Path.Combine(EngineHost.ResourcesRoot, "menu/menu_fre.txt"));	// a category with no French file
		try
		{
			SpriteText unlock = new GameObject("04_txt_explanation_unlock", typeof(SpriteText)).GetComponent<SpriteText>();
			SpriteText create = new GameObject("04_txt_explanation_create", typeof(SpriteText)).GetComponent<SpriteText>();
			cm_pause_popup popup = LanguagePopup();

			popup.set_btn_eng();
			popup.set_btn_ok();
			Assert.Equal("Unlock this slot?", unlock.Text);				// the shipped English table
			Assert.Equal("Do you want to quit?", LanguageManager.GetText((int)CM_TEXT.POPUP, "4029"));

			popup.set_btn_fra();
			popup.set_btn_ok();
			Assert.Equal((byte)CM_LANGUAGE.FRA, GameSaveLoad.instance.Get_Data().language);
			Assert.Equal("Déverrouiller cet emplacement ?", unlock.Text);
			Assert.Equal("Créer un athlète ?\nIci.", create.Text);
			Assert.Equal("Voulez-vous quitter ?", LanguageManager.GetText((int)CM_TEXT.POPUP, "4029"));
			// A key the table lacks shows the key; a category with no file for the language too.
			Assert.Equal("4030", LanguageManager.GetText((int)CM_TEXT.POPUP, "4030"));
			Assert.Null(LanguageManager.Get_loadedLanguagePack((int)CM_TEXT.MENU));
			Assert.Equal("1001", LanguageManager.GetText((int)CM_TEXT.MENU, "1001"));
		}
		finally
		{
			EngineHost.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		}
	}

	[Fact]
	public void TopBarPopupsLiveAsLongAsTheTopBar()
	{
		NewWorld();
		try
		{
			GameObject bar = new GameObject("UI_Toppoint_Prefab");
			cm_toppoint top = bar.AddComponent<cm_toppoint>();		// Awake: MenuLoader.GameTopBarLoad
			GameObject starPopup = GameObject.Find("10_star_poup");
			EngineHost.Step();

			top.Set_Btn_Star();
			Assert.True(starPopup.GetComponent<UIPanel>().IsShown);

			UnityEngine.Object.Destroy(bar);						// OnDestroy: MenuLoader.GameTopBarUnload
			EngineHost.RunFrames(2);								// its Destroy ends the frame after
			Assert.True(starPopup == null);
		}
		finally
		{
			EngineHost.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		}
	}
}
