using UnityEngine;

/// <summary>
/// Base of ArcManager, DtrapManager and KayakManager. It holds the game's main script, the award
/// platform, and the calls that open and close the shared game popups over the UI modules. Each
/// manager sets the main field of its own game; the other two stay null, and that tells the calls
/// below which game runs.
/// </summary>
public class UIPopupDelegate
{
	public ArcMain _arcMain;
	public DtrapMain _dtrapMain;
	public KayakMain _kayakMain;

	public GameObject honorPlatformObj;

	// Set once the main HUD has been created; the managers leave the HUD alone until then.
	public bool isMainGuiCreate = false;

	public void ShowHonorPlatform(bool isShow)
	{
		honorPlatformObj.SetActiveRecursively(isShow);
	}

	public void openPlayerList()
	{
		ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");
		ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");
	}

	public void openHumanIntro()
	{
		ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");
		ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "start_moveAni");
	}

	// Double trap has its own introduction with the records; the other two show the record panel.
	public void openGameIntroduce()
	{
		if (_dtrapMain != null)
		{
			UIDtrapIntroduceMgmt.create();
			UIDtrapMainMgmt.Introduce_panelBringInForward();
			return;
		}

		ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");
		if (_arcMain != null) UIArcMainMgmt.Introduce_panelBringInForward();
		else UIKayakMainMgmt.Introduce_panelBringInForward();
	}

	public void hideGameIntroduce()
	{
		if (_dtrapMain != null) UIDtrapMainMgmt.Introduce_panelDismissBack();
		else if (_arcMain != null) UIArcMainMgmt.Introduce_panelDismissBack();
		else UIKayakMainMgmt.Introduce_panelDismissBack();
	}

	public void openBottomInfoUI()
	{
		UIBottomInfoMgmt.create();
		UIBottomInfoMgmt.setData();
		ObjectTools.panelBringInForward("UI_Bottom_Info_Prefab");
	}

	// Closes the set start display: the bottom info and the set notice opened with it.
	public void hideBottomInfoUI()
	{
		ObjectTools.panelDismissBack("UI_Bottom_Info_Prefab");
		ObjectTools.panelDismissBack("UI_Set_Notify_Prefab");
	}

	public void openSetScoreNotify()
	{
		UISetNotifyMgmt.setListData();
		UISetNotifyMgmt.startMoveList();
	}

	// The list is filled again on every open, so hiding and opening refreshes it.
	public void openRankersUI()
	{
		UIRankersMgmt.create();
		ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");
		ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
	}

	public void hideRankersUI()
	{
		ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");
	}

	public void openMainUIMgmt()
	{
		if (_dtrapMain != null)
		{
			UIDtrapMainMgmt.create();
			ObjectTools.panelBringInForward("UI_Dtrap_Main_Prefab");
		}
		else if (_arcMain != null)
		{
			UIArcMainMgmt.create();
			ObjectTools.panelBringInForward("UI_Arc_Main_Prefab");
		}
		else
		{
			UIKayakMainMgmt.create();
			ObjectTools.panelBringInForward("UI_Kayak_Main_Prefab");
		}
		isMainGuiCreate = true;
	}

	public void hideMainUIMgmt()
	{
		if (_dtrapMain != null)
		{
			UIDtrapMainMgmt.subDismissBack();
			ObjectTools.panelDismissBack("UI_Dtrap_Main_Prefab");
		}
		else if (_arcMain != null)
		{
			ObjectTools.panelDismissBack("UI_Arc_Main_Prefab");
		}
		else
		{
			UIKayakMainMgmt.subDismissBack();
			ObjectTools.panelDismissBack("UI_Kayak_Main_Prefab");
		}
	}

	public void openResultListView()
	{
		ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");
	}

	// The set records of the game.
	public void openResultStat()
	{
		ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "start_moveAni");
	}

	public void openAbillityView()
	{
		ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "stop_moveAni");
		ObjectTools.Use_GameObj_Method("UI_Player_ability_Prefab", "initAbilityData");
	}
}
