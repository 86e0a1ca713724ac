/*
 * Shows one notification at a time: ShowUI passes an item id through Set, ShowIcon and
 * GetIdxToType to pick one of eight icons and its toggle state, fills the localized text, and then
 * runs a timed chain of coroutines. show sets isShow true and waits 2 s, start_moveAni brings the
 * panel forward, hide waits 1.5 s, stop_moveAni dismisses it, and set_IsShow clears isShow 1 s
 * later. PushNotiManager reads isShow to hold back the next queued item until this chain ends.
 */
using UnityEngine;
using System.Collections;

public class LocalPushNotificationPanel : MonoBehaviour
{
	private SpriteText _text;
	
	private UIStateToggleBtn[] _icon;

	public bool isShow = false;

	void Awake()
	{
		Init();
	}
	
	// init start
	void Init()
	{
		// Icons are looked up once and all start hidden; ShowIcon later unhides exactly one.
		if (_icon==null) {
			_icon = new UIStateToggleBtn[8];
			string[] names = new string[]{"tab_tglTrophy",
					  "tab_tglCharacter",
					  "tab_tglLevel",
					  "tab_tglStar",
					  "tab_tglAward",
					  "tab_tglBronze_Medal",
					  "tab_tglSilver_Medal",
					  "tab_tglGold_Medal"	
				};
			for (int i=0;i<_icon.Length;i++) {
				_icon[i] = ObjectTools.findChild(this.gameObject, names[i]).GetComponent<UIStateToggleBtn>();
				_icon[i].Hide(true);
			}
		}
		
		//-= text
		_text = ObjectTools.findChild(this.gameObject, "LPN_text").GetComponent<SpriteText>();
	}
	
	bool GetIdxToType(int idx, ref int type, ref int state)
	{
		// 31 entries: the position gives the icon type, and the offset from the first index of
		// that type gives the state, e.g. idx 22 falls in 19..22, so type 5 and state 22-19 = 3.
		int[] idx_type = new int[]{0, 0, 0, 0, 0, 0,	// 0 , 6
								   1, 1, 1,				// 1, 9
								   2, 2, 2,				// 2, 12
								   3, 3, 3,				// 3, 15
								   4, 4, 4, 4,			// 4, 19
								   5, 5, 5, 5,			// 5, 23
								   6, 6, 6, 6,			// 6, 27
								   7, 7, 7, 7};			// 7, 31
		if (idx < 0 || idx >= idx_type.Length) return false;
		
		type = idx_type[idx];
		switch(type) {
		case 0:
			state = idx; 
			break;
		case 1:
			state = idx-6; 
			break;
		case 2:
			state = idx-6-3; 
			break;
		case 3:
			state = idx-6-3-3; 
			break;
		case 4:
			state = idx-6-3-3-3; 
			break;
		case 5:
			state = idx-6-3-3-3-4; 
			break;
		case 6:
			state = idx-6-3-3-3-4-4; 
			break;
		case 7:
			state = idx-6-3-3-3-4-4-4; 
			break;
		default:
			return false;
		}
		
		return true;
	}
	
	// 보이게 하기.
	bool ShowIcon(int idx)
	{
		int type_ = 0;
		int state = 0;
		
		
		if (GetIdxToType(idx, ref type_, ref state)==false) return false;
		
		for (int i=0;i<_icon.Length;i++) {
			if (i==type_)
				_icon[i].Hide(false);
			else
				_icon[i].Hide(true);
		}
		
		_icon[type_].SetToggleState(state);
	
		return true;
	}
	
	/// <summary>
	/// Ids start at 2101, so 2101 maps to index 0 and 2111 to index 10 (type 2, state 1); ids
	/// outside 2101..2131 show no icon and leave the text unchanged.
	/// </summary>
	private void Set(int item_id, string key)
	{
		// find interactive icon
		if (ShowIcon(item_id-2101)==false) return;
		
		if (_text) {
			Util_Language.instance.Set_spriteText(_text, CM_TEXT.TROPHY, key);
		}
	}
	
	public void start_moveAni(bool isAutoHide)
	{
		ObjectTools.panelBringInForward("LocalPushNotificationPanel");
		
		if (isAutoHide) {
			StartCoroutine(hide());
		}
	}
	
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("LocalPushNotificationPanel");
		
		StartCoroutine(set_IsShow(false));
	}
	
	
	IEnumerator set_IsShow(bool flag)
	{
		yield return new WaitForSeconds(1);
		isShow = flag;		
	}
	
	IEnumerator hide()
	{
		yield return new WaitForSeconds(1.5f);		
		
		stop_moveAni();
	}
	
	IEnumerator show(bool isAutoHide)
	{
		isShow = true;
		yield return new WaitForSeconds(2);
		
		start_moveAni(isAutoHide);
	}
	
	public void ShowUI(int item_id, string key)
	{
		Debug.Log("id"+item_id+"key="+key);
		Set(item_id, key);
	
		// Only non-empty text starts the show chain, which this call always runs with auto-hide.
		if (_text.Text.Length <= 0) return;
		
		StartCoroutine(show(true));
	}
	
}
