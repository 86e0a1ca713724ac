/*
 * Animates a set-by-set record board. setClear runs transition 2 on every set slot and on the
 * olympic flag, and setData fills one slot's text and runs transition 0 on it.
 */
using UnityEngine;


public class cm_setrecord : MonoBehaviour {
	
	//오픈버튼
	public void setClear()
	{
		//데이터 초기화
		int dataMax = BaseGame.setNumberMax;
		
		GameObject set_record = gameObject;
		if(set_record == null)
			return;
		
		string matchSTAR;
		// Slot names run gui_1st, gui_2st and so on; with setNumberMax 3 they are gui_1st to
		// gui_3st.
		for(int i = 0; i < dataMax;i++)
		{
			matchSTAR = "gui_"+(i+1) + "st";
			ObjectTools.startTransition(0,2,set_record,matchSTAR,"UIButton");
		}
		ObjectTools.startTransition(0,2,set_record,"gui_olympicflag","UIButton");
	}
	
	public void setData()
	{
		GameObject set_record = gameObject;
		if(set_record == null)
			return;
		
		int index = BaseGame.setNumber;
	
		string setName = "gui_"+(index+1) + "st";
		GameObject gamename = ObjectTools.findChild(set_record,setName);
		GameObject text = ObjectTools.findChild(gamename,"gui_Textset");
		SpriteText txtObj = (SpriteText)text.GetComponent("SpriteText");
		// Reads the local player's record for this set index and formats it for the current game.
		string data = Util.Convert_RecordText(BaseGame.gameIndex, BaseGame.baseValues[BaseGame.myLineNumber].set_record[index],false);
		txtObj.Text = data;
	
		ObjectTools.startTransition(0,0,set_record,setName,"UIButton");
	
		// The olympic flag animates in only with the first set.
		if(index == 0)
		{
			ObjectTools.startTransition(0,0,set_record,"gui_olympicflag","UIButton");
		}
	}
	//편의상
	public void start_moveAniOlympicflag()
	{
		ObjectTools.startTransition(0,0,gameObject,"gui_olympicflag","UIButton");
		start_moveAni();
	}
	
	

	//공통
	public void start_moveAni()
	{
		ObjectTools.panelBringInForward("UI_SetRecord_Prefab");
	}
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("UI_SetRecord_Prefab");
	}

}
