/*
 * Builds the mission list for the selected event tab, handles taps on its rows, and judges a
 * finished game against the chosen mission. Ms_SecondView reads the mission table from
 * TelrevioManager and fills a UIScrollList with one row per mission of the current event. Each row
 * shows a blue, green or gray background, and its hidden "0_tag" text holds the mission id a tap
 * will start. A tap copies that mission into the BaseQuest singleton, opens a stamina popup, and
 * on confirmation spends stamina and loads the game scene. QuestChecker then reads BaseQuest and
 * the result in BaseGame.baseValues, and records a completion through BaseQuest when the mission's
 * condition is met.
 */
using UnityEngine;
using System;

/// <summary>
/// Mission list screen. SelectTab or UpdateToMission must run after Start, because both rely on the
/// _mode and _tgl_title controls that Start looks up.
/// </summary>
public class Ms_SecondView : MonoBehaviour
{
    /// <summary>
    /// Each value is passed as an int toggle state to the row's "btn_accept" control, so the order
    /// must match that control's states.
    /// </summary>
    private enum BtnArrow : int
    {
        RED = 0,
        GRAY,
        EMPTY,
        MAX
    }

    /// <summary>
    /// Chooses which one of the row's bg_1, bg_2 or bg_3 buttons ShowBkgndButton leaves visible.
    /// </summary>
    private enum BtnBg : int
    {
        BLUE = 0,
        GREEN,
        GRAY,
        MAX
    }

    /// <summary>
    /// These values are compared as ints with CMISSION.DataType, so their order must match the
    /// mission table's type numbers.
    /// </summary>
    private enum MsDataType : int
    {
        RANK = 0,
        RECORD,
        MISS,
        FOUL,
        FAIL,
        INCREASE,
        BESTRECORD,
        WORLDRECORD,
    }

    public UIScrollList _list;
    public GameObject _item;
    CM_GAMEINDEX _select_tab;
    UIStateToggleBtn _mode;
    /// <summary>
    /// Replaced on each UpdateToMission. ButtonInputDelegate also searches it, so rows can only be
    /// tapped after a list has been built.
    /// </summary>
    PelveTor.CNMB_MISSION _mission;
    UIStateToggleBtn _tgl_title;

    public CM_LANGUAGE m_defaultLanguage = CM_LANGUAGE.ENG;

    private int m_slectIndex;
    private POPUP_ID m_slectpopup;

    /// <summary>
    /// Nothing in this class assigns it, so it stays true unless set elsewhere. While true, only
    /// mission ids 1000 to 1044 are listed.
    /// </summary>
    bool _IsFirstChallenge = true;

    public void SelectTab(CM_GAMEINDEX mode_)
    {
        // The global index is set before SetTitle, because SetTitle reads BaseGame.gameIndex
        // rather than _select_tab.
        BaseGame.gameIndex = (int)mode_;
        _select_tab = mode_;

        SetTitle();
        ChangeGamemode();
    }

    void Start()
    {
        // Falls back to the scene object "Sound_mgmt" when no sound manager has been registered
        // yet.
        if( BaseGame.sound == null)
        {
            BaseGame.sound =
                GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }

        // The saved language is loaded before the mission text table, so that table is initialised
        // in the player's language.
        m_defaultLanguage = (CM_LANGUAGE)GameSaveLoad.instance.Get_Data().language;
        Util_Language.instance.Init_Localization_Text( CM_TEXT.MISSION , m_defaultLanguage );

        _list.AddValueChangedDelegate(ValueChangedDelegate);
        _list.AddInputDelegate(InputDelegate);

        GameObject obj = GameObject.Find("mode_icon");
        _mode = (UIStateToggleBtn)obj.GetComponent<UIStateToggleBtn>();
        _tgl_title = ObjectTools.findChild(gameObject, "ms_title_tgl").GetComponent<UIStateToggleBtn>();

        Set_MethodToInvoke();

        BaseQuest.instance().Templist();
    }

