/*
 * Runs the coupon screen: the OK button sends the typed code to the server, and Update polls the
 * network manager's state for the answer. The result is shown as a reward popup, with the reward
 * applied afterwards, or as an error popup. m_stepIndex holds the current step, and only
 * NET_COUPON_SEND is polled; the success and fail steps do their work once, when Set_CouponStep
 * enters them. Start must run first, because it resolves the sound and network managers and caches
 * the text field that the other methods read.
 */
using UnityEngine;

public class menu_coupon : MonoBehaviour {


    enum COUPON_STEP
    {
        NULL = 0,
        NET_COUPON_SEND ,   // 쿠폰 번호 체크
        GET_COUPON_SUCCESS, // 쿠폰 아이템 받기 성공
        GET_COUPON_FAIL,    // 쿠폰 아이템 받기 실패
    }


    private COUPON_STEP m_stepIndex;
    SpriteText txtObj = null;

	// Use this for initialization
	void Start () {

        if (BaseGame.sound == null)
        {
            BaseGame.sound    = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }
        if (Data_NetWork.instance.netmgmt == null)
        {
            Data_NetWork.instance.netmgmt = GameObject.Find("Network_Mgmt").GetComponent<Network_Mgmt>();
        }
       
        // These arrays are parallel: the button named at index i invokes the method named at index
        // i, bound by name through UIButton.
        string[] btnName = {  "OkBtn"};
        string[] btnFunc = {  "Set_StartCouponStep"};
        GameObject _ACbtnParent = this.gameObject ;

        for (int i = 0; i < btnName.Length; i++)
        {
            ObjectTools.findChild(_ACbtnParent, btnName[i]).GetComponent<UIButton>().scriptWithMethodToInvoke = this;
            ObjectTools.findChild(_ACbtnParent, btnName[i]).GetComponent<UIButton>().methodToInvoke = btnFunc[i];
        }
    
        txtObj = ObjectTools.findChild(_ACbtnParent, "control_text").GetComponent<SpriteText>();

        Set_CouponStep(COUPON_STEP.NULL);

	}

    void Set_StartCouponStep()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);

        // Codes shorter than 10 characters are rejected here with the not-exists message, and no
        // request is sent.
        if (txtObj.text.Length < 10)
        {
            Show_NoReceiveItemPOPUP("NOT_EXISTS_COUPON");  // 4013
        }else{
            Set_CouponStep(COUPON_STEP.NET_COUPON_SEND);
        }
        
    }
    void Set_CouponStep(COUPON_STEP _index)
    {
        m_stepIndex = _index;
        // net_process is reset on every step change, so Update's SUCCESS and FAIL checks only see
        // a result that arrives after this call.
        Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);

        switch( m_stepIndex ){
            case COUPON_STEP.NET_COUPON_SEND:
                // If auto login is not ready, no request is sent here. Update then waits: on
                // AUTO_SUCCESS it re-enters this step to send the request, and on AUTO_FAIL it
                // moves to the fail step.
                if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
                {
                    // The code is sent in upper case.
                    Data_NetWork.instance.netmgmt.Request_Coupon_Get(txtObj.text.ToUpper());
                }
                break;
            case COUPON_STEP.GET_COUPON_SUCCESS:
                Set_getitem_popup(Data_NetWork.instance.couponItem.type);
                break;
            case COUPON_STEP.GET_COUPON_FAIL:
                Show_NoReceiveItemPOPUP(Data_NetWork.instance.errorMsg);
                break;
        }
       
    }

    // Update is called once per frame
    void Update()
    {

            switch (m_stepIndex)
            {
                case COUPON_STEP.NET_COUPON_SEND:

                    if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
                    {
                        Set_CouponStep(m_stepIndex);

                    }
                    else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
                    {
                        Set_CouponStep(COUPON_STEP.GET_COUPON_FAIL);

                    }
                    else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.COUPON_GET)
                    {
                        if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                        {
                            // A success that comes without a coupon item is still treated as a
                            // failure.
                            if (Data_NetWork.instance.couponItem != null)
                            {
                                Set_CouponStep(COUPON_STEP.GET_COUPON_SUCCESS);
                            }
                            else
                            {
                                Set_CouponStep(COUPON_STEP.GET_COUPON_FAIL);
                            }
                        }
                        else if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                        {
                            // When retrycount is zero, the step is re-entered, which sends the
                            // request again if auto login holds. A positive count ends in the fail
                            // popup.
                            if (Data_NetWork.instance.netmgmt.retrycount > 0)
                            {
                                Set_CouponStep(COUPON_STEP.GET_COUPON_FAIL);
                            }
                            else
                            {
                                Set_CouponStep(m_stepIndex);
                            }

                        }
                    }
                    break;

            }

    }  

    void Set_getitem_popup(string _type)
    {
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_453;

        // GOLD coupons show the coupon's gold amount as a STAR payment with no name text. Any
        // other type is looked up in the shop by item_id to get its name and icon.
        if (_type == "GOLD")
        {
            PopupMgmt.popup_pay = (int)Data_NetWork.instance.couponItem.gold; // 쿠폰의 금액만큼
            PopupMgmt.popup_paytype = PAY_TYPE.STAR;
            PopupMgmt._text = string.Empty;
        }
        else
        {
            PopupMgmt.popup_paytype = PAY_TYPE.ITEM;

            ShopItem si = ShopItemMgmt.Instance.GetShopItem((int)Data_NetWork.instance.couponItem.item_id);
            PopupMgmt._text = LanguageManager.GetText(3, si.ShopItemDB.NameKey);
            string path = Util.GetIconResFilePath(si.UIPanelType) + "/" + si.ShopItemDB.Res_name;
            PopupMgmt.popup_itemstr = path;
        }
        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupGetItemOk");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);

        // The reward is applied only after the popup is opened. For gold, the amount goes to
        // Util.Use_Star and the top menu on the menu_cmd object is refreshed by method name.
        if (_type == "GOLD")
        {
            Util.Use_Star((int)Data_NetWork.instance.couponItem.gold,false);
            ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
        }
        else
        {
            Util.Item_PaymentApply((int)Data_NetWork.instance.couponItem.item_id);
        }

        ObjectTools.init_blockInput();

    }


    public void PopupGetItemOk()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
        // Clearing the field means the same code has to be typed again before it can be sent
        // again.
        txtObj.Text = string.Empty;
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
        ObjectTools.init_blockInput();
    }

    public void PopupGiftGetNo()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON,false);
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
    }

    public void Show_NoReceiveItemPOPUP(string _error)
    {
        // Whatever popup is currently selected is closed before the error popup replaces it.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_104; 

        // Only these two server errors (by name, or by the short code NWParser stores) get their own
        // messages; every other error, including a failed login, shows the generic text.
        if (_error == "ALEADY_USED_COUPON" || _error == "400")
        {
            PopupMgmt._text = LanguageManager.GetText(4, "4014");
        }
        else if (_error == "NOT_EXISTS_COUPON" || _error == "410")
        {
            PopupMgmt._text = LanguageManager.GetText(4, "4013");
        }
        else
        {
            PopupMgmt._text = LanguageManager.GetText(4, "4050");
        }

        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt.AddButtonInputDelegate("ok", this, "PopupGiftGetNo");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
        ObjectTools.init_blockInput();
    }

	
}
