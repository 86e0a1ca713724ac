/*
 * Runs the shop menu. It builds one scroll list for each shop tab and each item sub-list, fills
 * them from ShopItemMgmt, and opens or closes the menu while reporting each outcome to MainCommon.
 * It previews wear and character items on a viewer outfit loaded from the current slot, and runs
 * purchases through a confirm popup. _purchaseProgressItem allows only one purchase at a time,
 * _isShopOpen gates slot changes, and the viewer pair holds the preview outfit. Panels must be
 * installed (Install, then InstallShop per list) before they are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMenuShop : UICommonShopLocker
{
	protected static UIMenuShop s_instance = null;
	
	/// <summary>
	/// Lazily finds the scene's UIMenuShop with FindObjectOfType and calls its Awake before caching
	/// it. If none exists, null is cached and returned, so the search runs again on the next
	/// access.
	/// </summary>
	public static UIMenuShop Instance
	{ 
		get
		{
			if (s_instance == null)
			{
				UIMenuShop instance = FindObjectOfType(typeof(UIMenuShop)) as UIMenuShop;
				
				if (instance != null)
				{
					instance.Awake();
				}
				
				s_instance = instance;
			}
			
			return s_instance;
		}
	}

	/// <summary>
	/// Converted to and from EPanelTabBtn by integer value, so PanelTabItem = 0 lines up with index
	/// 0 of the tab name arrays and the scroll list array.
	/// </summary>
	public enum EShopPanelTabBtn : int
	{
		None = -1,
		PanelTabItem = 0,
		PanelTabStar,
		PanelTabStamina,
		PanelTabCharacter
	}

	/// <summary>
	/// Item whose payment popup is pending; while it is non-null, ItemSelectPopupMsg refuses to
	/// open another purchase.
	/// </summary>
	protected ShopItem _purchaseProgressItem = null;
	protected bool _isShopOpen = false;

	// 상점 상점 필터에 사용될 Slot 캐릭터 옷 정보.
	protected SlotWearMemberItem _viewerWearMemberItem = null;
	/// <summary>
	/// Receives the mesh indices that RefreshCharMeshIndex derives from _viewerWearMemberItem;
	/// these drive the preview.
	/// </summary>
	protected BaseChar _viewerBaseChar = null;
	/// <summary>
	/// Slot being previewed; -1 while the shop is closed.
	/// </summary>
	protected int _currentSlotIndex = -1;

	//////////////////////////////////////////////////////////////////////
	// Initialize.
	/////////////////////////////////////////////////////////////////////
	protected override void InitializeVariables()
	{
		this._uiMenuRootObj = GameObject.Find("MenuShop");
		// A tab is matched to its object by array position, not by the numeric suffix in each
		// name: position 0 is the item tab. Both arrays are sized by TabEnd, so their four
		// initializers only compile while TabEnd equals 4.
		this._panelTabBtnObjNames = new string[(int)EPanelTabBtn.TabEnd]
		{
			"PanelTabItem_2",
			"PanelTabStar_0",
			"PanelTabStamina_1",
			"PanelTabCharacter_3"
		};
		
		this._panelTabObjNames = new string[(int)EPanelTabBtn.TabEnd]
		{		
			"PanelItem_2",
			"PanelStar_0",
			"PanelStamina_1",
			"PanelCharacter_3"
		};

		this._itemPanelTabIndex = EPanelTabBtn.Panel_0;

		this._viewerWearMemberItem = new SlotWearMemberItem();
		this._viewerBaseChar = new BaseChar();
	
		// Runs after the names and viewer objects are assigned.
		base.InitializeVariables();
	}

	protected override void Initialize()
	{
		base.Initialize();
	}

	protected override void InitializePanelTab(EPanelTabBtn tabID)
	{
		// If the named child is missing, tabObj is null and GetComponent throws.
		GameObject tabObj = ObjectTools.findChild( this._uiMenuRootObj, this._panelTabObjNames[ (int)tabID ] );
		this._panelTabs[(int)tabID] = tabObj.GetComponent<UIPanel>();

		UIPanelScrollListObj.EPanelScrollListType panelType = UIPanelScrollListObj.EPanelScrollListType.None;
		
		// The item tab maps to None, so it gets no scroll list here; later loops skip null tab
		// entries.
		switch ((EShopPanelTabBtn)tabID)
		{
			case EShopPanelTabBtn.PanelTabStar:
				panelType = UIPanelScrollListObj.EPanelScrollListType.VCash; break;
			case EShopPanelTabBtn.PanelTabStamina:
				panelType = UIPanelScrollListObj.EPanelScrollListType.Stamina; break;
			case EShopPanelTabBtn.PanelTabCharacter:
				panelType = UIPanelScrollListObj.EPanelScrollListType.Character; break;
		}

		if (panelType != UIPanelScrollListObj.EPanelScrollListType.None)
		{
			// Tab lists pass 0 as the third argument, while item sub-lists pass their sub-list
			// index.
			UIPanelScrollListObj shopItemPanel = new UIPanelScrollListObj( panelType, this, 0 );
			shopItemPanel.Initialize( this._panelTabs[(int)tabID].transform );
			this._panelTabScrollListObjs[(int)tabID] = shopItemPanel;
		}
	}

	protected override void InitializeItemSubPanel()
	{
		base.InitializeItemSubPanel();

		// Builds one hidden ShopItem list per sub-list button; later code indexes every entry
		// without null checks.
		for (EItemListChangeBtn itemSubPane = EItemListChangeBtn.ItemListBtn00; itemSubPane < EItemListChangeBtn.BtnEnd; ++itemSubPane)
		{
			UIPanelScrollListObj itemTypeSubPanel = new UIPanelScrollListObj( UIPanelScrollListObj.EPanelScrollListType.ShopItem, this, (int)itemSubPane );
			itemTypeSubPanel.Initialize( this._itemSubPanel.transform );
			itemTypeSubPanel.SetVisible( false );
			this._itemSubPanelScrollListObjs[ (int)itemSubPane ] = itemTypeSubPanel;
		}
	}

	/// <summary>
	/// Does nothing if the UI was never installed. Otherwise it stops a running install coroutine
	/// before base teardown, so no half-filled panel keeps loading. The viewer objects stay null
	/// until InitializeVariables runs again.
	/// </summary>
	protected override void UnInstall()
	{
		if (this._isInstallUI == false) return;

		this.Stop_InstallUI();
		
		base.UnInstall();

		this._purchaseProgressItem = null;
		
		this._viewerWearMemberItem.Clear();
		this._viewerWearMemberItem = null;
		
		this._viewerBaseChar = null;

		// Clearing the cache makes the next Instance access search the scene again.
		s_instance = null;
	}	
	
	/// <summary>
	/// Synchronous install that fills every panel in one frame; a second call is logged and
	/// ignored.
	/// </summary>
	public void InstallShopUI()
	{
		if (this._isInstallUI == true)
		{
			Debug.LogError("UIMenuShop - InstallShopUI() - ERROR - <Install overlap>");
			return;
		}
		
		this.Install();
		
		for (EPanelTabBtn tabID = EPanelTabBtn.Panel_0; tabID < EPanelTabBtn.TabEnd; ++tabID)
		{
			if (this._panelTabScrollListObjs[(int)tabID] != null)
			{
				List<ShopItem> shopitemList = ShopItemMgmt.Instance.GetPanelShopItemList((EShopPanelTabBtn)tabID);
				this._panelTabScrollListObjs[(int)tabID].InstallShop(shopitemList);
			}
		}
		
		for (EItemListChangeBtn btnID = EItemListChangeBtn.ItemListBtn00; btnID < EItemListChangeBtn.BtnEnd; ++btnID)
		{
			this._itemSubPanelScrollListObjs[(int)btnID].InstallShop( ShopItemMgmt.Instance.GetPanelShopItemList(btnID) );
		}
	}
	
    public void Fire_InstallUI()
    {
		// Started by name so that Stop_InstallUI can stop it by the same string.
		base.StartCoroutine("StartCoroutineInstallUI");
    }
    
	public void Stop_InstallUI()
    {
        // Only stops while the coroutine flag is set, meaning an install is in progress.
        if (this._isEntryStartCoroutine == true)
        {
        	base.StopCoroutine("StartCoroutineInstallUI");
        }
    }
		
 	/// <summary>
 	/// Does the same work as InstallShopUI, but yields a frame after Install and after each panel
 	/// fill to spread the load. It reports Success or Failed for ShopItemInstallUI to MainCommon.
 	/// </summary>
 	protected System.Collections.IEnumerator StartCoroutineInstallUI()
	{
		if (this._isInstallUI == true)
		{
			Debug.LogError("UIMenuShop - StartCoroutineInstallUI() - ERROR - <Install overlap>");
			// On overlap it waits 0.1 s before reporting failure.
			yield return new WaitForSeconds(0.1f);
			MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopItemInstallUI, EMainProcessResultType.Failed, null);
			yield break;
		}
		
		this._isEntryStartCoroutine = true;
		
		this.Install();
		
		yield return null;
		
		for (EPanelTabBtn tabID = EPanelTabBtn.Panel_0; tabID < EPanelTabBtn.TabEnd; ++tabID)
		{
			if (this._panelTabScrollListObjs[(int)tabID] != null)
			{
				List<ShopItem> shopitemList = ShopItemMgmt.Instance.GetPanelShopItemList((EShopPanelTabBtn)tabID);
				this._panelTabScrollListObjs[(int)tabID].InstallShop(shopitemList);
				yield return null;
			}
		}

		for (EItemListChangeBtn btnID = EItemListChangeBtn.ItemListBtn00; btnID < EItemListChangeBtn.BtnEnd; ++btnID)
		{
			this._itemSubPanelScrollListObjs[(int)btnID].InstallShop( ShopItemMgmt.Instance.GetPanelShopItemList(btnID) );
			yield return null;
		}

		MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopItemInstallUI, EMainProcessResultType.Success, null);
		
		// Cleared only after the success report; the overlap exit never sets it.
		this._isEntryStartCoroutine = false;
	}

	//////////////////////////////////////////////////////////////////////
	// Shop Open & Close.
	/////////////////////////////////////////////////////////////////////
	public System.Collections.IEnumerator Open()
	{
		// Opening needs ShopItemMgmt's item data; without it this waits 0.1 s and reports
		// ShopUIOpen as failed.
		if (ShopItemMgmt.Instance.IsInstall == false)
		{
			Debug.LogError("UIMenuShop - Open() - ERROR - <ShopItemMgmt Not Install>");
			yield return new WaitForSeconds(0.1f);
			MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopUIOpen, EMainProcessResultType.Failed, null);
			yield break;
		}
		
		// Installs lazily with the same per-frame filling as StartCoroutineInstallUI when no
		// install ran earlier.
		if (this._isInstallUI == false)
		{
			this.Install();

			yield return null;
				
			for (EPanelTabBtn tabID = EPanelTabBtn.Panel_0; tabID < EPanelTabBtn.TabEnd; ++tabID)
			{
				if (this._panelTabScrollListObjs[(int)tabID] != null)
				{
					List<ShopItem> shopitemList = ShopItemMgmt.Instance.GetPanelShopItemList((EShopPanelTabBtn)tabID);
					this._panelTabScrollListObjs[(int)tabID].InstallShop(shopitemList);
					yield return null;
				}
			}
			
			for (EItemListChangeBtn btnID = EItemListChangeBtn.ItemListBtn00; btnID < EItemListChangeBtn.BtnEnd; ++btnID)
			{
				this._itemSubPanelScrollListObjs[(int)btnID].InstallShop( ShopItemMgmt.Instance.GetPanelShopItemList(btnID) );
				yield return null;
			}		
		}

		// Opening always starts on Panel_0, the item tab.
		this.SetPanelTabState(EPanelTabBtn.Panel_0, true);
		yield return null;

		this._currentSlotIndex = BaseGame.slotIndex;

		this._viewerWearMemberItem.Clear();
		// Clear then Copy loads the current slot's outfit into the viewer item. ItemSelect
		// previews edit this viewer item, and RefreshCharMeshIndex turns it into mesh indices on
		// the viewer character.
		this._viewerWearMemberItem.Copy( ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex) );
		ShopItemMgmt.Instance.RefreshCharMeshIndex( this._viewerWearMemberItem, this._viewerBaseChar );

		// UIShopClose dismisses these same three panel names.
		ObjectTools.panelBringInForward( "MenuShop_panel" );
		ObjectTools.panelBringInForward( "MenuShop" );
		ObjectTools.panelBringInForward( "ShopBg_panel" );
		yield return null;

		MainCommon.Instance.FinishMainProcessCommand(EMainProcessType.ShopUIOpen, EMainProcessResultType.Success, null);
		
		// Set only after the success report; ChangeCharacterSlot is a no-op until then.
		this._isShopOpen = true;
	}

	public void UIShopClose()
	{
		this.UIClose();
		
		this._currentSlotIndex = -1;
		
		ObjectTools.panelDismissBack("MenuShop_panel");
		ObjectTools.panelDismissBack("MenuShop");
		ObjectTools.panelDismissBack("ShopBg_panel");
		
		this._isShopOpen = false;
	}

	//////////////////////////////////////////////////////////////////////
	// ItemSelect.
	/////////////////////////////////////////////////////////////////////
	public override void ItemSelect(IUIObject selectedItem, bool isSelect)
	{
		// Deselection and null selections are ignored.
		if (isSelect == true && selectedItem != null)
		{
			ShopItem shopItem = (ShopItem)((IEZDragDrop)selectedItem).Data;
		
			// A true result means a gender-mismatch popup was shown, so no preview happens.
			if (Util.Item_GenderMissPopup(BaseGame.slotIndex, shopItem)) return;

			if (shopItem.NWItemType == ENWItemType.WearItem)
			{
				// An item already in the viewer outfit is not re-applied, but its stats are still
				// shown.
				if(false == this._viewerWearMemberItem.IsWearMemberItem(shopItem))
				{
					if (this._viewerWearMemberItem.SetWearMemberItem(shopItem) == true)
					{
						ShopItemMgmt.Instance.RefreshCharMeshIndex( this._viewerWearMemberItem, this._viewerBaseChar );
						ShopItemMgmt.Instance.EquipWearItemChange(BaseGame.slotIndex, this._viewerBaseChar, shopItem);
					}
				}

				this._uiItemStatInfo.RefreshWearItemStatInfo(shopItem);
			}
			else if (shopItem.NWItemType == ENWItemType.CharacterItem)
			{
				// Character items resolve face, hair and makeup to mesh indices. A makeup id of 0
				// keeps index 0, and any lookup returning -1 skips the preview. For example, face
				// 3 and hair -1 means no WearsToLegend call, yet the stat info is still shown.
				CommonVariables.ShopItemRow_Character shopItemDB = (CommonVariables.ShopItemRow_Character)shopItem.ShopItemDB;

				int faceMeshIndex = this.GetWearItemMeshIndex(shopItemDB.Face_id);
				int hairMeshIndex = this.GetWearItemMeshIndex(shopItemDB.Hair_id);
				int makeupMeshIndex = 0;

				if (shopItemDB.Make_up_id != 0)
				{
					makeupMeshIndex = this.GetWearItemMeshIndex(shopItemDB.Make_up_id);
				}

				if (faceMeshIndex >= 0 && hairMeshIndex >= 0 && makeupMeshIndex >= 0)
				{
					CharacterWear.instance().WearsToLegend(BaseGame.slotIndex, shopItemDB.Gender, faceMeshIndex, hairMeshIndex, makeupMeshIndex);
				}

				this._uiItemStatInfo.SetVisible(true);
				this._uiItemStatInfo.RefreshCharacterItemStatInfo(shopItemDB);
			}
			else if (shopItem.NWItemType == ENWItemType.StatItem)
			{
				CommonVariables.ShopItemRow_Stat shopItemDB = (CommonVariables.ShopItemRow_Stat)shopItem.ShopItemDB;
				
				this._uiItemStatInfo.RefreshStatItemStatInfo(shopItemDB);
			}
			else
			{
				// Other item types only refresh the info panel if it is already visible.
				if (this._uiItemStatInfo.IsVisible == true)
				{
					this._uiItemStatInfo.RefreshItemStatInfo(true);
				}
			}			
		}
	}

	public override void ItemSelectPopupMsg(IUIObject selectedItem)
	{
		if ( selectedItem == null || ((IEZDragDrop)selectedItem).Data == null )
		{
			return;
		}
		
		// Only one purchase at a time, and none while a notice popup is open.
		if ( this._purchaseProgressItem != null || PopupMgmt.Instance.IsOpenNoticePopup == true )
		{
			return;
		}

		// Set before the gender check, so it is reset on mismatch to avoid blocking later
		// purchases.
		this._purchaseProgressItem = (ShopItem)((IEZDragDrop)selectedItem).Data;

		// Popup.
		if (Util.Item_GenderMissPopup(BaseGame.slotIndex, this._purchaseProgressItem))
		{
			this._purchaseProgressItem = null;
			return;
		}
       
       	string completePurchaseMsg = string.Empty;

       	// Face items append a second text line after a newline.
       	if (this._purchaseProgressItem.WearItemType == ENWItemWearType.FACE)
       	{
	        completePurchaseMsg = LanguageManager.GetText(4, "4015");
	        completePurchaseMsg += System.Environment.NewLine;
	        completePurchaseMsg += LanguageManager.GetText(4, "4062");
       	}
       	else
       	{
	        completePurchaseMsg = LanguageManager.GetText(4, "4015");
       	}
       	
	    // The callbacks are passed as method-name strings, so renaming PopupCompletePurchaseOk or
	    // PopupCompletePurchaseCancel breaks the popup.
	    Util.Item_PaymentPopup(this._purchaseProgressItem.ShopItemDB.Item_key_id, completePurchaseMsg, this, "PopupCompletePurchaseOk", "PopupCompletePurchaseCancel");
	}

		// 상품 구매 완료 하기.
	public void PopupCompletePurchaseOk()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		// The popup closes before the null check, so it closes even when no purchase is pending.
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

		if (this._purchaseProgressItem == null)
		{
			Debug.LogError("UIMenuShop - PopupCompletePurchaseOk() - [ purchaseProgressItem NULL - ERROR ]");
			return;
		}
		
		// 캐릭터 아이템일 경우.
		bool isBuyPossible = true;

		// Character items need a free slot; a negative empty-slot index shows notice 4016 and
		// skips payment.
		if (this._purchaseProgressItem.NWItemType == ENWItemType.CharacterItem)
		{
			if ( Util.Get_EmptySlotIndex() < 0 )
			{
				isBuyPossible = false;
				// Slot 이 없을 경우.
				PopupMgmt.Instance.OpenNoticePopup ("4016");
			}
		}
		
		if (isBuyPossible == true)
		{
			ShopItemMgmt.Instance.PaymentVaProduct(this._purchaseProgressItem);
		}
		
		// Cleared on every path past the null check, which unblocks the next purchase.
		this._purchaseProgressItem = null;
	}

	public void PopupCompletePurchaseCancel()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

		this._purchaseProgressItem = null;
	}

	public void ChangeCharacterSlot()
	{
		if (this._isShopOpen == false) return;
		
		// Clears the selection on the current tab and sub-list, then reloads the viewer outfit
		// from the newly selected slot.
		if (this._currentTabIndex != EPanelTabBtn.None)
		{
			UIPanelScrollListObj tabPanel = this._panelTabScrollListObjs[ (int)this._currentTabIndex ];
			
			if (tabPanel != null)
			{
				tabPanel.SelectedItemClear();
			}
		}
		
		if (this._currentItemProductIndex != EItemListChangeBtn.None)
		{
			UIPanelScrollListObj subPanel = this._itemSubPanelScrollListObjs[ (int)this._currentItemProductIndex ];

			if (subPanel != null)
			{
				subPanel.SelectedItemClear();
			}
		}
		
		this._currentSlotIndex = BaseGame.slotIndex;
		
		this._viewerWearMemberItem.Clear();
		this._viewerWearMemberItem.Copy( ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex) );
		ShopItemMgmt.Instance.RefreshCharMeshIndex( this._viewerWearMemberItem, this._viewerBaseChar );
	
		if (this._uiItemStatInfo.IsVisible == true)
		{
			this._uiItemStatInfo.RefreshItemStatInfo(true);
		}
	}

	public void UpdateItemLanguage()
	{
		for (EPanelTabBtn tabID = EPanelTabBtn.Panel_0; tabID < EPanelTabBtn.TabEnd; ++tabID)
		{
			if (this._panelTabScrollListObjs[(int)tabID] != null)
			{
				this._panelTabScrollListObjs[(int)tabID].UpdateItemLanguage();
			}
		}
		
		// Sub-list entries are not null-checked, because InitializeItemSubPanel fills every one.
		for (EItemListChangeBtn btnID = EItemListChangeBtn.ItemListBtn00; btnID < EItemListChangeBtn.BtnEnd; ++btnID)
		{
			this._itemSubPanelScrollListObjs[(int)btnID].UpdateItemLanguage();
		}
	}
	
	/// <summary>
	/// Returns -1 for an unknown key or a non-wear item; ItemSelect treats any negative value as a
	/// failed lookup.
	/// </summary>
	protected int GetWearItemMeshIndex(int itemKeyID)
	{
		ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(itemKeyID);

		if (shopItem == null)
			return -1;

		if (shopItem.NWItemType != ENWItemType.WearItem)
		{
			Debug.LogError("UIMenuShop - GetWearItemMeshIndex() - [ Type ERROR ] - keyID : " + itemKeyID);
			return -1;
		}
		
		CommonVariables.ShopItemRow_Wear weatItemDB = (CommonVariables.ShopItemRow_Wear)shopItem.ShopItemDB;
		
		return weatItemDB.Mesh_index;
	}	

	protected override void RefreshWearItemGameType(EItemListChangeBtn itemSubPaneType)
	{
		// Resets the viewer to the slot's real outfit before ShopItemMgmt applies the sub-list's
		// game type, discarding unsaved previews.
		this._viewerWearMemberItem.Clear();
		this._viewerWearMemberItem.Copy( ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex) );
		ShopItemMgmt.Instance.RefreshCharMeshIndex( this._viewerWearMemberItem, this._viewerBaseChar );
					
		ShopItemMgmt.Instance.EquipWearItemSetGameType(itemSubPaneType);
	}
}