    void Set_MethodToInvoke()
    {
        UIButton item;
        // btn_n and fn are parallel arrays, so the button at index i calls the method named at
        // index i. Both must keep the same length.
        string[] btn_n = { "btn_back" };
        string[] fn = {
                          "set_back",
                      };

        for (int i = 0; i < btn_n.Length; i++)
        {
            item = ObjectTools.findChild(gameObject, btn_n[i]).GetComponent<UIButton>();
            item.scriptWithMethodToInvoke = this;
            item.methodToInvoke = fn[i];
        }
    }

    public void set_back()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);

        // 팝업창이 닫히고 Challenge를 실행시킨다.
        ObjectTools.panelDismissBack("Ms_SecondView");
        cm_menucmd.panelBringInForwardMission();
    }

    /// <summary>
    /// Only the type names "SpriteText" and "UIButton" are searched; any other name returns null.
    /// Returns the first child component whose GameObject name matches exactly.
    /// </summary>
    Component FindComponentsInChildren(UIScrollList scrollist, string typeName, string name)
    {
        Component[] compArry = null;
        if (typeName.Equals("SpriteText"))
        {
            compArry = scrollist.GetComponentsInChildren(typeof(SpriteText));
        }
        else if (typeName.Equals("UIButton"))
        {
            compArry = scrollist.GetComponentsInChildren(typeof(UIButton));
        }
        else
        {
            return null;
        }

        foreach (Component comp in compArry)
        {
            if (comp == null) continue;

            if (comp.name.Equals(name))
            {
                Debug.Log("find it");
                return comp;
            }
        }
        return null;
    }

    void ListButtonPressed()
    {
        Debug.Log("1 button Pressed");
    }

    void SetTitle()
    {
        _tgl_title.SetToggleState(Util.Get_GameViewName(BaseGame.gameIndex));
    }

    /// <summary>
    /// Maps the selected event to the mode icon's state. RUN100, RUN110, RUNTRI and POLE share
    /// state 0. Events not listed leave the icon unchanged.
    /// </summary>
    void ChangeGamemode()
    {
        switch (_select_tab)
        {
            case CM_GAMEINDEX.RUN100:
			case CM_GAMEINDEX.RUN110: 
			case CM_GAMEINDEX.RUNTRI:
			case CM_GAMEINDEX.POLE:
                _mode.SetState(0); // RUNNING
                break;
            case CM_GAMEINDEX.SWIMFREE:
            case CM_GAMEINDEX.SWIMBUTT:
                _mode.SetState(1); // SWIM
                break;
			case CM_GAMEINDEX.CANOE:
			_mode.SetState(4);
			break;
            case CM_GAMEINDEX.TRAP:
                _mode.SetState(2); // TRAP
                break;
            case CM_GAMEINDEX.ARCHERY:
                _mode.SetState(3); // ARCHERY
                break;
        }
    }

    /// <summary>
    /// Indexes the array with the enum value, so CM_GAMEINDEX must number these nine events 0 to 8
    /// in this order. For example, a SWIMFREE tab reads mode[4] and matches only the string
    /// "SWIMFREE".
    /// </summary>
    bool CurrentGameIdx(string mode_)
    {
        string[] mode = {
                            "RUN100",
							"RUN110",
							"RUNTRI",
							"POLE",
                            "SWIMFREE",
                            "SWIMBUTT",
                            "CANOE",
                            "TRAP",
                            "ARCHERY"
                        };

        if (mode[(int)_select_tab].Equals(mode_))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reverse of the same table: turns an event name into its game index, for example "TRAP" into
    /// 7. It returns -1 when the name is not in the list.
    /// </summary>
    int EventToGameIdx(string mode_)
    {
        string[] mode = {
                            "RUN100",
							"RUN110",
							"RUNTRI",
							"POLE",
                            "SWIMFREE",
                            "SWIMBUTT",
                            "CANOE",
                            "TRAP",
                            "ARCHERY"
                        };

        for (int i = 0; i < mode.Length; i++)
        {
            if (mode[i].Equals(mode_))
            {
                return i;
            }
        }
        return -1;
    }

    void SetTextCell(GameObject obj, string name, string text)
    {
        GameObject at = ObjectTools.findChild(obj, name);
        SpriteText comp = (SpriteText)at.GetComponent<SpriteText>();
        comp.Text = text;
    }

    CommonVariables.CMISSION GetMissionToId(int mission_id)
    {
        foreach (CommonVariables.CMISSION item in _mission.m_Container)
        {
            if (item.Id == mission_id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Reads the mission by position, not by id, so m_Container must hold id 1000 at index 0 with
    /// ids running on without gaps. For example, id 1003 reads index 3. Goal == 1 marks the mission
    /// as already completed.
    /// </summary>
    bool IsGoal(int data_id)
    {
        if ((_mission.m_Container[data_id-1000] as CommonVariables.CMISSION).Goal == 1)
            return true;

        return false;
    }

    /// <summary>
    /// A world-record mission is only playable once a positive world record is saved for its event.
    /// A best-record mission needs a positive personal record in the current slot. Every other type
    /// is always playable.
    /// </summary>
    bool IsPossibleMission(CommonVariables.CMISSION data)
    {
        if (data.DataType == (int)MsDataType.WORLDRECORD)
        {
            int index = EventToGameIdx(data.DataEvent);
            int val = GameSaveLoad.instance.Get_Data().world_record[index];
            if (val <= 0)
                return false;
        }
        else if (data.DataType == (int)MsDataType.BESTRECORD)
        {
            int index = EventToGameIdx(data.DataEvent);
            int val = Util.Get_MyRecord(BaseGame.slotIndex, index);
            if (val <= 0)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Rebuilds the whole list. Rows whose event is not the selected tab are skipped, and every
    /// other row gets a background and a "0_tag" id. For a completed mission, a row shows the
    /// follow-up mission 45 ids later.
    /// </summary>
    public void UpdateToMission()
    {
        GameObject el;
        int row_num = 0;
        bool isDelChild = true;
        // With no mission table the list and title are left untouched.
        _mission = TelrevioManager.GetMission();
        if (_mission == null) return;

        SetTitle();
        ChangeGamemode();

        _list.ClearList(isDelChild);
        foreach (CommonVariables.CMISSION item in _mission.m_Container)
        {
            if (!CurrentGameIdx(item.DataEvent))
            {
                continue;
            }

            if (_IsFirstChallenge)
            {
                if (item.Id < 1000 || item.Id > 1044)
                    continue;
            }
            else
            {
                // Outside the first challenge the 1045 to 1089 block is skipped, and all other ids
                // are kept.
                if (item.Id >= 1045 && item.Id <= 1089)
                    continue;
            }

            el = (GameObject)Instantiate(_item);
            
            SetTextCell(el, "num", item.DataSucesssFirst.ToString());
            SetTitleToSpriteText(el, item.DescKorean);
            SetIconToToggleBtn(el, item.DataIcon);

            // A DataCreateValue of zero or less means the mission has no prerequisite. Otherwise
            // it holds the prerequisite mission's id.
            if (item.DataCreateValue <= 0)
            {
                if (!IsGoal(item.Id))
                {
                    SetTextCell(el.gameObject, "0_tag", item.Id.ToString());
                    if (IsPossibleMission(item))
                    {
                        ShowBkgndButton(el, BtnBg.BLUE);
                    }
                    else
                    {
                        ShowBkgndButton(el, BtnBg.GRAY);
                    }
                }
                else
                {
                    // A completed mission is replaced by its follow-up 45 ids later, so mission
                    // 1003 shows mission 1048 with a green background.
                    CommonVariables.CMISSION data_next = GetMissionToId(item.Id + 45);
                    if (data_next == null)
                    {
                        // No follow-up exists, so the instantiated row is destroyed rather than
                        // left unattached.
                        Destroy(el);
                        continue;
                    }

                    SetTextCell(el, "num", data_next.DataSucesssFirst.ToString());
                    SetTextCell(el.gameObject, "0_tag", data_next.Id.ToString());
                    SetTitleToSpriteText(el, data_next.DescKorean);
                    SetIconToToggleBtn(el, data_next.DataIcon);
                    ShowBkgndButton(el, BtnBg.GREEN);
                }
            }
            else
            {
                CommonVariables.CMISSION prv_data = GetMissionToId(item.DataCreateValue);
                // While the prerequisite is still open, the row is gray and its tag is -1, which
                // ButtonInputDelegate rejects before looking anything up.
                if (!IsGoal(prv_data.Id))
                {
                    ShowBkgndButton(el, BtnBg.GRAY);

                    // 비활성을 나타내기 위한 -1설정.
                    SetTextCell(el.gameObject, "0_tag", "-1");
                }
                else if (!IsGoal(item.Id))
                {
                    if (IsPossibleMission(item))
                    {
                        ShowBkgndButton(el, BtnBg.BLUE);
                    }
                    else
                    {
                        ShowBkgndButton(el, BtnBg.GRAY);
                    }
                    SetTextCell(el.gameObject, "0_tag", item.Id.ToString());
                }
                else
                {
                    ShowBkgndButton(el, BtnBg.GREEN);

                    CommonVariables.CMISSION data_next;
                    if (_IsFirstChallenge)
                    {
                        data_next = GetMissionToId(item.Id + 45);
                    }
                    else
                    {
                        // Outside the first challenge, ids below 1090 advance by 45, and higher
                        // ids show themselves again.
                        if (item.Id < 1090 ) // second
                        {
                            data_next = GetMissionToId(item.Id + 45);
                        }
                        else
                        {
                            data_next = GetMissionToId(item.Id);
                        }
                    }
                    SetTextCell(el, "num", data_next.DataSucesssFirst.ToString());
                    SetTextCell(el.gameObject, "0_tag", data_next.Id.ToString());
                    SetTitleToSpriteText(el, data_next.DescKorean);
                    SetIconToToggleBtn(el, data_next.DataIcon);
                }
            }

            // Only rows that reach this line are added; skipped rows are never instantiated.
            // row_num is counted but not read afterwards.
            _list.AddItem(el);
            row_num++;
        }
    }

    void SetArrowToToggleBtn(GameObject obj, BtnArrow arrow)
    {
        GameObject item1 = ObjectTools.findChild(obj, "btn_accept");
        UIStateToggleBtn tgl1 = item1.GetComponent<UIStateToggleBtn>();
        tgl1.SetToggleState((int)arrow);
    }

    void SetIconToToggleBtn(GameObject obj, int icon)
    {
        GameObject item1 = ObjectTools.findChild(obj, "icon");
        UIStateToggleBtn tgl1 = item1.GetComponent<UIStateToggleBtn>();
        tgl1.SetToggleState(icon);
    }

    /// <summary>
    /// Sets the title text and fits it to the row. For the seven listed languages, text that wraps
    /// past two lines is set again at size 0.7 with tighter spacing. Other languages keep size 0.8
    /// on a width of 13 with no second pass.
    /// </summary>
    void SetTitleToSpriteText(GameObject obj, string title)
    {
        GameObject item1 = ObjectTools.findChild(obj, "title");
        SpriteText comp = (SpriteText)item1.GetComponent<SpriteText>();

        // Scale and character size are reset first, so the line count below is measured at the
        // default 0.8 size.
        comp.transform.localScale = Vector3.one;
        comp.SetCharacterSize(0.8f);

        // Uses Util_Language's current language, not m_defaultLanguage.
        if (Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ENG ||
            Util_Language.instance.DefaultLanguage == CM_LANGUAGE.DEU ||
            Util_Language.instance.DefaultLanguage == CM_LANGUAGE.ESP ||
            Util_Language.instance.DefaultLanguage == CM_LANGUAGE.FRA ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.RUS ||
			Util_Language.instance.DefaultLanguage == CM_LANGUAGE.CHN || 
            Util_Language.instance.DefaultLanguage == CM_LANGUAGE.JPN )
        {
            comp.maxWidth = 12.5f;
            comp.lineSpacing = 0.8f;
            Util_Language.instance.Set_spriteText(comp, CM_TEXT.MISSION, title);

            // The text has to be set again after the size changes so that the layout is rebuilt at
            // the new size.
            if (comp.GetDisplayLineCount() > 2)
            {
                comp.SetCharacterSize(0.7f);
                comp.lineSpacing = 0.61f;
                Util_Language.instance.Set_spriteText(comp, CM_TEXT.MISSION, title);
            }
        }
        else
        {
            comp.maxWidth = 13f;
            comp.lineSpacing = 0.9f;
            Util_Language.instance.Set_spriteText(comp, CM_TEXT.MISSION, title);
        }
    }

    /// <summary>
    /// Each state shows exactly one background and hides the other two. BLUE pairs with the red
    /// arrow, GREEN with the gray arrow, and any other value with no arrow.
    /// </summary>
    void ShowBkgndButton(GameObject obj, BtnBg idx)
    {
        if (idx == BtnBg.BLUE)
        {
            // 화살표 붉은색
            SetArrowToToggleBtn(obj, BtnArrow.RED);

            HideBkgndButton(obj, "bg_1", false);
            HideBkgndButton(obj, "bg_2", true);
            HideBkgndButton(obj, "bg_3", true);
        }
        else if (idx == BtnBg.GREEN)
        {
            // 화살표 회색
            SetArrowToToggleBtn(obj, BtnArrow.GRAY);

            HideBkgndButton(obj, "bg_1", true);
            HideBkgndButton(obj, "bg_2", false);
            HideBkgndButton(obj, "bg_3", true);
        }
        else
        {
            // 화살표 안보이게
            SetArrowToToggleBtn(obj, BtnArrow.EMPTY);

            HideBkgndButton(obj, "bg_1", true);
            HideBkgndButton(obj, "bg_2", true);
            HideBkgndButton(obj, "bg_3", false);
        }
    }

    /// <summary>
    /// Registered on the list in Start but does nothing.
    /// </summary>
    void ValueChangedDelegate(IUIObject obj)
    {
    }

    void InputDelegate(ref POINTER_INFO ptr)
    {
    }

    /// <summary>
    /// All three background buttons of a row are wired to this handler by HideBkgndButton. Only a
    /// TAP event is acted on.
    /// </summary>
    void ButtonInputDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The tapped background's parent is the row, and the mission id is read from that
            // row's "0_tag" text.
            SpriteText mission_id = (SpriteText)
                ObjectTools.findChild(ptr.targetObj.transform.parent.gameObject, "0_tag").GetComponent("SpriteText");

            int id = 0;
            if (mission_id)
            {
                // int.Parse throws if the tag text is not an integer. If the tag component is
                // missing, id stays 0.
                id = int.Parse(mission_id.text);
            }

            if (id < 0)
            {
                return;
            }

            UIButton btn_ = (UIButton)ptr.targetObj;

            // Only missions of the selected event are searched, so an id from another event falls
            // through to the log line.
            foreach (CommonVariables.CMISSION data in _mission.m_Container)
            {
                if (!CurrentGameIdx(data.DataEvent))
                    continue;

                Debug.Log("desc=" + data.DescKorean);

                if (id == data.Id)
                {
                    // gameMode is copied out of BaseQuest before clear() is called. The mission's
                    // fields are then written onto the cleared BaseQuest.
                    BaseGame.gameMode = BaseQuest.instance().gameMode;

                    BaseQuest.instance().clear();
                    BaseQuest.instance().gameIndex = EventToGameIdx(data.DataEvent);
                    BaseQuest.instance().mission_id = data.Id;
                    BaseQuest.instance().desc = data.DescKorean;
                    BaseQuest.instance().dataType = data.DataType;
                    BaseQuest.instance().stamina_cost = data.DataStaminaCost;

                    BaseQuest.instance().SetNowReward( BaseQuest.instance().mission_id );

                    join_event(BaseQuest.instance().gameIndex);
                    return;
                }
            }

            Debug.Log("[ButtonInputDelegate] TAP : btn_.Text=" + btn_.Text);
        }
    }

    /// <summary>
    /// Opens one of two popups depending on stamina. With enough stamina the player confirms
    /// spending it; otherwise the popup offers the stamina panel, and the quest is reset right
    /// away.
    /// </summary>
    void join_event( int _index )
    {
        int stamina = BaseQuest.instance().stamina_cost;

        m_slectIndex = _index;

        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        // Stamina exactly equal to the cost is enough; for example, 5 stamina against a cost of 5
        // opens the join popup.
        if (Util.Get_Stamina(BaseGame.slotIndex) >= stamina)
        {
            m_slectpopup = POPUP_ID.P_ID_PP_310;
            PopupMgmt.setListData(m_slectpopup);
            PopupMgmt._text = LanguageManager.GetText(4, "4018");
            PopupMgmt.popup_title = Util.Get_GameViewName(_index);
            PopupMgmt.popup_pay = stamina;
            PopupMgmt.popup_paytype = PAY_TYPE.STAMINA;
            PopupMgmt.popup_gameindex = m_slectIndex;
            PopupMgmt.AddButtonInputDelegate("ok", this, "PopupjoinDelegateOk");
            PopupMgmt.AddButtonInputDelegate("no", this, "PopupjoinDelegateNo");
        }
        else
        {
            m_slectpopup = POPUP_ID.P_ID_PP_211;
            PopupMgmt.setListData(m_slectpopup);
            PopupMgmt._text = LanguageManager.GetText(4, "4002") + "\n";
            PopupMgmt._text += LanguageManager.GetText(4, "4003");
            PopupMgmt.popup_title = Util.Get_GameViewName(_index);
            PopupMgmt.popup_gameindex = m_slectIndex;
            PopupMgmt.AddButtonInputDelegate("ok", this, "PopupjoinNoStaminaDelegateOk");
            PopupMgmt.AddButtonInputDelegate("no", this, "PopupjoinNoStaminaDelegateNo");

            // 스테미나 부족으로 게임 실패하였으므로 제거.
            BaseQuest.instance().Init_Mission();
        }

        // The chosen popup id is stored in m_slectpopup, and each OK and No handler passes it back
        // with true.
        PopupMgmt.startMoveList(m_slectpopup , false);
    }
    /// <summary>
    /// Closes the popup, then deducts the cost stored in popup_pay by join_event, refreshes the top
    /// menu, and starts the scene for the game index saved in BaseQuest.
    /// </summary>
    void PopupjoinDelegateOk()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        PopupMgmt.startMoveList(m_slectpopup , true);

        ///////////////////////////////////// 스텟 계산 및 게임 시작 ////////////////////////////
        Util.Use_Stamina(BaseGame.slotIndex, PopupMgmt.popup_pay, true);
        BaseGame.isStaminainGame = true;
        ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
        RunGame(BaseQuest.instance().gameIndex);
    }

    void PopupjoinNoStaminaDelegateOk()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        PopupMgmt.startMoveList(m_slectpopup , true);

        ObjectTools.Use_GameObj_Method("menu_cmd", "Active_StaminaPanel");
    }

    void PopupjoinNoStaminaDelegateNo()
    {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);

        PopupMgmt.startMoveList(m_slectpopup , true);
    }

    /// <summary>
    /// Declining resets the quest data that ButtonInputDelegate filled in, before the popup closes.
    /// </summary>
    void PopupjoinDelegateNo()
    {
        // 팝업창을 연후 다른 게임을 설정했을 경우 init 처리.
        BaseQuest.instance().Init_Mission();

        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        PopupMgmt.startMoveList(m_slectpopup , true);
    }

    /// <summary>
    /// gameIndex is stored even when no scene is loaded. Index 8 is the last event, so higher
    /// values stop before the mission data is cleared.
    /// </summary>
    void RunGame(int gameIndex_)
    {
        ///////////////////////////////////// 스텟 계산 및 게임 시작 ////////////////////////////
        BaseGame.gameIndex = gameIndex_;

        if (gameIndex_ > 8)
            return;

        BaseQuest.instance().Clear_Mission();

        // splash screen으로 fade out-in
        Util.Set_LoadLevel(Util.Get_GameSceneName(gameIndex_));
    }

    /// <summary>
    /// Finds a background button by name, shows or hides it, and moves it horizontally. A hidden
    /// button sits at world x 300 and a shown one at x 0.
    /// </summary>
    void HideBkgndButton(GameObject obj_, string name_, bool isHide_)
    {
        UIButton bg = ObjectTools.findChild(obj_, name_).GetComponent<UIButton>();
        if (bg == null)
            return;

        // The tap handler is added on every call, whether the button ends up shown or hidden.
        // UpdateToMission calls ShowBkgndButton once per row.
        bg.AddInputDelegate(ButtonInputDelegate);

        bg.Hide(isHide_);

        Vector3 pos = bg.transform.position;
        if (isHide_)
        {
            pos.x = 300f;
            bg.transform.position = pos;
        }
        else
        {
            pos.x = 0f;
            bg.transform.position = pos;
        }
    }
}

