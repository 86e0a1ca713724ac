/*
 * Manages popups that exist in the scene as objects named "type_" plus the numeric POPUP_ID. Text,
 * title, payment and item values are passed through static fields. A caller sets those fields,
 * calls setListData to find the popup object into _root_second, optionally wires buttons with
 * AddButtonInputDelegate, then calls startMoveList to fill and show the popup. The same call with
 * isHide true dismisses it. AddButtonInputDelegate and the show path of startMoveList act on
 * whatever popup setListData found last. The instance part adds a counted progress popup and a
 * single notice popup with an optional finish callback.
 */
using UnityEngine;

public class PopupMgmt : MonoBehaviour
{
	public delegate void OnFinishDelegate();

	/// <summary>
	/// Material paths kept alive across scene loads in Start.
	/// </summary>
	private string[] _materialPaths = new string[]{
			"Sprite Atlases/Popup/popup_mtrl Bg",
			"Sprite Atlases/Popup/popup_mtrl Bg 1"
		};

	/// <summary>
	/// Found lazily by Instance and cleared in OnDestroy.
	/// </summary>
	protected static PopupMgmt s_instance = null;
	public static POPUP_ID _slectpopup;

	/// <summary>
	/// Static inputs read by startMoveList when a popup is shown. Set them before showing the
	/// popup.
	/// </summary>
	public static string _text = string.Empty;
	public static string _titletext = string.Empty;
	public static string _buttontext = string.Empty;

	/// <summary>
	/// The popup object that setListData found last. Later button wiring and filling use it.
	/// </summary>
	public static GameObject _root = null;
	public static GameObject _root_second = null;
	
	public static int _pay = 0;
	public static string _paystr;
	public static int _gameindex = 0;
	public static string _itemstr;
	public static PAY_TYPE _paytype;
	
	/// <summary>
	/// Number of open requests for the progress popup. It is static, so OnDestroy resets it.
	/// </summary>
	protected static int s_ShowProgressPopupCount = 0;

	protected OnFinishDelegate _onFinishDelegate = null;

	/// <summary>
	/// Guards the notice popup so only one is open at a time.
	/// </summary>
	protected bool _isOpenNoticePopup = false;

	public static PopupMgmt Instance 
	{
		get
		{
			// Searches the scene when no instance is cached. Outside the editor, a missing
			// instance returns null without a log.
			if(s_instance == null)
		    {
				s_instance = FindObjectOfType(typeof(PopupMgmt)) as PopupMgmt;
				if(s_instance == null && Application.isEditor)
                {
					Debug.LogError("PopupMgmt - Instance ERROR");
				}
			}
			
			return s_instance;
		}
	}

	public static int popup_pay
	{
		get
		{
			return _pay;
		}
		set
		{
			_pay = value;
		}
	}

	public static string popup_paystr
	{
		get
		{
			return _paystr;
		}
		set
		{
			_paystr = value;
		}
	}

	public static string popup_title
	{
		get
		{
			return _titletext;
		}
		set
		{
			_titletext = value;
		}
	}
	
	public static PAY_TYPE popup_paytype
	{
		get
		{
			return _paytype;
		}
		set
		{
			_paytype = value;
		}
	}

	public static int popup_gameindex
	{
		get
		{
			return _gameindex;
		}
		set
		{
			_gameindex = value;
		}
	}

	public static string popup_itemstr
	{
		get
		{
			return _itemstr;
		}
		set
		{
			_itemstr = value;
		}
	}
	
