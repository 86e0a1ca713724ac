/*
 * Shows the countries from Avatar.instance()._country as flag buttons in rows of four inside a
 * scroll list, and tracks one selection. Each flag's focus button is wired by name to an OnClick
 * method built from its country code. That method calls SelectCountry with a fixed index, which
 * stores the country in Avatar and moves the selected overlay from the old flag to the new one.
 * Overlays sit at z 0 when selected and z 10 otherwise.
 */
using UnityEngine;

public class ac_scroll_list : MonoBehaviour {

	public UIScrollList _list;
	public GameObject _item;
	private GameObject[] _line_Prefab;
	private int _selected;

	// Use this for initialization
	void Start () {

		if (BaseGame.sound == null) BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>() as cm_sound;
			
		// Room for eight rows, that is up to 32 countries; each row is kept so ShowSelectedBtn can
		// find a flag by index.
		_line_Prefab = new GameObject[8];
		
		_list.AddValueChangedDelegate(ValueChangedDelegate);	
		_list.AddInputDelegate(InputDelegate);
		
		UpdateToScrollList();
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	// Call as the creation process
	public void UpdateToScrollList()
	{
		bool immediate = true;
		_list.ClearList(immediate);
		
		GameObject prefab;		
		string onClick = "OnClick";
		int column_count = 0;
		
		// Rounds up: 30 countries give 30/4 = 7 with remainder 2, so 8 rows.
		if (Avatar.instance()._country.Length%4 == 0) {
			column_count = Avatar.instance()._country.Length/4;
		} else {
			column_count = Avatar.instance()._country.Length/4+1;
		}
		for (int i = 0; i < column_count; i++) {
			prefab = (GameObject)Instantiate(_item);
			for (int str=0; str<4;str++) {
				string key = "flag"+(str+1);
				UIStateToggleBtn toggleBtn = ObjectTools.findChild(prefab, key).GetComponent<UIStateToggleBtn>();
				
				// Slots past the last country are moved aside to x 100; with 30 countries, that
				// applies to slots 30 and 31 in the last row.
				if (Avatar.instance()._country.Length <= (i*4+str)) {
					toggleBtn.transform.localPosition = new Vector3(100,0,0);
				} else {
					toggleBtn.SetToggleState(Avatar.instance()._country[i*4+str]);
					
					UIButton btnSelect = ObjectTools.findChild(toggleBtn.gameObject, "selected").GetComponent<UIButton>();
					if (btnSelect) {
						// Every overlay starts pushed back to z 10.
						btnSelect.transform.localPosition = new Vector3(0,0,10);
					}
					UIButton btnSelected = ObjectTools.findChild(toggleBtn.gameObject, "focus").GetComponent<UIButton>();
					if (btnSelected) {
						btnSelected.scriptWithMethodToInvoke = this;
	            		// The handler is found by name, so a code KOR would give OnClickKOR, which
	            		// calls SelectCountry(3); the fixed indexes below only match while
	            		// _country keeps that order.
	            		btnSelected.methodToInvoke = onClick+Avatar.instance()._country[i*4+str];
					}
				}
			}
			_list.AddItem(prefab);
			_line_Prefab[i] = prefab;
		}
	}
	
	void SelectedToCountry(int idx)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		
		// _selected starts at 0, so the first pick also resets the overlay of the first flag.
		if (_selected != idx) {
			ShowSelectedBtn(_selected, false);
		}
		_selected = idx;		
		ShowSelectedBtn(_selected, true);
	}
	
	void ShowSelectedBtn(int idx, bool isShow)
	{
		// Index to row and slot: idx 13 gives row 3, slot 1, child "flag2".
		int column = idx/4;
		int rowColumn = idx%4;
		string key = "flag"+(rowColumn+1);
		
		GameObject obj = ObjectTools.findChild(_line_Prefab[column], key);
		if (obj == null) return;
		
		UIStateToggleBtn toggleBtn = ObjectTools.findChild(_line_Prefab[column], key).GetComponent<UIStateToggleBtn>();
		UIButton btnSelect = ObjectTools.findChild(toggleBtn.gameObject, "selected").GetComponent<UIButton>();
		if (btnSelect == null) return;
	
		if (isShow) {
			_selected = idx;
			// Move up, selection
			btnSelect.transform.localPosition = new Vector3(0,0,0);
		} else {
			// Move down, remove ready screen
			btnSelect.transform.localPosition = new Vector3(0,0,10);
		}
		
		Debug.Log("btnSelect is show ="+isShow+"idx = "+idx);
	}
	
