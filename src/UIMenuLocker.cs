/*
 * Drives the character locker screen: the Info, Record, Item and Coupon tabs built on
 * UICommonShopLocker. Open runs as a coroutine. It checks ShopItemMgmt, installs the UI on first
 * use, rebuilds item lists when asked, fills the Info and Record panels and reports the result
 * through MainCommon; UILockerClose undoes the panel ordering. UpdateUI runs each frame to animate
 * the stat gauges and to poll the network state after a ranking request. Every panel refresh reads
 * the character at BaseGame.slotIndex, so ChangeCharacterSlot re-runs those updates, and UnInstall
 * drops cached widgets and the singleton so the next Instance or Open starts over.
 */
using UnityEngine;
using System.Collections;

public class UIMenuLocker : UICommonShopLocker
{
	/// <summary>
	/// Tab indices of type EPanelTabBtn are cast to this enum, so its order has to match
	/// _panelTabBtnObjNames and _panelTabObjNames in InitializeVariables: Record 0, Item 1, Info 2,
	/// Coupon 3.
	/// </summary>
	public enum ELockerPanelTabBtn
	{
		PanelTabRecord = 0,
		PanelTabItem,
		PanelTabInfo,
		PanelTabCoupon
	}
	
	//
	protected bool	_isLockerOpen = false;	// <locker>은 UIClose()되지만, UI state는 계속 유지되서 "Myworld" or "World" 후에 들어가 가면 별도 초기화가 필요. menu_main에서 계속 풀어주면 Open/Close animation이 app 중간 중간 안 보이게 되는 경우가 있어 그냥 이렇게 적용함.
	
	//
	protected float _updateProgressDelay = 0f;
	
	//
	protected float _progressAccrueTime = 0f;
	/// <summary>
	/// Gauge animation clock used by UpdateUI. It advances _progressAccrueTime only after
	/// _updateProgressDelay has counted down to zero, and stops once _progressAccrueTime reaches
	/// _progressFinishTime. Both start at zero, so nothing animates until ReplayProgressBars sets
	/// the finish time.
	/// </summary>
	protected float _progressFinishTime = 0f;

	
	// Info
	protected UIButton				_mainStatBar = null;
	protected UIButton				_charDeleteBtn = null;
	/// <summary>
	/// One entry per BASE_STATE, filled in InitializeInfoPanelTab in the order of its stat object
	/// names.
	/// </summary>
	protected SCharInfoState[]		_charInfoStates = null;
	
	protected struct SCharInfoState
	{
		public SpriteText			NowText;
		public SpriteText			MaxText;
		public SpriteText			GaugeText;
		public UIProgressBar		ProgressBar;
		/// <summary>
		/// Ratio of current to maximum experience for the stat, set by UpdateInfoPanel; UpdateUI
		/// never lets the animated bar value pass this number.
		/// </summary>
		public float				TargetProgressValue;
		public SpriteText			CntText;
		public UIStateToggleBtn		EfficiencyToggleBtn;
		public UIStateToggleBtn		DecorateToggleBtn;
	}
	
	// Record
	protected SpriteText			_goldMedalText;
	protected SpriteText			_silverMedalText;
	protected SpriteText			_bronzeMedalText;
	/// <summary>
	/// Scroll slider of the record list; SetPanelTabState resets it whenever the Record tab is
	/// shown.
	/// </summary>
	protected UISlider				_recordListSlider = null;
	
	/// <summary>
	/// Indexed by CM_GAMEINDEX, one row per game, in the row order named in
	/// InitializeRecordPanelTab.
	/// </summary>
	protected SpriteText[]			_gameRecordText = null;
	protected UIStateToggleBtn[]	_gameRecordMark = null;
	
	/// <summary>
	/// Ranking texts and refresh buttons share the CM_GAMEINDEX indexing; InputRankingRefreshBtn
	/// finds the game from the tapped button's position in _gameRankingBtns.
	/// </summary>
	protected SpriteText[]			_gameRankingText = null;
	protected UIButton[]			_gameRankingBtns = null;

	//
	protected NET_STATE				_updateUINetState = NET_STATE.NULL;
	
	//
	protected SpriteText			_couponText_1;
	/// <summary>
	/// Both coupon texts are set from language keys in InitializePanelTab and again in
	/// UpdateItemLanguage.
	/// </summary>
	protected SpriteText			_couponText_2;
	
	// ------------------------------------------------------------------------
	// Singleton
	// ------------------------------------------------------------------------
	protected static UIMenuLocker	s_instance = null;
	/// <summary>
	/// Lazily finds the scene's UIMenuLocker when the cache is empty. It returns null if the scene
	/// has none, and since the cache then stays empty, the next call searches again.
	/// </summary>
	public static UIMenuLocker Instance
	{
		get
		{
            if ( s_instance == null )
            {
				UIMenuLocker findInstance = FindObjectOfType(typeof(UIMenuLocker)) as UIMenuLocker;
				if ( findInstance != null )
					findInstance.Awake();			// UnInstall()에서 null 처리된 경우가 있어 재설정
				s_instance = findInstance;
            }
			
			return s_instance;
        }
	}

