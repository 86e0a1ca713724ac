using UnityEngine;
using System;

/// <summary>
/// One shop entry: its database row plus the price and currency derived from it.
/// </summary>
public class ShopItem
{
	public ENWItemType					NWItemType;				// 아이템 netWork타입.
	public EItemPanelType				UIPanelType;			// 아이템에 속한 판넬타입(ShopCategory Content).	
	/// <summary>
	/// Used when different network types are merged into one wear type.
	/// </summary>
	public ENWItemWearType				WearItemType;			// 아이템이 nwType 중복 제거되었을 경우. 예 : BodyCostume, HeadCostume 중복 제거되어있음.
	
	public int						MemberItemAccumulated;	// 고유로 받은 아이템 양. 사실상 존재여부 구분용.
	public CommonVariables.Common_ShopItemRow	ShopItemDB;		// 아이템 속성값
	
	public ECurrencyType	CurrencyType;		// 우주 표현 타입
	public float			PriceOrg;			// 우주 표현 가격
	
	public UIStateToggleBtn	Temp_ListContaineEquipTBtn;	// 현재 상점 리스트에 할당된 Btn. *외부에서 을 처리해줄 수도 있다.
	
	
	public void SetShopItemDB(CommonVariables.Common_ShopItemRow shopItemDB)
	{
		ShopItemDB = shopItemDB;
		PriceOrg = ShopItemDB.Price_org;
		// 화폐 단위 Set
		if(ShopItemDB.Currency_type.Equals("WWW") == true) CurrencyType = ECurrencyType.WWW;
		else switch(Util_Setting.Get_Maket_type())
		{
			case "APPLE" : CurrencyType = ECurrencyType.USD; break;
			case "GOOGLE" : CurrencyType = ECurrencyType.USD; break;
			case "GOOGLE_KOR" : CurrencyType = ECurrencyType.KRW; break;
			case "TSTORE" : CurrencyType = ECurrencyType.KRW; break;
			case "CHINAMOBILE" : CurrencyType = ECurrencyType.CHY; break;
			default : CurrencyType = ECurrencyType.USD; break;
		}
	}

	public int GetShopAccumulated()
	{
		if(NWItemType == ENWItemType.ConsumeItem)
		{
			// Only consume items have an amount. Their row must be a ShopItemRow_Consume, or the
			// cast throws. Other types return 0.
			CommonVariables.ShopItemRow_Consume consumeRow = (CommonVariables.ShopItemRow_Consume)ShopItemDB;
			return consumeRow.Product_Amount;
		}
		return 0;
	}
}
