/*
 * Runs two in-app purchase paths for the Android build: Google Play billing through IABAndroid,
 * tracked in iapState, and a second path through PPPlugController, tracked in _mopIAPState. On the
 * second path, each opened transaction is added to _disconnectedMopIAPList and written to an
 * encrypted file before its result arrives, so an unresolved purchase survives a restart;
 * LoadDisconnectedMopIAP reads that file back. Update then polls: on the main menu, with no
 * purchase in progress, it queries the first pending transaction every 10 seconds.
 * TransactionResult settles that transaction and re-arms polling while entries remain. Callbacks
 * from both plugins close the progress popup and show a success or notice popup.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class OlympicsIAPAndroid : MonoBehaviour
{
	/// <summary>
	/// Pending Google Play purchase. aCustomIntegerArgument holds the shop item key and stays 0
	/// when nothing is pending. The billing events check it before comparing product IDs, so
	/// inAppProductId, which is null until the first Clear, is never read in that state.
	/// </summary>
	protected AndroidIAPState iapState = new AndroidIAPState();
	public class AndroidIAPState {
		public string inAppProductId;
		public int aCustomIntegerArgument;
		
		public AndroidIAPState() {}
		
		public void Clear() {
			inAppProductId = string.Empty;
			aCustomIntegerArgument = 0;
		}
	}
	
	//savedata
	protected MopIAPState _mopIAPState = new MopIAPState();
	/// <summary>
	/// A value type, so adding _mopIAPState to the list stores a copy; later Clear calls on the
	/// field leave the queued entry untouched.
	/// </summary>
	public struct MopIAPState {	
		/// <summary>
		/// Written into the save file header by SaveDisconnectedMopIAP.
		/// </summary>
		public static float MOP_VERSION = 1.0f ;
		
		public int _ppProductID;
		public int _itemKeyID;
		public bool _isVCashItem;
		
		/// <summary>
		/// Holds the ID returned when the purchase is opened. It is the key that Add, Remove and
		/// DisconnectedTransactionResult match on.
		/// </summary>
		public string _transactionID;
		public void Clear()
		{
			_ppProductID = 0;
			_itemKeyID = 0;
			_isVCashItem = false;
			_transactionID = string.Empty;
		}
	
	};
	/// <summary>
	/// Set only through SetActiveDisconnectedRetry; while it is true, Update counts time toward the
	/// next status query.
	/// </summary>
	protected bool _disconnectedRetry = false;
	/// <summary>
	/// Seconds accumulated by Update. Reset to 0 whenever retry is set and whenever the login check
	/// fails.
	/// </summary>
	protected float _mopAccrueTime = 0;
	/// <summary>
	/// Opened second-path transactions whose outcome is not yet settled, mirrored in
	/// SaveDisconnectedItem.dat. Add refuses a second entry with the same transaction ID.
	/// </summary>
	protected List<MopIAPState> _disconnectedMopIAPList = new List<MopIAPState>();
	
	[SerializeField]	
	protected bool DebugLog = false;
	
	#region UNITY EVENT
    void Awake()
    {
    	// Only the "GOOGLE" and "GOOGLE_KOR" market types keep this object across scene loads;
    	// other markets return before DontDestroyOnLoad.
    	if(!Util_Setting.Get_Maket_type().Equals("GOOGLE") && !Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR"))
			return;
    	
    	DontDestroyOnLoad(this);
		
    }
    
    void Start()
    {
    	if(!Util_Setting.Get_Maket_type().Equals("GOOGLE") && !Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR"))
			return;
		
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	
		// Billing is initialised and the handlers attached only for the two Google market types.
		// The handlers below match events against iapState.
		IABAndroid.init(publicKey);

		// Listen to all events for illustration purposes
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
        IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
        IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
        IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
        IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
        IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
        IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
        IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
    }
    
    void Update()
    {
    	// Polling advances only on the "menu_main" scene and only while no second-path purchase is
    	// active, so a status query never starts alongside an open purchase.
    	if(_disconnectedRetry)
		{
			if( Application.loadedLevelName.Equals("menu_main") &&
				_mopIAPState._itemKeyID == 0)
			{		
				// Polling switches itself off once the queue is empty.
				if(_disconnectedMopIAPList.Count <= 0)
				{
					SetActiveDisconnectedRetry(false);
					return;
				}
				
				_mopAccrueTime += Time.deltaTime;
				// At 60 frames per second this is about 600 frames. If not logged in, the timer
				// restarts and another full 10 seconds must pass.
				if(_mopAccrueTime >= 10.0f)
				{
					if(Data_NetWork.instance.ppmgmt._ppLogin)
					{
						// Retry is turned off before querying so no second query starts while this
						// one is outstanding; TransactionResult turns it back on.
						SetActiveDisconnectedRetry(false);
						// Only the first queued entry is queried per round; the rest wait for
						// later rounds.
						PPPlugController.getTransaction(_disconnectedMopIAPList[0]._transactionID);
					}
					else
					{
						_mopAccrueTime = 0;
					}
				}
			} 
		}
		
    }
    
    void OnApplicationQuit()
    {
    	if(!Util_Setting.Get_Maket_type().Equals("GOOGLE") && !Util_Setting.Get_Maket_type().Equals("GOOGLE_KOR"))
			return;
			
    	// Stops billing only for the two Google market types, matching the check in Start.
    	IABAndroid.stopBillingService();
    }
    #endregion
    
	#region IABAndroid EVENT
    // Fired when the billing service successfully starts up or fails to do so
    private void billingSupportedEvent( bool isSupported )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> billingSupportedEvent: " + isSupported );
    }
    
    // Fired when the purchase is signature verified
    private void purchaseSignatureVerifiedEvent( string signedData, string signature )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature );
    }
    
    // Fired when a product is refunded
    private void purchaseRefundedEvent( string productId )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> purchaseRefundedEvent: " + productId );
    }
    #endregion

	#region  MakietQwik1
	/// <summary>
	/// Entry point for the second purchase path. itemKeyID must resolve to a shop item; otherwise
	/// only an error is logged and no popup opens.
	/// </summary>
	public void MopPurchaseIAP(int ppProductID, int itemKeyID) {
		ShopItem item = ShopItemMgmt.Instance.GetShopItem(itemKeyID);
		if(item != null) {
			if(DebugLog) { Debug.Log("MOP IAPAndroid ==> begin - MOP - purchaseIAP"); }
			PopupMgmt.Instance.OpenProgressPopup();
			
			// Cleared first so fields from an earlier purchase can't carry over. The VCash flag
			// decides which PPPlugController open call TransactionMopIAP uses.
			_mopIAPState.Clear();
			_mopIAPState._ppProductID = ppProductID;
			_mopIAPState._itemKeyID = itemKeyID;
			if(item.NWItemType == ENWItemType.VCashItem)
				_mopIAPState._isVCashItem = true;
			else
				_mopIAPState._isVCashItem = false;
			
			// Non-consumables first ask whether this is a first purchase. The answer arrives in
			// FirstPurchaseOfNonconsumableItemResult, which then opens the transaction or reports
			// the item as already owned.
			if(ShopItemMgmt.Instance.IsNonConsumableItem(item.ShopItemDB.Item_key_id))
				PPPlugController.firstPurchaseOfNonconsumable(ppProductID);
			else
				TransactionMopIAP();
		}
		else
			Debug.LogError("MOP IAPAndroid ==> begin - MOP - purchaseIAP [ ItemKEYID ERROR ] - ItemKEYID " + itemKeyID);
	}
	
	/// <summary>
	/// Decrypted layout: market type string, float version, int count, then that many pairs of an
	/// int item key and a string transaction ID. The field order must match SaveDisconnectedMopIAP.
	/// </summary>
	public void LoadDisconnectedMopIAP()
	{		
		string _combine = Util.writeablePath;
		_combine += "/SaveDisconnectedItem.dat";
				
		_disconnectedMopIAPList.Clear();
		// With no file the list stays empty and the retry state is left as it was.
		if(false == File.Exists(_combine))	{ return; }
		
		MemoryStream _memoryStream = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(_combine);
		using(BinaryReader _InFile = new BinaryReader(_memoryStream))
		{
			string _market_type = Olympic_ShopItem_DES.Instance.ReadString(_InFile);
			// Entries saved under a different market type are skipped, leaving the list empty.
			if(Util_Setting.Get_Maket_type().Equals(_market_type))
			{	
				// Read to move the stream past the version field.
				float version = _InFile.ReadSingle();
				
				int _Size = _InFile.ReadInt32();
				for(int i = 0; i < _Size; i++)
				{
					int _itemKeyID = _InFile.ReadInt32();
					string _transactionID = Olympic_ShopItem_DES.Instance.ReadString(_InFile);
					
					ShopItem _shopItem = ShopItemMgmt.Instance.GetShopItem(_itemKeyID);
					if(_shopItem != null)
					{
						if(DebugLog) { Debug.Log("MOP IAPAndroid ==> MOP - LoadDisconnectedMopIAP - ItemKEYID " + _itemKeyID); }
						
						MopIAPState _mopIAPStateItem = new MopIAPState();
						_mopIAPStateItem.Clear();
						_mopIAPStateItem._itemKeyID = _itemKeyID;
						_mopIAPStateItem._transactionID = _transactionID;
					
						// Product ID and VCash flag are rebuilt from the current shop data rather
						// than stored in the file. Entries whose key no longer resolves are logged
						// and dropped.
						_mopIAPStateItem._ppProductID = _shopItem.ShopItemDB.PP_id;
						if(_shopItem.NWItemType == ENWItemType.VCashItem)
							_mopIAPStateItem._isVCashItem = true;
						else
							_mopIAPStateItem._isVCashItem = false;
						
						// Passing false avoids rewriting the file for each entry while it is still
						// being read; duplicate transaction IDs are refused.
						AddDisconnectedMopIAP(_mopIAPStateItem, false);
					}
					else
						Debug.LogError("MOP IAPAndroid ==> MOP - LoadDisconnectedMopIAP [ ItemKEYID ERROR ] - ItemKEYID " + _itemKeyID);
				}
			}
			_InFile.Close();
		}
		
		// Turns polling on; SetActiveDisconnectedRetry forces it back off if nothing was loaded.
		SetActiveDisconnectedRetry(true);
	}
	
	/// <summary>
	/// Rewrites the whole queue into the file. An empty queue deletes the file instead, so the
	/// loader treats a missing file and an empty queue the same way.
	/// </summary>
	protected void SaveDisconnectedMopIAP()
	{
		string _combine = Util.writeablePath;
		_combine += "/SaveDisconnectedItem.dat";

		int _Size = _disconnectedMopIAPList.Count;
		if(_Size <= 0)
		{
			File.Delete(_combine);
			return;
		}
		
		using( MemoryStream _memoryStream = new MemoryStream() )
		{
			using( BinaryWriter _OutFile = new BinaryWriter(_memoryStream) )
			{
				string _market_type = Util_Setting.Get_Maket_type();
				Olympic_ShopItem_DES.Instance.WriteString(_OutFile, _market_type);
				// Version and then count; the order must match LoadDisconnectedMopIAP.
				_OutFile.Write(MopIAPState.MOP_VERSION);
				
				_OutFile.Write(_Size);
				for(int i = 0; i < _Size; ++i)
				{
					_OutFile.Write(_disconnectedMopIAPList[i]._itemKeyID);
					string _transactionID = _disconnectedMopIAPList[i]._transactionID;
					Olympic_ShopItem_DES.Instance.WriteString(_OutFile, _transactionID);
				}
				// Closing the writer flushes it. ToArray still works on the closed MemoryStream.
				_OutFile.Close();
				
				Olympic_ShopItem_DES.Instance.FileWriterEncrypt(_combine, _memoryStream.ToArray());
			}
		}
	}
	
	/// <summary>
	/// Appends the entry unless one with the same transaction ID already exists, in which case it
	/// logs and returns false. isFileSave true persists the queue at once.
	/// </summary>
	protected bool AddDisconnectedMopIAP(MopIAPState mopIAPState, bool isFileSave)
	{
		int _Size = _disconnectedMopIAPList.Count;
		for(int i = 0; i < _Size; i++)
		{
			if(_disconnectedMopIAPList[i]._transactionID == mopIAPState._transactionID)
			{
				Debug.LogError("MOP IAPAndroid ==> AddDisconnectedMopIAP - transactionID - ERROR");
				return false;
			}
		}
		
		_disconnectedMopIAPList.Add(mopIAPState);
		
		if(isFileSave) { SaveDisconnectedMopIAP(); }
		return true;
	}
	
	/// <summary>
	/// Removes the first entry with the same transaction ID and rewrites the file. Logs and returns
	/// false when nothing matches.
	/// </summary>
	protected bool RemoveDisconnectedMopIAP(MopIAPState mopIAPState)
	{
		int _Size = _disconnectedMopIAPList.Count;
		for(int i = 0; i < _Size; i++)
		{
			if(_disconnectedMopIAPList[i]._transactionID == mopIAPState._transactionID)
			{
				_disconnectedMopIAPList.RemoveAt(i);
				SaveDisconnectedMopIAP();
				return true;
			}
		}
		
		Debug.LogError("MOP IAPAndroid ==> RemoveDisconnectedMopIAP - transactionID - ERROR");
		return false;
	}
	
	/// <summary>
	/// Settles a queued transaction after a status query. On success it shows the purchase popup
	/// without the notice variant; either way the entry is removed and the file rewritten. Returns
	/// false if the ID isn't queued.
	/// </summary>
	protected bool DisconnectedTransactionResult(string transactionID, bool result)
	{
		int _Size = _disconnectedMopIAPList.Count;
		for(int i = 0; i < _Size; i++)
		{
			if(_disconnectedMopIAPList[i]._transactionID ==  transactionID)
			{
				if(DebugLog) { Debug.Log("MOP IAPAndroid ==> DisconnectedTransactionResult - result : " + result); }
				
				if(result)
				{
					ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(_disconnectedMopIAPList[i]._itemKeyID);
					if(shopItem != null)
						ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem, false);
				}
				_disconnectedMopIAPList.RemoveAt(i);
				SaveDisconnectedMopIAP();
				
				return true;
			}
		}
		
		Debug.LogError("DisconnectedTransactionResult - ERROR - transactionID : " + transactionID);
		return false;
	}
	
	// PPPlugin
	public void TransactionResult(string netMsg)
	{
		if(DebugLog) { Debug.Log("MOP IAPAndroid ==> TransactionResult - netMsg : " + netMsg); }
		
		PPParserJson _PP = new PPParserJson(netMsg);
		if( _PP.ObjectStart("transaction") )
		{
			// "null" marks a key that never appeared in the reply.
			string transaction_id = "null";
			string pay_status = "null";
			for(;;)
			{
				if(_PP.ObjectEnd()) break;
				if(_PP.GetValueString("pg_transaction_id", ref transaction_id)) continue;
				if(_PP.GetValueString("pay_status", ref pay_status)) continue;
				_PP.Read();
			}
			
			// Without an ID nothing is removed. Otherwise only pay_status "SUCCESS" grants the
			// item; any other value, including a missing one, drops the entry without granting.
			if(transaction_id.Equals("null"))
			{
				Debug.LogError("TransactionResult - transaction_id - ERROR - netMsg : " + netMsg);
			}
			else if(pay_status.Equals("SUCCESS"))
			{
				DisconnectedTransactionResult(transaction_id, true);
			}
			else
			{
				DisconnectedTransactionResult(transaction_id, false);
			}
		}
		else
		{
			Debug.LogError("TransactionResult - transaction msg - ERROR - netMsg : " + netMsg);
		}
		
		// Update switched retry off before querying, so it is re-armed here while entries remain,
		// even after a parse error.
		if(_disconnectedMopIAPList.Count > 0)
			SetActiveDisconnectedRetry(true);
	}
	
	/// <summary>
	/// Also restarts the 10-second timer. A request to turn retry on is overridden when the queue
	/// is empty.
	/// </summary>
	public void SetActiveDisconnectedRetry(bool active)
	{
		_disconnectedRetry = active;
		_mopAccrueTime = 0.0f;
		if(_disconnectedMopIAPList.Count <= 0)
			_disconnectedRetry = false;
		
		if(DebugLog) { Debug.Log("MOP IAPAndroid ==> SetActiveDisconnectedRetry - call active : " + active + " / retry : " + _disconnectedRetry); }
	}
	
	
	/// <summary>
	/// Opens the purchase and queues the returned transaction ID on disk before any result arrives,
	/// so a crash or disconnect leaves it for the retry poll. Does nothing when no item key is set.
	/// </summary>
	protected void TransactionMopIAP()
	{
		if(_mopIAPState._itemKeyID > 0)
		{
			if(_mopIAPState._isVCashItem)
				_mopIAPState._transactionID = PPPlugController.openPurchaseGameCurrencyProduct(_mopIAPState._ppProductID);
			else
				_mopIAPState._transactionID = PPPlugController.openPurchaseProduct(_mopIAPState._ppProductID, string.Empty);
			
			AddDisconnectedMopIAP(_mopIAPState, true);
		}
	}
	
	/// <summary>
	/// isNoticePopup is passed through to PurchaseSuccessfulPopup. A null netMsg comes from the
	/// non-consumable check, where no transaction was queued, so the queue is touched only when
	/// netMsg is present.
	/// </summary>
	protected void SucceededMopPurchaseIAP(string netMsg, bool isNoticePopup)
	{
		// Item key 0 means no purchase is active, so a late callback after Clear does nothing.
		if(_mopIAPState._itemKeyID > 0)
		{
			PopupMgmt.Instance.CloseProgressPopup();
			
			ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(_mopIAPState._itemKeyID);
			if(shopItem != null)
				ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem, isNoticePopup);
			
			if(netMsg != null) { RemoveDisconnectedMopIAP(_mopIAPState); }
			
			_mopIAPState.Clear();
		}
	}
	
	protected void FailedMopPurchaseIAP(string netMsg)
	{
		if(_mopIAPState._itemKeyID > 0)
		{
			// A null netMsg comes from FirstPurchaseOfNonconsumableItemFailed, where nothing was
			// queued.
			if(netMsg != null)
			{
				string errorCode = PPRequestFindParser.failedToPPRequestCode(netMsg);
				// Error code "38382" keeps the queued entry and enables polling so its outcome is
				// checked later; any other code removes the entry.
				if(errorCode.Equals("38382"))
				{
					SetActiveDisconnectedRetry(true);
					if(DebugLog) { Debug.Log("MOP IAPAndroid ==> FailedMopPurchaseIAP - 38382 - netMsg : " + netMsg); }
				}
				else
				{
					RemoveDisconnectedMopIAP(_mopIAPState);
					if(DebugLog) { Debug.Log("MOP IAPAndroid ==> FailedMopPurchaseIAP - errorCode : " + errorCode); }
				}
			}
		
			// In every case the state is cleared and notice "4040" is shown.
			_mopIAPState.Clear();
			
			PopupMgmt.Instance.CloseProgressPopup();
			PopupMgmt.Instance.OpenNoticePopup("4040");
		}
	}
	
	#region PPManager
	public void FirstPurchaseOfNonconsumableItemResult(string netMsg)
	{
		if(_mopIAPState._itemKeyID > 0)
		{
			if(DebugLog) { Debug.Log("MOP IAPAndroid ==> FirstPurchaseOfNonconsumableItemResult - netMsg : " + netMsg); }
			
			PPParserJson _PP = new PPParserJson(netMsg);
			
			if( _PP.PropertyStart() ) {
				// Defaults to true, so a reply without "result" goes on to open a transaction. The
				// loop stops at "result" or at the object's end.
				bool isFirst = true;
				for( ;; ) {
					if( _PP.GetValueBool("result", ref isFirst) ) break;
					_PP.Read();
					if(_PP.ObjectEnd()) break;
				}
				
				// A false result means the item is already owned. It is reported as a success with
				// the notice variant, and netMsg null leaves the queue untouched.
				if(isFirst) { TransactionMopIAP(); }
				else { SucceededMopPurchaseIAP(null, true); }
			}
			
			_PP = null;
		}
		else
			Debug.LogError("MOP IAPAndroid ==> MOP - FirstPurchaseOfNonconsumableItemResult [ ItemKEYID ERROR ] - netMsg : " + netMsg);
	}
	
	public void FirstPurchaseOfNonconsumableItemFailed(string netMsg)
	{
		if(DebugLog) { Debug.Log("MOP IAPAndroid ==> FirstPurchaseOfNonconsumableItemFailed - netMsg : " + netMsg); }
		FailedMopPurchaseIAP(null);
	}
	#endregion
	
	#region PPPlugin
	public void MopPurchaseSucceededEvent(string netMsg, bool isVCashItem)
	{
		if(DebugLog) { Debug.Log("MOP IAPAndroid ==> MopPurchaseSucceededEvent - netMsg : " + netMsg); }
		// A VCash flag mismatch is only logged; success handling still runs.
		if(_mopIAPState._isVCashItem != isVCashItem)
			Debug.LogError("MOP IAPAndroid ==> MopPurchaseSucceededEvent - VCashItem ERROR - [ isVCashItem : " + isVCashItem);
		
		SucceededMopPurchaseIAP(netMsg, false);
	}
	
	public void MopPurchaseFailedEvent(string netMsg, bool isVCashItem)
	{
		if(DebugLog) { Debug.Log("MOP IAPAndroid ==> MopPurchaseFailedEvent - netMsg : " + netMsg); }
		// As in the success event, a mismatch is only logged before the failure is handled.
		if(_mopIAPState._isVCashItem != isVCashItem)
			Debug.LogError("MOP IAPAndroid ==> MopPurchaseFailedEvent - VCashItem ERROR - [ isVCashItem : " + isVCashItem);
			
		FailedMopPurchaseIAP(netMsg);
	}
	#endregion
	
	#endregion
	
	#region IAPAndroid
	public void restoreTransactionsIAP()
	{		
		if(DebugLog)
			Debug.Log("IAPAndroid ==> begin - android - restoreTransactionsIAP");
		
		IABAndroid.restoreTransactions();
	}
	
	/// <summary>
	/// Google path; aCustomArgument is the shop item key. Non-consumables already owned get the
	/// success popup without contacting billing.
	/// </summary>
	public void purchaseIAP(string aProductIdentifer, int aCustomArgument)
	{
		ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(aCustomArgument);
		if(shopItem != null)
		{
			if(DebugLog)
				Debug.Log("IAPAndroid ==> begin - android - purchaseIAP");
			
			if(ShopItemMgmt.Instance.IsPurchaseNonConsumableItem(shopItem.ShopItemDB.Item_key_id))
			{
				ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem);
			}
			else
			{
				PopupMgmt.Instance.OpenProgressPopup();
				
				// Only one Google purchase is tracked at a time; a new call overwrites the pending
				// one.
				iapState.Clear();
				iapState.inAppProductId = aProductIdentifer;
				iapState.aCustomIntegerArgument = aCustomArgument;
			
				IABAndroid.purchaseProduct(aProductIdentifer);
			}
		}
		else
			Debug.LogError("IAPAndroid ==> begin - android - purchaseIAP [ ItemKEYID ERROR ] - ItemKEYID " + aCustomArgument);
	}
	#endregion
		
	#region IAPAndroid Event
	// Fired when the restore transactions request has been processed
    private void transactionsRestoredEvent()
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> transactionsRestoredEvent" );
    }
    
    // Fired when there are restore transaction errors
    private void transactionRestoreFailedEvent( string error )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> transactionRestoreFailedEvent: " + error );
    }
    
    // Fired when a product is purchased or loaded from the initial query after startup
    private void purchaseSucceededEvent( string productId )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> OlympicsIAPAndroid purchaseSucceededEvent: " + productId );
		
		// With nothing pending, a product ID that maps to a non-consumable item is applied by its
		// key. With a purchase pending, only a matching product ID is handled and others are
		// ignored.
		if(iapState.aCustomIntegerArgument > 0)
		{
			if(iapState.inAppProductId.Equals(productId))
			{
				PopupMgmt.Instance.CloseProgressPopup();
				
				ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(iapState.aCustomIntegerArgument);
				if(shopItem != null)
					ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem);
				
				iapState.Clear();
			}
		}
		else
		{
			int _itemKeyID = 0;
			if(ShopItemMgmt.Instance.IsProductIdNonConsumableItem(productId, out _itemKeyID))
			{
				Util.Item_PaymentApply(_itemKeyID);
			}
		}
    }
    
    // Fired when a purchase is cancelled
    private void purchaseCancelledEvent( string productId )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> purchaseCancelledEvent: " + productId );
			
		// Same matching rule as purchaseSucceededEvent; a match clears the state and shows notice
		// "4040".
		if(iapState.aCustomIntegerArgument > 0)
		{
			if(iapState.inAppProductId.Equals(productId))
			{
				iapState.Clear();
				PopupMgmt.Instance.CloseProgressPopup();
				PopupMgmt.Instance.OpenNoticePopup("4040");
			}
		}
    }
    
    // Fired when the product failes
    private void purchaseFailedEvent( string productId )
    {
        if(DebugLog)
			Debug.Log( "IAPAndroid ==> purchaseFailedEvent: " + productId );
			
		if(iapState.aCustomIntegerArgument > 0)
		{
			// Same handling as a cancellation: clear the state, close progress and show notice
			// "4040".
			if(iapState.inAppProductId.Equals(productId))
			{
				iapState.Clear();			
				PopupMgmt.Instance.CloseProgressPopup();
				PopupMgmt.Instance.OpenNoticePopup("4040");
			}
		}
    }
    #endregion
}
