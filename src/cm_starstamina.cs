using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// ScrollList data클래스
/// 클릭시 데이터를 넘기기 위한 클래스
/// </summary>
public class cm_starstamina : MonoBehaviour {
	
	public UIScrollList star_list;
	public UIScrollList stamina_list;
	public GameObject star_item;
	public GameObject stamina_item;
	
	/// <summary>
	/// Holds the item whose payment popup is open; while it is set, further taps are ignored.
	/// </summary>
	private ShopItem _purchaseProgressItem;
	
	/// <summary>
	/// 언어변환 설정
	/// </summary>
	/// <param name="star">Star or Stamina 클래스의 변수를 알맞게 변경 : True(별)/False(스테미나)</param>
	/// <param name="shopItem">상품</param>
	/// <param name="listContainerObj">실제 화면에 출력될 목록 한개</param>
	private void InitItemLanguage(bool star, ShopItem shopItem, GameObject listContainerObj)
	{
		// 상품별 별 or 스테미나
		SpriteText itemType = ObjectTools.findChild(listContainerObj, "02_title_text").GetComponent<SpriteText>();
		string strItemCount=string.Empty;
		if(star)
		{
			CommonVariables.ShopItemRow_VCash sidb = (CommonVariables.ShopItemRow_VCash)shopItem.ShopItemDB;
			// Star items read their recharge amount and stamina items their add count; the cast
			// depends on the star flag matching the list the item came from.
			strItemCount = String.Format("{0}", sidb.VCash_recharge);
		}
		else
		{
			CommonVariables.ShopItemRow_Stamina sidb = (CommonVariables.ShopItemRow_Stamina)shopItem.ShopItemDB;
			strItemCount = String.Format("{0}", sidb.Add_stamina_cnt);
		}
		Util_Language.instance.Set_DirectSpriteText(itemType.gameObject, strItemCount);
		
		// 상품설명
		SpriteText itemExplain = ObjectTools.findChild(listContainerObj, "04_explanation_text").GetComponent<SpriteText>();
		// An empty explain key clears the text instead of looking up a language entry.
		if(shopItem.ShopItemDB.ExplainKey == string.Empty)
		{
			itemExplain.Text = string.Empty;
		}
		else
		{
			Util_Language.instance.Set_spriteText(itemExplain, CM_TEXT.ITEM, shopItem.ShopItemDB.ExplainKey);
		}
	}
	
	/// <summary>
	/// 돈 설정
	/// </summary>
	/// <param name="shopItem">상품</param>
	/// <param name="listContainerObj">실제 화면에 출력될 목록 한개</param>
	private void InitItemMoney(ShopItem shopItem, GameObject listContainerObj)
	{
		// 상품돈
		SpriteText itemMoney = ObjectTools.findChild(listContainerObj, "03_price_text").GetComponent<SpriteText>();
		UIStateToggleBtn itemIcon = ObjectTools.findChild(listContainerObj, "ItemMoneyIcon").GetComponent<UIStateToggleBtn>();
		switch(shopItem.CurrencyType)
		{
		case ECurrencyType.WWW:
			{
				itemIcon.SetToggleState(0);
				// WWW, CHY and KRW show the price cut to an integer; USD keeps up to two decimals,
				// so 1.5 shows as "1.5".
				itemMoney.Text = String.Format("{0}", (int)shopItem.PriceOrg);
			} break;
		case ECurrencyType.USD:
			{
				itemIcon.SetToggleState(1);
				itemMoney.Text = String.Format("{0:0.##}", shopItem.PriceOrg);
			} break;
		case ECurrencyType.CHY:
			{
				itemIcon.SetToggleState(2);
				itemMoney.Text = String.Format("{0}", (int)shopItem.PriceOrg);
			} break;
		case ECurrencyType.KRW:
			{
				itemIcon.SetToggleState(3);
				itemMoney.Text = String.Format("{0}", (int)shopItem.PriceOrg);
			} break;
		default:
			{
				itemIcon.SetToggleState(1);
				itemMoney.Text = "0";
			} break;
		}
		// 돈 아이콘 위치 맞춰주기
		itemIcon.transform.localPosition = new Vector3((4.9f - itemMoney.TotalWidth * itemMoney.transform.localScale.x), 
			itemIcon.transform.localPosition.y, 
			itemIcon.transform.localPosition.z);
	}
	