/// <summary>
/// Checks the local player's result, at BaseGame.myLineNumber, against the mission currently held
/// in BaseQuest. A met condition is stored through SaveMissionComplete, and an unknown DataUpdown
/// string logs an error and fails.
/// </summary>
public class QuestChecker
{
    public bool CheckRank()
    {
        // The stored rank is zero-based, so one is added to get the finishing place.
        int rank_ = BaseGame.baseValues[BaseGame.myLineNumber].rank + 1;
        CommonVariables.CMISSION mission_ = BaseQuest.instance().GetData();

        string rank_chk = mission_.DataUpdown;
        // For "smaller", finishing 2nd (stored rank 1, so rank_ 2) completes a mission whose
        // DataValue is 3, because 3 > 2.
        if (rank_chk.Equals("smaller"))
        {
            // 미션의 랭크<랭크 이면 미션 완료, 1<0
            if (mission_.DataValue > rank_)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (rank_chk.Equals("greater"))
        {
            // 미션의 랭크>=랭크 이면 미션 완료
            if (mission_.DataValue < rank_)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (rank_chk.Equals("equal"))
        {
            if (mission_.DataValue == rank_)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }

        Debug.LogError("Error! checkRank");
        return false;
    }

    // 기록을 초단위 형식으로 변경
    double ConvertToRecord(int src)
    {
        double result = 0;
        switch (BaseGame.gameIndex)
        {
            case (int)CM_GAMEINDEX.RUN100: 
			case (int)CM_GAMEINDEX.RUN110: 
			case (int)CM_GAMEINDEX.RUNTRI:
			case (int)CM_GAMEINDEX.POLE:
            case (int)CM_GAMEINDEX.SWIMFREE:
            case (int)CM_GAMEINDEX.SWIMBUTT:
                result = src / 100.0; // JJJ.x초
                break;
			case (int)CM_GAMEINDEX.CANOE:
				result = src / 100.0; // 초
				break;
			case (int)CM_GAMEINDEX.TRAP:
            case (int)CM_GAMEINDEX.ARCHERY:
                result = src; // point
                break;
        }

        return result;
    }

    public bool CheckRecord()
    {
        // A record of 0 counts as no result, so no mission completes.
        int record_ = BaseGame.baseValues[BaseGame.myLineNumber].record;
        if (record_ == 0)
        {
            return false;
        }

        double calc_record = ConvertToRecord(record_);
        CommonVariables.CMISSION mission_ = BaseQuest.instance().GetData();
        Debug.Log("mission_.DataValue=" + mission_.DataValue + "calc_record=" + calc_record);

        string result_chk = mission_.DataUpdown;
        // For "smaller", a DataValue of 12.0 with a record of 1150 (11.5 seconds) completes the
        // mission. A record of 150 (1.5 seconds) does not, because the time must also exceed 2.0.
        if (result_chk.Equals("smaller"))
        {
            // 미션의 기록보다 작으면 미션 완료
            if (mission_.DataValue > calc_record && calc_record > 2.0)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (result_chk.Equals("greater"))
        {
            // 미션의 기록보다 크면 미션 완료
            if (mission_.DataValue < calc_record )
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (result_chk.Equals("equal"))
        {
            // Doubles are compared exactly here, so the converted record must equal DataValue with
            // no tolerance.
            if (mission_.DataValue == calc_record)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }

        Debug.LogError("Error! CheckRecord");
        return false;
    }

    /// <summary>
    /// Compares the raw, unconverted score with the stored personal record, which is read with
    /// myLineNumber as its first argument. A stored record of 0 or less never completes.
    /// </summary>
    public bool CheckBestRecord() // 나의 최고기록 갱신했을 때
    {
        int score = BaseGame.baseValues[BaseGame.myLineNumber].record;

        int world_record = Util.Get_MyRecord(BaseGame.myLineNumber, BaseGame.gameIndex);
        if (world_record <= 0)
        {
            return false;
        }

        CommonVariables.CMISSION mission_ = BaseQuest.instance().GetData();

        string record_chk = mission_.DataUpdown;
        if (record_chk.Equals("smaller"))
        {
            // 이전보다 낮아야 한다.
            if (world_record > score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (record_chk.Equals("greater"))
        {
            // 이전보다 높아야 한다.
            if (world_record < score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (record_chk.Equals("equal"))
        {
            if (world_record == score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }

        Debug.LogError("Error! CheckBestRecord");
        return false;
    }

    public bool CheckWorldRecord() // 전세계 기록 갱신했을 때
    {
        // A negative quest data type ends the check before any record is read.
        if(BaseQuest.instance().dataType < 0)
            return false;

        int score = BaseGame.baseValues[BaseGame.myLineNumber].record;
        int index = BaseGame.gameIndex;
        // The world record is read for BaseGame.gameIndex from the save data, and the raw score is
        // compared with it without conversion.
        int world_record = GameSaveLoad.instance.Get_Data().world_record[index];
        if (world_record <= 0)
        {
            return false;
        }

        CommonVariables.CMISSION mission_ = BaseQuest.instance().GetData();

        string record_chk = mission_.DataUpdown;
        if (record_chk.Equals("smaller"))
        {
            // 이전보다 낮아야 한다.
            if (world_record > score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (record_chk.Equals("greater"))
        {
            // 이전보다 높아야 한다.
            if (world_record < score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }
        else if (record_chk.Equals("equal"))
        {
            if (world_record == score)
            {
                SaveMissionComplete(mission_.Id);
                return true;
            }
            return false;
        }

        Debug.LogError("Error! CheckBestRecord");
        return false;
    }

    /// <summary>
    /// CheckError, CheckFoul, CheckFail and CheckSetRecord ignore their argument and always return
    /// false.
    /// </summary>
    public bool CheckError( int value_ )
    {
        return false;
    }

    public bool CheckFoul( int value_ )
    {
        return false;
    }

    public bool CheckFail( int value_ )
    {
        return false;
    }

    public bool CheckSetRecord( int value_ )
    {
        return false;
    }

    // 한번이라도 미션을 완료했으면 저장한다. 세이브 파일과는 별개, GameObject 운영 상의 리스트.
    void SaveMissionComplete( int id_ )
    {
        // The id is added to BaseQuest's goal list first, and then the completion is sent through
        // BaseQuest.
        BaseQuest.instance().AddGoal(id_);
        BaseQuest.instance().SendUpdateQuestComplete(id_);
    }

    // 미션이 하나라도 완료되면 결과창에서 미션창이 나타나도록
    public bool IsMissionComplete()
    {
        // Any goal counted in BaseQuest returns true, whichever mission it belongs to.
        if( BaseQuest.instance().GetCountGoal() <= 0 )
        {
            return false;
        }

        return true;
    }
}
