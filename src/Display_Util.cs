using UnityEngine;

/// <summary>
/// Shared show/hide helpers for the game and menu UI: image fonts, control buttons, the guide
/// panels, result titles, the main menu's slot buttons, and the podium and stand flags.
/// </summary>
public class Display_Util
{
	/// <summary>
	/// The guide panel shown last. Athletics_ui shows it again when the player stops touching;
	/// hiding that panel clears it.
	/// </summary>
	public static string lastguideUI = string.Empty;

	// Image fonts ("font_go", "font_foul", ...) are panels that play in and out by themselves.
	public static void Show_FontUI(string fontObj)
	{
		ObjectTools.panelBringInForward(fontObj);
	}

	/// <summary>
	/// Sets the text of a number label inside the font panel (e.g. "font_combo"/"combo_num") and
	/// plays the panel.
	/// </summary>
	public static void Show_FontUI(string fontObj, string child, string text)
	{
		GameObject root = GameObject.Find(fontObj);
		SpriteText label = root.transform.Find(child).GetComponent<SpriteText>();
		label.Text = text;
		Show_FontUI(fontObj);
	}

	// buttonRoot may be null; the root is then found by its name.
	public static void Show_ButtonUI(GameObject buttonRoot, string rootName, string button)
	{
		FindButton(buttonRoot, rootName, button).Hide(false);
	}

	public static void Hide_ButtonUI(GameObject buttonRoot, string rootName, string button)
	{
		FindButton(buttonRoot, rootName, button).Hide(true);
	}

	static UIButton FindButton(GameObject buttonRoot, string rootName, string button)
	{
		if (buttonRoot == null)
			buttonRoot = GameObject.Find(rootName);
		return buttonRoot.transform.Find(button).GetComponent<UIButton>();
	}

	/// <summary>
	/// With the guide option off GameGuide deactivates the guide root, so callers find none and
	/// nothing shows. An empty name shows nothing either.
	/// </summary>
	public static void Show_guideUI(GameObject guide, string panel)
	{
		if (guide == null || string.IsNullOrEmpty(panel))
			return;

		guide.transform.Find(panel).GetComponent<UIPanel>().StartTransition("Bring In Forward");
		lastguideUI = panel;
	}

	public static void Hide_guideUI(GameObject guide, string panel)
	{
		if (guide == null)
			return;
		guide.transform.Find(panel).GetComponent<UIPanel>().StartTransition("Dismiss Back");
		if (lastguideUI == panel)
			lastguideUI = string.Empty;
	}

	/// <summary>
	/// Result screens carry two title toggles: the event's name and the game mode.
	/// </summary>
	public static void Set_TitleToggle(GameObject root, string gameTitle, string modeTitle)
	{
		root.transform.Find(gameTitle).GetComponent<UIStateToggleBtn>().SetToggleState(Util.Get_GameViewName(BaseGame.gameIndex));
		root.transform.Find(modeTitle).GetComponent<UIStateToggleBtn>().SetToggleState(BaseGame.gameMode);
	}

	// Slot buttons of the main menu, hidden while another menu is open.
	public static void Show_SlotBtn()
	{
		SetSlotBtnHidden(false);
	}

	public static void Hide_SlotBtn()
	{
		SetSlotBtnHidden(true);
	}

	static void SetSlotBtnHidden(bool hide)
	{
		for (int i = 0; i < 3; i++)
		{
			GameObject obj = GameObject.Find("0" + i + "_slot_index");
			if (obj != null)
				obj.GetComponent<UIStateToggleBtn>().Hide(hide);
		}
	}

	/// <summary>
	/// Shows the nations of the first three places on the podium flags "flag_1" to "flag_3" of
	/// "obj_honor_platform" (textures as in SceneStageManager.LinkStagePeople).
	/// </summary>
	public static void Set_RewardFlag()
	{
		GameObject honor = GameObject.Find("obj_honor_platform");
		for (int i = 0; i < 3; i++)
		{
			GameObject flag = honor.transform.Find("flag_" + (i + 1)).gameObject;
			string flagName = Util.Get_FlagName(BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._nationality);
			flag.renderer.material.mainTexture = (Texture2D)Resources.Load("texture/flags/" + flagName);
		}
	}

	/// <summary>
	/// Gives each waving stand flag its own speed, so they do not move in step.
	/// </summary>
	public static void Set_standFlag_RamdomSpeed()
	{
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("tag_flagani"))
			obj.animation["flag_moving"].speed = Random.Range(0.5f, 1.2f);
	}
}