	/// <summary>
	/// 별 or 스테미나 리스트에 상품 추가
	/// </summary>
	/// <param name="star">Star or Stamina 클래스의 변수를 알맞게 변경 : True(별)/False(스테미나)</param>
	/// <param name="shopItem">상품</param>
	private void AddList(bool star, string method, ShopItem shopItem)
	{
		GameObject listContainerObj;
		if(star)	listContainerObj = (GameObject)Instantiate(star_item);
		else		listContainerObj = (GameObject)Instantiate(stamina_item);
			
		// 결제 이벤트 등록
		UIButton payBackBtn = ObjectTools.findChild(listContainerObj, "00_btn_back").GetComponent<UIButton>();
		// A single delegate serves every row; it finds the item through the tapped object's parent
		// container Data.
		payBackBtn.AddInputDelegate(this.InputDelegate);
		
		InitItemMoney(shopItem, listContainerObj);

		InitItemLanguage(star, shopItem, listContainerObj);
		
		// 클릭 이벤트에 필요한 데이터를 저장
		listContainerObj.GetComponent<UIListItemContainer>().Data = shopItem;
		
		// 모든 상품을 추가
		if(star)	star_list.AddItem(listContainerObj);
		else		stamina_list.AddItem(listContainerObj);
	}
	
	/// <summary>
	/// 별&스테미나 모든 상품 목록을 출력
	/// </summary>
	public void StarStaminaInit()
	{
		star_list.ClearList(true);
		stamina_list.ClearList(true);
		
		// The method names are passed to AddList, but AddList does not read that parameter.
		string[] methodInvoke = new string[] { "star_item_btn", "stamina_item_btn" };
		
		// 별 리스트
		List<ShopItem> starList = ShopItemMgmt.Instance.GetPanelShopItemList( EItemPanelType.VCash );
		foreach(ShopItem si in starList)
		{
			// Only items marked "Y" are listed, and WWW-priced items are left out of both lists.
			if(si.ShopItemDB.Display_yn == "Y" && si.CurrencyType != ECurrencyType.WWW)
				AddList(true, methodInvoke[0], si);
		}
		
		// 스테미나 리스트
		List<ShopItem> stminaList = ShopItemMgmt.Instance.GetPanelShopItemList( EItemPanelType.Stamina );
		foreach(ShopItem si in stminaList)
		{
			if(si.ShopItemDB.Display_yn == "Y" && si.CurrencyType != ECurrencyType.WWW)
				AddList(false, methodInvoke[1], si);
		}
	}
	
	void Awake()
	{
		StarStaminaInit();
	}

	/// <summary>
	/// 결제UI의 상품 클릭 이벤트
	/// </summary>
	/// <param name="ptr">터치 이벤트의 메세지</param>
	void InputDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			// 청음/구매진행중 및 팝업오픈중에 버튼을 누를 수없게
			if (_purchaseProgressItem != null || PopupMgmt.Instance.IsOpenNoticePopup)
				return;
			
			BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
			
			// 부모에서 데이터 가져옴
			_purchaseProgressItem = (ShopItem)ptr.targetObj.transform.parent.gameObject.
				GetComponent<UIListItemContainer>().Data;
			
			string message = LanguageManager.GetText(4, "4015");
			Util.Item_PaymentPopup(_purchaseProgressItem.ShopItemDB.Item_key_id, message, this, "PopupCompletePurchaseOk", "PopupCompletePurchaseCancel");
		}
	}
	
	// 팝업 확인
	public void PopupCompletePurchaseOk()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		// 팝업 삭제..
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		
		// Guards against a confirm with no pending item; the popup is still closed first.
		if(_purchaseProgressItem == null)
		{
			Debug.LogError("cm_starstamina - PopupCompletePurchaseOk() - [ purchaseProgressItem NULL - ERROR ]");
			return;
		}
		
		// 결제 API 설정 및 호출
		ShopItemMgmt.Instance.PaymentVaProduct(_purchaseProgressItem);
		
		// 상품 결제 정보 Clear
		_purchaseProgressItem = null;
	}
	
	// 팝업 취소
	public void PopupCompletePurchaseCancel()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON);
		
		// 팝업 삭제..
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		
		// 상품 결제 정보 Clear
		_purchaseProgressItem = null;
	}
}  