	// Special : Click on button
	void ValueChangedDelegate( IUIObject obj )
	{
	}

	// Special : Input button
	void InputDelegate( ref POINTER_INFO ptr )
	{
		
	}
	
	// Special : Touch button
	void ButtonInputDelegate( ref POINTER_INFO ptr )
	{
		if ( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			UIButton btn_ = (UIButton)ptr.targetObj;
			Debug.Log ("[ButtonInputDelegate] TAP : btn_.Text="+btn_.Text);
		}
	}
	
	// Special : Hide button
	void HideBkgndButton(GameObject obj_, string name_, bool isHide_, int idx)
	{
		UIButton btn = ObjectTools.findChild(obj_, name_).GetComponent<UIButton>();
		if (btn==null) return;

		// The button text holds the index, which ButtonInputDelegate logs on tap.
		btn.Text = string.Empty+idx;
		btn.AddInputDelegate(ButtonInputDelegate);
		
		btn.Hide(isHide_);
		Vector3 pos = btn.transform.position;
		// Hiding shifts the button to world x 300; showing puts it back at x 0.
		if (isHide_) {
			pos.x = 300.0f;
			btn.transform.position = pos;
		} else {
			pos.x = 0.0f;
			btn.transform.position = pos;
		}		
	}
	
	public void SelectCountry(int idx)
	{
		Debug.Log("SelectCountry = "+idx);
		
		// idx is a position in _country, so it must lie within that array.
		string country = Avatar.instance()._country[idx];
		
		Avatar.instance().SetCountry(country);

		SelectedToCountry(idx);
	}
	
	// obejct for click
	void OnClickGBR()
	{
		// Each handler passes the position its code is expected to hold in _country, from 0 here
		// to 29 for OnClickUKR.
		SelectCountry(0);
	}
	
	void OnClickUSA()
	{
		SelectCountry(1);
	}
	
	void OnClickAUS()
	{
		SelectCountry(2);
	}
	
	void OnClickKOR()
	{
		SelectCountry(3);
	}
	
	void OnClickCHN()
	{
		SelectCountry(4);
	}
	
	void OnClickJPN()
	{
		SelectCountry(5);
	}
	
	void OnClickFRA()
	{
		SelectCountry(6);
	}
	
	void OnClickDEU()
	{
		SelectCountry(7);
	}
	
	void OnClickRUS()
	{
		SelectCountry(8);
	}
	
	void OnClickAUT()
	{
		SelectCountry(9);
	}
	
	void OnClickBLR()
	{
		SelectCountry(10);
	}
	
	void OnClickBRA()
	{
		SelectCountry(11);
	}
	
	void OnClickCAN()
	{
		SelectCountry(12);
	}
	
	void OnClickCUB()
	{
		SelectCountry(13);
	}
	
	void OnClickESP()
	{
		SelectCountry(14);
	}
	
	void OnClickETH()
	{
		SelectCountry(15);
	}
	
	void OnClickGRE()
	{
		SelectCountry(16);
	}
	
	void OnClickHUN()
	{
		SelectCountry(17);
	}
	
	void OnClickIRI()
	{
		SelectCountry(18);
	}
	
	void OnClickITA()
	{
		SelectCountry(19);
	}
	
	void OnClickNED()
	{
		SelectCountry(20);
	}
	
	void OnClickNOR()
	{
		SelectCountry(21);
	}
	
	void OnClickNZL()
	{
		SelectCountry(22);
	}
	
	void OnClickPOL()
	{
		SelectCountry(23);
	}
	
	void OnClickROU()
	{
		SelectCountry(24);
	}
	
	void OnClickSVK()
	{
		SelectCountry(25);
	}
	
	void OnClickSWE()
	{
		SelectCountry(26);
	}
	
	void OnClickTHA()
	{
		SelectCountry(27);
	}
	
	void OnClickTUR()
	{
		SelectCountry(28);
	}
	
	void OnClickUKR()
	{
		SelectCountry(29);
	}
	


}