	// Open animation이 다 읽어진 이후에 HumanObj 등 발생되는 문제 방지를 위해 item 정보까지 우선 담아 놓고 나중에 읽어 지도록 함.
	// 추후 추가 - Install() 이미 되어 있는 경우 빨른 함.
	public IEnumerator Open()
	{
		// ..
		if ( ! ShopItemMgmt.Instance.IsInstall )
		{
			// Without installed shop data nothing can be shown, so the open command is reported as
			// Failed after a short wait, and the coroutine ends before touching any widget.
			Debug.LogError("UIMenuLocker - Open() - ERROR - <ShopItemMgmt Not Install>");
			yield return new WaitForSeconds(0.1f);
			
			// 제대로 종료 처리 안 되면 문제..
			// Game App의 TestStart()같은 경우는 EMainProcessType.LockerUIOpen까지 가지 않으므로 결과 처리보단 막는 목적으로...
			MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.LockerUIOpen, EMainProcessResultType.Failed);
			
			yield break;
		}
		
		//
		if ( ! _isInstallUI )
		{
			// Install runs only when the UI is not yet installed. The yield null after it, like
			// those after each later step, spreads the work over separate frames.
			Install();
			yield return null;
		}
		
		// UnInstall raises this flag, so after an UnInstall the next open rebuilds every item
		// sub-list from ShopItemMgmt. Once the flag is cleared, later opens skip the rebuild.
		if ( ShopItemMgmt.Instance.IsRefreshUILocker )
		{
			ShopItemMgmt.Instance.IsRefreshUILocker = false;
			
			for ( EItemListChangeBtn btnID = EItemListChangeBtn.ItemListBtn00; btnID < EItemListChangeBtn.Max; ++ btnID )
			{
				_itemSubPanelScrollListObjs[(int)btnID].ClearList();
				_itemSubPanelScrollListObjs[(int)btnID].InstallLocker(ShopItemMgmt.Instance.GetPanelShopItemList(btnID));
				
				yield return null;
			}
		}

		//
		UpdateInfoPanel();					yield return null;
		// UpdateInfoPanel has already run on the line above and called ReplayProgressBars, which
		// zeroes the bars and the delay.
		UpdateInfoPanelConsumeItem();		yield return null;
		UpdateRecordPanel();				yield return null;
		
		UpdateSlotWearItemEquip();			yield return null;
		
		//
		SetPanelTabState(EPanelTabBtn.Panel_0, true);		yield return null;
		
		// Raises the three locker panels in this order; UILockerClose dismisses the same names in
		// the same order.
		ObjectTools.panelBringInForward("MenuLocker_panel");
		ObjectTools.panelBringInForward("LockerBg_panel");		
		ObjectTools.panelBringInForward("MenuLocker");
		yield return null;

