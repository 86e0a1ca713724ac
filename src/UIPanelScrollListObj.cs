/*
 * Builds and runs one scrolling panel of shop or locker items. Initialize creates the panel prefab
 * under a given transform and links its slider to its scroll list. InstallShop or InstallLocker
 * then filters ShopItems and creates one row per entry, or several rows for large consumable
 * stacks. The Init* helpers fill each row, and its button sends taps to ContaineBtnInput, which
 * calls back into the owner. The panel type chooses both prefabs and the page size used to hide
 * the slider. SetVisible moves the panel in or out of view and loads or drops icon textures; other
 * list methods need Initialize to have succeeded first.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonVariables;


public class UIPanelScrollListObj
{
	public enum EPanelScrollListType
	{
		None = -1,
		VCash = 0,
		Stamina,
		ShopItem,
		Character,
		Record,
		LockerItem,
		MaxType
	}
	
	
	/// <summary>
	/// Receives selection callbacks from ContaineBtnInput; set by the constructor and nulled by
	/// UnInstall.
	/// </summary>
	protected UICommonShopLocker _owner = null;
	protected GameObject _thisRootGameObj = null;
	protected UIScrollList _scrollList = null;
	protected UISlider _scrollListSlider = null;
	
	protected EPanelScrollListType _panelType = EPanelScrollListType.None;
	protected int _thisIndex = -1;
	/// <summary>
	/// Rows that fit on one page. It stays 0 until GetPrefabResName sets it as a side effect, and
	/// UpdateSliderVisible compares the row count against it.
	/// </summary>
	protected int _pageVisibleItemCnt = 0;
	/// <summary>
	/// Whether icon textures are currently assigned, so LinkItemIconResTextures can skip a repeated
	/// request.
	/// </summary>
	protected bool _isLinkItemIconResTextures = false;
	
	
	/// <summary>
	/// Only stores its arguments; no GameObject is created until Initialize.
	/// </summary>
	public UIPanelScrollListObj(EPanelScrollListType panelType, UICommonShopLocker owner, int index)
	{
		_panelType = panelType;
		_owner = owner;
		_thisIndex = index;
	}
	
	
	public bool Initialize(Transform linkTransform)
    {
		// -1 is the unset index default, so an index of -1 is rejected like a missing owner.
		if (_owner == null || _thisIndex == -1)
		{
	     	Debug.LogError("UIPanelScrollListObj - ERROR");
	     	return false;
		}
		
		// None and MaxType are bounds of the enum, not real panels.
		if (_panelType <= EPanelScrollListType.None || _panelType == EPanelScrollListType.MaxType)
		{
	     	Debug.LogError("UIPanelScrollListObj - ERROR - panelType : "+_panelType);
	     	return false;
		}
		
		// Besides returning the path, this call sets _pageVisibleItemCnt, so it must happen before
		// UpdateSliderVisible is ever used.
		string prefabResName = GetPrefabResName();
		GameObject prefabGameObj = (GameObject) Resources.Load(prefabResName, typeof(GameObject));
		_thisRootGameObj = (GameObject) GameObject.Instantiate(prefabGameObj);
		// After reparenting, local position and rotation are zeroed so the panel sits exactly at
		// linkTransform's origin.
		_thisRootGameObj.transform.parent = linkTransform;
		_thisRootGameObj.transform.localPosition = Vector3.zero;
		_thisRootGameObj.transform.localRotation = Quaternion.identity;
		
		GameObject sliderGameObj = CommonMisc.GetGameObject(_thisRootGameObj, "ListSlider");
		_scrollListSlider = sliderGameObj.GetComponent<UISlider>();
		
		GameObject scrollListGameObj = CommonMisc.GetGameObject(_thisRootGameObj, "ScrollList");
		_scrollList = scrollListGameObj.GetComponent<UIScrollList>();
		_scrollList.slider = _scrollListSlider;
		
		return true;
    }
	
	/// <summary>
	/// Null or empty input returns before any prefab load. Items are skipped when not displayed or
	/// basic. Game-open items are skipped unless they are one of the three pack types. Every
	/// remaining item gets one shop row showing GetShopAccumulated as its count.
	/// </summary>
	public void InstallShop(List<ShopItem> shopitemList)
	{
		if (shopitemList == null || shopitemList.Count <= 0)
		{
			return;
		}
		
		string resName = GetContainerPrefabResName();
		// Loaded once per call and reused for every row.
		GameObject prefab = (GameObject) Resources.Load(resName, typeof(GameObject));
		
		for (int i = 0; i < shopitemList.Count; i++)
		{
			ShopItem shopItem = shopitemList[i];
			
			// Only the exact string "Y" shows a row; any other value, lowercase included, hides
			// it.
			if (shopItem.ShopItemDB.Display_yn != "Y")
			{
				continue;
			}
			
			if (shopItem.ShopItemDB.IsBasicItem() == true)
			{
				continue;
			}
			
			if (shopItem.NWItemType == ENWItemType.GameOpenItem)
			{
				// The cast relies on GameOpenItem rows being ShopItemRow_GameOpen; any other row
				// type would throw InvalidCastException here.
				ShopItemRow_GameOpen rowdata = (ShopItemRow_GameOpen)shopItem.ShopItemDB;
				
				if (rowdata.Game_open_type != "OLYMPIC_PACK" &&
					rowdata.Game_open_type != "NATIONAL_PACK" &&
					rowdata.Game_open_type != "TRAINING_PACK")
				{
					continue;
				}
			}
			
			ScrollListCreateItem(true, prefab, shopItem, shopItem.GetShopAccumulated());
		}
	}
	
	/// <summary>
	/// Only items the member holds (count above 0) appear. Wear items other than FACE get one row
	/// with the count capped at 99 and the equip toggle reset. Consumables are split into rows of
	/// at most 99. Items of any other type produce no row.
	/// </summary>
	public void InstallLocker(List<ShopItem> shopitemList)
	{
		if (shopitemList == null || shopitemList.Count <= 0)
		{
			return;
		}
		
		string resName = GetContainerPrefabResName();
		GameObject prefab = (GameObject) Resources.Load(resName, typeof(GameObject));
		
		for (int i = 0; i < shopitemList.Count; i++)
		{
			ShopItem shopItem = shopitemList[i];
			
			if (shopItem.MemberItemAccumulated <= 0)
			{
				continue;
			}
			
			if (shopItem.NWItemType == ENWItemType.WearItem)
			{
				if (shopItem.WearItemType == ENWItemWearType.FACE)
				{
					continue;
				}
			
				// For example, 150 owned wear items show as a single row labelled 99.
				int accumulated = Mathf.Min(shopItem.MemberItemAccumulated, 99);
				IUIListObject target = ScrollListCreateItem(false, prefab, shopItem, accumulated);
				
				GameObject eqgameObj = CommonMisc.GetGameObject(target.gameObject, "ItemEquip");
				UIStateToggleBtn eqBtn = eqgameObj.GetComponent<UIStateToggleBtn>();
				eqBtn.SetToggleState(0);
				
				// Keeps a reference to this row's equip toggle on the ShopItem itself, linking the
				// data object to this list's UI.
				shopItem.Temp_ListContaineEquipTBtn = eqBtn;
			}
			else if (shopItem.NWItemType == ENWItemType.ConsumeItem)
			{
				int total = shopItem.MemberItemAccumulated;
				
				// Traced: a total of 250 makes rows of 99, 99 and 52, all sharing the same
				// ShopItem as Data.
				while (total > 0)
				{
					int accumulated = 0;
					
					if (total > 99)
					{
						accumulated = 99;
						total -= 99;
					}
					else
					{
						accumulated = total;
						total = 0;
					}
				
					ScrollListCreateItem(false, prefab, shopItem, accumulated);
				}
			}
		}
	}
	
	/// <summary>
	/// Reapplies InitItemLanguage to every existing row, so font sizes and texts follow the current
	/// DefaultLanguage without rebuilding the list.
	/// </summary>
	public void UpdateItemLanguage()
	{
		int listCnt = _scrollList.Count;
		
		for (int i = 0; i < listCnt; i++)
		{
			IUIListObject temp = _scrollList.GetItem(i);
			InitItemLanguage(temp);
		}
	}
	
	public void ClearList()
	{
		_scrollList.ClearList(true);
	}
	
	/// <summary>
	/// Only drops references and resets the texture flag. The panel GameObject and its rows are
	/// left in the scene, and later calls that touch _scrollList will fail.
	/// </summary>
	public void UnInstall()
	{
		_owner = null;
		_thisRootGameObj = null;
		_scrollList = null;
		_scrollListSlider = null;
		_isLinkItemIconResTextures = false;
	}
	
	public void SelectedItemClear()
	{
		// The null check lets this run after UnInstall or before Initialize.
		if (_scrollList != null)
		{
			_scrollList.SelectedItem = null;
		}
	}
	
	public void SetVisible(bool isVisible)
	{
		// The selection is cleared whether the panel is shown or hidden.
		_scrollList.SelectedItem = null;
		
		if (isVisible == true)
		{
			_thisRootGameObj.gameObject.transform.localPosition = Vector3.zero;
			// Resets the slider and hides it when every row fits on one page.
			UpdateSliderVisible();
			
			LinkItemIconResTextures(true);
		}
		else
		{
			// Hiding moves the panel 100 units up on y rather than deactivating it.
			Vector3 pos = new Vector3(0.0f, 100.0f, 0.0f);
			_thisRootGameObj.gameObject.transform.localPosition = pos;
			
			LinkItemIconResTextures(false);
		}
	}
	
	public void ContaineBtnInput(ref POINTER_INFO ptr)
    {
		// Only taps are handled; other pointer events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
			
			// A tap on the already selected row asks the owner for the item popup instead of
			// reselecting it.
			if (_scrollList.SelectedItem == ptr.targetObj)
			{
				_owner.ItemSelectPopupMsg(ptr.targetObj);
			}
			else
			{
				// Deselects the current row first; SelectedItem can be null here, for example
				// after SetVisible cleared it, and the owner receives that null.
				_owner.ItemSelect(_scrollList.SelectedItem, false);
				_owner.ItemSelect(ptr.targetObj, true);
			}
		}
	}
	
	public void LinkItemIconResTextures(bool isVisible)
	{
		// Showing twice does not reload textures, and hiding twice does not clear them again.
		if (_isLinkItemIconResTextures == isVisible)
		{
			return;
		}
		else
		{
			_isLinkItemIconResTextures = isVisible;
		}
		
		int listCnt = _scrollList.Count;
		
		for (int i = 0; i < listCnt; i++)
		{
			IUIListObject target = _scrollList.GetItem(i);
			
			GameObject iconGameObj = CommonMisc.GetGameObject(target.gameObject, "ItemIcon");
			
			if (isVisible == true)
			{
				ShopItem shopItem = (ShopItem) target.Data;
				
				// The path is the icon folder for the item's UIPanelType plus "/" and Res_name.
				string resUrlIcon = Util.GetIconResFilePath(shopItem.UIPanelType);
				resUrlIcon += "/" + shopItem.ShopItemDB.Res_name;
				
				// If no resource exists at that path, Resources.Load returns null and the icon is
				// left with no texture.
				iconGameObj.renderer.material.mainTexture = (Texture2D) Resources.Load(resUrlIcon);
			}
			else
			{
				iconGameObj.renderer.material.mainTexture = null;
			}
		}
	}
	
	
	#region Install
	/// <summary>
	/// VCash, Stamina and Character use a four-row page; ShopItem and LockerItem use a three-row
	/// page. Any other type logs an error, returns "Error" and leaves _pageVisibleItemCnt
	/// unchanged.
	/// </summary>
	protected string GetPrefabResName()
    {
		string resName;
		
		switch (_panelType)
		{
			case EPanelScrollListType.VCash:
			case EPanelScrollListType.Stamina:
			case EPanelScrollListType.Character:
			{
				resName = "prefabs/shop_locker/PanelScrollList_Cnt4";
				_pageVisibleItemCnt = 4;
			}
			break;
			
			case EPanelScrollListType.ShopItem:
			case EPanelScrollListType.LockerItem:
			{
				resName = "prefabs/shop_locker/PanelScrollList_Cnt3";
				_pageVisibleItemCnt = 3;
			}
			break;
			
			default:
			resName = "Error";
        	Debug.LogError("GetPrefabResName - ERROR - panelType : "+_panelType);
			break;
		}
		
		return resName;
    }
	
	
    /// <summary>
    /// Only LockerItem uses the locker container. InstallLocker looks for an "ItemEquip" child in
    /// that container.
    /// </summary>
    protected string GetContainerPrefabResName()
    {
		string resName;
		switch (_panelType)
		{
			case EPanelScrollListType.VCash:
			case EPanelScrollListType.Stamina:
			case EPanelScrollListType.ShopItem:
			case EPanelScrollListType.Character:
			{
				resName = "prefabs/shop_locker/ShopItemContainer";
			}
			break;
			
			case EPanelScrollListType.LockerItem:
			{
				resName = "prefabs/shop_locker/LockerItemContainer";
			}
			break;
			
			default:
        	Debug.LogError("GetContainerPrefabResName - ERROR - panelType : "+_panelType);
			resName = "Error";
			break;
		}
		
		return resName;
    }
	
	protected void UpdateSliderVisible()
    {
		_scrollListSlider.Value = 0.0f;
		
		// For example, a ShopItem panel has a page size of 3: 3 rows hide the slider and 4 keep
		// it. Nothing in this class reactivates it once hidden.
		if (_scrollList.Count <= _pageVisibleItemCnt)
		{
			_scrollListSlider.gameObject.SetActiveRecursively(false);
		}
    }
	
	
	/// <summary>
	/// The ShopItem is attached both to the row and to its inner ItemBtnBg list item.
	/// isShopContaine chooses whether a price is filled in.
	/// </summary>
	protected IUIListObject ScrollListCreateItem(bool isShopContaine, GameObject containerPrefab, ShopItem shopItem,  int accumulated)
	{
		IUIListObject target = _scrollList.CreateItem(containerPrefab);
		target.Data = shopItem;
		
 		if (isShopContaine == true)
		{
			InitShopListContaine(target, accumulated);
		}
		else
		{
			InitLockerListContaine(target, accumulated);
		}
		
		GameObject itemBtnBgGameObj = CommonMisc.GetGameObject(target.gameObject, "ItemBtnBg");
        UIListItem itemBtn = itemBtnBgGameObj.GetComponent<UIListItem>();
		// The button is tied to _scrollList, and ContaineBtnInput compares its targetObj against
		// the list's SelectedItem.
		itemBtn.SetList(_scrollList);
		itemBtn.Data = shopItem;
		itemBtn.AddInputDelegate(new EZInputDelegate(ContaineBtnInput));
		
		return target;
	}
	
	protected void InitShopListContaine(IUIListObject listContaine, int accumulated)
	{
		InitItemLanguage(listContaine);
		InitItemAddStat(listContaine);
		InitItemMoney(listContaine);
		InitItemAccumulated(listContaine, accumulated);
	}
	
	protected void InitLockerListContaine(IUIListObject listContaine, int accumulated)
	{
		InitItemLanguage(listContaine);
		InitItemAddStat(listContaine);
		InitItemAccumulated(listContaine, accumulated);
	}
	
	
	/// <summary>
	/// Seven languages get larger name and explain text, with the explain text moved to a fixed y.
	/// The other languages get smaller text and keep their position. Both branches give the same
	/// name width.
	/// </summary>
	protected void InitItemLanguage(IUIListObject listContaine)
	{
		ShopItem shopItem = (ShopItem) listContaine.Data;
		
		GameObject nameGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemNameText");
		GameObject explainGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemExplainText");
		
		SpriteText nameSpText = nameGameObj.GetComponent<SpriteText>();
		TextScroller explainScrollTxt = explainGameObj.GetComponent<TextScroller>();
		
		
		bool isPosTuning = false;
		
		if (Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ENG ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.DEU || 
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ESP ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.FRA ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.RUS ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.CHN ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.JPN)
		{
			nameSpText.SetCharacterSize(1.0f);
			nameSpText.maxWidth = 9.5f;
			
			// The TextScroller has two text objects, and both are always sized and filled
			// identically.
			explainScrollTxt._text.SetCharacterSize(0.8f);
			explainScrollTxt._text2.SetCharacterSize(0.8f);
			
			explainScrollTxt.gameObject.transform.localPosition = new Vector3(explainScrollTxt.gameObject.transform.localPosition.x, -0.3776308f, explainScrollTxt.gameObject.transform.localPosition.z);
			
			isPosTuning = true;
		}
		else
		{
			nameSpText.SetCharacterSize(0.8f);
			explainScrollTxt._text.SetCharacterSize(0.5f);
			explainScrollTxt._text2.SetCharacterSize(0.5f);
			
			nameSpText.maxWidth = 9.5f;
		}
		
		Util_Language.instance.Set_spriteText(nameGameObj, CM_TEXT.ITEM, shopItem.ShopItemDB.NameKey);
		
		// An empty ExplainKey blanks both explain lines instead of looking up a text.
		if (shopItem.ShopItemDB.ExplainKey == string.Empty)
		{
			explainScrollTxt._text.Text = string.Empty;
			explainScrollTxt._text2.Text = string.Empty;
		}
		else
		{
			Util_Language.instance.Set_spriteText(explainScrollTxt._text.gameObject, CM_TEXT.ITEM, shopItem.ShopItemDB.ExplainKey);
			Util_Language.instance.Set_spriteText(explainScrollTxt._text2.gameObject, CM_TEXT.ITEM, shopItem.ShopItemDB.ExplainKey);
		}
		
		if (isPosTuning == true)
		{
			// This must follow Set_spriteText, because the line count depends on the text just
			// set. A wrapped name in the tuned languages gets tighter spacing and a slightly
			// smaller size.
			if (nameSpText.GetDisplayLineCount() > 1)
			{
				nameSpText.lineSpacing = 0.85f;
				nameSpText.SetCharacterSize(0.95f);
			}
		}
		
		// Runs last, once both explain texts hold their final content.
		explainScrollTxt.UpdateToScroll();
	}

	/// <summary>
	/// An empty ExplainKey shows MAINSTAT_EMPTY for every item type. Otherwise the icon comes from
	/// the row's stat code, stat index or stat values, depending on the item type. Any type or code
	/// not matched shows MAINSTAT_NONE.
	/// </summary>
	protected void InitItemAddStat(IUIListObject listContaine)
	{
		GameObject addStatGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemAddStat");
		UIStateToggleBtn addStatTBtn = addStatGameObj.GetComponent<UIStateToggleBtn>();
		
		ShopItem shopItem = (ShopItem) listContaine.Data;
		
		if (shopItem.ShopItemDB.ExplainKey == string.Empty)
		{
			addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_EMPTY);
			return;
		}
		
		switch (shopItem.NWItemType)
		{
			case ENWItemType.ConsumeItem:
			{
				ShopItemRow_Consume rowData = (ShopItemRow_Consume) shopItem.ShopItemDB;
				
				switch (rowData.Add_target_type)
				{
					case "STR":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_1);
					break;
					
					case "BAL":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_2);
					break;
					
					case "AGI":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_3);
					break;
					
					case "ACC":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_4);
					break;
					
					case "FLX":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_5);
					break;
					
					case "MND":
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_6);
					break;
					
					default:
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_NONE);
					break;
				}
				
				break;
			}

			case ENWItemType.StatItem:
			{
				ShopItemRow_Stat rowData = (ShopItemRow_Stat) shopItem.ShopItemDB;
				
				int statIndex = Util_Network.Get_MainStatIndex(rowData.Add_stat_type);
				
				if (statIndex >= 0)
				{
					// For example, a statIndex of 2 gives the state two past MAINSTAT_1; a
					// negative index falls through to MAINSTAT_NONE.
					BASE_STATE state = (BASE_STATE)(((int)BASE_STATE.MAINSTAT_1) + statIndex);
					addStatTBtn.SetToggleState((int)state);
				}
				else
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_NONE);
				}
				
				break;
			}
				
			case ENWItemType.WearItem:
			{
				ShopItemRow_Wear rowData = (ShopItemRow_Wear) shopItem.ShopItemDB;
				
				// Only the first positive stat in the order Str, Bal, Agi, Acc, Flx, Mnd is shown.
				// For example, Bal 3 with Agi 5 shows MAINSTAT_2.
				if (rowData.Str > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_1);
				}
				else if (rowData.Bal > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_2);
				}
				else if (rowData.Agi > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_3);
				}
				else if (rowData.Acc > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_4);
				}
				else if (rowData.Flx > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_5);
				}
				else if (rowData.Mnd > 0)
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_6);
				}
				else
				{
					addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_NONE);
				}
				break;
			}
			
			default:
				addStatTBtn.SetToggleState((int)BASE_STATE.MAINSTAT_NONE);
			break;
		}
	}

	protected void InitItemMoney(IUIListObject listContaine)
	{
		// Locker rows carry no price.
		if (_panelType == EPanelScrollListType.LockerItem)
		{
			return;
		}
		
		ShopItem shopItem = (ShopItem) listContaine.Data;
		
		GameObject moneyIconGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemMoneyIcon");
		
		UIStateToggleBtn moneyIconTBtn = moneyIconGameObj.GetComponent<UIStateToggleBtn>();
		
		GameObject moneyTextGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemMoneyText");
		SpriteText moneyTextGame = moneyTextGameObj.GetComponent<SpriteText>();
		
		float windowWidthUnit = 0.4f;
		
		switch (shopItem.CurrencyType)
		{
			case ECurrencyType.WWW:
			moneyIconTBtn.SetToggleState((int)BASE_STATE.MONEY_COIN);
			// The (int) cast truncates, so 120.7 shows as "120".
			moneyTextGame.Text = string.Format("{0}", (int)shopItem.PriceOrg);
			break;
			
			case ECurrencyType.USD:
			moneyIconTBtn.SetToggleState((int)BASE_STATE.MONEY_USD);
			// Up to two decimals with trailing zeros dropped: 4.99 shows "4.99" and 5.0 shows "5".
			moneyTextGame.Text = string.Format("{0:0.##}", shopItem.PriceOrg);
			break;
			
			case ECurrencyType.CHY:
			moneyIconTBtn.SetToggleState((int)BASE_STATE.MONEY_RMB);
			moneyTextGame.Text = string.Format("{0}", (int)shopItem.PriceOrg);
			break;

			case ECurrencyType.KRW:
			moneyIconTBtn.SetToggleState((int)BASE_STATE.MONEY_KRW);
			moneyTextGame.Text = string.Format("{0}", (int)shopItem.PriceOrg);
			// KRW widens the icon slot from 0.4 to 0.5.
			windowWidthUnit = 0.5f;
			break;
			
			default:
			moneyIconTBtn.SetToggleState((int)BASE_STATE.MONEY_USD);
			moneyTextGame.Text = "0";
			break;
		}
		
		
		float windowWidth = 7.0f + 0.1f;
		
		// Centres the icon and text pair to the left of 7.1. Traced with a text width of 2, scale
		// 1 and unit 0.4: 7.1 - (2 + 0.4) * 0.5 gives 5.9 for the text, and the icon goes at 5.9 -
		// 0.2 = 5.7.
		float positionX = windowWidth - ((moneyTextGame.TotalWidth * moneyTextGame.gameObject.transform.localScale.x) + windowWidthUnit) * 0.5f;
		
		
		moneyIconTBtn.gameObject.transform.localPosition = new Vector3(positionX - (windowWidthUnit * 0.5f), moneyIconTBtn.gameObject.transform.localPosition.y, moneyIconTBtn.gameObject.transform.localPosition.z);
		
		
		moneyTextGame.gameObject.transform.localPosition = new Vector3(positionX, moneyTextGame.gameObject.transform.localPosition.y, moneyTextGame.gameObject.transform.localPosition.z);
	}

	protected void InitItemAccumulated(IUIListObject listContaine, int accumulated)
	{
		GameObject accumulatedGameObj = CommonMisc.GetGameObject(listContaine.gameObject, "ItemAccumulated");
		
		// A container without this child logs an error and leaves the row without a count.
		if (accumulatedGameObj == null)
		{
			Debug.LogError("InitItemAccumulated - ERROR - ItemAccumulated");
			return;
		}
		
		GameObject accumulatedActorGameObj = CommonMisc.GetGameObject(accumulatedGameObj, "ItemAccumulatedBg");
		GameObject accumulatedTextActorGameObj = CommonMisc.GetGameObject(accumulatedGameObj, "ItemAccumulatedText");
		
		// Counts of 0 or 1 show no badge. From 2 up, the badge and text are moved forward in z
		// (text in front of background) and the number is printed.
		if (accumulated > 1)
		{
			Vector3 vec = accumulatedActorGameObj.transform.localPosition;
			vec.z = -0.5f;
			accumulatedActorGameObj.transform.localPosition = vec;
			
			vec = accumulatedTextActorGameObj.transform.localPosition;
			vec.z = -1.0f;
			accumulatedTextActorGameObj.transform.localPosition = vec;
			
			SpriteText acSpText = accumulatedTextActorGameObj.GetComponent<SpriteText>();
			acSpText.Text = string.Format("{0}", accumulated);
		}
		else
		{
			// Hidden by turning off both renderers, and also pushed back to z 5.
			accumulatedActorGameObj.renderer.enabled = false;
			accumulatedTextActorGameObj.renderer.enabled = false;
			
			Vector3 vec = accumulatedActorGameObj.transform.localPosition;
			vec.z = 5.0f;
			accumulatedActorGameObj.transform.localPosition = vec;
			
			vec = accumulatedTextActorGameObj.transform.localPosition;
			vec.z = 5.0f;
			accumulatedTextActorGameObj.transform.localPosition = vec;
		}
	}
	#endregion
}
