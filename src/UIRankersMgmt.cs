/*
 * Static display manager for the five-slot ranking panel: create finds the panel and builds the
 * shared UIRankers only once. Score changes go to that object, and then updateUI copies each
 * slot's name and score into the rank1 to rank5 children.
 */
using UnityEngine;


#region//UIRankersMgmt.cs
public class UIRankersMgmt
{
	public static GameObject root;
	public static UIRankers uIRankers;
	public static int num_mine=-1;
	/// <summary>
	/// Flipped on every update call, so it alternates between true and false rather than marking
	/// changes.
	/// </summary>
	public static bool dirty;

    public static void create()
	{
		root = GameObject.Find("UI_Rankers_Prefab");

		if(uIRankers== null){
			uIRankers = new UIRankers();
		}
	}

	public static void update()
	{
		showPlayerDeco();
		dirty=!dirty;
	}

	public static void updateUI()
	{
		Debug.Log("UIRankersMgmt::updateUI");
		if ( root == null ) return;

		//順位.... ↓↓↓
		SpriteText	_stext;
		int rank=0;
		// Rank panels missing from the hierarchy are skipped; for the rest, the noS and deco
		// widgets are hidden on every call.
		for(int o = 0 ; o <  5 ; o++) {
			GameObject baseobj=ObjectTools.findChild(root,"rank"+(o+1));
			if(baseobj!=null){
				GameObject lst=ObjectTools.findChild(baseobj,"Name");
				_stext	= (SpriteText)lst.GetComponent("SpriteText");
				string name = uIRankers.getName(o);
                _stext.Text = name;

                lst = ObjectTools.findChild(baseobj, "score");
                _stext = (SpriteText)lst.GetComponent("SpriteText");
				// Holds the slot's score, not its position.
				rank=uIRankers.getScore(o);
				_stext.Text = string.Empty+rank;

				lst= ObjectTools.findChild(baseobj, "noS");
				UIButton btnNo = (UIButton)lst.GetComponent("UIButton");
                if (btnNo != null)
                {
                    btnNo.Hide(true);
                }

				lst = ObjectTools.findChild(baseobj, "deco");
				UIStateToggleBtn btnDeco = (UIStateToggleBtn)lst.GetComponent("UIStateToggleBtn");
				if(btnDeco!=null){
					btnDeco.Hide(true);
				}
			}
		}
	}

	public static void	showPlayerDeco()
	{
	}
	public static void	updateScore(int _score)
	{
		// Always adds to slot 0.
		int idx=0;//リスト順位;

		uIRankers.addScore(idx,_score);
		updateUI();
	}
	public static void	resetScore()
	{
		for(int i=0;i<5;i++)
		{
			uIRankers.setScore(i,0);
		}
		updateUI();
	}
}
#endregion //UIRankersMgmt.cs
