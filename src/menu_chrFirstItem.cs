/*
 * Shows the reward popup for the first item, which Util.Get_FirstItemIndex picks from slot 0's
 * _mainstet. The popup uses the item's name and icon path from its shop entry. Pressing OK closes
 * the popup, writes 1 to temp[1] of the save data and saves.
 */
using UnityEngine;

public class menu_chrFirstItem : MonoBehaviour {

	//==================================Set function====================================
    public void Set_Firstitem_popup()
    {
        int firstitem = Util.Get_FirstItemIndex(BaseGame.humanObj[0]._playerAttrs._mainstet);
        Set_getitem_popup(firstitem);
    }

	private void Set_getitem_popup( int _itemIndex )
	{
		
		BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_POPUP_RESULTIND,false);

		PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_453;
		PopupMgmt.popup_paytype = PAY_TYPE.ITEM;
        ShopItem si = ShopItemMgmt.Instance.GetShopItem(_itemIndex);
        PopupMgmt._text = LanguageManager.GetText(3, si.ShopItemDB.NameKey);
        string path = Util.GetIconResFilePath(si.UIPanelType) + "/" + si.ShopItemDB.Res_name;
        PopupMgmt.popup_itemstr = path;

		PopupMgmt.setListData( PopupMgmt._slectpopup );
		// The OK button is bound by method name, so renaming PopupGetItemOk breaks it.
		PopupMgmt.AddButtonInputDelegate("ok",this,"PopupGetItemOk");
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,false);
		ObjectTools.init_blockInput();
		
	}
	//=======================Button Click=====================
	public void PopupGetItemOk()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);

		PopupMgmt.startMoveList( PopupMgmt._slectpopup , true );

		GameSaveLoad.instance.Get_Data().temp[1] = 1;
		GameSaveLoad.instance.Save();
	}
	
}
