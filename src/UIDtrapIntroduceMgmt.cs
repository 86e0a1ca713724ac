/*
 * Binds the intro panel's record texts to a shared UIDtrapIntroduce. create makes that data object
 * once, finds the panel and its two time texts by name, and sets the title toggle to the game
 * index. It then calls setData. setData copies both records into the texts and can run again after
 * they change, but only after create has assigned the texts.
 */
using UnityEngine;
 
public class UIDtrapIntroduceMgmt
{
	public static UIDtrapIntroduce data = null;
	
	public static UnityEngine.GameObject root;
	public static UnityEngine.GameObject objWorldRecord;
	public static UnityEngine.GameObject myWorldRecord;
	
	public static SpriteText sprWR;
	public static SpriteText sprMR;
	
	public static void create()
	{
		if ( data == null ) 		
			data = new UIDtrapIntroduce();
		
		
		root = UnityEngine.GameObject.Find("UI_Dtrap_Introduce_Prefab");
		objWorldRecord = ObjectTools.findChild( root, "gui_TextWrtime" );
		sprWR = (SpriteText)objWorldRecord.GetComponent("SpriteText");
		
		myWorldRecord = ObjectTools.findChild(root,"gui_TextMytime");
		sprMR = (SpriteText)myWorldRecord.GetComponent("SpriteText");

		
		//셋트와 제목 레벨에 따른 UI처리 ( 원본 :    void set_title() ). 
		UnityEngine.GameObject gui_Title = ObjectTools.findChild(root,"gui_Title");
		UIStateToggleBtn gui_title = (UIStateToggleBtn)gui_Title.GetComponent("UIStateToggleBtn");
        gui_title.SetState((int)BaseGame.gameIndex);
		
		setData();
	}
	
	
	 
	public static void setData()
	{
		UnityEngine.Debug.Log( "UIDtrapIntroduceMgmt::setData" );
		
		sprWR.Text = ""+data.getWorldRecord();
		sprMR.Text = ""+data.getMyRecord();		
	}
}
