/*
 * Shows one trophy category in detail. A caller first passes two tab values to SelectTab, which
 * stores the category and labels the title and one tab button. The caller then calls UpdateUI,
 * which shows the matching tab button, rebuilds the scroll list with one row per trophy of that
 * category, and fills a strip of up to nine slots with the cleared count. Start has to run before
 * any of this, because it caches the title toggle, the eight tab buttons, the nine slots and the
 * counter text. The category index selects entries from several parallel tables: titles, tab
 * buttons, trophy ranges and title ids.
 */
using UnityEngine;
using PelveTor;
using CommonVariables;
using System;

public class TpSecondView : MonoBehaviour 
{	
	public UIScrollList		_list;
	public GameObject		_item;
	/// <summary>
	/// Set by SelectTab; cast to int it indexes tp_first_title_, the table in GetDbNo, the ids in
	/// CurrentGameIdx and the map in GetTapToBtnIdx, so all of these must follow the same order.
	/// </summary>
	private TP_TAP			_first_tab;
	private UIStateToggleBtn[]		_tap_btn;
	private CNMB_TROPHY 	_trophy;
	private UIStateToggleBtn		_tgl_title;
	/// <summary>
	/// Number of trophies in the current category, taken from GetDbNo; between 3 and 9 with the
	/// current table.
	/// </summary>
	private int				_group_max;		
	/// <summary>
	/// How many of those trophies BaseTrophy reports as cleared.
	/// </summary>
	private int				_group_gole;	
	/// <summary>
	/// Nine slots named "n_1" to "n_9"; UpdateGroup fills them from the right.
	/// </summary>
	private UIStateToggleBtn[]		_group_btn;
	
	private SpriteText		_group_num;
	private readonly string[] tp_first_title_ =
	{
		"Novice",
		"Champion",
		"Regional",
		"National",
		"Olympic",
		"Grandslam",
		"Characters",
		"Level",
		"Star",
		"400",
		"500",
		"650",
		"1000",
		"Bronze",
		"Silver",
		"Gold"
	};	
	public CM_LANGUAGE m_defaultLanguage = CM_LANGUAGE.ENG;
	private readonly string[] _btn_name ={ 
		"tab_tglTrophy",
		"tab_tglCharacter",
		"tab_tglLevel",
		"tab_tglStar",
		"tab_tglAward",
		"tab_tglBronze_Medal",
		"tab_tglSilver_Medal",
		"tab_tglGold_Medal"
	};
	public void SelectTab(TP_TAP first_, TP_SV_TAP second_) {
		_first_tab = first_;

		SetTitile(tp_first_title_[(int)first_]);
		SetTitleImage(first_, second_); 
	}
	
	private void SetTitile(string _msg)
	{
		_tgl_title.SetToggleState(_msg);
		// Disabling the collider keeps the title toggle from reacting to presses.
		_tgl_title.collider.enabled = false;
	}
	private void SetTitleImage(TP_TAP first_, TP_SV_TAP second_) {
		Debug.Log(" second ="+second_+"first_tile_ = "+tp_first_title_[(int)first_]);
		// The second tab value indexes _tap_btn, whose order follows _btn_name; that button is
		// switched to the state named after the category title.
		_tap_btn[(int)second_].SetToggleState(tp_first_title_[(int)first_]);
	}
	/// <summary>
	/// Maps a category index to one of the eight tab buttons: 0 to 5 share button 0, 9 to 12 share
	/// button 4, and the rest map one to one. For example, 11 gives 4, which is "tab_tglAward".
	/// </summary>
	private int GetTapToBtnIdx(int tap_idx_) {
		int[] icon_idx_ = 	{0,0,0,0,0,0,1,2,3,4,4,4,4,5,6,7,0};
		return icon_idx_[tap_idx_];
	}
	
			
	// Use this for initialization
	private void Start () {
		BaseTrophy.instance();
		// The saved language is read before the trophy text is localized, so the rows use it.
		m_defaultLanguage = (CM_LANGUAGE) GameSaveLoad.instance.Get_Data().language;
		Util_Language.instance.Init_Localization_Text(CM_TEXT.TROPHY, m_defaultLanguage);
		_tgl_title = ObjectTools.findChild(gameObject, "tp_title_tgl").GetComponent<UIStateToggleBtn>();
		_tap_btn = new UIStateToggleBtn[_btn_name.Length];
		for(int i = 0; i < _btn_name.Length; i++)
		{
			_tap_btn[i] = (ObjectTools.findChild(gameObject, _btn_name[i])).GetComponent<UIStateToggleBtn>();
		}
		
		_group_btn = new UIStateToggleBtn[9];
		for (int i = 0; i < 9; i++) {
			_group_btn[i] = (ObjectTools.findChild(gameObject, "n_" + (i + 1))).GetComponent<UIStateToggleBtn>();			
		}
		_group_num = ObjectTools.findChild(gameObject, "sv_number_txt").GetComponent<SpriteText>();
				
		Set_MethodToInvoke();
	}
	
