/*
 * Fills and shows the set notification panel: setListData finds the panel and sets two toggle
 * buttons to BaseGame.setNumber and BaseGame.gameIndex. startMoveList then brings the panel
 * forward and starts transitions on two boxes.
 */
using UnityEngine;

#region//UISetNotifyMgmt.cs
public class UISetNotifyMgmt 
{
	public static GameObject root=null;

	public static void  setListData()
	{
		Debug.Log("UISetNotifyMgmt::setListData");

		root = GameObject.Find("UI_Set_Notify_Prefab");
		if ( root == null ) return;

		GameObject lst = ObjectTools.findChild(root, "ui_shooting_set_no");
		UIStateToggleBtn btnLst = (UIStateToggleBtn) lst.GetComponent("UIStateToggleBtn");
		btnLst.SetState(BaseGame.setNumber);

		lst = ObjectTools.findChild(root, "ui_shooting_picto");
		btnLst = (UIStateToggleBtn) lst.GetComponent("UIStateToggleBtn");
		btnLst.SetState(BaseGame.gameIndex);
	}

	/// <summary>
	/// Relies on root found by an earlier setListData call; without one, root is still null when
	/// passed to startTransition.
	/// </summary>
	public static void	startMoveList()
	{
		ObjectTools.panelBringInForward("UI_Set_Notify_Prefab");

		ObjectTools.startTransition(0, 0, root, "ui_shooting_set_box1", "UIButton");
		ObjectTools.startTransition(0, 0, root, "ui_shooting_set_box3", "UIButton");

	}
}
#endregion //UISetNotifyMgmt.cs