		// 
		MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.LockerUIOpen, EMainProcessResultType.Success);
		// This is set after UpdateInfoPanel reset the delay to zero, so the gauges wait half a
		// second after the open finishes before they start to fill.
		_updateProgressDelay = 0.5f;
		_isLockerOpen = true;
	}
	
	// <MenuLocker>, <MenuShoping>
	public void UILockerClose()
	{
		// Clearing _isLockerOpen makes later ChangeCharacterSlot calls do nothing until Open
		// completes again.
		UIClose();
		
		ObjectTools.panelDismissBack("MenuLocker_panel");
		ObjectTools.panelDismissBack("LockerBg_panel");
		ObjectTools.panelDismissBack("MenuLocker");
		
		_isLockerOpen = false;
	}	

	// ------------------------------------------------------------------------
	// Inheritance
	// ------------------------------------------------------------------------
	//
	public override void ItemSelect(IUIObject selectedItem, bool isSelect)
	{
		// Only a selection counts. The item's drag-drop Data is cast straight to ShopItem, so any
		// selected object must carry one.
		if ( isSelect &&	 selectedItem != null )
		{
			ShopItem shopItem = (ShopItem)((IEZDragDrop)selectedItem).Data;
			
			// Gender - Disable, Popup
			if ( Util.Item_GenderMissPopup(BaseGame.slotIndex, shopItem) )
				return;
			
			//  Do not reset current character slot.
			if ( shopItem.NWItemType == ENWItemType.WearItem )
			{
				// Equipping a wear item the current slot already wears does nothing. Otherwise the
				// out item from SetSlotWearMemberItem, when not null, gets its equip toggle set
				// back to 0. The new item goes to 1, the same state UpdateSlotWearItemEquip uses
				// for the current slot's items.
				if ( ! ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex).IsWearMemberItem(shopItem) )
				{
					ShopItem paramShopItem;
					ShopItemMgmt.Instance.SetSlotWearMemberItem(BaseGame.slotIndex, shopItem, out paramShopItem);
					
					if ( paramShopItem != null )
					{
						paramShopItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
					}
					
					shopItem.Temp_ListContaineEquipTBtn.SetToggleState(1);
					
					//
					_uiItemStatInfo.RefreshItemStatInfo(true);
				}
			}
		}
	}
	
	
	//
	public override void ItemSelectPopupMsg(IUIObject selectedItem)
	{

	}
	
	
	//
	public void ChangeCharacterSlot()
	{
		// ..
		if ( _isLockerOpen )
		{
			// ..
			if ( _currentTabIndex != EPanelTabBtn.None )
			{
				// Clears selections in the visible tab list and the active item sub-list, then
				// re-reads the Info, Record and equip states for the new BaseGame.slotIndex.
				// Consumable counts are not refreshed here.
				UIPanelScrollListObj panelScrollListObj = _panelTabScrollListObjs[(int)_currentTabIndex];
				if ( panelScrollListObj != null )
				{
					panelScrollListObj.SelectedItemClear();
				}
			}
			
			// ..
			if ( _currentItemProductIndex != EItemListChangeBtn.None )
			{
				UIPanelScrollListObj panelScrollListObj = _itemSubPanelScrollListObjs[(int)_currentItemProductIndex];
				if ( panelScrollListObj != null )
				{
					panelScrollListObj.SelectedItemClear();
				}
			}
			
			// ..
			UpdateInfoPanel();
			UpdateRecordPanel();
			UpdateSlotWearItemEquip();
		}
	}
	
	// BaseGame.ChangeLanguage() 코드 참조
	// dynamic text, sprite는 language 변경 적용 필요..
	public void UpdateItemLanguage()
	{
		//
		Util_Language.instance.Set_spriteText(_couponText_1, CM_TEXT.ETC, "6071");
		Util_Language.instance.Set_spriteText(_couponText_2, CM_TEXT.ETC, "6072");
		
		//
		for ( EItemListChangeBtn itemListBtn = EItemListChangeBtn.ItemListBtn00; itemListBtn < EItemListChangeBtn.Max; ++ itemListBtn )
		{
			// Besides the two coupon texts, each item sub-list refreshes its own
			// language-dependent text.
			_itemSubPanelScrollListObjs[(int)itemListBtn].UpdateItemLanguage();
		}
	}

	// ------------------------------------------------------------------------
	// Panel, Panel Tab
	// ------------------------------------------------------------------------	
	
	protected override void InitializeVariables()
	{
		// Fields are set up before base.InitializeVariables runs at the end. The name arrays are
		// indexed by tab number, so entry n must match ELockerPanelTabBtn value n.
		_uiMenuRootObj = GameObject.Find("MenuLocker");
		
		// ..
		_panelTabBtnObjNames = new string[]
		{
			"PanelTabRecord_1",
			"PanelTabItem_2",
			"PanelTabInfo_0",
			"PanelTabCoupon_3",
		};
		
		// ..
		_panelTabObjNames = new string[]
		{
			"PanelRecord_1",
			"PanelItem_2",
			"PanelInfo_0",
			"PanelCoupon_3",
		};
		
		// Guide: _item.. 변수는 <좌:공통, 우: 전용> 이니 참조하실때 주의바랍니다..
		// UIBasicShopLocker에서 상위클래스 InitailzePanelTab()에서 _itemPanelTabIndex 이용하니 단순 변수 선언 및 할당..처리됨..
		_itemPanelTabIndex = EPanelTabBtn.Panel_1;
		
		//
		_charInfoStates = new SCharInfoState[(int)BASE_STATE.MAX];
		
		//
		_gameRankingText = new SpriteText[(int)CM_GAMEINDEX.MAX];
		// These arrays are only allocated here. InitializeRecordPanelTab and
		// InitializeInfoPanelTab fill them by index, so they must exist before those run.
		_gameRankingBtns = new UIButton[(int)CM_GAMEINDEX.MAX];

		_gameRecordText = new SpriteText[(int)CM_GAMEINDEX.MAX];
		_gameRecordMark = new UIStateToggleBtn[(int)CM_GAMEINDEX.MAX];



		//
		_updateUINetState = NET_STATE.NULL;
		
		base.InitializeVariables();
	}
	
	//
	protected override void Initialize()
	{
		base.Initialize();
	}
	
	//
	protected override void InitializePanelTab(EPanelTabBtn tabID)
	{		
		GameObject tabBtnPanel;
		// Finds the tab's panel by name under the menu root and stores its UIPanel by tab index.
		// The Item tab has no case below and gets no extra setup here.
		tabBtnPanel = ObjectTools.findChild(_uiMenuRootObj, _panelTabObjNames[(int)tabID] );
		_panelTabs[(int)tabID] = tabBtnPanel.GetComponent<UIPanel>();
		
		//
		switch ( (ELockerPanelTabBtn)tabID )
		{
		case ELockerPanelTabBtn.PanelTabRecord:
			{
				//
				InitializeRecordPanelTab();
			}
			break;
		case ELockerPanelTabBtn.PanelTabInfo:
			{
				//
				InitializeInfoPanelTab();
			}
			break;
		case ELockerPanelTabBtn.PanelTabCoupon:
			{
				//
				UIPanel targetPanel = _panelTabs[(int)tabID];
				// Coupon texts are looked up under the coupon panel and given their language text
				// at once.
				_couponText_1 = CommonMisc.GetGameObject(targetPanel.gameObject, "Text_1").GetComponent<SpriteText>();
				_couponText_2 = CommonMisc.GetGameObject(targetPanel.gameObject, "Text_2").GetComponent<SpriteText>();
				Util_Language.instance.Set_spriteText(_couponText_1, CM_TEXT.ETC, "6071");
				Util_Language.instance.Set_spriteText(_couponText_2, CM_TEXT.ETC, "6072");
		
			}
			break;
		}
	}
		
	//
	protected override void InitializeItemSubPanel()
	{
		//
		base.InitializeItemSubPanel();
		
		// List For Shop - EItemListChangeBtn.ItemListBtn00 ~ Max;
		for ( EItemListChangeBtn itemListBtn = EItemListChangeBtn.ItemListBtn00; itemListBtn < EItemListChangeBtn.Max; ++ itemListBtn )
		{
			// Creates one hidden scroll list per EItemListChangeBtn value, each with the
			// LockerItem type and its own index; Open later fills them with InstallLocker.
			UIPanelScrollListObj panelScrollListObj = new UIPanelScrollListObj(UIPanelScrollListObj.EPanelScrollListType.LockerItem, this, (int)itemListBtn);
			panelScrollListObj.Initialize(_itemSubPanel.transform);
			panelScrollListObj.SetVisible(false);
			
			_itemSubPanelScrollListObjs[(int)itemListBtn] = panelScrollListObj;
		}
	}
	
	//
	protected void InitializeInfoPanelTab()
	{
		// Index 2 is the Info tab. InitializePanelTab stores that panel just before calling here.
		UIPanel targetPanel = _panelTabs[2];
		
		//
		_mainStatBar = CommonMisc.GetGameObject(targetPanel.gameObject, "MainStatBar").GetComponent<UIButton>();
		
		//
		GameObject mainBtns = CommonMisc.GetGameObject(targetPanel.gameObject, "MainBtns");
		
		_charDeleteBtn = CommonMisc.GetGameObject(mainBtns.gameObject, "DeleteBtn").GetComponent<UIButton>();
		// The delete button calls CharacterDeleteBtnTap by method name on tap, so renaming that
		// method breaks the button.
		_charDeleteBtn.scriptWithMethodToInvoke = this;
		_charDeleteBtn.methodToInvoke = "CharacterDeleteBtnTap";
		_charDeleteBtn.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	

		//
		string[]	stats = {"Level", "Strength", "Balance", "Agility", "Accuracy", "Flexibility", "Mind"};
		
		// Object name i belongs to BASE_STATE i, so the stats array must hold at least
		// BASE_STATE.MAX names in enum order. Each stat's StateBtn calls MoveShopBtnTap by name.
		for ( int i = 0; i < (int)BASE_STATE.MAX; ++ i )
		{
			GameObject statObj = CommonMisc.GetGameObject(targetPanel.gameObject, stats[i]);
			
			_charInfoStates[i].NowText = CommonMisc.GetGameObject(statObj.gameObject, "NowText").GetComponent<SpriteText>();
			_charInfoStates[i].MaxText = CommonMisc.GetGameObject(statObj.gameObject, "MaxText").GetComponent<SpriteText>();
			_charInfoStates[i].GaugeText = CommonMisc.GetGameObject(statObj.gameObject, "GaugeText").GetComponent<SpriteText>();
			_charInfoStates[i].ProgressBar = CommonMisc.GetGameObject(statObj.gameObject, "Progress").GetComponent<UIProgressBar>();
			_charInfoStates[i].TargetProgressValue = 0f;
			
			_charInfoStates[i].CntText = CommonMisc.GetGameObject(statObj.gameObject, "CntText").GetComponent<SpriteText>();
			_charInfoStates[i].EfficiencyToggleBtn = CommonMisc.GetGameObject(statObj.gameObject, "Efficiency").GetComponent<UIStateToggleBtn>();
			_charInfoStates[i].DecorateToggleBtn = CommonMisc.GetGameObject(statObj.gameObject, "Decorate").GetComponent<UIStateToggleBtn>();
			
			UIButton statBtn = CommonMisc.GetGameObject(statObj.gameObject, "StateBtn").GetComponent<UIButton>();
			statBtn.scriptWithMethodToInvoke = this;
			statBtn.methodToInvoke = "MoveShopBtnTap";
			statBtn.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
		}
	}
	
	//
	protected void InitializeRecordPanelTab()
	{
		// Index 0 is the Record tab.
		UIPanel targetPanel = _panelTabs[0];
		
		// Main text
		_goldMedalText = CommonMisc.GetGameObject(targetPanel.gameObject, "MainText1").GetComponent<SpriteText>();
		_silverMedalText = CommonMisc.GetGameObject(targetPanel.gameObject, "MainText2").GetComponent<SpriteText>();
		_bronzeMedalText = CommonMisc.GetGameObject(targetPanel.gameObject, "MainText3").GetComponent<SpriteText>();
		
		// Record
		GameObject recordContainer = CommonMisc.GetGameObject(targetPanel.gameObject, "PanelRecordScrollList");
		_recordListSlider = CommonMisc.GetGameObject(recordContainer, "ListSlider").GetComponent<UISlider>();
		
		string[]	stats = {"RecordRun100", "RecordRun110", "RecordRuntri", "RecordPolejump", "RecordFreestyle", "RecordButterfly", "RecordKayak", "RecordDouble", "RecordArchery"};
		// Row names in stats follow CM_GAMEINDEX order. The ranking refresh buttons get an input
		// delegate instead of a method name, so InputRankingRefreshBtn must filter the event type
		// itself.
		for ( int i = 0; i < (int)CM_GAMEINDEX.MAX; ++ i )
		{
			GameObject statObj = CommonMisc.GetGameObject(targetPanel.gameObject, stats[i]);
			
			_gameRecordText[i] = CommonMisc.GetGameObject(statObj.gameObject, "ItemRecordText").GetComponent<SpriteText>();
			_gameRecordMark[i] = CommonMisc.GetGameObject(statObj.gameObject, "ItemRecord").GetComponent<UIStateToggleBtn>();
			
			_gameRankingText[i] = CommonMisc.GetGameObject(statObj.gameObject, "RankingText").GetComponent<SpriteText>();
			_gameRankingBtns[i] = CommonMisc.GetGameObject(statObj.gameObject, "RankingRefreshBtn").GetComponent<UIButton>();
			_gameRankingBtns[i].AddInputDelegate(InputRankingRefreshBtn);
		}
	}

	//
	protected override void UnInstall()
	{
		// Does nothing when the UI was never installed. After base.UnInstall, the cached widgets
		// are dropped and IsRefreshUILocker is raised so the next Open rebuilds the item lists.
		// The singleton is also cleared so Instance searches the scene again.
		if ( ! _isInstallUI )
			return ;

		base.UnInstall();
		
		// GameObject list, array
		_charDeleteBtn = null;
		_charInfoStates = null;
		
		//
		_goldMedalText = null;
		_silverMedalText = null;
		_bronzeMedalText = null;
		_recordListSlider = null;

		for ( int i = 0; i < (int)CM_GAMEINDEX.MAX; ++ i )
		{
			_gameRankingText[i] = null;
			_gameRankingBtns[i] = null;

			_gameRecordText[i] = null;
			_gameRecordMark[i] = null;
		}
		_gameRankingText = null;
		_gameRankingBtns = null;

		_gameRecordText = null;
		_gameRecordMark = null;
		
		//
		_updateUINetState = NET_STATE.NULL;
		
		// 다음 진입 시 다시 refresh 하도록 true 처리
		ShopItemMgmt.Instance.IsRefreshUILocker = true;
		
		// ..
		s_instance = null;
	}
	
	// ------------------------------------------------------------------------
	// 
	// ------------------------------------------------------------------------
	protected override void SetPanelTabState(EPanelTabBtn tabIndex, bool isEnable)
	{
		// ..
		base.SetPanelTabState(tabIndex, isEnable);
		
		// ..
		if ( isEnable )
		{
			// After the base switches tabs, the Record tab scrolls its list back to slider value
			// 0. The Info tab re-reads its stats, which restarts the gauge animation from zero.
			switch ( (ELockerPanelTabBtn)tabIndex )
			{
			case ELockerPanelTabBtn.PanelTabRecord:
				{
					// ListSlider로 Reposition 하면 됨!!
					_recordListSlider.Value = 0f;
				}
				break;
			case ELockerPanelTabBtn.PanelTabInfo:
				{
					//
					UpdateInfoPanel();
				}
				break;
			}
		}
	}
	
	//
	protected void ReplayProgressBars()
	{
		// Restarts the gauge animation with no delay, elapsed time zero and 1.4 seconds to full.
		// Every bar is emptied so UpdateUI grows it again.
		_updateProgressDelay = 0f;
		_progressAccrueTime = 0f;
		_progressFinishTime = 1.4f;
		
		for ( int i = 0; i < (int)BASE_STATE.MAX; ++ i )
		{
			_charInfoStates[i].ProgressBar.Value = 0f;
		}
	}
	
	//
	protected void InputRankingRefreshBtn(ref POINTER_INFO ptr)
	{
		// Only taps count. Without auto-login the network error popup opens and no request is
		// sent.
		if ( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )
			return ;
		
		// Common Sfx.
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		if ( ! Data_NetWork.instance.netmgmt.Check_AutoLogin() )
		{
			Popup_Util.View_NetWorkErrorPopup(this);
			return ;
		}
		
		//
		for ( CM_GAMEINDEX game_index = 0; game_index < CM_GAMEINDEX.MAX; ++ game_index )
		{
			// The tapped button is matched by reference against each game's refresh button. A
			// match sets _updateUINetState so UpdateUI can pick up the result, then requests that
			// game's rank under the current slot's name.
			if ( _gameRankingBtns[(int)game_index] == (UIButton)ptr.targetObj )
			{
				_updateUINetState = NET_STATE.CHARACTER_RANK_GET;
				Data_NetWork.instance.netmgmt.Request_CharacterRank_GET(Util.Get_SlotName(BaseGame.slotIndex), (int)game_index);
				break;
			}
		}
	}
	
	// delay message ok btn, NetWorkErrorPopup 이 팝업 지워주는걸 이용..
	protected void Popup_NetDelayDelegate()
	{
		// Calls startMoveList with true on the current popup, the same call the ok and cancel
		// handlers use to close it.
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}

	// Character 삭제 btn tap.
	protected void CharacterDeleteBtnTap()
	{
		// Common Sfx.
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		// Type 1 makes CharacterDispose wire the popup's ok button to PopupCharacterDeleteOk.
		CharacterDispose("4011", 1);
	}
	
	// disposeType 1:delete, 2:sell
	protected void CharacterDispose(string msgKey, int disposeType)
	{
		// Fills popup P_ID_PP_102 with the text for msgKey and hooks its buttons by method name.
		// Type 1 wires ok to PopupCharacterDeleteOk and any other value wires it to
		// PopupCharacterSellOk, while cancel always goes to PopupCharacterDisposeCancel. The id is
		// kept in _slectpopup so the handlers close this same popup.
		PopupMgmt.setListData(POPUP_ID.P_ID_PP_102);
		PopupMgmt._text = LanguageManager.GetText(4, msgKey);
		
		if ( disposeType == 1 )
			PopupMgmt.AddButtonInputDelegate("ok", this, "PopupCharacterDeleteOk");
		else
			PopupMgmt.AddButtonInputDelegate("ok", this, "PopupCharacterSellOk");
		
		PopupMgmt.AddButtonInputDelegate("cancel", this, "PopupCharacterDisposeCancel");
		
		PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_102;
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
	}
	
	//
	protected void PopupCharacterDeleteOk()
	{
		// Common Sfx.
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		// PopupCharacterDisposeOk deletes the slot before it closes the popup, and the deletion
		// itself closes the locker and loads menu_main.
		PopupCharacterDisposeOk();
	}
	
	//
	protected void PopupCharacterDisposeOk()
	{
		// Execution of character deletion
		CharacterSlotDelete();
		
		///
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}
	
	//
	protected void PopupCharacterDisposeCancel()
	{
		// Common Sfx.
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		
		//
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
	}
	
	//
	protected void MoveShopBtnTap()
	{
		// Hands control to the method named tab_btn_shop on the object named menu_cmd.
		ObjectTools.Use_GameObj_Method("menu_cmd", "tab_btn_shop");
	}
	

	
	// ------------------------------------------------------------------------
	// 
	// ------------------------------------------------------------------------
	protected override void UpdateUI(float deltaTime)
	{
		// 
		base.UpdateUI(deltaTime);
		
		// Update progress bars
		if ( _progressAccrueTime < _progressFinishTime )
		{
			// The delay counts down first; elapsed time only grows once it is used up.
			if ( _updateProgressDelay > 0f )
			{
				_updateProgressDelay -= deltaTime;
			}
			else
			{
				_progressAccrueTime += deltaTime;
				// Example: with a 1.4 s finish, after 0.7 s targetValue is 0.5. A stat whose
				// target is 0.3 shows 0.3 and one at 0.8 shows 0.5, so each bar stops at its own
				// target and lower bars finish first.
				float targetValue = _progressAccrueTime / _progressFinishTime;
				
				for ( int i = 0; i < (int)BASE_STATE.MAX; ++ i )
				{
					float statProgressValue = _charInfoStates[i].TargetProgressValue;			// 스탯 수치 증가치 보기 에니메이션 효과를 위해 그때의 값을 적용 ( 시점을 고려하면 꼭 그럴 필요는 없긴하다. )
					if ( _charInfoStates[i].ProgressBar.Value != statProgressValue )
					{
						_charInfoStates[i].ProgressBar.Value = Mathf.Min(targetValue, statProgressValue);
					}
				}
			}
		}
		
		//
		if ( _updateUINetState != NET_STATE.NULL &&
				_updateUINetState == Data_NetWork.instance.netmgmt.netstate )
		{
			// The result is read only while the network manager reports the same state that was
			// requested. SUCCESS and FAIL clear the pending state; any other result leaves it set
			// so the check repeats next frame.
			NET_PROCESS processResult = Data_NetWork.instance.netmgmt.get_netprocess();
			
			//
			switch ( _updateUINetState )
			{
			case NET_STATE.CHARACTER_RANK_GET:
				{
					if ( processResult == NET_PROCESS.SUCCESS )
					{
						_updateUINetState = NET_STATE.NULL;
						//
						UpdateRecordPanel();
					}
					else if ( processResult == NET_PROCESS.FAIL )
					{
						_updateUINetState = NET_STATE.NULL;
						// On failure only the error popup is shown, and the record panel keeps its
						// old values.
						Popup_Util.View_NetWorkErrorPopup(this);
					}
				}
				break;
			}
		}
	}
	
	//
	protected void UpdateInfoPanel()
	{
		// An empty slot leaves the panel as it was, and the gauges are not replayed.
		if ( Util.Check_SlotEmpty(BaseGame.slotIndex) )
			return ;
		
		BaseChar baseChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
		
		// 
		int slotCount = ShopItemMgmt.Instance.GetSlotCount();
		// The delete button sits at z 0 when more than one slot is in use and at z 10 when there
		// is only one.
		if ( slotCount > 1 )
		{
			_charDeleteBtn.transform.localPosition = new Vector3(_charDeleteBtn.transform.localPosition.x,
																_charDeleteBtn.transform.localPosition.y,
																0f);
		}
		else
		{	//
			_charDeleteBtn.transform.localPosition = new Vector3(_charDeleteBtn.transform.localPosition.x,
																_charDeleteBtn.transform.localPosition.y,
																10f);
		}
		
		// ..
		switch ( baseChar._mainstet )
		{
		// Only the six listed stats move the main-stat bar; any other _mainstet value takes the
		// default branch.
		case (int)BASE_STATE.STRENGTH:
		case (int)BASE_STATE.BALANCE:
		case (int)BASE_STATE.AGILITY:
		case (int)BASE_STATE.ACCURACY:
		case (int)BASE_STATE.FLEXIBILITY:
		case (int)BASE_STATE.MIND:
			{
				// The bar is reparented under that stat's progress bar and placed at local z 1.5,
				// so it moves with that row.
				_mainStatBar.transform.parent = _charInfoStates[baseChar._mainstet].ProgressBar.gameObject.transform;
				_mainStatBar.transform.position = Vector3.zero;
				
				// 위치 보정 
				Vector3 position = Vector3.zero;
				position.z += 1.5f;
				
				_mainStatBar.transform.localPosition = position;
			}
			break;
		default:
			{
				// The bar stays under its current parent, and its local z is pushed back by 10
				// from its current value.
				_mainStatBar.transform.position = Vector3.zero;
				
				Vector3 localPos = _mainStatBar.transform.localPosition;
				localPos.z += 10f;
				
				_mainStatBar.transform.localPosition = localPos;
			}
			break;
		}
		
		// ..
		for ( int i = 0; i < (int)BASE_STATE.MAX; ++ i )
		{
			// Texts show whole values, while the gauge uses current over maximum experience; for
			// example, 30 of 120 shows "30/120" and targets 0.25.
			int nowValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.NUM);
			int maxValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.NUMMAX);
			
			_charInfoStates[i].NowText.Text = string.Format("{0}", nowValue);
			_charInfoStates[i].MaxText.Text = string.Format("{0}", maxValue);
			
			float gaugePointValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.EXPNOW);
			float gaugeMaxPointValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)i, BASE_VALUE.EXPMAX);
			
			_charInfoStates[i].GaugeText.Text = string.Format("{0}/{1}", gaugePointValue, gaugeMaxPointValue);
			// This only sets targets. ReplayProgressBars below zeroes the bars so UpdateUI
			// animates them up to these values.
			_charInfoStates[i].TargetProgressValue = (float)gaugePointValue / (float)gaugeMaxPointValue;
		}
		
		// Replay progress bars
		ReplayProgressBars();
	}
	
	//
	protected void UpdateInfoPanelConsumeItem()
	{
		for ( int i = 0; i < (int)BASE_STATE.MAX; ++ i )
		{
			// MemberConsumeItems is read by stat index, one consumable per BASE_STATE.
			ShopItem targetItem = ShopItemMgmt.Instance.MemberConsumeItems[i];
			
			SpriteText			itemCntText = _charInfoStates[i].CntText;
			UIStateToggleBtn	itemEfficiencyToggleBtn = _charInfoStates[i].EfficiencyToggleBtn;
			UIStateToggleBtn	itemDecorateToggleBtn = _charInfoStates[i].DecorateToggleBtn;
			
			// With no item, the count text moves to z 0 without its text changing, efficiency goes
			// to state 0 and decorate to state 1.
			if ( targetItem == null )
			{
				itemCntText.transform.localPosition = new Vector3(itemCntText.transform.localPosition.x, itemCntText.transform.localPosition.y, 0);
				
				itemEfficiencyToggleBtn.SetToggleState(0);
				itemDecorateToggleBtn.SetToggleState(1);
			}
			else
			{
				itemCntText.transform.localPosition = new Vector3(itemCntText.transform.localPosition.x, itemCntText.transform.localPosition.y, -2);
				
				itemCntText.Text = string.Format("{0}", targetItem.MemberItemAccumulated);
				
				CommonVariables.ShopItemRow_Consume targetConsumeItem = (CommonVariables.ShopItemRow_Consume)targetItem.ShopItemDB;
				// An Add_exp_cnt of 2 or less picks efficiency state 1 and anything higher picks
				// state 2; for example, 3 gives state 2.
				if ( targetConsumeItem.Add_exp_cnt <= 2 )
					itemEfficiencyToggleBtn.SetToggleState(1);
				else
					itemEfficiencyToggleBtn.SetToggleState(2);
				
				itemDecorateToggleBtn.SetToggleState(0);
			}
		}
	}

	
	//
	protected void UpdateRecordPanel()
	{
		if ( Util.Check_SlotEmpty(BaseGame.slotIndex) )
			return ;
		
		BaseChar baseChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
		
		//
		_goldMedalText.Text = string.Format("{0}", baseChar._playerMedal[0]);
		// _playerMedal holds the gold, silver and bronze counts at 0, 1 and 2.
		_silverMedalText.Text = string.Format("{0}", baseChar._playerMedal[1]);
		_bronzeMedalText.Text = string.Format("{0}", baseChar._playerMedal[2]);
		
		//
		for ( CM_GAMEINDEX game_index = 0; game_index < CM_GAMEINDEX.MAX; ++ game_index )
		{
			// best_rank is a flat array; Util.Get_ArraySlotIndex turns the slot and game pair into
			// its index.
			int slotIndex = Util.Get_ArraySlotIndex(BaseGame.slotIndex, (int)game_index);
			int bestRank = NewSaveLoad.instance.Get_Data().best_rank[slotIndex];
			_gameRankingText[(int)game_index].Text = Util.Get_RankRecordStr(bestRank);
			
			int record = baseChar._my_record[(int)game_index];
			// The world record check comes first, so a record that equals both the world and
			// olympic values gets mark 3. Matching only the olympic record gives 2, and matching
			// neither gives 0.
			_gameRecordText[(int)game_index].Text = Util.Convert_RecordText((int)game_index, record, false);
			
			// Character가 Score라서 그런가 World, Olympic 각 기록 다 설정되는 문제는 없음..
			if ( GameSaveLoad.instance.Get_Data().world_record[(int)game_index] == record )
				_gameRecordMark[(int)game_index].SetToggleState(3);
			else if ( GameSaveLoad.instance.Get_Data().olympic_record[(int)game_index] == record )
				_gameRecordMark[(int)game_index].SetToggleState(2);
			else
				_gameRecordMark[(int)game_index].SetToggleState(0);
		}
	}
	
	//
	protected void UpdateSlotWearItemEquip()
	{
		// Other slots are scanned first and the current slot's items are set to 1 afterwards, so
		// an item worn by both ends up showing state 1.
		if ( Util.Check_SlotEmpty(BaseGame.slotIndex) )
			return ;
		
		//
		SlotWearMemberItem slotWearMemberItem = null;
		System.Collections.Generic.List<ShopItem> findShopItemList = new System.Collections.Generic.List<ShopItem>();
		
		// Slots 0 to 2 are scanned. Face items are skipped because only one of each can be worn.
		for ( int i = 0; i < 3; ++ i )
		{
			if ( i != BaseGame.slotIndex )
			{
				slotWearMemberItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(i);
				
				int equipItemCount = slotWearMemberItem.GetEquipWearItemList(ref findShopItemList);
				if ( equipItemCount > 0 )
				{
					foreach ( ShopItem findItem in findShopItemList )
					{
						// Face Item Just Equip 1 item ( can not equip accumulated item for seven slots )
						if ( findItem.WearItemType == ENWItemWearType.FACE )
							continue ;
						
						////
						int wearEquipTotalItemCount = ShopItemMgmt.Instance.GetAllSlotWearItemCount(findItem);
						// State 2 means every owned copy is already worn across the slots; for
						// example, owning 2 of an item worn by 2 slots gives 2, while owning 3
						// gives 0.
						if ( wearEquipTotalItemCount >= findItem.MemberItemAccumulated )
						{
							findItem.Temp_ListContaineEquipTBtn.SetToggleState(2);
						}
						else
						{
							findItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
						}
					}
				}
			}
		}
		
		//
		slotWearMemberItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex);
		
		int curSlotEquipItemCount = slotWearMemberItem.GetEquipWearItemList(ref findShopItemList);
		if ( curSlotEquipItemCount > 0 )
		{
			foreach ( ShopItem findItem in findShopItemList )
			{
				// Face Item Just Equip 1 item ( can not equip accumulated item for seven slots )
				if ( findItem.WearItemType == ENWItemWearType.FACE )
					continue ;
				
				findItem.Temp_ListContaineEquipTBtn.SetToggleState(1);
			}
		}
		
		findShopItemList.Clear();
		findShopItemList = null;
	}
	
	//
	protected void CharacterSlotDelete()
	{
		// Resets the current slot's equip toggles to 0, clears its wear data, deletes the saved
		// player data under the slot name, closes the UI and loads menu_main. An empty slot does
		// nothing.
		if ( Util.Check_SlotEmpty(BaseGame.slotIndex) )
			return ;

		///
		SlotWearMemberItem slotWearMemberItem = ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex);

		System.Collections.Generic.List<ShopItem> findShopItemList = new System.Collections.Generic.List<ShopItem>();
		int curSlotEquipItemCount = slotWearMemberItem.GetEquipWearItemList(ref findShopItemList);
		if ( curSlotEquipItemCount > 0 )
		{
			foreach ( ShopItem findItem in findShopItemList )
			{
				// Face Item Just Equip 1 item ( can not equip accumulated item for seven slots )
				if ( findItem.WearItemType == ENWItemWearType.FACE )
					continue ;
				
				findItem.Temp_ListContaineEquipTBtn.SetToggleState(0);
			}
		}
		findShopItemList.Clear();
		findShopItemList = null;
		
		//
		ShopItemMgmt.Instance.ClearSlotWearMemberItem(BaseGame.slotIndex);
		
		// ~사/용/자/적/용 ( 증명사진 )
		string humanDataKey = Util.Get_SlotName(BaseGame.slotIndex);
		Util.Del_playerData(humanDataKey);

		//
		UIClose();
		
		//
		Util.Set_LoadLevel("menu_main");
	}
	
	//
	protected override void RefreshWearItemGameType(EItemListChangeBtn itemSubPaneType)
	{
		// Passes the sub-panel type straight to ShopItemMgmt.
		ShopItemMgmt.Instance.EquipWearItemSetGameType(itemSubPaneType);
	}
}