	void Set_MethodToInvoke()
	{
		UIButton		_btn;
		
		string[] _body_name = {	
			"btn_back"
		};
		string[] _body_method = {	
			"set_back"
		};		
		for(int i = 0; i < _body_name.Length; i++)
		{
			_btn = (ObjectTools.findChild(gameObject, _body_name[i])).GetComponent<UIButton>();
			
			_btn.scriptWithMethodToInvoke = this;
			_btn.methodToInvoke = _body_method[i];			
		}
	}
	

	
	
	/// <summary>
	/// Reverses the panel swap done by TpFirstView's handlers.
	/// </summary>
	public void set_back()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		ObjectTools.panelDismissBack( "TpSecondView" );
		ObjectTools.panelBringInForward( "trophy_pannel" );
	}

	/// <summary>
	/// Returns the first SpriteText or UIButton under the list whose object name equals name; any
	/// other typeName, or no match, returns null.
	/// </summary>
	Component FindComponentsInChildren(UIScrollList scrollist, string typeName, string name)
	{
		Component[] checks;
		if (typeName.Equals("SpriteText")) {
			checks = scrollist.GetComponentsInChildren(typeof(SpriteText));
		} else if (typeName.Equals("UIButton")) {
			checks = scrollist.GetComponentsInChildren(typeof(UIButton));
		} else {
			return null;
		}
		foreach (Component a in checks){
			if (a == null)
				continue;
			if (a.name.Equals(name)){
				return a;
			}
		}
		return null;
	}	
	
	/// <summary>
	/// Each row holds the first and last trophy number of a category, counted from 1 and inclusive.
	/// For example, category 7 gives 58 to 61. An index outside 0 to 15 throws.
	/// </summary>
	void GetDbNo(int no_, ref int start_, ref int end_)
	{
		int[,] table_ = {
			{1,9},
			{10,18},
			{19,27},
			{28,36},
			{37,45},
			{46,54},
			{55,57},
			{58,61},
			{62,64},
			{65,70},
			{71,76},
			{77,82},
			{83,88},
			{89,92},
			{93,96},
			{97,100}
		};	

		start_ = table_[no_, 0];
		end_ = table_[no_, 1];

	}
	
	/// <summary>
	/// The ids rise from 2101 in step with the category index, so a title matches when it equals
	/// 2101 plus that index; for example, category 2 matches 2103.
	/// </summary>
	bool CurrentGameIdx(int excel_title_id_)
	{
		int[] gameIdxNum_ = {	2101,2102,2103,2104,2105,2106,2107,2108,2109,
			2110,2111,2112,2113,2114,2115,2116};
		if(excel_title_id_ == gameIdxNum_[(int)_first_tab])
			return true;
		else
			return false;
	}

	/// <summary>
	/// A linear search that returns the position of mode_ in the event list, 0 to 8, or -1 when it
	/// is absent.
	/// </summary>
	int EventToGameIdx(String mode_)
	{		
		string[] event_name_ = 
		{
			"RUN100",
			"RUN110",
			"RUNTRI",
			"POLE", 
			"SWIMFREE", 
			"SWIMBUTT", 
			"CANOE", 
			"TRAP", 
			"ARCHERY"
		};
		
		for(int i = 0; i < event_name_.Length; i++)
		{
			if(event_name_ [ i ].Equals(mode_))
				return i;
		}
		
		return -1;
	}
	
	public void UpdateToTrophy()
	{	
		// On null the method returns before ClearList, so rows from the previous category stay in
		// the list.
		_trophy = TelrevioManager.GetTrophy();
		if(_trophy == null)
		{
			return;
		}
		bool clear_ = true;
		_list.ClearList(clear_);
		
		GameObject _span;
		GameObject _title;
			
		int cnt_ = 0;
		foreach( CTROPHY info in _trophy.m_Container ) {
			// Only entries whose Title matches the current category become rows.
			if(CurrentGameIdx(info.Title) == false)
				continue;

			_span = (GameObject)Instantiate(_item);
			_title = ObjectTools.findChild(_span, "title");

			SpriteText _text = _title.GetComponent<SpriteText>();

			if(_text.renderer.material.mainTexture == null)
				Util_Language.instance.Set_spriteText(_text, CM_TEXT.TROPHY, info.Before_desc.ToString());

			bool isFont = false;
			// For these languages the text is first laid out at full size, so the line count below
			// reflects it. Text longer than two lines is shrunk to 0.85, while other languages
			// always use 0.8.
			if ( Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ENG || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.DEU || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ESP || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.FRA || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.RUS || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.CHN || Util_Language.instance.DefaultLanguage == CM_LANGUAGE.JPN ) {				
				_text.SetCharacterSize(1f);			
				Util_Language.instance.Set_spriteText(_text, CM_TEXT.TROPHY, info.Before_desc.ToString());

				if ( _text.GetDisplayLineCount() > 2 ) {
					_text.SetCharacterSize(0.85f);
					isFont = true;					
				}
			} else {
				isFont = true;
				_text.SetCharacterSize(0.8f);				
			}

			if ( isFont ) {
				Util_Language.instance.Set_spriteText(_text, CM_TEXT.TROPHY, info.Before_desc.ToString());				
			}

			Util_Language.instance.Set_spriteText(_text, CM_TEXT.TROPHY, info.Before_desc.ToString());

			// Trophy ids count from 1 while the cleared flags are indexed from 0, hence the minus
			// one; CalcGoleInfo applies the same offset to GetDbNo numbers.
			bool isClear = BaseTrophy.instance().GetTrophy(info.Id - 1);
			// A cleared trophy moves "bg_1" to x 300 and "bg_2" to x 0, and an uncleared one does
			// the opposite, so exactly one background sits at x 0.
			if(isClear)
			{
				HideBkgndButton(_span, "bg_1", false, cnt_*10+1);	
				HideBkgndButton(_span, "bg_2", true, cnt_*10+2);
			}
			else
			{
				HideBkgndButton(_span, "bg_1", true, cnt_*10+1);	
				HideBkgndButton(_span, "bg_2", false, cnt_*10+2);
			}
			
			_list.AddItem(_span);
			cnt_++;
		}
	}
	
	/// <summary>
	/// Ignores id_ and always returns TPST_TROPHY.
	/// </summary>
	TP_SV_TAP GetIdToTab(int id_)
	{
		TP_SV_TAP tap_ = TP_SV_TAP.TPST_TROPHY;
		return tap_;
	}
	
	
	/// <summary>
	/// The index is stored even when no scene loads; only values below 9, like the positions
	/// EventToGameIdx returns, load a game scene.
	/// </summary>
	void RunGame(int gameIndex_)
	{
		BaseGame.gameIndex = gameIndex_;
		if (gameIndex_ >= 9)
			return;
		Util.Set_LoadLevel(Util.Get_GameSceneName(gameIndex_));
	}
		
	void HideBkgndButton(GameObject obj_, string name_,
                    bool isHide_, int idx)
	{
		UIButton btn_ = ObjectTools.findChild(obj_, name_).GetComponent<UIButton>();
		if(btn_ == null)
			return;
		// This is the world-space position; only x is changed, so y and z stay as placed in the
		// row.
		Vector3 pos_ = btn_.transform.position;
		
		
		if(isHide_)
		{
			pos_.x = 300.0f;
			btn_.transform.position= pos_;
		}
		else
		{
			pos_.x = 0.0f;
			btn_.transform.position = pos_;
		}	
	}
	
	/// <summary>
	/// Each step reads the category stored by the most recent SelectTab call.
	/// </summary>
	public void UpdateUI()
	{
		ChangeTabButton((int)_first_tab);

		UpdateToTrophy();	
		UpdateGroup();	
	}
	
	/// <summary>
	/// Shows only the tab button mapped from the category and hides the other seven.
	/// </summary>
	void ChangeTabButton(int idx_)
	{

		int target_ = GetTapToBtnIdx(idx_);
		for(int i = 0; i < 8; i++)
		{
			if(i == target_)
			{
				_tap_btn[i].Hide(false);
				
			}
			else
			{
				_tap_btn[i].Hide(true);
			}
			
		}
	}
	
	
	void SetGroup(int max_, int gole_)
	{
		_group_max = max_;
		_group_gole = gole_;
	}
	
	/// <summary>
	/// For example, category 7 gives 58 to 61, so _group_max is 4 and cleared flags 57 to 60 are
	/// counted.
	/// </summary>
	void CalcGoleInfo()
	{
		int first_no_ = (int)_first_tab;
		int start = 0;
		int end_ = 0;
		GetDbNo(first_no_, ref start, ref end_);
		
		_group_max = 0;
		_group_gole = 0;
		
		_group_max = end_ - start + 1;
		for( int i = start - 1; i <= end_ - 1; i++ ) {
			if ( BaseTrophy.instance().GetTrophy( i ) == false )
				continue;
			_group_gole++;
		}
		// Shifts the counter right by half a unit per unused slot: with 4 of 9 slots in use it
		// sits at 8.4 + 5 * 0.5 = 10.9.
		_group_num.transform.localPosition = new Vector3(8.4f + (9 - _group_max) * 0.5f, _group_num.transform.localPosition.y, _group_num.transform.localPosition.z);
	}

	void UpdateGroup()
	{
		CalcGoleInfo();
		// The leading empty string makes the + operators build text, giving for example "2/4".
		_group_num.Text =  string.Empty + _group_gole + "/" + _group_max;
		
		// Slots are filled from the right: with max 4 and 2 cleared, start is 5, so slots 5 and 6
		// are on and slots 7 and 8 are off.
		int start = 9 - _group_max;
		for(int i = start; i < 9; i++)
		{
			if(i < start + _group_gole)
			{
				_group_btn[i].SetToggleState(1);
			}
			else
			{
				_group_btn[i].SetToggleState(0);
			}
		}
		
		// Shows the last _group_max slots, counting down from slot 8, and hides the rest; slots
		// before start keep whatever toggle state they had.
		for(int i = 0; i < 9; i++)
		{
			if(i < _group_max)
			{
				_group_btn[8 - i].Hide(false);
			}
			else
			{
				_group_btn[8 - i].Hide(true);
			}
			
		}
		
	}
}
