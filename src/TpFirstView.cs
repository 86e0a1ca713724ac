/*
 * Drives the first trophy panel, where each of 16 toggle buttons found by name under this object
 * is wired to call one of this class's public handlers by method name. Each handler refreshes all
 * 16 toggle states from BaseTrophy and plays the button sound. It then tells the cached
 * TpSecondView which category and tab to show, swaps the visible panel from "trophy_pannel" to
 * "TpSecondView", and asks that view to rebuild itself. The second view is looked up once in Awake
 * and shared by every handler.
 */
using UnityEngine;

public class TpFirstView : MonoBehaviour {

	/// <summary>
	/// Cached in Awake; every handler calls SelectTab and then UpdateUI on it, so it must be found
	/// before any button press.
	/// </summary>
	private TpSecondView	_secondView;
	/// <summary>
	/// Sixteen toggles in the order of the name list in Set_MethodToInvoke; UpdateButton addresses
	/// them by those same positions.
	/// </summary>
	private UIStateToggleBtn[]		_button;
	
	// Use this for initialization
	void Awake () {
		Set_MethodToInvoke();
		
		// GameObject.Find only returns active objects, so the second view has to be active when
		// this Awake runs; otherwise go is null and the next line throws.
		GameObject go = GameObject.Find("TpSecondView");
		_secondView = go.GetComponent<TpSecondView>();
	}
	
	void Start () {

	}
	
	/// <summary>
	/// The two arrays are parallel: the child name at index i and the handler name at index i
	/// belong together, so reordering one list without the other sends a press to the wrong
	/// handler.
	/// </summary>
	void Set_MethodToInvoke()
	{
		
		string[] _body_name = {	"tglTropy11",
								"tglTropy12",
								"tglTropy13",
								"tglTropy14",
								"tglTropy15",	
								"tglTropy16",	
								"tglCharacter",
								"tglLevel",
								"tglStar",
								"tglAward400",
								"tglAward500",
								"tglAward650",
								"tglAward1000",
								"4_tglBronze_Medal",
								"4_tglSilver_Medal",
								"4_tglGold_Medal"};
		string[] _body_method = {	"set_Tropy11",
									"set_Tropy12",
									"set_Tropy13",
									"set_Tropy14",
									"set_Tropy15",
									"set_Tropy16",
									"set_Character",
									"set_Level",
									"set_Star",
									"set_Award400",
									"set_Award500",
									"set_Award650",
									"set_Award1000",
									"set_BronzeMedal",
									"set_SilverMedal",
									"set_GoldMedal"};

		// The array length, not the name lists, sets the loop bound, so both lists must hold at
		// least 16 entries.
		_button = new UIStateToggleBtn[16];
		for (int i = 0; i < _button .Length ; i++) {
			_button[i] = (ObjectTools.findChild(gameObject, _body_name[i])).GetComponent<UIStateToggleBtn>();
			
			_button[i].scriptWithMethodToInvoke = this;
			// The string is matched against this class's method names, so each handler must keep
			// exactly the name listed in _body_method.
			_button[i].methodToInvoke = _body_method[i];			
		}
	}
	
	/// <summary>
	/// Index order matches _body_name: for example, index 0 is "tglTropy11" and reads IsNovice, the
	/// same trophy category that set_Tropy11 opens.
	/// </summary>
	public void UpdateButton()
	{
		BaseTrophy.instance();
		_button[0].SetToggleState(BaseTrophy.instance().IsNovice());
		_button[1].SetToggleState(BaseTrophy.instance().IsChampion());
		_button[2].SetToggleState(BaseTrophy.instance().IsRegional());
		_button[3].SetToggleState(BaseTrophy.instance().IsNational());
		_button[4].SetToggleState(BaseTrophy.instance().IsOlympic());
		_button[5].SetToggleState(BaseTrophy.instance().IsGrandslam());
		_button[6].SetToggleState(BaseTrophy.instance().IsCharacters());
		_button[7].SetToggleState(BaseTrophy.instance().IsLevel());
		_button[8].SetToggleState(BaseTrophy.instance().IsStar());
		_button[9].SetToggleState(BaseTrophy.instance().Is400());
		_button[10].SetToggleState(BaseTrophy.instance().Is500());
		_button[11].SetToggleState(BaseTrophy.instance().Is650());
		_button[12].SetToggleState(BaseTrophy.instance().Is1000());		
		_button[13].SetToggleState(BaseTrophy.instance().IsBronze());
		_button[14].SetToggleState(BaseTrophy.instance().IsSilver());
		_button[15].SetToggleState(BaseTrophy.instance().IsGold());
	}
	
	/// <summary>
	/// Handler for "tglAward400". SelectTab must run before UpdateUI, because UpdateUI rebuilds the
	/// list from the category that SelectTab stored.
	/// </summary>
	public void set_Award400()
	{
		UpdateButton();
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_400, TP_SV_TAP.TPST_AWARD);
		
		ObjectTools.panelDismissBack( "trophy_pannel" );
		ObjectTools.panelBringInForward( "TpSecondView" );
		_secondView.UpdateUI();
	}

	public void set_Award500()
	{
		UpdateButton();
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_500, TP_SV_TAP.TPST_AWARD);
		
		ObjectTools.panelDismissBack( "trophy_pannel" );
		ObjectTools.panelBringInForward( "TpSecondView" );
		_secondView.UpdateUI();
	}
	
	public void set_Award650()
	{
		UpdateButton();
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		// The panels are swapped in the reverse order of set_Award400 here; both calls still
		// finish before UpdateUI.
		_secondView.SelectTab(TP_TAP.TPT_650, TP_SV_TAP.TPST_AWARD);
		
		ObjectTools.panelBringInForward( "TpSecondView" );
		
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}

	public void set_Award1000()
	{
		UpdateButton();
		
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_1000, TP_SV_TAP.TPST_AWARD);
		
		ObjectTools.panelBringInForward( "TpSecondView" );
		
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Character()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		// The second argument picks which of the second view's tab buttons receives the title; all
		// six trophy handlers share TPST_TROPHY and all four award handlers share TPST_AWARD.
		_secondView.SelectTab(TP_TAP.TPT_CHARACTER, TP_SV_TAP.TPST_CHARACTER);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Level()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		_secondView.SelectTab(TP_TAP.TPT_LEVEL, TP_SV_TAP.TPT_LEVEL);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Star()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		_secondView.SelectTab(TP_TAP.TPT_STAR, TP_SV_TAP.TPT_STAR);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy11()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);

		// The six trophy handlers differ only in the first tab value, which selects the title, the
		// trophy number range and the row filter in TpSecondView.
		_secondView.SelectTab(TP_TAP.TPT_NOVICE, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy12()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_CHAMPION, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy13()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_REGIONAL, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy14()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_NATIONAL, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy15()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_OLYMPIC, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_Tropy16()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_GRANDSLAM, TP_SV_TAP.TPST_TROPHY);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_BronzeMedal()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		// The medal handlers follow the same sequence; each passes its own medal value for both
		// tabs.
		_secondView.SelectTab(TP_TAP.TPT_BRONZE, TP_SV_TAP.TPST_BRONZE);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_SilverMedal()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_SILVER, TP_SV_TAP.TPT_SILVER);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
	
	public void set_GoldMedal()
	{
		UpdateButton();
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		_secondView.SelectTab(TP_TAP.TPT_GOLD, TP_SV_TAP.TPT_GOLD);
		ObjectTools.panelBringInForward( "TpSecondView" );
		ObjectTools.panelDismissBack( "trophy_pannel" );
		_secondView.UpdateUI();
	}
}
