/*
 * Runs the gift inbox panel: it builds one list row per entry in Data_NetWork.giftList, lets the
 * player pick a row, confirms by popup, requests the gift from the server and applies the reward
 * locally. Progress goes through GIFT_STEP values set by Set_GiftStep, and Update polls the
 * network result only during NET_GET_ITEM. Each row carries its position as text, which must stay
 * equal to its index in giftList; Delete_gift_list renumbers rows to keep that true.
 * Set_StartGiftStep must be called to build the list, and the exit button hands control back to
 * the Title object.
 */
using UnityEngine;

public class menu_gift : MonoBehaviour {
    /// <summary>
    /// Scroll list that receives one cloned row per gift.
    /// </summary>
    public UIScrollList m_gift_list;
    /// <summary>
    /// Row template cloned once per gift; it must contain the child objects that Set_Data_init
    /// looks up by name.
    /// </summary>
    public GameObject   m_gift_item_obj;

    /// <summary>
    /// Name of the panel that start_moveAni and stop_moveAni move in and out; set in Start.
    /// </summary>
    string m_panelname = string.Empty;
    /// <summary>
    /// Index of the tapped gift in both giftList and the scroll list, read from the row's index
    /// text.
    /// </summary>
    int m_slectlistitem = 0;
    private enum GIFT_STEP
    {
        NULL = 0,
        GIFT_DATA_INIT ,
        GIFT_VIEW_POPUP,
        NET_GET_ITEM,
        GIFT_GET_ITEM_SUCCESS,
        GIFT_GET_ITEM_FAIL,
    }
    /// <summary>
    /// Current step; Update acts only when it is NET_GET_ITEM.
    /// </summary>
    GIFT_STEP m_stepIndex;

    /// <summary>
    /// Binds the exit button by method name to set_exit. The sound and network managers are looked
    /// up only when no earlier scene has set them.
    /// </summary>
    void Start()
    {
        m_panelname = "gift_list_poup";
        m_stepIndex = GIFT_STEP.NULL;
        if (BaseGame.sound == null)
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
         if (Data_NetWork.instance.netmgmt == null)
            Data_NetWork.instance.netmgmt = GameObject.Find("Network_Mgmt").GetComponent<Network_Mgmt>();

         string[] EventName = { "03_exit_Btn" };
         string[] MethodName = { "set_exit" };
         GameObject _Obj = gameObject;
         UIButton _UIbtn;

         for (int i = 0; i < EventName.Length; i++)
         {
             _UIbtn = ObjectTools.findChild(_Obj, EventName[i]).GetComponent<UIButton>();
             _UIbtn.scriptWithMethodToInvoke = this;
             _UIbtn.methodToInvoke = MethodName[i];
         }

    }

    /// <summary>
    /// Entry point used from outside; it builds the list and brings the panel in.
    /// </summary>
    void Set_StartGiftStep()
    {
        Set_GiftStep(GIFT_STEP.GIFT_DATA_INIT);
    }
    /// <summary>
    /// Sets the step and runs its action at once. net_process is reset to NULL first, so the
    /// NET_GET_ITEM poll waits for the new request rather than reading a previous result.
    /// </summary>
    void Set_GiftStep(GIFT_STEP _index)
    {
        m_stepIndex =_index;
        Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);

