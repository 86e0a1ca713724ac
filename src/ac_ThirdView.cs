/*
 * Runs the name-entry step of character creation: a text field whose validator strips input to
 * letters, digits and spaces, plus Back and Next buttons wired by method name. Next first rejects
 * names matching the banned-word list, then ShowConfirm checks characters and length and asks for
 * confirmation. Only the confirm popup's ok stores the name on Avatar and asks AddCharacterMgmt to
 * save.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ac_ThirdView : MonoBehaviour
{
	private AddCharacterMgmt	_addCharacterMgmt;
	private	UIButton	_btnBack;
	private	UIButton	_btnNext;
	private	bool		_isReady;
	
	private	UITextField _edit;
	
	
	// Use this for initialization
	void Start ()
	{
		if(null == BaseGame.sound)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		
		_addCharacterMgmt = GameObject.Find("AddCharacterMgmt").GetComponent<AddCharacterMgmt>();
		_btnBack = GameObject.Find("tv_btn_back").GetComponent<UIButton>();
		_btnNext = GameObject.Find("tv_btn_next").GetComponent<UIButton>();
		_edit = GameObject.Find("edit").GetComponent<UITextField>();
		_edit.SetCommitDelegate(CommitDelegate);
		_edit.SetValidationDelegate(Validator);
		string enter_popup_text = LanguageManager.GetText(5, "6043") + "\n(" + LanguageManager.GetText(5, "6044") + ")";
		Util_Language.instance.Set_DirectSpriteText( GameObject.Find("name_enter_text"), LanguageManager.GetText(5, "6043") );
		Util_Language.instance.Set_DirectSpriteText( GameObject.Find("name_enter_text2"), "(" + LanguageManager.GetText(5, "6044") + ")" );
		
		_btnBack.scriptWithMethodToInvoke = this;
		_btnNext.scriptWithMethodToInvoke = this;
		
		_btnBack.methodToInvoke = "OnButtonToBack";
		_btnNext.methodToInvoke = "OnButtonToNext";
		
		_isReady = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	/// <summary>
	/// Accepts only ASCII digits and letters, so a space kept by Validator still fails here; an
	/// empty string returns true and is caught by the length check.
	/// </summary>
	private bool CheckName(string name)
	{
		char[] char_array = name.ToCharArray();
		for(int i=0; i<char_array.Length; ++i)
		{
			if(char_array[i] >= '0' && char_array[i] <= '9' ||
			   (char_array[i] >= 'A' && char_array[i] <= 'Z')||
			   (char_array[i] >= 'a' && char_array[i] <= 'z'))
			{
				Debug.Log(char_array[i]);
				continue;
			}
			return false;
		}
		return true;
	}
	
	private void ShowConfirm()
	{
		// Checks run in this order, so "a b" fails on the space before its length is looked at;
		// names of 2 to 12 characters pass.
		if( CheckName(_edit.Text) == false )
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
			PopupMgmt.AddButtonInputDelegate("ok", this, "ErrorPopupDelegateOk");
			PopupMgmt._text = LanguageManager.GetText(4, "4007");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);
		}
		else if( _edit.Text.Length > 12 )
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
			PopupMgmt.AddButtonInputDelegate("ok", this, "ErrorPopupDelegateOk");
			PopupMgmt._text = LanguageManager.GetText(4, "4009");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);
		}
		else if( _edit.Text.Length < 2 )
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);
			PopupMgmt.AddButtonInputDelegate("ok", this, "ErrorPopupDelegateOk");
			PopupMgmt._text = LanguageManager.GetText(4, "4008");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);
		}
		else
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_101);
			PopupMgmt.AddButtonInputDelegate("ok", this, "PopupDelegateOk");
			PopupMgmt.AddButtonInputDelegate("no", this, "PopupDelegateBack");
			string enter_popup_text = LanguageManager.GetText(4, "4010");
			PopupMgmt._text = enter_popup_text;
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_101, false);
		}
	}
	
	public void ErrorPopupDelegateOk()
	{
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, true);
	}
	
	public void PopupDelegateOk()
	{
		Debug.Log("Ok");
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_101, true);
		Avatar.instance()._name = _edit.Text;
		_addCharacterMgmt.Chr_SaveData();
	}
	
	public void PopupDelegateBack()
	{
		Debug.Log("back");
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_101, true);
	}
	
	private void NextView()
	{
		if(_isReady == false)
			return;
		_addCharacterMgmt.NextView();
		_isReady = false;
	}
	
	public void OnButtonToNext()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		if(IsNgWordCheck())
		{
			ShowNgWordPopup();
			return;
		}
		
		ShowConfirm();
	}
	
	public void OnButtonToBack()
	{
		// Does not clear _isReady, unlike NextView, so Back can be pressed again while this screen
		// is shown.
		if(_isReady == false)
			return;
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		_addCharacterMgmt.PrevView();
	}
	
	/// <summary>
	/// Re-arms _isReady each time the screen is shown, since NextView clears it.
	/// </summary>
	public void panelBringInForward()
	{
		_isReady = true;
		ObjectTools.panelBringInForward("ThirdView");
		ObjectTools.panelBringInForward("tv_sbc_panel");
		
		ObjectTools.panelBringInForward("edit_panel");
	}
	
	public void panelpanelDismissBack()
	{
		_isReady = false;
		ObjectTools.panelDismissBack("ThirdView");
		ObjectTools.panelDismissBack("tv_sbc_panel");
		ObjectTools.panelDismissBack("edit_panel");
	}
	
	
	/// <summary>
	/// Reads the banned-word list once, and when it is null the method returns false and the name
	/// is let through. Each entry is used as a regular expression against the trimmed, lowercased
	/// input; for example, input "  Abc" is tested as "abc".
	/// </summary>
	private bool IsNgWordCheck()
	{
		PelveTor.CNMB_NGWORD ngWords = TelrevioManager.GetNgWord();
		if (null == ngWords)
		{
			TelrevioManager.instance(); //강제 호출
		}
		if (null == ngWords)
		{
			return false;
		}
		
		string test = _edit.text.ToLower(); //to lower
		test = test.Trim();
		
		foreach (CommonVariables.CNGWORD ngWord in ngWords.m_Container)
		{
			if ( Regex.IsMatch(test, ngWord.English.ToLower()) )
			{
				// Counts as banned only when the matching entry has the same length as the whole
				// input; a match of another length moves on to the next entry.
				if (test.Length != ngWord.English.Length)
				{
					continue; //not.
				}
				return true;
			}
		}
		
		return false;
	}
	
	private void ShowNgWordPopup()
	{
		PopupMgmt.setListData (POPUP_ID.P_ID_PP_104);
		PopupMgmt.AddButtonInputDelegate ("ok", this, "NgWordPopupDelegeteOk");
		PopupMgmt._text = LanguageManager.GetText(4, "4007");
		PopupMgmt.startMoveList (POPUP_ID.P_ID_PP_104, false);
	}
	
	public void NgWordPopupDelegeteOk()
	{
		// Clears the rejected name before closing the popup.
		_edit.Text = string.Empty;
		PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, true);
	}
	
	private void CommitDelegate(IKeyFocusable field)
	{
		Debug.Log("[CommitDelegate] " + field.Content);
		
	}
	
	/// <summary>
	/// Runs on each edit and returns the text with every character other than ASCII letters, digits
	/// and space removed; for example, "Tom_1!" becomes "Tom1".
	/// </summary>
	private string Validator(UITextField field, string text)
	{
		text = Regex.Replace(text, "[^a-zA-Z0-9 ]", string.Empty);
		Debug.Log("[Validator] " + text);
		return text;
	}
	
}
