using UnityEngine;

/// <summary>
/// The help of the current event, from the pause screen and the intro screens: the help pages
/// ("UI_Help_Prefab", see menu_modeHelp) opened on the event's page.
/// </summary>
public class GameHelp
{
	public static void panelBringInForwardGameHelp()
	{
		ObjectTools.panelBringInForward("UI_Help_Prefab");
		ObjectTools.panelBringInForward("help_main_panel");
		UIPanelManager pages = (UIPanelManager)GameObject.Find("helpPanelManager").GetComponent("UIPanelManager");
		// The pages follow the game index.
		pages.BringIn(BaseGame.gameIndex);
	}

	public static void Cleose()
	{
		menu_modeHelp.Close();
	}
}
