/*
 * Fills a record board for the current game and slides its panel in and out. setData finds three
 * SpriteText children by name and writes the saved world_record and olympic_record entries and the
 * player's own record, each formatted by Util.Convert_RecordText for BaseGame.gameIndex.
 */
using UnityEngine;

public class cm_wmrecord : MonoBehaviour {
	

	public void	setData() {

		GameObject	parentObj = gameObject;
		if( parentObj == null) return;
		
		GameObject	work_obj = null;
		SpriteText	sptext;
		// The result of findChild is used with no check, so each named child must exist under this
		// object.
		work_obj = ObjectTools.findChild(parentObj,"gui_TextWr");
		sptext = (SpriteText)work_obj.GetComponent("SpriteText");
		// BaseGame.gameIndex indexes the saved record arrays, so it must lie within their length.
		sptext.Text = Util.Convert_RecordText( BaseGame.gameIndex,GameSaveLoad.instance.Get_Data().world_record[BaseGame.gameIndex],false);
		work_obj = ObjectTools.findChild(parentObj,"gui_TextOr");
		sptext = (SpriteText)work_obj.GetComponent("SpriteText");
		sptext.Text = Util.Convert_RecordText( BaseGame.gameIndex,GameSaveLoad.instance.Get_Data().olympic_record[BaseGame.gameIndex],false);
		work_obj = ObjectTools.findChild(parentObj,"gui_TextMy");
		sptext = (SpriteText)work_obj.GetComponent("SpriteText");
		// This record comes from Util.Get_MyRecord for BaseGame.myLineNumber, not from the saved
		// arrays.
		sptext.Text = Util.Convert_RecordText( BaseGame.gameIndex,Util.Get_MyRecord(BaseGame.myLineNumber,BaseGame.gameIndex),false);

		Display_Util.Set_TitleToggle(parentObj, "00_title01", "00_title02");

	}
	
	public void	start_moveAni()
	{
		// Both methods act on the panel named UI_WMRecord_Prefab, looked up by name.
		ObjectTools.panelBringInForward("UI_WMRecord_Prefab");
	}
	
	public void	stop_moveAni()
	{
		ObjectTools.panelDismissBack("UI_WMRecord_Prefab");
	}
}
