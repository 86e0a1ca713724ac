/*
 * Fills the bottom score board and the upper player info. setData finds the panel root and picks
 * the board for the current game: game 7 uses down_set_score_board and game 8 uses
 * down_set_score_board_arc. It hides the other board with all its children, sets the line toggle,
 * then calls UpdateToData. UpdateToData writes the set scores in yellow for sets already played
 * and in white for the others, and also writes the total. Game 7 reads from the shared BottomInfo,
 * so create must run first; game 8 reads the per-arrow and per-set scores from ArcGame. For any
 * game it then writes the player's name, nation and flag.
 */
using UnityEngine;

public class UIBottomInfoMgmt
{
	public static BottomInfo _bottomInfo = null;
	
	public static GameObject _root;
	public static GameObject _bottom;
	public static GameObject _upper;
	
	private void Reset()
	{
		if (_bottomInfo != null) {
            _bottomInfo.clear();
		}
	}
	
	public static void create()
	{
		if(_bottomInfo == null)
		{
			_bottomInfo = new BottomInfo();
		}

	}
	
	public static void UpdateToData()
	{
		// Does nothing until setData has found all three panel objects.
		if (_root == null || _bottom == null || _upper == null) return;
		
		if (BaseGame.gameIndex == 7)
		{
			int iTotalScore = 0;			
			int iSetScore = 0;			
			GameObject ob = null;
			SpriteText spr_txt;
			
			for(int i=0; i<4; ++i)
			{
				ob = ObjectTools.findChild(_bottom, "ui_text_set_score_"+(i+1));
				if (ob != null) {
					spr_txt = (SpriteText)ob.GetComponent("SpriteText");
					iSetScore = _bottomInfo.getSetScore(i);
					
					// Set indexes below BaseGame.setNumber count as played; with setNumber 2, sets
					// 1 and 2 show FFEB00 and sets 3 and 4 show FFFFFF.
					if (i < (BaseGame.setNumber)) {
						spr_txt.Text = "[#FFEB00]" + iSetScore;
					}
					else {
						spr_txt.Text = "[#FFFFFF]" + iSetScore;
					}
				}
			}
			GameObject total_score = ObjectTools.findChild(_root, "total_score");
			if (total_score != null) {
				spr_txt = (SpriteText)total_score.GetComponent("SpriteText");
				iTotalScore = _bottomInfo.getTotalScore();
				spr_txt.Text = "" + iTotalScore;
			}
		}
		else if (BaseGame.gameIndex == 8)
		{
			int score = 0;
			GameObject ob = null;
			GameObject ob2 = null;
			
			SpriteText spr_txt;			
			
			for(int i=0; i<4; ++i)
			{
				SetScore set = ArcGame.getSet(i);
				
				bool isPlaySet = false;
				
				if (i < (BaseGame.setNumber)) {
					isPlaySet = true;
				}
				else {
					isPlaySet = false;
				}
				
				for (int ii=0; ii<3; ++ii) {
					// Each set has three per-arrow texts named score_<set>_<arrow>, filled from
					// set.score[0] to set.score[2].
					ob = ObjectTools.findChild(_bottom, "score_"+(i+1)+"_"+(ii+1));
					spr_txt = (SpriteText)ob.GetComponent("SpriteText");
					if (spr_txt == null) continue;
					
					score = set.score[ii];
					
					if (isPlaySet) {
						spr_txt.Text = "[#FFEB00]" + score;
					}
					else {
						spr_txt.Text = "[#FFFFFF]" + score;
					}
				}
				
				
				ob = ObjectTools.findChild(_bottom, "arc_set_score_"+(i+1));		
				if (ob == null) continue;						
				spr_txt = (SpriteText)ob.GetComponent("SpriteText");				
				if (isPlaySet) {
					spr_txt.Text = "[#FFEB00]" + ArcGame.getSetScore(i);
				}
				else {
					spr_txt.Text = "[#FFFFFF]" + ArcGame.getSetScore(i);
				}
				
			}
			
			
			ob2 = ObjectTools.findChild(_root, "total_score_arc");
			if (ob2 != null) {
				spr_txt = (SpriteText)ob2.GetComponent("SpriteText");
				spr_txt.Text = "" + ArcGame.getTotalScore();
			}
		}
		
		SpriteText spr_txtsss;
		GameObject obbb;
				
		// The player is always humanObj[BaseGame.myLineNumber], whatever the game index.
		obbb = ObjectTools.findChild(_upper, "ui_text_Player");
		spr_txtsss = (SpriteText)obbb.GetComponent("SpriteText");
		spr_txtsss.Text = BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName;		
						
		obbb = ObjectTools.findChild(_upper, "ui_text_National");
		spr_txtsss = (SpriteText)obbb.GetComponent("SpriteText");
		spr_txtsss.Text = Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);		
		
		GameObject ob3;
		UIStateToggleBtn btoggle;		
		ob3 = ObjectTools.findChild(_upper, "03_flags");
		btoggle = (UIStateToggleBtn)ob3.GetComponent("UIStateToggleBtn");
		Debug.Log("nationality = " + BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);
		// The flag toggle's state index is the nationality value itself.
		btoggle.SetState((int)BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);
	}
	
	
	public static void setData()
	{
		_root = GameObject.Find("UI_Bottom_Info_Prefab");
		if(_root == null) return;
		
		
		if (BaseGame.gameIndex == 7) {
			GameObject downV2 = ObjectTools.findChild(_root, "down_set_score_board_arc");
			if(downV2)
			ShowIsFindChilds(downV2,false);
			_bottom = ObjectTools.findChild(_root, "down_set_score_board");
			if (_bottom == null) {
				return;
			}
			ShowIsFindChilds(_bottom,true);
		}
		else if (BaseGame.gameIndex == 8) {
			GameObject freeShotV1 = ObjectTools.findChild(_root, "down_set_score_board");
			if(freeShotV1)
			ShowIsFindChilds(freeShotV1,false);
			_bottom = ObjectTools.findChild(_root, "down_set_score_board_arc");		
			if (_bottom == null) {
				return;
			}
			ShowIsFindChilds(_bottom,true);
		}
		
		_upper = ObjectTools.findChild(_root, "upper_info");				
		if (_upper == null) return;
				
		GameObject ob;
		ob = ObjectTools.findChild(_upper, "line");
		if (ob != null) {
			
			ob.GetComponent<UIStateToggleBtn>().SetState(BaseGame.myLineNumber);
		}
		
		UpdateToData();
	}
	
	public static GameObject ShowIsFindChilds(GameObject pRoot,bool isShow)
	{
		Debug.Log(pRoot);
		// Passing true also returns inactive descendants, so the root and its whole subtree are
		// switched together; the return value is always null.
		foreach (Transform transform in pRoot.GetComponentsInChildren<Transform>(true))
		{
			if(transform!=null)
				transform.gameObject.active = isShow;
		}
		
		return null;
	}
}
