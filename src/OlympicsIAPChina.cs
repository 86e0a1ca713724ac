/*
 * Runs in-app purchases through CmBillingAndroid when the market type is "CHINAMOBILE".
 * purchaseIAP records the pending product in iapState and opens the billing view. Update then
 * polls GetBillingResult every frame while aCustomIntegerArgument is above zero. On result 1 it
 * shows the success popup and sends a purchase log; on 2 or 3 it shows a notice. It clears the
 * state in both cases. Awake must have initialized the billing instance beforehand, and
 * OnApplicationQuit shuts it down.
 */
using UnityEngine;

public class OlympicsIAPChina : MonoBehaviour
{
	protected bool				DebugLog		= false;
	/// <summary>
	/// Holds the single pending purchase. aCustomIntegerArgument above zero marks it as in
	/// progress, and Clear ends it so that Update stops polling.
	/// </summary>
	protected ChinaIAPState		iapState		= new ChinaIAPState();
	
	//////////////////////////////////////////////////////////////////////////
	// class : IAPState
	//////////////////////////////////////////////////////////////////////////
	public class ChinaIAPState
	{
		public string		inAppProductId;
		public int			aCustomIntegerArgument;

		//------------------------------------------------------
		//
		//------------------------------------------------------
		public ChinaIAPState()
		{
		}

		//------------------------------------------------------
		//
		//------------------------------------------------------
		public void Clear()
		{
			inAppProductId			= string.Empty;
			aCustomIntegerArgument	= 0;
		}
	}
	
	//------------------------------------------------------
	//
	//------------------------------------------------------
	private void Awake()
	{
		// Awake, Start and OnApplicationQuit each return early outside the "CHINAMOBILE" market,
		// so on other markets this component neither initializes nor exits the billing instance.
		if (Util_Setting.Get_Maket_type() != "CHINAMOBILE")
		{
			return;
		}

		CmBillingAndroid	cmbilling	= CmBillingAndroid.Instance;
		
		cmbilling.InitializeApp("london2012", "evsavo", string.Empty);
		
		// Keeps this component alive across scene loads, so the polling in Update survives while a
		// billing view is open.
		DontDestroyOnLoad(this);
	}
	
	//------------------------------------------------------
	//
	//------------------------------------------------------
	private void Start()
	{
		if (Util_Setting.Get_Maket_type() != "CHINAMOBILE")
		{
			return;
		}
	}

	//------------------------------------------------------
	//
	//------------------------------------------------------
	private void OnApplicationQuit()
	{
		if (Util_Setting.Get_Maket_type() != "CHINAMOBILE")
		{
			return;
		}

		CmBillingAndroid	cmbilling	= CmBillingAndroid.Instance;
		cmbilling.Exit();
	}
	
	//------------------------------------------------------
	//
	//------------------------------------------------------
	private void Update()
	{
		// Any result other than 1, 2 or 3 falls through the switch, so the same product is polled
		// again on the next frame.
		if(iapState.aCustomIntegerArgument > 0)
		{
			CmBillingAndroid	cmbilling	= CmBillingAndroid.Instance;
			int					result		= cmbilling.GetBillingResult(iapState.inAppProductId);

			switch(result)
			{
			// A. 구매 성공
			case 1 :
				if (DebugLog)
				{
					Debug.Log("IAPChina ==> purchaseIAP - SUCCESS - [ productId: " + iapState.inAppProductId);
				}

				PopupMgmt.Instance.CloseProgressPopup();
				
				ShopItem	shopItem	= ShopItemMgmt.Instance.GetShopItem(iapState.aCustomIntegerArgument);

                if (shopItem != null)
				{
					ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem);

					// The log sends PP_id and the original price as text, plus whether the item is
					// consumable; a non-consumable item gives instance NONCONSUMABLE.
					string kpp_id	= string.Format("{0}", shopItem.ShopItemDB.PP_id);
					string price	= string.Format("{0}", shopItem.PriceOrg);
					string instance = "CONSUMABLE";

					if(ShopItemMgmt.Instance.IsNonConsumableItem(shopItem.ShopItemDB.Item_key_id))
					{
						instance	= "NONCONSUMABLE";
					}

					Data_NetWork.instance.netmgmt.Request_Chinamobile_Log_ADD(kpp_id, price, instance);
				}
				iapState.Clear();
				break;
				
				// B. 구매 실패 처리
			case 2 :
			case 3 :
				iapState.Clear();
				
				PopupMgmt.Instance.CloseProgressPopup();
                PopupMgmt.Instance.OpenNoticePopup("4040");

				if (DebugLog)
				{
					Debug.Log("IAPChina ==> purchaseIAP - CANCELLED / FAILED - [ productId: " + iapState.inAppProductId);
				}
				break;
			}
		}
	}
	
	//------------------------------------------------------
	//
	//------------------------------------------------------
	public void purchaseIAP(string aProductIdentifer, int aCustomArgument)
	{
		ShopItem	shopItem	= ShopItemMgmt.Instance.GetShopItem(aCustomArgument);
		
		if (shopItem != null)
		{
			bool bCanbeMultiRequest	= true;
		
			// A non-consumable may not be requested more than once. The flag is passed to
			// RunBillingView and also decides whether an earlier activation is checked first.
			if(ShopItemMgmt.Instance.IsNonConsumableItem(shopItem.ShopItemDB.Item_key_id))
			{
				bCanbeMultiRequest	= false;
			}

			// Only the last three characters of the identifier become the billing product id; an
			// identifier ending in "012" gives "012". This short id is the one Update later polls.
			string productId		= aProductIdentifer.Substring(aProductIdentifer.Length - 3);

			// A non-consumable that the billing instance already reports as activated gets the
			// success popup without billing. iapState is left untouched, so Update does not start
			// polling.
			if(!bCanbeMultiRequest && CmBillingAndroid.Instance.GetActivateFlag(productId))
			{
				ShopItemMgmt.Instance.PurchaseSuccessfulPopup(shopItem);

				if (DebugLog)
				{
					Debug.Log("IAPChina ==> China - purchaseIAP - [ already purchased ] - [ FULL productId: " + aProductIdentifer);
					Debug.Log("=======================> productId: " + productId);
				}
			}
			else
			{
				PopupMgmt.Instance.OpenProgressPopup();
			
				// State is set before RunBillingView, so Update begins polling this product on the
				// next frame.
				iapState.Clear ();
				iapState.inAppProductId				= productId;
				iapState.aCustomIntegerArgument		= aCustomArgument;
				
				CmBillingAndroid.Instance.RunBillingView(true, bCanbeMultiRequest, productId );


				if (DebugLog)
				{
					Debug.Log("IAPChina ==> begin - China - purchaseIAP -  [ FULL productId: " + aProductIdentifer);
					Debug.Log("=======================> productId: " + productId);
				}
			}
		}
		else
		{
			Debug.LogError("IAPChina ==> begin - China - purchaseIAP [ ItemKEYID ERROR ] - ItemKEYID " + aCustomArgument);
		}
	}
}