	public static bool isShowMessageBox()
	{
		// Each listed popup's object is looked up by name.
		int[] show_box_list = new int[]
		{
			(int)POPUP_ID.P_ID_PP_101,
			(int)POPUP_ID.P_ID_PP_102,
			(int)POPUP_ID.P_ID_PP_103,
			(int)POPUP_ID.P_ID_PP_104,
			(int)POPUP_ID.P_ID_PP_105,
			(int)POPUP_ID.P_ID_PP_210,
			(int)POPUP_ID.P_ID_PP_211,
			(int)POPUP_ID.P_ID_PP_310,
			(int)POPUP_ID.P_ID_PP_311,
			(int)POPUP_ID.P_ID_PP_410,
			(int)POPUP_ID.P_ID_PP_450,
			(int)POPUP_ID.P_ID_PP_451,
			(int)POPUP_ID.P_ID_PP_452,
			(int)POPUP_ID.P_ID_PP_453,
			(int)POPUP_ID.P_ID_PP_500,
			(int)POPUP_ID.P_ID_PP_501,
			(int)POPUP_ID.P_ID_PP_600,
			(int)POPUP_ID.P_ID_PP_601,
			(int)POPUP_ID.P_ID_PP_602,
			(int)POPUP_ID.P_ID_PP_603
		};
		
		for(int i=0; i<show_box_list.Length; i++)
		{
			string findGameObjectName = "type_" + show_box_list[i];
			GameObject go_box = GameObject.Find(findGameObjectName);
			
			// A popup counts as shown when its local x and y are both exactly 0.
			if(go_box.transform.localPosition.x == 0)
			{
				if(go_box.transform.localPosition.y == 0)
				{
					return true;
				}
			}
		}
		
		return false;
	}

	public static void setListData(POPUP_ID id_)
	{
		_root = GameObject.Find("PopupMgmt");
		
		// When the "PopupMgmt" object is absent, _root_second keeps its value from the previous
		// call.
		if(_root == null)
			return;
		
		string findGameObjectName = "type_" + (int)id_;
		_root_second = GameObject.Find(findGameObjectName);
		
		switch(id_)
		{
			case POPUP_ID.P_ID_PP_101 :
				break;
				
			case POPUP_ID.P_ID_PP_452 :
			case POPUP_ID.P_ID_PP_453 :
				
				// All four parts are hidden first, then one pair is shown. For example,
				// PAY_TYPE.ITEM shows the icon background and image, and any other type shows the
				// payment image and text.
				ObjectTools.findChild(_root_second, "icon_bg").renderer.enabled = false;
				ObjectTools.findChild(_root_second, "icon_img").renderer.enabled = false;
				ObjectTools.findChild(_root_second, "pay_img").renderer.enabled = false;
				ObjectTools.findChild(_root_second, "pay_text").renderer.enabled = false;
				
				if(_paytype == PAY_TYPE.ITEM)
				{
					ObjectTools.findChild(_root_second, "icon_bg").renderer.enabled = true;
					ObjectTools.findChild(_root_second, "icon_img").renderer.enabled = true;
				}
				else
				{
					ObjectTools.findChild(_root_second, "pay_img").renderer.enabled = true;
					ObjectTools.findChild(_root_second, "pay_text").renderer.enabled = true;
				}
				break;
		}
	}
	
