/*
 * Loads the shop catalog from Resources tables into ShopItem objects, sorts them into per-panel
 * lists and indexes them by item key id. Each item's owned count (MemberItemAccumulated), together
 * with what each of three character slots wears, is saved to and loaded from an encrypted binary
 * file. Purchases go either to an in-game star payment or to a market-specific in-app purchase
 * component, then pass through PurchaseSuccessfulPopup and ClosePurchaseSuccessfulPopup. Wear
 * changes update slot state, summed stats, character mesh indices and the visible model. Install
 * must run once before any lookup, because every other method reads the maps it fills.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using PelveTor;

public class ShopItemMgmt
{
	#region [ Var UI-Panel ItemTpe Manage ]
		// [UI][Panel][Tab -> Item] -------------------------
		protected Dictionary<EItemPanelType, List<ShopItem>> _panelShopItemMap;
	#endregion

	#region [ Var All items ]
		// [ItemKeyID][ShopItem] ----------------------------
		protected Dictionary<int, ShopItem> _keyItemMap;
	#endregion
		
	#region [ Var Member Item ]
		// slot
		protected SlotWearMemberItem[]			_slotWearMemberItem;
		// Wear item stat
		protected CommonVariables.ShopItemRow_Wear[] _equipWearItem_StatInfos;
		// Req Item - Consume
		protected ShopItem[]					_memberConsumeItems;
		// Basic Wear Item
		protected List<ShopItem>				_basicWearItemList;		
	#endregion

	#region [ Var etc ]
		/// <summary>
		/// Key ids that IsNonConsumableItem and IsProductIdNonConsumableItem treat as
		/// non-consumable. Both scan the array linearly.
		/// </summary>
		protected readonly	int[]	_nonConsumableItemIDs;
		/// <summary>
		/// Set to true by the constructor and by every SaveMemberItem. It can only go false through
		/// the public setter.
		/// </summary>
		protected bool				_isRefreshUILocker;
		protected bool				_isInstall;
		/// <summary>
		/// -1 means no pending new character. ClosePurchaseSuccessfulPopup compares against -1 to
		/// decide whether to leave the shop scene.
		/// </summary>
		protected int				_newCharacterSlotIndex;
		/// <summary>
		/// The item being applied, held from PurchaseSuccessfulPopup until
		/// ClosePurchaseSuccessfulPopup reads and clears it.
		/// </summary>
		protected ShopItem			_paymentApplyItem;

		// [ IAP ]
		protected OlympicsIAPIOS		_iapIOS;
		protected OlympicsIAPAndroid	_iapANDROID;
		protected OlympicsIAPChina		_iapCHINA;
	#endregion
				
	#region [ Constructor ] --------------------------
		/// <summary>
		/// Protected, so outside code gets the single instance through Instance.
		/// </summary>
		protected ShopItemMgmt() 
		{		
			_nonConsumableItemIDs = new int[]{ 600, 601, 602, 612 };
			_isRefreshUILocker = true;
			_newCharacterSlotIndex = -1;
		
			_panelShopItemMap = new Dictionary<EItemPanelType, List<ShopItem>>();
			// The loop steps through enum values by ++, so it relies on the panel types between
			// VCash and Max being contiguous.
			for ( EItemPanelType e = EItemPanelType.VCash ; e < EItemPanelType.Max ; ++e ) {
				_panelShopItemMap[e] = new List<ShopItem>();
			}	

			_keyItemMap = new Dictionary<int, ShopItem>();
	
			// Three slots are created here. The loops elsewhere bound themselves by
			// ENWItemSlotLimit.Acc_Slot_Count when indexing these arrays.
			_slotWearMemberItem = new SlotWearMemberItem[3];
			_equipWearItem_StatInfos = new CommonVariables.ShopItemRow_Wear[3];
			for ( int i = 0 ; i < 3 ; ++i ) {
				_slotWearMemberItem[i] = new SlotWearMemberItem();
				_equipWearItem_StatInfos[i] = new CommonVariables.ShopItemRow_Wear();
			}

			// Length STATE_MAX, so every BASE_STATE below STATE_MAX is a valid index.
			_memberConsumeItems = new ShopItem[(int)BASE_STATE.STATE_MAX];
			_basicWearItemList = new List<ShopItem>();
		}
		
		/// <summary>
		/// Install passes one of the two TSTORE_ ids to TStoreController.Init, choosing by whether
		/// purchase_type is "FREE".
		/// </summary>
		public static string TSTORE_FREE_APPID {
		    get {
		        return "YOUR_TSTORE_FREE_APP_ID";            
		    }        
		}
		
		public static string TSTORE_PREMIUM_APPID {
		    get {
		        return "YOUR_TSTORE_PREMIUM_APP_ID";            
		    }        
		}
		
		/// <summary>
		/// Not read anywhere in this class.
		/// </summary>
		public static string MOP_FREE_APPID {
		    get {
		        return "YOUR_MOP_FREE_APP_ID";            
		    }        
		}
		
		public static string MOP_PREMIUM_APPID {
		    get {
		        return "YOUR_MOP_PREMIUM_APP_ID";            
		    }        
		}
				
		/// <summary>
		/// Lazily created on the first read of Instance and then reused. There is no locking.
		/// </summary>
		static ShopItemMgmt s_instance = null;
		public static ShopItemMgmt Instance
		{
			get
			{
				if ( s_instance == null ) {
					s_instance = new ShopItemMgmt();
				}
				return s_instance;
			}
		}
		public ShopItem[] MemberConsumeItems { get { return _memberConsumeItems; } }
		public bool IsInstall { get { return _isInstall; } }
		/// <summary>
		/// SaveMemberItem sets this to true. UI code clears it through this setter.
		/// </summary>
		public bool IsRefreshUILocker { get { return _isRefreshUILocker; } set { _isRefreshUILocker = value; } }
		public int NewCharacterSlotIndex { get { return _newCharacterSlotIndex; } set { _newCharacterSlotIndex = value; } }
		public OlympicsIAPIOS IAP_IOS {get { return _iapIOS; }}
		public OlympicsIAPAndroid IAP_ANDROID {get { return _iapANDROID; }}
	#endregion

	#region [ interface Call Function ]
		/// <summary>
		/// Order matters. The tables load first so that _keyItemMap holds every key. LoadMemberItem
		/// then assigns saved counts by key. UpdateMemberConsumeItem then picks consume items from
		/// those counts. Last, the IAP component is bound. Returns false as soon as a table fails
		/// to open.
		/// </summary>
		public bool Install()
		{
			// A repeated call logs, returns true and does not reload. Loading again would call
			// _keyItemMap.Add with keys already present, which throws.
			if ( _isInstall ) {
				Debug.LogError("ShopItemMgmt - Install() - ERROR - <Install overlap>");
				return true;
			}

			// IAP List Localize 
			string filePath = string.Empty;
			// The folder prefix depends on purchase_type. For example, "FREE" on market "GOOGLE"
			// loading the stamina table gives "telrevio_file/Shop/shop_goo_stamina". Any other
			// purchase type gives "telrevio_file/Shop_Pre/pre_shop_goo_stamina".
			if ( GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE") ) {
				filePath = "telrevio_file/Shop/shop_";
			}
			else {
				filePath = "telrevio_file/Shop_Pre/pre_shop_";
			}		

			// Adds the market suffix. An unrecognised market type gets the same "ios_" suffix as
			// APPLE.
			switch (Util_Setting.Get_Maket_type ())
			{
			case "APPLE":
				filePath += "ios_";
				break;
			case "GOOGLE":
				filePath += "goo_";
				break;
			case "GOOGLE_KOR":
				filePath += "gook_";
				break;
			case "TSTORE" :
				filePath += "tst_";
				break;
			case "CHINAMOBILE" :
				filePath += "chn_";
				break;
			default:
				filePath += "ios_";
				break;
			}

			// In syc with CommonVariables.ENUM_FILETYPE.
			for ( CommonVariables.ENUM_FILETYPE e = CommonVariables.ENUM_FILETYPE.EFT_SHOP_VCASH ; e <= CommonVariables.ENUM_FILETYPE.EFT_SHOP_WEAR ; ++e )
			{
				TextAsset textAsset = null;
				string filePathName = string.Empty;
				switch ( e ) {

					// Panel - VCash
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_VCASH:
				{
					filePathName = filePath;
					filePathName += "vcash";

					// Resources.Load takes the path without an extension. The TextAsset's raw
					// bytes go to the table parser.
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
				
					using ( CXLSX_ShopItemRow_VCash xlsShopItem = new CXLSX_ShopItemRow_VCash() )
					{
						// Each parser is disposed by its using block once its rows have been
						// turned into ShopItems.
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						// The VCash, Stamina and Character tables each fill the panel list that
						// their shop tab maps to in GetPanelShopItemList.
						AddPanelTabItem(xlsShopItem, UIMenuShop.EShopPanelTabBtn.PanelTabStar, ENWItemType.VCashItem, EItemPanelType.VCash);
					}
					break;
				}
					// Panel - Stamina
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAMINA:
				{
					filePathName = filePath;
					filePathName += "stamina";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
					
					using ( CXLSX_ShopItemRow_Stamina xlsShopItem = new CXLSX_ShopItemRow_Stamina() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						AddPanelTabItem(xlsShopItem, UIMenuShop.EShopPanelTabBtn.PanelTabStamina, ENWItemType.StaminaItem, EItemPanelType.Stamina);
					}
					break;
				}
					// Panel - Character
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_CHARACTER:
				{
					filePathName = filePath;
					filePathName += "character";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));

					using ( CXLSX_ShopItemRow_Character xlsShopItem = new CXLSX_ShopItemRow_Character() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						AddPanelTabItem(xlsShopItem, UIMenuShop.EShopPanelTabBtn.PanelTabCharacter, ENWItemType.CharacterItem, EItemPanelType.Character);
					}
					break;
				}
					// ItemSubPane - Consume
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_CONSUME:
				{
					filePathName = filePath;
					filePathName += "consume";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
					
					using ( CXLSX_ShopItemRow_Consume xlsShopItem = new CXLSX_ShopItemRow_Consume() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						// The Consume, Stat and GameOpen tables all go to the Special panel, plus
						// Hot for rows marked as recommended.
						AddItemSubPaneItemSpecial(xlsShopItem, ENWItemType.ConsumeItem);
					}
					break;
				}		

					// ItemSubPane - Stat
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_STAT:
				{
					filePathName = filePath;
					filePathName += "stat";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
					
					using ( CXLSX_ShopItemRow_Stat xlsShopItem = new CXLSX_ShopItemRow_Stat() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						AddItemSubPaneItemSpecial(xlsShopItem, ENWItemType.StatItem);
					}
					break;
				}	
					// ItemSubPane - GameOpen
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_GAMEOPEN:
				{
					filePathName = filePath;
					filePathName += "gameopen";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
					
					using ( CXLSX_ShopItemRow_GameOpen xlsShopItem = new CXLSX_ShopItemRow_GameOpen() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						AddItemSubPaneItemSpecial(xlsShopItem, ENWItemType.GameOpenItem);
					}
					break;
				}				

					// ItemSubPane - Wear
				case CommonVariables.ENUM_FILETYPE.EFT_SHOP_WEAR:
				{
					filePathName = filePath;
					filePathName += "wear";
					
					textAsset = (TextAsset)Resources.Load(filePathName, typeof(TextAsset));
	
					using ( CXLSX_ShopItemRow_Wear xlsShopItem = new CXLSX_ShopItemRow_Wear() )
					{
						if ( !xlsShopItem.Open_TELREVIOFile(textAsset.bytes) ) {
							return false;
						}

						// Wear rows are split across the game-group panels by AddItemSubPaneItem,
						// which also builds _basicWearItemList.
						AddItemSubPaneItem(xlsShopItem, ENWItemType.WearItem);
					}
					break;
				}
				}
			}			
			
			// Sorting happens only after every table is loaded. The Hot list gathers rows from
			// several tables, so sorting it earlier would leave later additions out of order.
			ShopItemSorted shopItemSorted = new ShopItemSorted(); 
			for ( EItemPanelType e = EItemPanelType.VCash ; e < EItemPanelType.Max ; ++e )
			{
				_panelShopItemMap[e].Sort(shopItemSorted);
			}
			shopItemSorted = null;


			// MemberItem
			LoadMemberItem();
			// Runs even when nothing was loaded, so _memberConsumeItems always reflects the
			// current counts after Install.
			UpdateMemberConsumeItem();


			// IAP
			switch (Util_Setting.Get_Maket_type ())
			{
			case "APPLE":
				_iapIOS = GameObject.Find("OlympicsIAPIOS").GetComponent<OlympicsIAPIOS>();
				break;
			case "GOOGLE":
				_iapANDROID = GameObject.Find("OlympicsIAPAndroid").GetComponent<OlympicsIAPAndroid>();
				break;
			case "GOOGLE_KOR":
				_iapANDROID = GameObject.Find("OlympicsIAPAndroid").GetComponent<OlympicsIAPAndroid>();
				// GOOGLE_KOR uses the same Android component but also calls LoadDisconnectedMopIAP
				// during install.
				_iapANDROID.LoadDisconnectedMopIAP();
				break;
			// TSTORE keeps no component reference. It initialises the static TStoreController with
			// an app id chosen by purchase_type and a server address chosen by
			// Util_Setting.Get_PPServer().
			case "TSTORE" :
				string tStoreAppId;
			    if ( GameSaveLoad.instance.Get_Data().purchase_type.Equals("FREE") ) {
					tStoreAppId = TSTORE_FREE_APPID;                      
			    }
			    else {
					tStoreAppId = TSTORE_PREMIUM_APPID;                 
			    }

				string paymentIP;
				if ( Util_Setting.Get_PPServer() == ApiServer.QA )
				{
				    paymentIP = "203.0.113.10";
				}
				else
				{
				    paymentIP = "203.0.113.11";
				}
				    
				TStoreController.Init("OlympicsIAPTStore", tStoreAppId, paymentIP, 4411 );
				break;
			case "CHINAMOBILE" :
				_iapCHINA = GameObject.Find("OlympicsIAPChina").GetComponent<OlympicsIAPChina>();
				break;
			}
			
			// Set only after every table, the member data and the IAP binding have gone through.
			_isInstall = true;
			return true;	
		}

		public bool IsNonConsumableItem(int itemKeyID)
		{
			for( int i = 0, iCount = _nonConsumableItemIDs.Length ; i < iCount ; ++i )
			{
				if ( _nonConsumableItemIDs[i] == itemKeyID ) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Matches a market product id against the Inapp_id of each non-consumable item, then
		/// reports that item's key id. When nothing matches, itemKeyID stays 0. GetShopItem logs an
		/// error for any listed id that is not in the catalog.
		/// </summary>
		public bool IsProductIdNonConsumableItem(string productId, out int itemKeyID)
		{
			itemKeyID = 0;
			for( int i = 0, iCount = _nonConsumableItemIDs.Length ; i < iCount ; ++i )
			{
				ShopItem shopItem = GetShopItem(_nonConsumableItemIDs[i]);
				if ( shopItem != null && shopItem.ShopItemDB.Inapp_id.Equals(productId) ) {
					itemKeyID = shopItem.ShopItemDB.Item_key_id;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when the player already owns the listed item. Keys 600 to 602 check whether the
		/// matching game slot type is open, and 612 asks Util.Check_ChrSlotBuy(2). Keys outside
		/// _nonConsumableItemIDs return false without any check.
		/// </summary>
		public bool IsPurchaseNonConsumableItem(int itemKeyID)
		{
			if ( IsNonConsumableItem(itemKeyID) )
			{
				switch ( itemKeyID )
				{
				case 600:
					return ( Util.Check_GameOpen(GAMESLOT_TYPE.REGIONAL) );
				case 601:
					return ( Util.Check_GameOpen(GAMESLOT_TYPE.NATIONAL) );
				case 602:
					return ( Util.Check_GameOpen(GAMESLOT_TYPE.OLYMPIC) );

				case 612:
					return ( Util.Check_ChrSlotBuy(2) );
				case 1242:
					ShopItem shopItem = GetShopItem(itemKeyID);
					if ( shopItem != null && shopItem.MemberItemAccumulated > 0 ) {
						return true;
					}
					break;
				}
			}
			return false;
		}
	#endregion

	#region [ public function ] ------------------------------
		/// <summary>
		/// Maps the three shop tabs to their panels. Any other tab logs and returns null, so
		/// callers must handle null.
		/// </summary>
		public List<ShopItem> GetPanelShopItemList(UIMenuShop.EShopPanelTabBtn shopPanelTabType)
		{
			EItemPanelType itemPanelType = EItemPanelType.None;
			switch ( shopPanelTabType )
			{
				case UIMenuShop.EShopPanelTabBtn.PanelTabStar:
				{
					itemPanelType = EItemPanelType.VCash;
					break;
				}
				case UIMenuShop.EShopPanelTabBtn.PanelTabStamina:
				{
					itemPanelType = EItemPanelType.Stamina;
					break;
				}
				case UIMenuShop.EShopPanelTabBtn.PanelTabCharacter:
				{
					itemPanelType = EItemPanelType.Character;
					break;
				}
				default:
				{
					Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - shopPanelTabType : " + shopPanelTabType);
					return null;
				}
			}

			return _panelShopItemMap[itemPanelType];
		}

		/// <summary>
		/// Uses GetPanelShopItemPanelType for the mapping. An unmapped button yields None, which
		/// logs and returns null.
		/// </summary>
		public List<ShopItem> GetPanelShopItemList(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
		{
			EItemPanelType itemPanelType = GetPanelShopItemPanelType(itemSubPaneType);
			if ( itemPanelType == EItemPanelType.None ) {
				Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - itemSubPaneType : " + itemSubPaneType);
				return null;
			}
			return _panelShopItemMap[itemPanelType];
		}

		/// <summary>
		/// Accepts only values strictly between None and Max, the range the constructor filled.
		/// Anything else returns null.
		/// </summary>
		public List<ShopItem> GetPanelShopItemList(EItemPanelType itemPanelType)
		{
			if ( itemPanelType <= EItemPanelType.None || itemPanelType >= EItemPanelType.Max ) {
				Debug.LogError("ShopItemMgmt - GetPanelShopItemList() - ERROR - ItemPanelType : " + itemPanelType);
				return null;
			}
			return _panelShopItemMap[itemPanelType];
		}

		/// <summary>
		/// Fixed mapping of buttons to panels: ItemListBtn00 to Hot, 01 to Begin_Game_group, 02 to
		/// Swimming, 03 to Shooting, 04 to Canoe, 05 to Archery, 06 to Max_Game_group, 07 to Makeup
		/// and 08 to Special. Any other button logs and returns None.
		/// </summary>
		public EItemPanelType GetPanelShopItemPanelType(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
		{
			EItemPanelType itemPanelType = EItemPanelType.None;
			switch ( itemSubPaneType )
			{
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn00:
		    	{
					itemPanelType = EItemPanelType.Hot;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn01:
		    	{
					itemPanelType = EItemPanelType.Begin_Game_group;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn02:
				{
					itemPanelType = EItemPanelType.Swimming;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn03:
				{
					itemPanelType = EItemPanelType.Shooting;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn04:
				{
					itemPanelType = EItemPanelType.Canoe;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn05:
				{
					itemPanelType = EItemPanelType.Archery;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn06:
				{
					itemPanelType = EItemPanelType.Max_Game_group;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn07:
				{
					itemPanelType = EItemPanelType.Makeup;
					break;
				}
				case UICommonShopLocker.EItemListChangeBtn.ItemListBtn08:
				{
					itemPanelType = EItemPanelType.Special;
					break;
				}
				default:
				{
					Debug.LogError("ShopItemMgmt - GetPanelShopItemPanelType() - ERROR - EItemListChangeBtn : " + itemSubPaneType);
					break;
				}
			}
			return itemPanelType;
		}

		public ShopItem GetShopItem(int keyID)
		{		
			// A missing key logs and returns null rather than throwing, so every caller checks for
			// null.
			if ( !_keyItemMap.ContainsKey(keyID) )
			{
				Debug.LogError("ShopItemMgmt - GetItemKeyID() - [ ERROR ] - keyID : " + keyID);
				return null;
			}
			return _keyItemMap[keyID];
		}

		public bool PurchaseSuccessfulPopup(ShopItem shopItem)
		{
			// The single-argument form always shows the notice popup before applying the item.
			return PurchaseSuccessfulPopup(shopItem, true);
		}
		
		/// <summary>
		/// Checks run in order: a null item, then a character item when no slot is free
		/// (Get_EmptySlotIndex below 0), then Util.Item_PaymentApply. Any failure returns false
		/// before _paymentApplyItem is set. A failed apply also opens notice "4040".
		/// </summary>
		public bool PurchaseSuccessfulPopup(ShopItem shopItem, bool isNoticePopup)
		{
			if ( shopItem == null ) {				
				Debug.LogError("ShopItemMgmt - PurchaseSuccessfulPopup() - shopItem  NULL");
				return false;
			}
			if ( shopItem.NWItemType ==  ENWItemType.CharacterItem && Util.Get_EmptySlotIndex() < 0 ) {				
				Debug.LogError("ShopItemMgmt - PurchaseSuccessfulPopup() - CharacterItem - Empty Slot ERROR");
				return false;
			}
			
			if ( !Util.Item_PaymentApply(shopItem.ShopItemDB.Item_key_id) )
			{
				PopupMgmt.Instance.OpenNoticePopup("4040");
				return false;
			}

			// Only star-priced (WWW) items are logged to the server, and only when auto-login is
			// on. The key id goes as a decimal string and the price as a long. For example, key
			// 1001 priced 50.0 sends ("1001", 50).
			if ( shopItem.CurrencyType == ECurrencyType.WWW && Data_NetWork.instance.netmgmt.Check_AutoLogin() )
			{
				string item_key_id = string.Format("{0}", shopItem.ShopItemDB.Item_key_id);
				long coin_amount = (long)shopItem.PriceOrg;
				Data_NetWork.instance.netmgmt.Request_StarCoin_Log_ADD(item_key_id, coin_amount);
			}

			// The item is stored before either branch. With a popup, ClosePurchaseSuccessfulPopup
			// runs later as the popup's finish delegate. Without one, it runs at once.
			_paymentApplyItem = shopItem;			
			if ( isNoticePopup )
			{
				PopupMgmt.Instance.SetFinishDelegate(ClosePurchaseSuccessfulPopup);
				PopupMgmt.Instance.OpenNoticePopup("4039");
			}
			else
			{
				ClosePurchaseSuccessfulPopup( );
			}
			return true;
		}

		/// <summary>
		/// Runs after the purchase notice closes, or directly.
		/// </summary>
		public void ClosePurchaseSuccessfulPopup()
		{
			// The finish delegate is cleared first, so later popups do not call this method again.
			PopupMgmt.Instance.SetFinishDelegate(null);

			if ( _paymentApplyItem != null )
			{
				// A bought character that has been given a slot index reloads the "menu_main"
				// scene and skips the shop refresh.
				if ( _paymentApplyItem.NWItemType == ENWItemType.CharacterItem && _newCharacterSlotIndex != -1 ) {
					_paymentApplyItem = null;
					Util.Set_LoadLevel("menu_main");
					return;
				}

				// For other items, the shop's stat panel is refreshed only when the shop UI
				// exists.
				if ( UIMenuShop.Instance != null )
				{
					UIMenuShop.Instance.UIStatInfo.ClearAbilityStats();

					// Show item preview or equip wear item.
					UIMenuShop.Instance.UIStatInfo.RefreshItemStatInfo(true);
				}
			}
			_paymentApplyItem = null;
		}

		public bool PaymentVaProduct(int ItemKeyID)
		{
			// An unknown key id returns false, and GetShopItem logs it.
			ShopItem shopItem = GetShopItem(ItemKeyID);
			if ( shopItem == null ) {
				return false;
			}
			return PaymentVaProduct(shopItem);;
		}

		public bool PaymentVaProduct(ShopItem shopItem)
		{
			// Star-priced (WWW) items are paid at once from the saved star balance. Every other
			// currency goes to the market purchase flow. shopItem must not be null here, because
			// CurrencyType is read before either helper's null check.
			if ( shopItem.CurrencyType == ECurrencyType.WWW ) {
				return WWWPaymentVaProduct(shopItem);
			}
			return USDPaymentVaProduct(shopItem);
		}

		protected bool WWWPaymentVaProduct(ShopItem shopItem)
		{
			if ( shopItem == null ) {
				Debug.LogError("ShopItemMgmt - WWWPaymentVaProduct() - [ ERROR ] - shopItem == null");
				return false;
			}
			// The balance is checked against the price truncated to int. For example, star 50 and
			// PriceOrg 80.0 opens notice "4001" and returns false without deducting.
			if ( GameSaveLoad.instance.Get_Data().star < (int)shopItem.PriceOrg ) {
				PopupMgmt.Instance.OpenNoticePopup("4001");
				return false;
			}
			
			// Util.Use_Star deducts the price. The star display is refreshed only after that
			// succeeds. The item is then applied with the notice popup.
			if ( !Util.Use_Star((int)shopItem.PriceOrg, true) ) {
				Debug.LogError("ShopItemMgmt - WWWPaymentVaProduct() - [ Util.Use_Star - ERROR ]");
				PopupMgmt.Instance.OpenNoticePopup("4001");
				return false;
			}
			// Update star
			ObjectTools.Use_GameObj_Method("menu_cmd", "Update_Star");
			return PurchaseSuccessfulPopup(shopItem);
		}

		/// <summary>
		/// Only starts a market purchase. The true it returns means the request was sent or a login
		/// notice was shown, not that payment completed.
		/// </summary>
		protected bool USDPaymentVaProduct(ShopItem shopItem)
		{
			if ( shopItem == null ) {
				Debug.LogError("ShopItemMgmt - USDPaymentVaProduct() - [ ERROR ] - shopItem == null");
				return false;
			}
			
			switch (Util_Setting.Get_Maket_type ()) {
			// GOOGLE purchases by Inapp_id. GOOGLE_KOR purchases by PP_id and requires auto-login,
			// otherwise it shows notice "4005".
			case "GOOGLE":
				_iapANDROID.purchaseIAP(shopItem.ShopItemDB.Inapp_id, shopItem.ShopItemDB.Item_key_id);
				break;
			case "GOOGLE_KOR":
				if (Data_NetWork.instance.netmgmt.Check_AutoLogin ()) {
					_iapANDROID.MopPurchaseIAP(shopItem.ShopItemDB.PP_id, shopItem.ShopItemDB.Item_key_id);
				} else {
					PopupMgmt.Instance.OpenNoticePopup("4005");
				}
				break;
			case "TSTORE" :
				if ( Data_NetWork.instance.netmgmt.Check_AutoLogin() ) {					
					// The TSTORE payload is a query string made of the network member id, a fixed
					// app id of 216, the new transaction id, a product type and the PP_id. For
					// example, a VCashItem with PP_id 30 gives productType=vcash&productId=30,
					// while other item types send productType=app.
					string transactionID = PPPlugController.getGeneratedTransactionID();
					string ppProductId = string.Format("{0}", shopItem.ShopItemDB.PP_id );
					
					string productType = "app";
					if(shopItem.NWItemType == ENWItemType.VCashItem) {
						productType = "vcash";
					}
					string developerPayload =  string.Format( "memberId={0}&appId={1}&tid={2}&productType={3}&productId={4}", Data_NetWork.instance.pp_id, 216, transactionID, productType, ppProductId);
					
					TStoreController.purchaseIAP(shopItem.ShopItemDB.Inapp_id, shopItem.ShopItemDB.Item_key_id, ppProductId, transactionID, developerPayload);
				}
				else {
					PopupMgmt.Instance.OpenNoticePopup("4005");
				}
				break;
			case "CHINAMOBILE" :
				if ( Data_NetWork.instance.netmgmt.Check_AutoLogin() ) {					
					_iapCHINA.purchaseIAP(shopItem.ShopItemDB.Inapp_id, shopItem.ShopItemDB.Item_key_id);
				}
				else {
					PopupMgmt.Instance.OpenNoticePopup("4005");
				}
				break;
			}
			return true;
		}

		// Create character
		public bool PushMemberItem_AddCharacter(int slotIndex, int hairItemKeyID, int faceItemKeyID, int makeUpItemKeyID, BaseChar baseChar)
		{
			// New Character Create Slot 
			int giftItemKeyID = 0;
			// A gift consume item is granted only while slotCreateCount is 0 or less. Its key
			// comes from Util.Get_FirstItemIndex(baseChar._mainstet).
			if ( GameSaveLoad.instance.Get_Data().slotCreateCount <= 0 ) {
				giftItemKeyID = Util.Get_FirstItemIndex(baseChar._mainstet);
			}

			// After a successful creation that included a gift, Google markets also call
			// restoreTransactionsIAP.
			bool isRestore = PushMemberItem_AddCharacter(slotIndex, hairItemKeyID, faceItemKeyID, makeUpItemKeyID, giftItemKeyID, baseChar);
			if(isRestore) {
				if ( giftItemKeyID != 0 ) {				
					if (Util_Setting.Get_Maket_type().Equals("GOOGLE") || Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR"))
					{
						_iapANDROID.restoreTransactionsIAP();						
					}
				}
			}
			return isRestore;
		}

		// Create character
		protected bool PushMemberItem_AddCharacter(int slotIndex, int hairItemKeyID, int faceItemKeyID, int makeUpItemKeyID, int giftItemKeyID, BaseChar baseChar)
		{
			// The slot must be 0 to 2. Hair and face are required and must match their wear types.
			// Make-up is optional and checked only when its key is above 0.
			if ( slotIndex < 0 || slotIndex >= 3 ) {
				Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ slotIndex : " + slotIndex);
				return false;
			}
			
			ShopItem hair = GetShopItem(hairItemKeyID);
			if ( hair == null || hair.WearItemType != ENWItemWearType.HAIR ) {
				Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ hair Item KeyID : " + hairItemKeyID);
				return false;
			}
			ShopItem face = GetShopItem(faceItemKeyID);
			if ( face == null || face.WearItemType != ENWItemWearType.FACE ) {
				Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ face Item KeyID : " + faceItemKeyID);
				return false;
			}
			ShopItem makeUp = null;
			if ( makeUpItemKeyID > 0 ) {
				makeUp = GetShopItem(makeUpItemKeyID);
				if ( makeUp == null || makeUp.WearItemType != ENWItemWearType.MAKE_UP) {
					Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ makeUpItem Item KeyID : " + makeUpItemKeyID);
					return false;
				}
			}
			
			ShopItem giftItem = null;
			if ( giftItemKeyID > 0 ) {
				giftItem = GetShopItem(giftItemKeyID);
				// An invalid gift is logged and dropped, but character creation still goes ahead
				// without it.
				if ( giftItem == null || giftItem.NWItemType != ENWItemType.ConsumeItem ) {
					Debug.LogError("ShopItemMgmt - PushMemberItem_AddBasicCharacter() - ERROR - [ giftItem Item KeyID : " + giftItemKeyID);				
					giftItem = null;
					giftItemKeyID = 0;
				}
			}

			// Remove previous - RecentItem With Continuous duplicate item...
			foreach ( ShopItem shopItem in _basicWearItemList )
			{
				// Each basic wear item gains one owned unit, capped at Equip_Max, so the new
				// character owns what it starts wearing. A count already at Equip_Max stays
				// unchanged.
				if ( shopItem.MemberItemAccumulated < (int)ENWItemWearCntType.Equip_Max ) {
					shopItem.MemberItemAccumulated++;
				}
			}
			
			// The chosen hair, face and make-up get the same capped increment. An item that is
			// both a basic item and one of the chosen pieces receives both increments, each one
			// capped.
			hair.MemberItemAccumulated = Mathf.Min((int)ENWItemWearCntType.Equip_Max, (hair.MemberItemAccumulated + 1));
			face.MemberItemAccumulated = Mathf.Min((int)ENWItemWearCntType.Equip_Max, (face.MemberItemAccumulated + 1));
			if ( makeUp != null ) 
			{
				makeUp.MemberItemAccumulated = Mathf.Min((int)ENWItemWearCntType.Equip_Max, (makeUp.MemberItemAccumulated + 1));
			}

			// The slot is filled from the basic list plus the chosen hair, face and make-up.
			_slotWearMemberItem[slotIndex].SetBasicWearItemList(_basicWearItemList, hair, face, makeUp);

			if ( giftItem != null ) 
			{
				// The gift adds its shop quantity (GetShopAccumulated), and the consume picks are
				// rebuilt to include it.
				giftItem.MemberItemAccumulated += giftItem.GetShopAccumulated();
				UpdateMemberConsumeItem();
			}
			
			// Stats are rebuilt without a UI refresh, then the mesh indices are written to
			// baseChar. Save happens last, so the file holds the final counts.
			RefreshEquipWearItem_Stat(slotIndex, false);
			RefreshCharMeshIndex(_slotWearMemberItem[slotIndex], baseChar);	

			SaveMemberItem();
			return true;
		}
		
		// IAP Push 
		public bool PushMemberItem(int keyID)
		{
			ShopItem shopItem = GetShopItem(keyID);
			if ( shopItem == null ) {
				Debug.LogError("ShopItemMgmt - Push - MemberItem - ERROR - [ keyID : " + keyID);
				return false;
			}

			// A wear item gains one unit. A consume item gains its shop quantity: a count of 2
			// with GetShopAccumulated 5 becomes 7. Other item types are rejected without saving.
			if ( shopItem.NWItemType == ENWItemType.WearItem ) {
				shopItem.MemberItemAccumulated++;
			}
			else if ( shopItem.NWItemType == ENWItemType.ConsumeItem ) {
				shopItem.MemberItemAccumulated += shopItem.GetShopAccumulated();
			}
			else {
				Debug.LogError("ShopItemMgmt - Push - MemberItem - ItemType ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType );
				return false;
			}
			// Consume picks are rebuilt before saving, because a new consume item may replace the
			// current pick for its stat.
			UpdateMemberConsumeItem();	
			SaveMemberItem();
			return true;
		}

		// IAP Pop 
		public int PopMemberItem(int keyID)
		{
			// Returns the new count, or -1 for an unknown key, a wrong item type or a count
			// already at 0. For example, a count of 1 returns 0 and saves.
			ShopItem shopItem = GetShopItem(keyID);
			if ( shopItem == null ) {
				Debug.LogError("ShopItemMgmt - Pop - MemberItem - ERROR - [ keyID : " + keyID);
				return -1;
			}

			if ( shopItem.NWItemType == ENWItemType.WearItem || shopItem.NWItemType == ENWItemType.ConsumeItem ) {
				if ( shopItem.MemberItemAccumulated <= 0 ) {
					Debug.LogError("ShopItemMgmt - Pop - MemberItem - Accumulated ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType );
					return -1;
				}
				shopItem.MemberItemAccumulated = Mathf.Max(0, shopItem.MemberItemAccumulated - 1);
			}
			else {
				Debug.LogError("ShopItemMgmt - Pop - MemberItem - ItemType ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType );
				return -1;
			}

			UpdateMemberConsumeItem();
			SaveMemberItem();
			return shopItem.MemberItemAccumulated;
		}

		// Consume item
		public void UpdateMemberConsumeItem()
		{
			// All picks are cleared first, so a stat whose items have run out ends up null.
			for( int i = 0 ; i < _memberConsumeItems.Length ; ++i ) {
				_memberConsumeItems[i] = null;
			}

			// Only the Special panel is scanned, since consume items are loaded there.
			List<ShopItem> shopItemList = _panelShopItemMap[EItemPanelType.Special];
			foreach ( ShopItem shopItem in shopItemList )
			{
				if ( shopItem.NWItemType == ENWItemType.ConsumeItem && shopItem.MemberItemAccumulated > 0 )
				{
					// The cast holds because ConsumeItem rows come only from the consume table.
					CommonVariables.ShopItemRow_Consume shopConsume = (CommonVariables.ShopItemRow_Consume)shopItem.ShopItemDB;
					BASE_STATE baseState = BASE_STATE.STATE_MAX;
					// An unknown Add_target_type logs and skips the item, so it never takes a stat
					// entry.
					switch ( shopConsume.Add_target_type ) {
					case "LV":
						baseState = BASE_STATE.LV;
						break;
					case "STR":
						baseState = BASE_STATE.STR;
						break;
					case "BAL":
						baseState = BASE_STATE.BAL;
						break;
					case "AGI":
						baseState = BASE_STATE.AGI;
						break;
					case "ACC":
						baseState = BASE_STATE.ACC;
						break;
					case "FLX":
						baseState = BASE_STATE.FLX;
						break;
					case "MND":
						baseState = BASE_STATE.MND;
						break;
					default:
						Debug.LogError("ShopItemMgmt - UpdateMemberConsumeItem() - [ Add target type - ERROR - ] - keyID : " + shopItem.ShopItemDB.Item_key_id + " / targetType : " + shopConsume.Add_target_type);
						continue;
					}

					// Per stat, the item with the higher Add_exp_cnt wins. On a tie, the one with
					// the lower owned count wins. For example, STR items with exp 10 and 20 pick
					// 20. Two with exp 10 and counts 3 and 1 pick count 1.
					if ( _memberConsumeItems[(int)baseState] == null ) {
						_memberConsumeItems[(int)baseState] = shopItem;
					}
					else {
						CommonVariables.ShopItemRow_Consume equipItem = (CommonVariables.ShopItemRow_Consume)_memberConsumeItems[(int)baseState].ShopItemDB;
						if ( shopConsume.Add_exp_cnt > equipItem.Add_exp_cnt ) {
							_memberConsumeItems[(int)baseState] = shopItem;
						}
						else if ( shopConsume.Add_exp_cnt == equipItem.Add_exp_cnt && shopItem.MemberItemAccumulated < _memberConsumeItems[(int)baseState].MemberItemAccumulated ) {
							_memberConsumeItems[(int)baseState] = shopItem;
						}
					}
				}
			}
		}

		// Load
		public bool LoadMemberItem()
		{
			// File layout: two version ints, an entry count, then that many (key id, count) pairs,
			// then Acc_Slot_Count slot records. It returns false when the file is missing or the
			// version differs, and in the version case no saved values are applied.
			string filePath = Util.writeablePath;
			filePath += "/SaveMemberItem.dat";
			if ( !File.Exists(filePath) ) {
				return false;
			}
			bool isSave = false;
			// The whole file is decrypted into memory before reading.
			MemoryStream memStream = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(filePath);
			using ( BinaryReader reader = new BinaryReader(memStream) )
			{
				int libVer1 = reader.ReadInt32();
				int libVer2 = reader.ReadInt32();
				if (libVer1 != CommonVariables.global.g_nVersion1 || libVer2 != CommonVariables.global.g_nVersion2) {
					Debug.LogError("LoadMemberItem - Not match version. Check version!!");
					// Returning inside the using block still disposes the reader.
					return false;
				}

				int count = reader.ReadInt32();
				// A count that differs from the current catalog size marks the file for rewriting
				// after the load.
				if ( count != _keyItemMap.Count ) {
					isSave = true;
				}

				for ( int i = 0 ; i < count ; ++i )
				{
					int keyID = reader.ReadInt32();
					int accumulated = reader.ReadInt32();
					// Saved keys missing from the current catalog are skipped. Catalog items
					// absent from the file keep their current counts.
					if ( _keyItemMap.ContainsKey(keyID) ) {
						_keyItemMap[keyID].MemberItemAccumulated = accumulated;
					}
				}
				
				for( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
					_slotWearMemberItem[i].LoadSlotWearMemberItem(reader);
				}				
				reader.Close();
			}


			// Summed stats are rebuilt from the loaded slots without refreshing the UI.
			for( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
				RefreshEquipWearItem_Stat(i, false);
			}			
			
			// ResaveCount
			if ( isSave ) {
				// The rewrite stores the current catalog's key set, so the next load sees matching
				// counts.
				SaveMemberItem();
			}			

			return true;
		}
		
		// Save
		public void SaveMemberItem()
		{
			// Writes the same layout that LoadMemberItem reads. The pair order follows dictionary
			// enumeration, which is harmless because loading matches by key.
			string filePath = Util.writeablePath;
			filePath += "/SaveMemberItem.dat";

			using ( MemoryStream memStream = new MemoryStream( ) )
			{
				using ( BinaryWriter writer = new BinaryWriter(memStream) )
				{
					writer.Write(CommonVariables.global.g_nVersion1);
					writer.Write(CommonVariables.global.g_nVersion2);
				
					writer.Write(_keyItemMap.Count);
					foreach( KeyValuePair<int, ShopItem> pair in _keyItemMap ) {
						writer.Write(pair.Key);
						writer.Write(pair.Value.MemberItemAccumulated);
					}
				
					for( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
						_slotWearMemberItem[i].SaveSlotWearMemberItem(writer);
					}
				
					// Closing flushes the writer. MemoryStream.ToArray still returns the buffer
					// after the stream is closed, so the encrypted write gets every byte.
					writer.Close();
					Olympic_ShopItem_DES.Instance.FileWriterEncrypt(filePath, memStream.ToArray());
				}
			}
			// Every save raises the UI refresh flag.
			_isRefreshUILocker = true;
		}

		public CommonVariables.ShopItemRow_Wear GetEquipWearItem_Stat(int slotIndex)
		{
			if ( slotIndex < 0 || slotIndex >= (int)ENWItemSlotLimit.Acc_Slot_Count ) {
				Debug.LogError("ShopItemMgmt - GetSlotWearItem_Stat() - ERROR - [ slotIndex : " + slotIndex);
				return null;
			}

			// Returns the shared stats object, so callers see later refreshes without fetching it
			// again.
			return _equipWearItem_StatInfos[slotIndex];
		}

		public void RefreshEquipWearItem_Stat(int slotIndex, bool isUIRefresh)
		{
			// The UI is refreshed only when the slot wears at least one item, the caller asked for
			// it, and the loaded scene is "menu_main".
			bool ret = GetEquipWearItem_TotalStat(_slotWearMemberItem[slotIndex], _equipWearItem_StatInfos[slotIndex]);		
			if ( ret && isUIRefresh && Application.loadedLevelName.Equals("menu_main") ) {
				ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
				ObjectTools.Use_GameObj_Method("Menu_Control", "Set_SlotData",  slotIndex);
			}		
		}

		public bool GetEquipWearItem_TotalStat(SlotWearMemberItem wearMemberItem, CommonVariables.ShopItemRow_Wear shopItemRow_Wear)
		{
			// The target is reset first. A slot with no equipped items returns false and leaves
			// the stats at their init values.
			shopItemRow_Wear.init();
			bool ret = false;
			List<ShopItem> itemList = new List<ShopItem>();
			if ( wearMemberItem.GetEquipWearItemList(ref itemList)  > 0 )
			{
				foreach ( ShopItem shopItem in itemList )
				{
					// Sums seven stats over all equipped items. For example, two items with Str 2
					// and Str 3 give Str 5.
					CommonVariables.ShopItemRow_Wear tempShopItemRow_Wear = (CommonVariables.ShopItemRow_Wear)shopItem.ShopItemDB;
					shopItemRow_Wear.Str += tempShopItemRow_Wear.Str;
					shopItemRow_Wear.Bal += tempShopItemRow_Wear.Bal;
					shopItemRow_Wear.Agi += tempShopItemRow_Wear.Agi;
					shopItemRow_Wear.Acc += tempShopItemRow_Wear.Acc;
					shopItemRow_Wear.Flx += tempShopItemRow_Wear.Flx;
					shopItemRow_Wear.Mnd += tempShopItemRow_Wear.Mnd;
					shopItemRow_Wear.Stamina_max += tempShopItemRow_Wear.Stamina_max;
				}
				ret = true;
			}
			itemList.Clear();
			itemList = null;
			return ret;
		}
		
		public SlotWearMemberItem GetSlotWearMemberItem(int slotIndex)
		{
			if ( slotIndex < 0 || slotIndex >= (int)ENWItemSlotLimit.Acc_Slot_Count ) {
				Debug.LogError("ShopItemMgmt - GetSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
				return null;
			}

			return _slotWearMemberItem[slotIndex];
		}
		
		public int GetAllSlotWearItemCount(ShopItem shopItem)
		{
			int ret = 0;			
			for( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
				// Counts only occupied slots that wear this item.
				if ( !Util.Check_SlotEmpty(i) && _slotWearMemberItem[i].IsWearMemberItem(shopItem) ) {
					++ret; 
				}
			}
			return ret;
		}

		public void ClearSlotWearMemberItem(int slotIndex)
		{
			if ( slotIndex < 0 || slotIndex >= (int)ENWItemSlotLimit.Acc_Slot_Count ) {
				Debug.LogError("ShopItemMgmt - ClearSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
				return;
			}

			// The cleared slot is saved at once.
			_slotWearMemberItem[slotIndex].Clear();
			SaveMemberItem();
		}

		public bool SetSlotWearMemberItem(int slotIndex, ShopItem shopItem)
		{
			ShopItem outOldShopItem = null;
			return SetSlotWearMemberItem(slotIndex, shopItem, out outOldShopItem);
		}

		public bool SetSlotWearMemberItem(int slotIndex, ShopItem shopItem, out ShopItem outOldShopItem)
		{
			// outOldShopItem is null on every early failure. It is set only by the slot's
			// SetWearMemberItem.
			outOldShopItem = null;
			if ( slotIndex < 0 || slotIndex >= (int)ENWItemSlotLimit.Acc_Slot_Count ) {
				Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem() - ERROR - [ slotIndex : " + slotIndex);
				return false;
			}
		
			if ( Util.Check_SlotEmpty(slotIndex) ) {
				Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem() - SlotEmpty ERROR - [ slotIndex : " + slotIndex);
				return false;
			}

			if ( shopItem == null ) {
				Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - ERROR - [ shopItem NULL ]");
				return false;
			}

			int keyID = shopItem.ShopItemDB.Item_key_id;
			if ( shopItem.WearItemType == ENWItemWearType.None ) {
				Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - [ WearItemType ERROR ] - item keyID : " + keyID);
				return false;						
			}
			
			// Only an item the player owns (count above 0) can be worn.
			if ( shopItem.MemberItemAccumulated <= 0 ) {
				Debug.LogError("ShopItemMgmt - SetSlotWearMemberItem - [ Member Item Accumulated - ERROR ]");
				return false;
			}
		
		
			// SetSlotWearMemberItem - Reset basic item to Continuous duplicate item...
			if ( shopItem.MemberItemAccumulated < GetSlotCount() )
			{
				int count = 0;
				int basicWearItemSlotIndex = 0;
				for( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i )
				{
					// Counts the other occupied slots wearing this item and remembers the last of
					// them.
					if ( i == slotIndex || Util.Check_SlotEmpty(i) ) {
						continue;
					}
					
					if ( _slotWearMemberItem[i].IsWearMemberItem(shopItem) ) 
					{
						++count;
						basicWearItemSlotIndex = i;
					}
				}				
				// When those slots already use up every owned unit, the last such slot reverts to
				// its basic item. For example, one owned unit, slot 0 wearing it and equipping it
				// on slot 2 gives count 1 ≥ 1, so slot 0 reverts first.
				if ( count >= shopItem.MemberItemAccumulated )
				{
					// The replacement may be null when no basic item matches, and then it is up to
					// SetWearMemberItem whether the swap happens.
					ShopItem basicWearItem = GetBasicWearItem(shopItem.UIPanelType, shopItem.WearItemType, basicWearItemSlotIndex); 
					if ( _slotWearMemberItem[basicWearItemSlotIndex].SetWearMemberItem(basicWearItem) ) 
					{
						BaseChar baseChar = BaseGame.humanObj[basicWearItemSlotIndex]._playerAttrs;
						RefreshCharMeshIndexSave(basicWearItemSlotIndex, baseChar);
						EquipWearItemChange(basicWearItemSlotIndex, baseChar, basicWearItem);
					}
				}
			}

			// SetSlotWearMemberItem - Main
			if ( _slotWearMemberItem[slotIndex].SetWearMemberItem(shopItem, out outOldShopItem) ) 
			{
				// On success the character data is refreshed and saved, and the model changes,
				// before the member file is saved. A slot that refuses the item returns false
				// without saving.
				BaseChar baseChar = BaseGame.humanObj[slotIndex]._playerAttrs;
				RefreshCharMeshIndexSave(slotIndex, baseChar);
				EquipWearItemChange(slotIndex, baseChar, shopItem);
				SaveMemberItem();
				return true;
			}
			return false;
		}
		
		public void RefreshCharMeshIndex(SlotWearMemberItem slotWearMemberItem, BaseChar baseChar)
		{
			// Hair, face, make-up and shoes are always read from the Begin_Game_group panel.
			baseChar._hairIndex  = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.HAIR);
			baseChar._hair_color = Avatar.instance().GetHairColor(baseChar._gender, (int)baseChar._hairIndex);
			
			baseChar._faceIndex  = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.FACE);
			// The face index also becomes the only mask entry and, cast, the ethnicity.
			baseChar._maskIndex.Clear();
			baseChar._maskIndex.Add(baseChar._faceIndex);
			baseChar._ethnicity = (BaseChar.EN_ETHNICITY)baseChar._faceIndex;
			
			baseChar._makeupIndex  = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.MAKE_UP);
			baseChar._shoesIndex  = (short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.SHOES);


			// Mainmenu Arrangement - Swim
			baseChar._bustIndex.Clear();
			baseChar._bustIndex.Add ((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Swimming,         ENWItemWearType.TOP));
			baseChar._bustIndex.Add ((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Begin_Game_group, ENWItemWearType.TOP));
			baseChar._bustIndex.Add ((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Shooting,         ENWItemWearType.TOP));
			baseChar._bustIndex.Add ((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Canoe,            ENWItemWearType.TOP));
			baseChar._bustIndex.Add ((short)slotWearMemberItem.GetWearItemMeshindex(EItemPanelType.Archery,          ENWItemWearType.TOP));
			
			// The pants list has four entries, with no Canoe entry between Shooting and Archery.
			baseChar._pantsIndex.Clear();
			baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Swimming,         ENWItemWearType.BOTTOM));
			baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Begin_Game_group, ENWItemWearType.BOTTOM));
			baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Shooting,         ENWItemWearType.BOTTOM));
			baseChar._pantsIndex.Add((short)slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Archery,          ENWItemWearType.BOTTOM));
			
			//hat goggle pole gun rcrv bow cnoe row		
			baseChar._accessoryList.Clear();			
			baseChar.AddAccessory(Accessory.Type.HAT,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Swimming, ENWItemWearType.CAP));	
			baseChar.AddAccessory(Accessory.Type.HAT,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Shooting, ENWItemWearType.CAP));
			baseChar.AddAccessory(Accessory.Type.HAT,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Canoe,    ENWItemWearType.CAP));
			baseChar.AddAccessory(Accessory.Type.HAT,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Archery,  ENWItemWearType.CAP));
			baseChar.AddAccessory(Accessory.Type.GOGGLE, slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Swimming, ENWItemWearType.GOGGLE));				
			baseChar.AddAccessory(Accessory.Type.GOGGLE, slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Begin_Game_group, ENWItemWearType.GOGGLE));
			baseChar.AddAccessory(Accessory.Type.POL,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Begin_Game_group, ENWItemWearType.POLE));
			baseChar.AddAccessory(Accessory.Type.GUN,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Shooting, ENWItemWearType.GUN));
			baseChar.AddAccessory(Accessory.Type.CANOE,  slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Canoe,    ENWItemWearType.CANOE));
			baseChar.AddAccessory(Accessory.Type.ROW,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Canoe,    ENWItemWearType.OAR));
			baseChar.AddAccessory(Accessory.Type.BOW,    slotWearMemberItem.GetWearItemMeshindex (EItemPanelType.Archery,  ENWItemWearType.ARROW));
		}

		public void RefreshCharMeshIndexSave(int slotIndex, BaseChar baseChar)
		{
			// Both an out-of-range slot and an empty slot log and return without changing or
			// saving anything.
			if ( slotIndex < 0 || slotIndex >= (int)ENWItemSlotLimit.Acc_Slot_Count ) {
				Debug.LogError("ShopItemMgmt - RefreshCharMeshIndexSave() - ERROR - [ slotIndex : " + slotIndex);
				return;
			}
			
			if ( Util.Check_SlotEmpty(slotIndex) ) {
				Debug.LogError("ShopItemMgmt - RefreshCharMeshIndexSave() - SlotEmpty ERROR - [ slotIndex : " + slotIndex);
				return;
			}

			// Stats refresh with the UI, then mesh indices are written, then the character is
			// saved under the slot's name.
			RefreshEquipWearItem_Stat(slotIndex, true);
			RefreshCharMeshIndex(_slotWearMemberItem[slotIndex], baseChar);
			Util.Save_playerData(Util.Get_SlotName(slotIndex), baseChar);
		}
			
		/// <summary>
		/// Dresses the current slot's character in the outfit of the chosen panel. None, and panels
		/// without a game outfit such as Hot, Makeup or Special, use the main-menu outfit.
		/// </summary>
		public void EquipWearItemSetGameType(UICommonShopLocker.EItemListChangeBtn itemSubPaneType)
		{
			BaseChar baseChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;			
			if ( itemSubPaneType == UICommonShopLocker.EItemListChangeBtn.None) {				
				CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, baseChar);
			}
			else {
				EItemPanelType menu_gameType = GetPanelShopItemPanelType(itemSubPaneType);	
				switch ( menu_gameType ) {
					case EItemPanelType.Begin_Game_group :
						CharacterWear.instance().WearsAthletics(BaseGame.slotIndex, baseChar);
						break;
					case EItemPanelType.Swimming :
						CharacterWear.instance().WearsSwimming(BaseGame.slotIndex, baseChar);					
						break;		
					case EItemPanelType.Shooting :
						CharacterWear.instance().WearsShooting(BaseGame.slotIndex, baseChar);											
						break;
					case EItemPanelType.Canoe :
						CharacterWear.instance().WearsCanoeSlalom(BaseGame.slotIndex, baseChar);											
						break;		
					case EItemPanelType.Archery :
						CharacterWear.instance().WearsArchery(BaseGame.slotIndex, baseChar);											
						break;		
					default :
						CharacterWear.instance().WearsMainmenu(BaseGame.slotIndex, baseChar);
						break;
				}
			}
		}

		public bool EquipWearItemChange(int slotIndex, BaseChar baseChar, ShopItem shopItem)
		{
			// Non-wear items and unmapped wear types return false without touching the model.
			if ( shopItem.NWItemType != ENWItemType.WearItem ) {
				return false;
			}
			switch ( shopItem.WearItemType ) {
				case ENWItemWearType.HAIR:
				{
					CharacterWear.instance().change_hair(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.MAKE_UP:
				{
					CharacterWear.instance().change_makeup(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.FACE:
				{
					CharacterWear.instance().change_head(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.CAP:
				{
					CharacterWear.instance().change_hat(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.GOGGLE:
				{
					CharacterWear.instance().change_goggle(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.TOP:
				{
					CharacterWear.instance().change_bust(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.BOTTOM:
				{
					CharacterWear.instance().change_pants(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.SHOES:
				{
					CharacterWear.instance().change_shoes(slotIndex, baseChar);
					break;
				}
				case ENWItemWearType.POLE:
				{
					// Equipment types map to accessory types: POLE to POL, ARROW to BOW and OAR to
					// ROW.
					CharacterWear.instance().change_equip(slotIndex, Accessory.Type.POL, baseChar);
					break;
				}
				case ENWItemWearType.GUN:
				{
					CharacterWear.instance().change_equip(slotIndex, Accessory.Type.GUN, baseChar);
					break;
				}
				case ENWItemWearType.ARROW:
				{
					CharacterWear.instance().change_equip(slotIndex, Accessory.Type.BOW, baseChar);
					break;
				}
				
				case ENWItemWearType.CANOE:
				{
					CharacterWear.instance().change_equip(slotIndex, Accessory.Type.CANOE, baseChar);
					break;
				}

				case ENWItemWearType.OAR:
				{
					CharacterWear.instance().change_equip(slotIndex, Accessory.Type.ROW, baseChar);
					break;
				}
				default :
					return false;
			}
			return true;
		}

		/// <summary>
		/// Counts occupied character slots. SetSlotWearMemberItem compares it with an item's owned
		/// count.
		/// </summary>
		public int GetSlotCount()
		{
			int ret = 0;
			for ( int i = 0 ; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
				if ( !Util.Check_SlotEmpty(i) ) {
					++ret;
				}
			}
			return ret;
		}
	#endregion

	#region [ protected function ] ----------------------------
		/// <summary>
		/// Empties every collection and drops every reference when the object is finalised.
		/// </summary>
		~ShopItemMgmt() 
		{
			for ( EItemPanelType e = EItemPanelType.VCash ; e < EItemPanelType.Max ; ++e )
			{
				_panelShopItemMap[e].Clear();
				_panelShopItemMap[e] = null;
			}
			_panelShopItemMap.Clear();
			_panelShopItemMap = null;

			_keyItemMap.Clear();
			_keyItemMap = null;
			
			for( int i = 0; i < (int)ENWItemSlotLimit.Acc_Slot_Count ; ++i ) {
				_slotWearMemberItem[i].Clear();
				_slotWearMemberItem[i] = null;
				_equipWearItem_StatInfos[i] = null;
			}
			_slotWearMemberItem = null;
			_equipWearItem_StatInfos = null;
			_memberConsumeItems = null;
			_basicWearItemList = null;
		}
		
		protected void AddPanelTabItem(CXLSX_Common_ShopItemRow telrevioShopItem, UIMenuShop.EShopPanelTabBtn addKey, ENWItemType nwItemType, EItemPanelType uiPanelType)
		{
			// A None tab logs and adds nothing. Each row becomes a ShopItem placed in that tab's
			// list and in _keyItemMap.
			if ( addKey != UIMenuShop.EShopPanelTabBtn.None )
			{
				foreach( CommonVariables.Common_ShopItemRow tempItemRow in telrevioShopItem.m_Container )
				{
					ShopItem shopItem = new ShopItem();
					shopItem.NWItemType = nwItemType;
					shopItem.UIPanelType = uiPanelType;
					shopItem.SetShopItemDB(tempItemRow);
					GetPanelShopItemList(addKey).Add(shopItem);
					_keyItemMap.Add(tempItemRow.Item_key_id, shopItem);
				}
			}
			else {
				Debug.LogError("ShopItemMgmt - AddPanelTabItem() - ERROR - <ITEM PANEL TAB>");
			}
		}

		protected void AddItemSubPaneItem(CXLSX_ShopItemRow_Wear telrevioShopWearItem, ENWItemType nwItemType)
		{
			foreach( CommonVariables.ShopItemRow_Wear tempItemRow in telrevioShopWearItem.m_Container )
			{
				EItemPanelType itemPanelType = EItemPanelType.None;
				ENWItemWearType ENWItemWearType = ENWItemWearType.None;

				// The panel comes from Wear_Game_group. Rows without a known group fall back to
				// Wear_type: HAIR goes to Max_Game_group, and MAKE_UP or FACE goes to Makeup.
				switch ( tempItemRow.Wear_Game_group )
				{
					case "TRACK_FIELD" :
					{
						itemPanelType = EItemPanelType.Begin_Game_group;
						break;
					}
					case "SWIM" :
					{
						itemPanelType = EItemPanelType.Swimming;
						break;
					}
					case "SHOOTING" :
					{
						itemPanelType = EItemPanelType.Shooting;
						break;
					}
					case "CANOE" :
					{
						itemPanelType = EItemPanelType.Canoe;
						break;
					}
					case "ARCHERY" :
					{
						itemPanelType = EItemPanelType.Archery;
						break;
					}
					default :
					{
						switch ( tempItemRow.Wear_type ) {
							case "HAIR":
							{
								itemPanelType = EItemPanelType.Max_Game_group;
								break;
							}	
							case "MAKE_UP" :
							case "FACE" :
							{
								itemPanelType = EItemPanelType.Makeup;
								break;
							}
							default :
							{
								Debug.LogError("ShopItemMgmt - AddItemSubPaneItem() - GameGroup ERROR - [ Item_key_id : " + tempItemRow.Item_key_id + " / GameGroup :" + tempItemRow.Wear_Game_group);
								// This return ends the whole method, so the rows after a bad one
								// in the table are not loaded.
								return;
							}
						}
						break;
					}
				}

				switch ( tempItemRow.Wear_type )
				{
					case "HAIR" :
					{
						ENWItemWearType = ENWItemWearType.HAIR;
						break;
					}
					case "MAKE_UP" :
					{
						ENWItemWearType = ENWItemWearType.MAKE_UP;
						break;
					}
					case "FACE" :
					{
						ENWItemWearType = ENWItemWearType.FACE;
						break;
					}	
					case "CAP" :
					{
						ENWItemWearType = ENWItemWearType.CAP;
						break;
					}
					case "GOGGLE" :
					{
						ENWItemWearType = ENWItemWearType.GOGGLE;
						break;
					}
					case "TOP" :
					{
						ENWItemWearType = ENWItemWearType.TOP;
						break;
					}
					case "BOTTOM" :
					{
						ENWItemWearType = ENWItemWearType.BOTTOM;
						break;
					}
					case "SHOES" :
					{
						ENWItemWearType = ENWItemWearType.SHOES;
						break;
					}
					case "POLE" :
					{
						ENWItemWearType = ENWItemWearType.POLE;
						break;
					}
					case "GUN" :
					{
						ENWItemWearType = ENWItemWearType.GUN;
						break;
					}
					case "ARROW" :
					{
						ENWItemWearType = ENWItemWearType.ARROW;
						break;
					}
					case "CANOE" :
					{
						ENWItemWearType = ENWItemWearType.CANOE;
						break;
					}
					case "OAR" :
					{
						ENWItemWearType = ENWItemWearType.OAR;
						break;
					}
					default :
					{
						Debug.LogError("ShopItemMgmt - AddItemSubPaneItem() - WearType ERROR - [ Item_key_id : " + tempItemRow.Item_key_id + " / WearType :" + tempItemRow.Wear_type);
						// An unknown Wear_type also returns, skipping the remaining rows.
						return;
					}
				}

				ShopItem shopItem = new ShopItem();
				shopItem.NWItemType = nwItemType;
				shopItem.UIPanelType = itemPanelType;
				shopItem.WearItemType = ENWItemWearType;
				shopItem.SetShopItemDB(tempItemRow);
				// Every wear item goes to its panel. Recommended rows also go to Hot, and basic
				// rows also go to _basicWearItemList.
				GetPanelShopItemList(itemPanelType).Add(shopItem);
				if ( tempItemRow.IsRecommend() ) {
					_panelShopItemMap[EItemPanelType.Hot].Add(shopItem);
				}
				_keyItemMap.Add(tempItemRow.Item_key_id, shopItem);

				if ( tempItemRow.IsBasicItem() ) {
					_basicWearItemList.Add(shopItem);
				}
			}
		}

		
		protected void AddItemSubPaneItemSpecial(CXLSX_Common_ShopItemRow telrevioShopItem, ENWItemType nwItemType)
		{
			foreach( CommonVariables.Common_ShopItemRow tempItemRow in telrevioShopItem.m_Container )
			{
				ShopItem shopItem = new ShopItem();
				shopItem.NWItemType = nwItemType;
				// Every row from these tables goes to the Special panel whatever its item type,
				// plus Hot when recommended.
				shopItem.UIPanelType = EItemPanelType.Special;
				shopItem.SetShopItemDB(tempItemRow);
				this._panelShopItemMap[EItemPanelType.Special].Add(shopItem);
				if ( tempItemRow.IsRecommend() ) {
					_panelShopItemMap[EItemPanelType.Hot].Add(shopItem);
				}
				_keyItemMap.Add(tempItemRow.Item_key_id, shopItem);
			}
		}

		/// <summary>
		/// Hair and face revert to the items linked in the given slot. Other wear types take the
		/// first basic item with the same panel and wear type, or null when none exists.
		/// </summary>
		protected ShopItem GetBasicWearItem(EItemPanelType uiPanelType, ENWItemWearType wearItemType, int callSlotIndex)
		{
			if ( wearItemType == ENWItemWearType.HAIR ) {
				return _slotWearMemberItem[callSlotIndex].HAIR_ShopItemLink; 
			}
			if ( wearItemType == ENWItemWearType.FACE ) {
				return _slotWearMemberItem[callSlotIndex].FACE_ShopItemLink; 
			}
			
			foreach ( ShopItem shopItem in _basicWearItemList )
			{
				if ( shopItem.UIPanelType == uiPanelType &&  shopItem.WearItemType == wearItemType ) {
					return shopItem;
				}
			}
			return null;
		}
	#endregion	
}
