using UnityEngine;

/// <summary>
/// The help pages on "UI_Help_Prefab". The main menu opens them through cm_menucmd (help tab) and
/// closes them there; in the events GameHelp opens them and Close shuts them.
/// </summary>
public class menu_modeHelp : MonoBehaviour
{
	// Atlases of the help pages, loaded only while the menu's help is open.
	static string[] s_mainTexturePaths = new string[] {
		"Sprite Atlases/Help/help 0",
		"Sprite Atlases/Help/help 1"
	};

	// The main menu's mode buttons, which lie under the help pages.
	static string[] s_mainMenuBarButtons = new string[] {
		"10_btn_training", "11_btn_olympic", "12_btn_challenge", "13_btn_ranking"
	};

	bool _isMenuHelp = false;

	/// <summary>
	/// Loads the help atlases, then opens the help through menu_cmd's set_btn_help.
	/// </summary>
	public static void LoadHelpMainTexture()
	{
		MaterialLoader.Load(s_mainTexturePaths, GameObject.Find("menu_cmd"), "set_btn_help", 0f, false);
	}

	public static void UnloadHelpMainTexture()
	{
		MaterialLoader.Unload(s_mainTexturePaths, 0f);
	}

	public static void SetEnableMainMenuBarButton(bool enable)
	{
		foreach (string name in s_mainMenuBarButtons)
		{
			GameObject obj = GameObject.Find(name);
			if (obj != null)
				obj.GetComponent<UIButton>().controlIsEnabled = enable;
		}
	}

	/// <summary>
	/// Marks these pages as the main menu's help, which Close leaves to cm_menucmd.
	/// </summary>
	public void SetMenuInHelp()
	{
		_isMenuHelp = true;
	}

	/// <summary>
	/// Shuts the in-game help pages (on resume from pause and on leaving an event's intro).
	/// </summary>
	public static void Close()
	{
		GameObject obj = GameObject.Find("UI_Help_Prefab");
		if (obj == null || obj.GetComponent<menu_modeHelp>()._isMenuHelp)
			return;

		ObjectTools.panelDismissBack("UI_Help_Prefab");
		ObjectTools.panelDismissBack("help_main_panel");
	}
}