	public static void HideButton(GameObject parent_, string button_, bool isHide)
	{
		UIButton buttonui = null;
		
		// The named child must carry a UIButton.
		buttonui = ObjectTools.findChild(parent_, button_).GetComponent<UIButton>();
		
		buttonui.Hide(isHide);
		
	}
	          
	              
	private static void SetPayText(GameObject go)
	{
		SpriteText payText = go.GetComponent<SpriteText>();
		// The integer amount is shown in plain decimal form.
		payText.Text = popup_pay.ToString();
	}	
	
	
	public static void startMoveList(POPUP_ID id_, bool isHide)
	{
		string findGameObjectName = "type_" + (int)id_;

		if(isHide)
		{
			// An id whose value is 0 is never dismissed.
			if(id_ != 0)
			ObjectTools.panelDismissBack(findGameObjectName);
			return;
		}
		else
		{
			GameObject go = null;
		
			SpriteText p_date = null;
			
			// Every popup except 602 and 603 gets _text in message_1. Only 600 and 601 keep their
			// own character size; the rest use 1.4.
			if(id_ != POPUP_ID.P_ID_PP_602 && id_ != POPUP_ID.P_ID_PP_603)
			{
				go = ObjectTools.findChild(_root_second, "message_1");
				if(id_ != POPUP_ID.P_ID_PP_600 && id_ != POPUP_ID.P_ID_PP_601)
				go.GetComponent<SpriteText>().characterSize = 1.4f;
				Util_Language.instance.Set_DirectSpriteText(go, _text);
			}

			switch(id_)
			{
				case POPUP_ID.P_ID_PP_210 :
				case POPUP_ID.P_ID_PP_211 :
				case POPUP_ID.P_ID_PP_310 :
				case POPUP_ID.P_ID_PP_311 :
					go = ObjectTools.findChild(_root_second, "message_title");
					Util_Language.instance.Set_DirectSpriteText(go, popup_title);

					// The mascot image state comes from the game index stored in popup_gameindex.
					UIStateToggleBtn toggle = ObjectTools.findChild(_root_second, "game_img").GetComponent<UIStateToggleBtn>();
					toggle.SetState((int)Util.Get_GameMascotType(popup_gameindex));

					// Only 210 and 310 show the payment type and amount.
					if(id_ == POPUP_ID.P_ID_PP_210 || id_ == POPUP_ID.P_ID_PP_310)
					{
						toggle = ObjectTools.findChild(_root_second, "pay_img").GetComponent<UIStateToggleBtn>();
						toggle.SetState((int)_paytype);
						
						SetPayText(ObjectTools.findChild(_root_second, "pay_text"));
					}
					if(id_ == POPUP_ID.P_ID_PP_210 || id_ == POPUP_ID.P_ID_PP_211)
					{
						toggle = ObjectTools.findChild(_root_second, "channel_img").GetComponent<UIStateToggleBtn>();
						// Slot values start at 1 and toggle states at 0. For example, a stored
						// slot of 1 selects state 0.
						toggle.SetState(GameSaveLoad.instance.Get_Data().gameslot[popup_gameindex]-1);
					}
					break;
				
				case POPUP_ID.P_ID_PP_450 :

					go = ObjectTools.findChild(_root_second, "message_title");

					Util_Language.instance.Set_DirectSpriteText(go, _titletext);
					
					go = ObjectTools.findChild(_root_second, "icon_img");
					// The icon texture is loaded from Resources using the path in popup_itemstr.
					go.renderer.material.mainTexture = (Texture2D)Resources.Load(popup_itemstr);
					break;
					
				case POPUP_ID.P_ID_PP_451 :
					// Sets message_1 again with the same _text already applied above.
					go = ObjectTools.findChild(_root_second, "message_1");

					Util_Language.instance.Set_DirectSpriteText(go, _text);	
					
					UIStateToggleBtn toggle_pay = ObjectTools.findChild(_root_second, "pay_img").GetComponent<UIStateToggleBtn>();
					toggle_pay.SetState((int)_paytype);

					SetPayText(ObjectTools.findChild(_root_second, "pay_text"));
					break;
					
				case POPUP_ID.P_ID_PP_452 :
				case POPUP_ID.P_ID_PP_453 :
					if(_paytype == PAY_TYPE.ITEM)
					{
						go = ObjectTools.findChild(_root_second, "icon_img");
						go.renderer.material.mainTexture = (Texture2D)Resources.Load(popup_itemstr);
					}
					else
					{
						UIStateToggleBtn toggle_pay2 = ObjectTools.findChild(_root_second, "pay_img").GetComponent<UIStateToggleBtn>();
						toggle_pay2.SetState((int)_paytype);
						
						SetPayText(ObjectTools.findChild(_root_second, "pay_text"));
					}
					break;
			
				case POPUP_ID.P_ID_PP_500 :
				case POPUP_ID.P_ID_PP_501 :
					go = ObjectTools.findChild(_root_second, "pay_text");
										
					// 500 shows the integer amount. 501 shows the payment type and uses the
					// popup_paystr string in the same text field.
					if(id_ == POPUP_ID.P_ID_PP_500)
					{
						SetPayText(go);
					}
					else
					{
						UIStateToggleBtn toggle_pay3 = ObjectTools.findChild(_root_second, "pay_img").GetComponent<UIStateToggleBtn>();
						toggle_pay3.SetState((int)_paytype);
						
						p_date = go.GetComponent<SpriteText>();
						p_date.Text = popup_paystr;
					}
					break;
					
				case POPUP_ID.P_ID_PP_601 :
					go = ObjectTools.findChild(_root_second, "message_btn");
					Util_Language.instance.Set_DirectSpriteText(go, _buttontext);
					break;
					
				default :
					break;
			}
		
			// Shown only after all fields are filled.
			ObjectTools.panelBringInForward(findGameObjectName);

		}
	}
 