        switch (m_stepIndex)
        {
            case GIFT_STEP.GIFT_DATA_INIT:

                Set_Data_init();

                //menu페널 애니메이션 시작
                start_moveAni();
                // The scrollbar is set up from 4 and the gift count, after the rows exist.
                UISlider _gift_slider = (UISlider)GameObject.Find("02_scrollbar").GetComponent("UISlider");
                ObjectTools.init_scrollBar(_gift_slider, 4, Data_NetWork.instance.giftList.Count);
                ObjectTools.init_blockInput();
                break;
            // GIFT_VIEW_POPUP and the later reward steps all read giftList at m_slectlistitem, so
            // that index must still be valid when they run.
            case GIFT_STEP.GIFT_VIEW_POPUP:
                Set_gift_popup(Data_NetWork.instance.giftList[m_slectlistitem].type);
                break;
            case GIFT_STEP.NET_GET_ITEM:
                Data_NetWork.instance.netmgmt.Request_Gift_Get(Data_NetWork.instance.giftList[m_slectlistitem].reward_id);
                break;
            case GIFT_STEP.GIFT_GET_ITEM_SUCCESS:
                // The result popup and reward read the entry before Delete_gift_list removes it
                // from both lists; the scrollbar is then recomputed for the smaller count.
                Set_getitem_popup(Data_NetWork.instance.giftList[m_slectlistitem].type);
                Delete_gift_list(m_slectlistitem);

                _gift_slider = (UISlider)GameObject.Find("02_scrollbar").GetComponent("UISlider");
                ObjectTools.init_scrollBar(_gift_slider, 4, Data_NetWork.instance.giftList.Count);
                m_gift_list.UpdateCamera();
                break;
            case GIFT_STEP.GIFT_GET_ITEM_FAIL:
                Show_NoReceiveItemPOPUP();
                break;
        }
    }
    void Update()
    {
        switch (m_stepIndex)
        {
            case GIFT_STEP.NET_GET_ITEM:
                // A successful call with isReciveGift false still counts as a failure. On a
                // network failure, retries left show the failure popup, while none left re-enters
                // NET_GET_ITEM, which sends the request again.
                if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                {
                    if (Data_NetWork.instance.isReciveGift == true)
                        Set_GiftStep(GIFT_STEP.GIFT_GET_ITEM_SUCCESS);
                    else
                        Set_GiftStep(GIFT_STEP.GIFT_GET_ITEM_FAIL);
                }
                else if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                {
                    if (Data_NetWork.instance.netmgmt.retrycount > 0)
                        Set_GiftStep(GIFT_STEP.GIFT_GET_ITEM_FAIL);
                    else
                        Set_GiftStep(m_stepIndex);
                }
                break;
        }
    }
    private void Set_Data_init()
    {
        GameObject _Obj = null;
		// Creates a row for each gift in list order and writes the loop index into
		// "04_item_index_text", which is how a later tap finds its gift.
		for (int i = 0; i < Data_NetWork.instance.giftList.Count; i++)
        {
            _Obj = (GameObject)Instantiate(m_gift_item_obj);
            UIButton btn_obj = ObjectTools.findChild(_Obj, "gift_item_button").GetComponent<UIButton>();
            btn_obj.AddInputDelegate(SelectButtonDelegate);

            GameObject icon_image = ObjectTools.findChild(_Obj, "00_item_img");
            SpriteText itemname_text = ObjectTools.findChild(_Obj, "01_itemname_text").GetComponent<SpriteText>();

            string _resfilename = string.Empty;
            
            // "GOLD" gifts show a fixed gold icon and the amount. Any other type is looked up as a
            // shop item by item_id to get its icon and localized name.
            if(Data_NetWork.instance.giftList[i].type == "GOLD")
            {
                _resfilename = Util.GetIconResFilePath(EItemPanelType.VCash);
                _resfilename += "/ui_shop_icon_gold_1";
                icon_image.renderer.material.mainTexture =  (Texture2D)Resources.Load(_resfilename);
                itemname_text.text = Data_NetWork.instance.giftList[i].gold + string.Empty;
            }
            else
            {
                ShopItem shopitem = ShopItemMgmt.Instance.GetShopItem((int)Data_NetWork.instance.giftList[i].item_id);
                _resfilename = Util.GetIconResFilePath(shopitem.UIPanelType);
                _resfilename = _resfilename + "/" + shopitem.ShopItemDB.Res_name;
                icon_image.renderer.material.mainTexture = (Texture2D)Resources.Load(_resfilename);
                Util_Language.instance.Set_spriteText((SpriteText)itemname_text, CM_TEXT.ITEM, shopitem.ShopItemDB.NameKey);
            }

            SpriteText itemdate_text = ObjectTools.findChild(_Obj, "02_item_date_text").GetComponent<SpriteText>();
            // The date text keeps only the part of give_dt before the first space.
            string _giftdate = Data_NetWork.instance.giftList[i].give_dt + string.Empty;
            string[] _str = _giftdate.Split(' ');
            itemdate_text.text = _str[0];

            SpriteText itemexp_text = ObjectTools.findChild(_Obj, "03_item_exp_text").GetComponent<SpriteText>();
            Util_Language.instance.Set_DirectSpriteText(itemexp_text.gameObject, Data_NetWork.instance.giftList[i].local.name);

            SpriteText itemindex_text = ObjectTools.findChild(_Obj, "04_item_index_text").GetComponent<SpriteText>();
            itemindex_text.text = i + string.Empty;

            m_gift_list.AddItem(_Obj);
        }
	}
    //해당 GIFT 아이템을 클릭했을 때
    private void SelectButtonDelegate(ref POINTER_INFO ptr)
    {
        // Only taps count. The index is parsed from the tapped row's text with Convert.ToInt32, so
        // that text must hold a plain number.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            SpriteText Selectitm_text = null;
            //for 선택시 해당 인덱스 불러온다.
            Selectitm_text = ObjectTools.findChild(ptr.targetObj.gameObject, "04_item_index_text").GetComponent<SpriteText>();
            m_slectlistitem = System.Convert.ToInt32(Selectitm_text.text);
            //변수에 해당 index값 대입한다.
            Set_GiftStep(GIFT_STEP.GIFT_VIEW_POPUP);
        }
    }

    void Set_getitem_popup(string _type)
    {
        // Shows the success popup P_ID_PP_452, with PopupGetItemOk as its ok handler, and then
        // credits the reward: Use_Star with the gold amount for "GOLD", Item_PaymentApply with the
        // item id otherwise.
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_452;

        if (_type == "GOLD")
        {
            PopupMgmt.popup_pay = (int)Data_NetWork.instance.giftList[m_slectlistitem].gold;
            PopupMgmt.popup_paytype = PAY_TYPE.STAR;
            PopupMgmt._text = LanguageManager.GetText(4, "4049");
        }
        else
        {
            PopupMgmt.popup_paytype = PAY_TYPE.ITEM;
            PopupMgmt._text = LanguageManager.GetText(4, "4049");
            ShopItem shopitem = ShopItemMgmt.Instance.GetShopItem((int)Data_NetWork.instance.giftList[m_slectlistitem].item_id);
            PopupMgmt._text = PopupMgmt._text + "\n" + LanguageManager.GetText(3, shopitem.ShopItemDB.NameKey);
            string _itemname = Util.GetIconResFilePath(shopitem.UIPanelType);
            _itemname = _itemname + "/" + shopitem.ShopItemDB.Res_name;
            PopupMgmt.popup_itemstr = _itemname;
        }

        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupGetItemOk");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);

        if (Data_NetWork.instance.giftList[m_slectlistitem].type == "GOLD")
        {
            Util.Use_Star((int)Data_NetWork.instance.giftList[m_slectlistitem].gold, false);
        }
        else
        {
            Util.Item_PaymentApply((int)Data_NetWork.instance.giftList[m_slectlistitem].item_id);
        }
        
        ObjectTools.init_blockInput();

    }

    public void PopupGetItemOk()
    {
        // Closes the success popup and leaves the panel when no rows remain, as happens after
        // taking the last gift.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);

        ObjectTools.init_blockInput();

        if(m_gift_list.Count < 1)
            set_exit();
    }


    void Set_gift_popup(string _type)
    {
        // Confirmation popup: P_ID_PP_451 with the gold amount for "GOLD", P_ID_PP_450 with item
        // name and icon path otherwise. Ok leads to PopupGiftGetOk and no leads to PopupGiftGetNo.
        if(_type == "GOLD")
        {
            PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_451;
            PopupMgmt.popup_pay = (int)Data_NetWork.instance.giftList[m_slectlistitem].gold;
            PopupMgmt.popup_paytype = PAY_TYPE.STAR;
            PopupMgmt._text = LanguageManager.GetText(4, "4061");
        }
        else
        {
            PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_450;
            PopupMgmt._titletext = LanguageManager.GetText(4, "4061");
            ShopItem shopitem = ShopItemMgmt.Instance.GetShopItem((int)Data_NetWork.instance.giftList[m_slectlistitem].item_id);
            PopupMgmt._text = LanguageManager.GetText(3, shopitem.ShopItemDB.NameKey);
            string _itemname = Util.GetIconResFilePath(shopitem.UIPanelType);
            _itemname = _itemname + "/" + shopitem.ShopItemDB.Res_name;
            PopupMgmt.popup_itemstr = _itemname;
        }

        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupGiftGetOk");
        PopupMgmt.AddButtonInputDelegate("no", this, "PopupGiftGetNo");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
    }

    public void PopupGiftGetOk()
    {
        // Starts the server request before closing the confirmation popup; _slectpopup still names
        // that popup here.
        Set_GiftStep(GIFT_STEP.NET_GET_ITEM);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    public void PopupGiftGetNo()
    {
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    public void Show_NoReceiveItemPOPUP()
    {
        // Closes the current popup, then shows message P_ID_PP_104; its ok reuses PopupGiftGetNo,
        // which just closes it.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_104;
        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt._text = LanguageManager.GetText(4, "4047");
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupGiftGetNo");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
    }
    //리스트에서 선택한 Gift를 지우고 리스트 갱신
    private void Delete_gift_list(int _index)
    {
        // Rows after the removed one are renumbered down by one before removal: with rows 0, 1 and
        // 2 and index 1, row 2 becomes "1". giftList then drops the same entry, so row texts and
        // list indexes stay aligned.
        int donew = System.Convert.ToInt32(_index); //선택지우고,다음 노드부터 순서 갱신
        SpriteText _txtObj;
        GameObject _obj;
        for (int i = donew + 1; i < m_gift_list.Count; i++ )
        {
            _obj = m_gift_list.GetItem(i).gameObject;
            _txtObj = ObjectTools.findChild(_obj, "04_item_index_text").GetComponent<SpriteText>();
            _txtObj.text = (i - 1).ToString();
            Debug.Log("_txtObj.text = " + _txtObj.text);
        }

        m_gift_list.RemoveItem(_index, true, true);
        Data_NetWork.instance.giftList.RemoveAt(m_slectlistitem);
    }

    void set_exit()
    {
        // Moves the panel out and tells the Title object to advance to its NEXT_SCENE step.
        stop_moveAni();
        Title _title = GameObject.Find("Title").GetComponent<Title>();
        _title.Set_Step(Title.TITLE_STEP.NEXT_SCENE);
    }

    public void start_moveAni()
    {
        // Brings in the panel named in m_panelname; stop_moveAni dismisses that same panel.
        ObjectTools.panelBringInForward(m_panelname);
    }

    public void stop_moveAni()
    {
        ObjectTools.panelDismissBack(m_panelname);
    }
}
