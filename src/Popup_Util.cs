/*
 * Configures and shows popups by writing PopupMgmt's shared static fields and then calling its
 * methods. Each helper stores a popup id in PopupMgmt._slectpopup, loads that popup's list data
 * with setListData, fills its text and buttons, then calls startMoveList with false to show it.
 * startMoveList with true is passed when the selected popup is being hidden or replaced. Because
 * every helper writes the same _slectpopup, showing one popup replaces whatever was selected
 * before. Buttons are bound by method name on the MonoBehaviour passed in, so that object must
 * define the named handlers.
 */
using UnityEngine;

public class Popup_Util {
    
    public Popup_Util() {
    }
    
    /// <summary>
    /// Does nothing while the loaded scene is "Title". In any other scene it selects and shows
    /// P_ID_PP_603.
    /// </summary>
    public static void View_NetWorkPopup() {
        if (Application.loadedLevelName != "Title") {
            PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_603;
            PopupMgmt.setListData(PopupMgmt._slectpopup);
            PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
        }
    }
    
    /// <summary>
    /// Hides only if the selection is still P_ID_PP_603, so it never dismisses an error or retry
    /// popup that has replaced it. It then resets the selection to P_ID_PP_NULL.
    /// </summary>
    public static void Hide_NetWorkPopup() {
        if (PopupMgmt._slectpopup == POPUP_ID.P_ID_PP_603) {
            PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
            PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_NULL;
        }
    }
    
    public static void View_NetWorkErrorPopup(MonoBehaviour _this) {
        // Moves the currently selected popup out first, so an open network-wait popup is replaced
        // rather than left on screen beneath the error popup.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_601;
        PopupMgmt.setListData(PopupMgmt._slectpopup);
        // Three errors, each matched in either its numeric or its named form, select text 4091.
        // Any other value, including an empty string, selects 4005.
        if ((((Data_NetWork.instance.errorMsg == "110") 
                    || (Data_NetWork.instance.errorMsg == "INVALID_LOGIN_INFO")) 
                    || ((Data_NetWork.instance.errorMsg == "130") 
                    || (Data_NetWork.instance.errorMsg == "INVALID_VERSION"))) 
                    || ((Data_NetWork.instance.errorMsg == "140") 
                    || (Data_NetWork.instance.errorMsg == "INVALID_USER"))) {
            PopupMgmt._text = LanguageManager.GetText(4, "4091");
        }
        else {
            PopupMgmt._text = LanguageManager.GetText(4, "4005");
        }
        // The raw error string is always appended on its own line. For example, "INVALID_USER"
        // yields the 4091 text, a newline, then INVALID_USER.
        PopupMgmt._text = (PopupMgmt._text + ("\n" + Data_NetWork.instance.errorMsg));
        PopupMgmt._buttontext = LanguageManager.GetText(5, "6023");
        // Pressing ok invokes the method named Popup_NetDelayDelegate on _this.
        PopupMgmt.AddButtonInputDelegate("ok", _this, "Popup_NetDelayDelegate");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
        ObjectTools.init_blockInput();
    }
    
    public static void View_NetWorkNewVersionPopup(MonoBehaviour _this) {
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);
        PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_600;
        PopupMgmt.setListData(PopupMgmt._slectpopup);
        PopupMgmt._text = LanguageManager.GetText(4, "4042");
        // The two buttons map to two differently named handlers on _this, one for accepting and
        // one for declining.
        PopupMgmt.AddButtonInputDelegate("ok", _this, "Popup_NetNewVersionOk");
        PopupMgmt.AddButtonInputDelegate("no", _this, "Popup_NetNewVersionNO");
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
        ObjectTools.init_blockInput();
    }
    
    /// <summary>
    /// Compares the current slot's stamina with the cost to choose between the "enough" and "short"
    /// popup variants. The cost is 1 by default, or the quest's stamina_cost when a mission exists.
    /// For example, stamina 0 against cost 1 takes the short branch.
    /// </summary>
    public static void View_RetryPopup(int _index, MonoBehaviour _this) {
        int _stamina = 1;
        PopupMgmt.popup_title = Util.Get_GameViewName(BaseGame.gameIndex);
        PopupMgmt.popup_pay = _stamina;
        PopupMgmt.popup_paytype = PAY_TYPE.STAMINA;
        PopupMgmt.popup_gameindex = BaseGame.gameIndex;
        // popup_pay is updated together with _stamina, so the popup shows the same cost that the
        // check uses.
        if (BaseQuest.instance().Check_ExistenceMission()) {
            PopupMgmt.popup_pay = BaseQuest.instance().stamina_cost;
            _stamina = BaseQuest.instance().stamina_cost;
        }
        if ((Util.Get_Stamina(BaseGame.slotIndex) >= _stamina)) {
            // A mission takes priority over gameMode. Without a mission, gameMode 1 picks the
            // 210/211 popups and any other mode picks 310/311.
            if (BaseQuest.instance().Check_ExistenceMission()) {
                PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_310;
                PopupMgmt._text = LanguageManager.GetText(4, "4027");
            }
            else {
                if ((BaseGame.gameMode == 1)) {
                    PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_210;
                    PopupMgmt._text = LanguageManager.GetText(4, "4025");
                }
                else {
                    PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_310;
                    PopupMgmt._text = LanguageManager.GetText(4, "4021");
                }
            }
            PopupMgmt.setListData(PopupMgmt._slectpopup);
            PopupMgmt.AddButtonInputDelegate("ok", _this, "PopupStaminaEnoughOk");
            PopupMgmt.AddButtonInputDelegate("no", _this, "PopupStaminaUseNo");
        }
        else {
            if (BaseQuest.instance().Check_ExistenceMission()) {
                PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_311;
                // Short-stamina text is two localized strings joined by a newline.
                PopupMgmt._text = (LanguageManager.GetText(4, "4002") + "\n");
                PopupMgmt._text += LanguageManager.GetText(4, "4003");
            }
            else {
                if ((BaseGame.gameMode == 1)) {
                    PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_211;
                    PopupMgmt._text = (LanguageManager.GetText(4, "4002") + "\n");
                    PopupMgmt._text += LanguageManager.GetText(4, "4003");
                }
                else {
                    PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_311;
                    PopupMgmt._text = (LanguageManager.GetText(4, "4023") + "\n");
                    PopupMgmt._text += LanguageManager.GetText(4, "4021");
                }
            }
            PopupMgmt.setListData(PopupMgmt._slectpopup);
            PopupMgmt.AddButtonInputDelegate("ok", _this, "PopupStaminaEmptyOk");
            PopupMgmt.AddButtonInputDelegate("no", _this, "PopupStaminaUseNo");
        }
        // Both branches end with the same slide-in. The no button maps to PopupStaminaUseNo in
        // either case.
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
    }
}