	public static void AddButtonInputDelegate(string obj_name_, MonoBehaviour delegate_, string callback_)
	{
		// Does nothing when no popup has been found yet.
		if(_root_second == null)
			return;
		
		UIButton ui = ObjectTools.findChild(_root_second, obj_name_).GetComponent<UIButton>();
	    // The button invokes callback_ by method name on delegate_.
	    ui.scriptWithMethodToInvoke = delegate_;
	    ui.methodToInvoke = callback_;
	}

	public void SetFinishDelegate(OnFinishDelegate callFunc)
	{
		// The delegate is kept after use, so it also runs on later notice closes until it is
		// replaced.
		_onFinishDelegate = callFunc;
	}

	public bool IsOpenNoticePopup { get { return _isOpenNoticePopup; } }

	public void Start()
	{
		MaterialLoader.DontDestroyOnLoadMaterial(_materialPaths);
	}

	public void OnDestroy()
	{
		s_instance = null;
		s_ShowProgressPopupCount = 0;
	}

	public void OpenProgressPopup()
	{
		// Only the first open brings the panel forward. For example, open, open, close leaves it
		// showing, and the second close dismisses it.
		if (s_ShowProgressPopupCount == 0)
			ObjectTools.panelBringInForward("type_602");

		++s_ShowProgressPopupCount;
	}

	public void CloseProgressPopup()
	{
		// The panel is dismissed only when the count returns exactly to zero.
		--s_ShowProgressPopupCount;

		if (s_ShowProgressPopupCount == 0)
			ObjectTools.panelDismissBack("type_602");
	}

	public void OpenNoticeTextPopup(string text)
	{
		// While a notice is open, later calls are ignored, and the text is not replaced.
		if (_isOpenNoticePopup == false)
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);

			PopupMgmt._text = text;
			PopupMgmt.AddButtonInputDelegate("ok", this, "CloseNoticePopup");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);

			_isOpenNoticePopup = true;
		}
	}

	public void OpenNoticePopup(string langKeyCode)
	{
		if (_isOpenNoticePopup == false)
		{
			PopupMgmt.setListData(POPUP_ID.P_ID_PP_104);

			// The text is looked up by key from language table 4.
			PopupMgmt._text = LanguageManager.GetText(4, langKeyCode);
			PopupMgmt.AddButtonInputDelegate("ok", this, "CloseNoticePopup");
			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, false);

			_isOpenNoticePopup = true;
		}
	}
	
	public void CloseNoticePopup()
	{
		// Plays the click sound, dismisses the notice, clears the flag and then runs the finish
		// callback. Because the flag is cleared first, the callback can open a new notice.
		if (_isOpenNoticePopup == true)
		{
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);

			PopupMgmt.startMoveList(POPUP_ID.P_ID_PP_104, true);
			
			_isOpenNoticePopup = false;

			if (_onFinishDelegate != null)
			{
				_onFinishDelegate();
			}
		}
	}
	
}
