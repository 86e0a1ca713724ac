/*
 * Drives a ranking menu with three panels: national standings, the character standings of one
 * chosen nation, and a weekly chart that compares the player's nation with another. The step
 * stored in m_rankingIndex moves the screen along. A GET_ step sends a request through the shared
 * network manager, Update polls that manager every frame, and on success it adds 3 to the step to
 * reach the matching INIT step. Set_Data_Init then builds the panel from the lists held on
 * Data_NetWork.instance. Tapping a row records a list index or nation code and starts the next
 * GET_ step, so the national list must be loaded before the character or week views are requested.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_ranking : MonoBehaviour
{
	public menu_ranking() { }

	/// <summary>
	/// Current step. Update acts only while this is one of the three GET_ values.
	/// </summary>
	GAMERANKING_STEP m_rankingIndex;
	/// <summary>
	/// Name of the panel object on screen. It stays empty until the first build, so that first
	/// build skips stop_moveAni.
	/// </summary>
	string m_panelname = string.Empty;

    GameSaveLoad m_saveload;
    public UIScrollList national_list;
    public UIScrollList chr_list;
    public GameObject ranking_chr_my;
    public GameObject ranking_chr_other;
    public GameObject ranking_national_my;
    public GameObject ranking_national_other;

    /// <summary>
    /// Children of the national panel. They are looked up once, when the middle bar is still null,
    /// and reused on later builds.
    /// </summary>
    GameObject national_ranking_nodata;
    GameObject national_ranking_middlebar;
    GameObject national_ranking_bottombar;
    GameObject chr_ranking_bottombar;
    GameObject week_other_object;

    /// <summary>
    /// m_mychrindex holds the player's 1-based rank from the server, or -1. m_mynationalindex holds
    /// a 0-based index into nationalRankingList, or -1.
    /// </summary>
    int m_mychrindex;
    int m_mynationalindex;
    /// <summary>
    /// A 0-based index into nationalRankingList, taken from the tapped row's displayed number minus
    /// one.
    /// </summary>
    int m_slectlistitem;

    /// <summary>
    /// m_mynational is set when the national panel is built, and m_othernational when a row's week
    /// button is tapped. Both are sent with the week history request and shown on the week panel.
    /// </summary>
    string m_mynational;
    string m_othernational;

    /// <summary>
    /// Each INIT value sits exactly three places after its GET_ value (GET_NATIONAL_DATA is 1,
    /// NATIONAL_DATA_INIT is 4). Update relies on this, so the order must not change.
    /// </summary>
    enum GAMERANKING_STEP
    {
        NULL,
        GET_NATIONAL_DATA,
        GET_CHR_DATA,
        GET_WEEK_DATA,
        NATIONAL_DATA_INIT,
        CHR_DATA_INIT,
        WEEK_DATA_INIT
    }

    /// <summary>
    /// Fills the shared sound and network references only when they are still unset, by finding
    /// scene objects by name. It caches the "06_other" object that the week panel shows or hides.
    /// The NULL step sends no request until Set_RankingStep is called again.
    /// </summary>
    void Start()
    {
        //사운드 컴포넌트
        if (BaseGame.sound == null)
        {
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>() as cm_sound;
        }

        //네트웍설정
        if (Data_NetWork.instance.netmgmt == null)
        {
            Data_NetWork.instance.netmgmt = GameObject.Find("Network_Mgmt").GetComponent<Network_Mgmt>() as Network_Mgmt;
        }
        week_other_object = GameObject.Find("06_other");
        Set_RankingStep(GAMERANKING_STEP.NULL);
    }

    /// <summary>
    /// The first branch block picks the panel and gathers the slider, row count and visible rows
    /// for the scrollbar. The second block fills the panel. Any step other than NATIONAL_DATA_INIT
    /// or CHR_DATA_INIT is built as the week panel. The method ends by setting up the scrollbar
    /// (not for the week panel) and bringing the panel forward.
    /// </summary>
    void Set_Data_Init(GAMERANKING_STEP _rankingIndex)
    {
        UIButton _rowbutton;
        UISlider _sliderbar = null;
        UIStateToggleBtn _toggleflag;

        int _datanum = 0;
        int _showcolumn = 0;

        GameObject _childobject;
        GameObject _newrow = null;
        GameObject _parentObj;

        // Sends the previously shown panel back before m_panelname is replaced.
        if (m_panelname != string.Empty)
        {
            stop_moveAni();
        }

        if (_rankingIndex == GAMERANKING_STEP.NATIONAL_DATA_INIT)
        {
            // Removing the old rows keeps a rebuild from adding duplicates.
            national_list.ClearList(true);
            m_panelname = "00_national_rank";
            _parentObj = GameObject.Find(m_panelname);

            // Computed again after the list is sorted below, because sorting changes the index.
            m_mynationalindex = Check_myNationalRank();

            // The three lookups happen together, so testing one field is enough to know all three
            // are cached.
            if(national_ranking_middlebar == null)
            { 
                national_ranking_nodata = ObjectTools.findChild(_parentObj,"03_nodata");
                national_ranking_middlebar = ObjectTools.findChild(_parentObj, "01_middlebar");
                national_ranking_bottombar = ObjectTools.findChild(_parentObj, "02_buttonbar");
            }

            _sliderbar = (UISlider)GameObject.Find("02_nationalscrollbar").GetComponent("UISlider");
            _datanum = Data_NetWork.instance.nationalRankingList.Count;
            // Five visible rows, passed with the row count to init_scrollBar.
            _showcolumn = 5;
        } else if (_rankingIndex == GAMERANKING_STEP.CHR_DATA_INIT)
        {
            chr_list.ClearList(true);
            m_panelname = "01_chracter_rank";

            _parentObj = GameObject.Find(m_panelname);

            m_mychrindex = Check_myChrRank();
                
            if(chr_ranking_bottombar == null)
            {
                chr_ranking_bottombar = ObjectTools.findChild(_parentObj, "02_buttonbar");
            }

            _sliderbar = (UISlider)GameObject.Find("02_chrscrollbar").GetComponent("UISlider");
            _datanum = Data_NetWork.instance.chrRakingList.ranks.Count;
            _showcolumn = 5;
        }
        else
        {
            // The week panel sets no slider or row count. Those stay null and 0, and the scrollbar
            // setup at the end is skipped for this step.
            m_panelname = "02_week_rank";
            _parentObj = GameObject.Find(m_panelname);
        }

        if (_rankingIndex == GAMERANKING_STEP.NATIONAL_DATA_INIT)
        {
            if (Data_NetWork.instance.nationalRankingList.Count > 0)
            {
                national_ranking_nodata.SetActiveRecursively(false);
                national_ranking_middlebar.SetActiveRecursively(true);
                national_ranking_bottombar.SetActiveRecursively(true);

                // Sorting by ascending rank makes list position follow rank. Rows show position
                // plus one, not the rank field.
                Data_NetWork.instance.nationalRankingList.Sort(delegate(WeeklyLbNew p1, WeeklyLbNew p2)
                { return p1.rank.CompareTo(p2.rank); });
                m_mynationalindex = Check_myNationalRank();

                // The week id comes from the first entry after sorting and needs at least eight
                // characters. For example, "12345678" is shown as "1234.56", and "78" becomes the
                // toggle state.
                string _weekid = Data_NetWork.instance.nationalRankingList[0].weekly_lb_id + string.Empty;

                _childobject = ObjectTools.findChild(_parentObj, "00_topbar");

                SpriteText _totalweek = (SpriteText)ObjectTools.findChild(_childobject, "01_week_text").GetComponent("SpriteText");
                _totalweek.Text = string.Format("{0}.{1}", _weekid.Substring(0, 4), _weekid.Substring(4, 2));

                UIStateToggleBtn _totalNci = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "02_week_toggle").GetComponent("UIStateToggleBtn");
                _totalNci.SetToggleState(_weekid.Substring(6, 2));


                for (int _indexj = 0; _indexj < Data_NetWork.instance.nationalRankingList.Count; _indexj++)
                {
                    // The player's nation uses the highlighted prefab. An index of -1 matches no
                    // row.
                    _parentObj = ranking_national_other;
                    if ((m_mynationalindex) == _indexj)
                    {
                        _parentObj = ranking_national_my;
                    }

                    _newrow = (GameObject)Instantiate(_parentObj);
                    SpriteText _ranknumber = ObjectTools.findChild(_newrow, "01_num_text").GetComponent<SpriteText>() as SpriteText;
                    // This 1-based position is what both tap delegates read back and reduce by one
                    // to find the list entry, so it must stay equal to the row's position.
                    _ranknumber.text = (_indexj + 1) + string.Empty;

                    // Numbers longer than four characters (10000 and up) are shrunk to 0.4 scale.
                    if (_ranknumber.Text.Length > 4)
                    {
                        _ranknumber.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                    }

                    // Tapping the whole row opens that nation's character ranking. Tapping the
                    // select image opens the week comparison.
                    _rowbutton = ObjectTools.findChild(_newrow, "ranking_item_button").GetComponent<UIButton>() as UIButton;
                    _rowbutton.AddInputDelegate(SelectButtonDelegate);

                    _rowbutton = ObjectTools.findChild(_newrow, "09_select_img").GetComponent<UIButton>() as UIButton;
                    _rowbutton.AddInputDelegate(WeekButtonDelegate);

                    Set_NationalRank(_newrow, Data_NetWork.instance.nationalRankingList[_indexj]);

                    national_list.AddItem(_newrow);
                }


                // The bottom bar always shows the player's nation, whether or not it appears in
                // the list.
                _childobject = national_ranking_bottombar;

                SpriteText services = (SpriteText)ObjectTools.findChild(_childobject, "01_num_text").GetComponent("SpriteText");
                // The player's nation is not listed, so a fresh WeeklyLbNew is filled with only
                // the nation code and shown with "-" as its rank. No tap delegates are added in
                // this case.
                if (m_mynationalindex == -1)
                {
                    WeeklyLbNew _ranking = new WeeklyLbNew();
                    BaseChar _chrInfo = Util.Get_MyChrData(BaseGame.slotIndex);
                    _ranking.local_cd = Util.Get_NationName(_chrInfo._nationality);
                    services.Text = "-";
                    Set_NationalRank(_childobject, _ranking);
                    m_mynational = _ranking.local_cd;

                }
                else
                {
                    // The bottom bar shows the server's rank field, while list rows show their
                    // position.
                    services.Text = (Data_NetWork.instance.nationalRankingList[m_mynationalindex].rank) + string.Empty;
                    Set_NationalRank(_childobject, Data_NetWork.instance.nationalRankingList[m_mynationalindex]);

                    _rowbutton = _childobject.GetComponent<UIButton>() as UIButton;
                    _rowbutton.AddInputDelegate(SelectButtonDelegate);

                    _rowbutton = ObjectTools.findChild(_childobject, "09_select_img").GetComponent<UIButton>() as UIButton;
                    _rowbutton.AddInputDelegate(WeekButtonDelegate);

                    // Kept for the week history request and for the week panel's own flag.
                    m_mynational = Data_NetWork.instance.nationalRankingList[m_mynationalindex].local_cd;
                }
            } else {
                //랭킹보상없을떈 알림 메세지 처리
                national_ranking_nodata.SetActiveRecursively(true);
                // With no entries, only the notice is shown. The list and bottom bar are hidden.
                national_ranking_middlebar.SetActiveRecursively(false);
                national_ranking_bottombar.SetActiveRecursively(false);

                _childobject = national_ranking_nodata;

                SpriteText no_services = (SpriteText)ObjectTools.findChild(_childobject, "00_message_text").GetComponent("SpriteText");
                Util_Language.instance.Set_spriteText(no_services, CM_TEXT.POPUP, "4046");
            }
        } else if (_rankingIndex == GAMERANKING_STEP.CHR_DATA_INIT)
        {
            // The back button calls its method by name, so renaming Set_BackNationList would break
            // this button.
            _childobject = ObjectTools.findChild(_parentObj, "00_topbar");
            _rowbutton = (UIButton)ObjectTools.findChild(_childobject, "00_back_img").GetComponent("UIButton");
            _rowbutton.scriptWithMethodToInvoke = this;
            _rowbutton.methodToInvoke = "Set_BackNationList";

            _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "01_flags").GetComponent("UIStateToggleBtn");
            // The nation flag and name are read from ranks[0], so the list is expected to hold at
            // least one entry.
            _toggleflag.SetToggleState(Data_NetWork.instance.chrRakingList.ranks[0].local_cd);


            SpriteText _total_cci_name = (SpriteText)ObjectTools.findChild(_childobject, "02_national_text").GetComponent("SpriteText");
            _total_cci_name.Text = Data_NetWork.instance.chrRakingList.ranks[0].local_cd;

            _childobject = chr_ranking_bottombar;

            // Sorted by ascending rank so that row order matches rank.
            Data_NetWork.instance.chrRakingList.ranks.Sort(delegate(WeeklyLbNew p1, WeeklyLbNew p2)
            { return p1.rank.CompareTo(p2.rank); });

            // rank is the player's own entry. When it exists, the bottom bar shows it. When it
            // does not, the bar is hidden and the list moves up to show six rows instead of five.
            if (Data_NetWork.instance.chrRakingList.rank != null)
            {

                chr_ranking_bottombar.SetActiveRecursively(true);

                // With the bar shown, the list sits at y -0.5 with a viewable height of 10.
                // Without it, the list sits at y -1.6 with a height of 12.
                chr_list.transform.localPosition = new Vector3(0, -0.5f, 0);
                chr_list.viewableArea.y = 10;

                SpriteText services = (SpriteText)ObjectTools.findChild(_childobject, "01_num_text").GetComponent("SpriteText");
                services.Text = (Data_NetWork.instance.chrRakingList.rank.rank) + string.Empty;
                Set_ChrRank(_childobject, Data_NetWork.instance.chrRakingList.rank);
            }
            else
            {
                chr_ranking_bottombar.SetActiveRecursively(false);

                chr_list.transform.localPosition = new Vector3(0, -1.6f, 0);
                chr_list.viewableArea.y = 12;
                _showcolumn = 6;
            }

            // Resizing the collider to the viewable area keeps touch input matching the visible
            // list.
            BoxCollider boxCollider = (BoxCollider)chr_list.GetComponent("BoxCollider");
            boxCollider.size = new Vector3(chr_list.viewableArea.x, chr_list.viewableArea.y, 0.001f);

            for (int _indexj = 0; _indexj < Data_NetWork.instance.chrRakingList.ranks.Count; _indexj++)
            {
                _parentObj = ranking_chr_other;
                // m_mychrindex is a 1-based rank, so subtracting one gives the row index after
                // sorting. A value of -1 gives -2, which matches no row.
                if ((m_mychrindex - 1) == _indexj)
                {
                    _parentObj = ranking_chr_my;
                }

                _newrow = (GameObject)Instantiate(_parentObj);

                SpriteText services = ObjectTools.findChild(_newrow, "01_num_text").GetComponent<SpriteText>() as SpriteText;
                services.text = (_indexj + 1) + string.Empty;

                Set_ChrRank(_newrow, Data_NetWork.instance.chrRakingList.ranks[_indexj]);

                chr_list.AddItem(_newrow);
            }
            chr_list.UpdateCamera();
        }
        else
        {
            // Builds the week chart from two histories, data[0] and data[1]. Each history is a
            // nation code plus a list of weekly entries.
            WeekHistory _data = Data_NetWork.instance.weekHistoryList;
            // Row i of _temp holds one history's rank per week column. Only the cells the loops
            // below reach are overwritten. _week holds up to five sorted week ids.
            int[,] _temp = { { 1, 30, 15, 15, 5 }, { 10, 20, 2, 5, 16 } };
            string[] _week = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            bool _bmynational = false;
            // _index1 picks the history with more weeks as the source of week columns. _index2
            // picks the history treated as the player's. _check_start is the number of histories
            // to draw.
            int _index1 = 0;
            int _index2 = 0;
            int _data_start = 1;
            int _check_start = 2;

            // data[1] supplies the columns only when it has strictly more weeks. On a tie, data[0]
            // is used.
            if (_data.data[0].data.Count < _data.data[1].data.Count)
            {
                _index1 = 1;
            }
            // Both histories belong to the same nation, so only one line is drawn and the second
            // nation's parts are hidden below.
            if (_data.data[0].local_cd == _data.data[1].local_cd)
            {
                _bmynational = true;
                _check_start = 1;
            }
            else
            {
                // When data[1] is the player's nation, it becomes the player's history. Otherwise
                // data[0] is treated as the player's.
                if (_data.data[1].local_cd == m_mynational)
                {
                    _index2 = 1;
                    _data_start = 0;
                }
            }

            // This count sets the number of week columns; each history fills its dictionary only
            // up to its own length. The line count is one
            // less: five points are joined by four lines.
            int temp_length = _data.data[_index1].data.Count;
            int childtemp_length = temp_length - 1;
            int _tempheight = 0;

            float angle = 0;
            float length = 0;
            float spritepos = 0;
            float linex = 0;
            float temppostion = 0;
            // The point, line and week arrays allow at most five weeks and four connecting lines.
            bool[] _check = new bool[5];
            UIButton[] _point = new UIButton[5];
            UIButton[] _line = new UIButton[4];
            GameObject _pointobject;
            List<string> _temparray = new List<string>();

            //순서가 다르게 나오기 전체주차와 비교하기위해 순서대로 array저장
            for (int _i = 0; _i < temp_length; _i++)
            {
                // Week ids are collected and sorted as strings, so the columns run in ascending id
                // order whatever order the server sent.
                _temparray.Add(_data.data[_index1].data[_i].weekly_lb_id);
            }

            _temparray.Sort();

            for (int _i = 0; _i < temp_length; _i++)
            {
                _week[_i] = _temparray[_i];
            }

            // Each dictionary maps a week id to a rank. Add throws if one history repeats a week
            // id.
            Dictionary<string, int> _dicweek1 = new Dictionary<string, int>();
            Dictionary<string, int> _dicweek2 = new Dictionary<string, int>();

            //검색하기위해서 키를 비교해서 값 대입
            for (int _i = 0; _i < _check_start; _i++)
            {
                for (int _j = 0; _j < _data.data[_i].data.Count; _j++)
                {
                    // The player's history fills _dicweek1 and the other fills _dicweek2. When
                    // both nations are the same, only _i == 0 runs, and it equals _index2.
                    if (_i == _index2)
                    {
                        _dicweek1.Add(_data.data[_i].data[_j].weekly_lb_id, (int)(_data.data[_i].data[_j].rank));
                    }
                    else
                    {
                        _dicweek2.Add(_data.data[_i].data[_j].weekly_lb_id, (int)(_data.data[_i].data[_j].rank));
                    }
                }
            }

            //전체주차와 비교후 데이터 대입 없는부분은 최하 순위를 대입
            for (int _i = 0; _i < _check_start; _i++)
            {
                // A week missing from a history gets 30, which the chart places at the bottom.
                for (int _j = 0; _j < temp_length; _j++)
                {
                    if (_i == _index2)
                    {
                        if (_dicweek1.ContainsKey(_week[_j]))
                        {
                            _temp[_i, _j] = _dicweek1[_week[_j]];
                        }
                        else
                        {
                            _temp[_i, _j] = 30;
                        }
                    }
                    else
                    {
                        if (_dicweek2.ContainsKey(_week[_j]))
                        {
                            _temp[_i, _j] = _dicweek2[_week[_j]];
                        }
                        else
                        {
                            _temp[_i, _j] = 30;
                        }
                    }
                }
            }


            _childobject = ObjectTools.findChild(_parentObj, "00_topbar");
            _rowbutton = (UIButton)ObjectTools.findChild(_childobject, "00_back_img").GetComponent("UIButton");
            _rowbutton.scriptWithMethodToInvoke = this;
            _rowbutton.methodToInvoke = "Set_BackNationList";

            _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "01_flags").GetComponent("UIStateToggleBtn");
            _toggleflag.SetToggleState(m_mynational);

            SpriteText _name = (SpriteText)ObjectTools.findChild(_childobject, "02_national_text").GetComponent("SpriteText");
            _name.Text = m_mynational;

            // The vs mark, the second flag and the second name are hidden when both histories are
            // the player's nation.
            _rowbutton = (UIButton)ObjectTools.findChild(_childobject, "03_vs").GetComponent("UIButton");

            _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "05_flags").GetComponent("UIStateToggleBtn");
            _toggleflag.SetToggleState(m_othernational);

            SpriteText _version = (SpriteText)ObjectTools.findChild(_childobject, "06_national_text").GetComponent("SpriteText");
            _version.Text = m_othernational;

            if (_bmynational)
            {
                _rowbutton.Hide(true);
                _toggleflag.Hide(true);
                _version.Hide(true);
                week_other_object.SetActiveRecursively(false);
            }
            else
            {
                _rowbutton.Hide(false);
                _toggleflag.Hide(false);
                _version.Hide(false);
                week_other_object.SetActiveRecursively(true);
            }

            _childobject = ObjectTools.findChild(_parentObj, "01_middlebar");
            _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "11_flags").GetComponent("UIStateToggleBtn");
            _toggleflag.SetToggleState(m_mynational);

            _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_childobject, "21_flags").GetComponent("UIStateToggleBtn");
            _toggleflag.SetToggleState(m_othernational);

            // The point image under the second nation's flag in the middle bar is hidden along
            // with that flag.
            _rowbutton = (UIButton)ObjectTools.findChild(_toggleflag.gameObject, "0_point_img").GetComponent("UIButton");

            if (_bmynational)
            {
                _toggleflag.Hide(true);
                _rowbutton.Hide(true);
            }
            else
            {
                _toggleflag.Hide(false);
                _rowbutton.Hide(false);
            }

            // 주차 텍스트 대입
            for (int _indexi = 0; _indexi < temp_length; _indexi++)
            {
                // Labels are named "01_week_text" to "05_week_text", and only the first
                // temp_length of them are set. For example, id "12345678" gives "1234.56", a line
                // break, and "WEEK8" (character 7).
                SpriteText _weeknumtext = (SpriteText)ObjectTools.findChild(_childobject, ("0" + (_indexi + 1)) + "_week_text").GetComponent("SpriteText");
                if (_week[_indexi] != string.Empty )
                {
                    string _changeweekid = _week[_indexi].Substring(0, 4);
                    string _changeweekend = _week[_indexi].Substring(4, 2);
                    string _changeweekstart = _week[_indexi].Substring(7, 1);

                    _weeknumtext.Text = _changeweekid + "." + _changeweekend + "\n" + "WEEK" + _changeweekstart;
                }
                else
                {
                    _weeknumtext.Text = string.Empty;
                }
            }

            // The player's pass draws into "05_my" and the other pass into "06_other". In the
            // player's pass, _check[j] is true unless row 0's rank is smaller than row 1's for
            // that week.
            for (int _i = 0; _i < _check_start; _i++)
            {
                if (_i == _index2)
                {
                    _childobject = ObjectTools.findChild(_parentObj, "05_my");
                    for (int _j = 0; _j < temp_length; _j++)
                    {
                        _check[_j] = true;
                        if (_temp[0, _j] < _temp[1, _j])
                        {
                            _check[_j] = false;
                        }
                    }
                }
                else
                {
                    _childobject = ObjectTools.findChild(_parentObj, "06_other");
                }

                for (int _j = 0; _j < temp_length; _j++)
                {
                    _pointobject = ObjectTools.findChild(_childobject, _j + "_point_img");
                    GameObject _textPosition = ObjectTools.findChild(_pointobject, "00_point_text");
                    _point[_j] = _pointobject.GetComponent<UIButton>() as UIButton;




                    // Maps rank to height, so a larger rank number sits lower. Rank 0 gives 3.5,
                    // rank 15 gives 0.25, and rank 30 gives -3.0.
                    temppostion = 3.5f - (_temp[_i, _j] * 6.5f / 30.0f);

                    _point[_j].transform.position = new Vector3(_point[_j].transform.position.x, temppostion,
                                                         _point[_j].transform.position.z);

                    _point[_j].Text = _temp[_i, _j] + string.Empty;

                    // Row 0 puts its label below the point (-1) when _check is true and above it
                    // otherwise. Row 1 does the opposite, so the two labels for one week point
                    // away from each other.
                    if (_i == 0)
                    {
                        if (_check[_j] == true)
                        {
                            _tempheight = -1;
                        }
                        else
                        {
                            _tempheight = 1;
                        }
                    } else
                    {
                        if (_check[_j] == false)
                        {
                            _tempheight = -1;
                        }
                        else
                        {
                            _tempheight = 1;
                        }
                    }

                    _textPosition.transform.localPosition = new Vector3(_textPosition.transform.localPosition.x, _tempheight,
                                                         _textPosition.transform.localPosition.z);
                }

                for (int _j = 0; _j < childtemp_length; _j++)
                {
                    // Lines are named "10_line_img" to "13_line_img", and line j joins point j to
                    // point j+1.
                    _line[_j] = ObjectTools.findChild(_childobject, (_j + 10) + "_line_img").GetComponent<UIButton>() as UIButton;
                }

                for (int _j = 0; _j < childtemp_length; _j++)
                {
                    // length is the rank difference. Angle turns the segment into degrees, and the
                    // width is 1.8 plus difference times 1.9/30. A difference of 15 gives 1.8 +
                    // 0.95 = 2.75.
                    if (_temp[_i, _j] != _temp[_i, _j + 1])
                    {
                        length = Mathf.Abs(_temp[_i, _j] - _temp[_i, _j + 1]);
                        Vector2 starvetor = new Vector2(_point[_j].transform.position.x, _point[_j].transform.position.y);
                        Vector2 enddvetor = new Vector2(_point[_j + 1].transform.position.x, _point[_j + 1].transform.position.y);
                        angle = Angle(starvetor.x, starvetor.y, enddvetor.x, enddvetor.y);
                        linex = (1.8f + (length * 1.9f / 30.0f));
                    }

                    // The line is centred between the two points and lowered by 0.4. For ranks 5
                    // and 20, the points sit at about 2.417 and -0.833, so spritepos is 2.417 -
                    // 1.625 - 0.4 ≈ 0.392.
                    if (_temp[_i, _j] < _temp[_i, _j + 1])
                    {
                        temppostion = Mathf.Abs(_point[_j].transform.position.y - _point[_j + 1].transform.position.y);
                        spritepos = _point[_j].transform.position.y - (temppostion / 2.0f) - 0.4f;
                    }
                    else if (_temp[_i, _j] > _temp[_i, _j + 1])
                    {
                        temppostion = Mathf.Abs(_point[_j + 1].transform.position.y - _point[_j].transform.position.y);
                        spritepos = _point[_j].transform.position.y + (temppostion / 2.0f) - 0.4f;
                    }
                    else
                    {
                        // Equal ranks give a flat line of width 2 at the point's local height.
                        length = 0;
                        angle = 0;
                        linex = 2.0f;
                        spritepos = _point[_j].transform.localPosition.y;
                    }

                    _line[_j].transform.localRotation = Quaternion.Euler(0, 0, angle);
                    _line[_j].transform.localScale = new Vector3(linex, 1.0f, 1.0f);
                    _line[_j].transform.localPosition = new Vector3(_line[_j].transform.localPosition.x, spritepos,
                                                        _line[_j].transform.localPosition.z);
                }
            }
        }

        // The week panel has no scrollbar.
        if (_rankingIndex != GAMERANKING_STEP.WEEK_DATA_INIT)
        {
            ObjectTools.init_scrollBar(_sliderbar, _showcolumn, _datanum);
        }

        start_moveAni();
    }

    /// <summary>
    /// Returns the direction from the first point to the second in degrees, in the range [0, 360).
    /// The axis cases are handled first, so no division by zero happens. For example, (0,0) to
    /// (1,-1) takes the y &lt; 0 branch: atan(-1) + 2π = 7π/4, which is 315°.
    /// </summary>
    public float Angle(float px1, float py1, float px2, float py2)
    {
        float x = px2 - px1;
        float y = py2 - py1;

        float angle = 0;

        if(x == 0)
        {
            if(y == 0)
            {
                angle = 0;
            } else if (y > 0)
            {
                angle = Mathf.PI / 2;
            } else
            {
                angle = 3 * Mathf.PI / 2;
            }
        } else if(y == 0)
        {
            if (x > 0)
            {
                angle = 0;
            }
            else
            {
                angle = Mathf.PI;
            }
        } else if (x < 0)
        {
            angle = Mathf.Atan((float)(y / x)) + Mathf.PI;
        } 
        else if (y < 0)
        {
            angle = Mathf.Atan((float)(y / x)) + (2 * Mathf.PI);
        } else {
            angle = Mathf.Atan((float)(y / x));
        }

        angle = (angle * 180) / Mathf.PI;
        return angle;
    }

    //전체 ranking 으로 돌아가기 button (chr & week -> national friend ranking)
    void Set_BackNationList()
    {
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);

        stop_moveAni();
        m_panelname = "00_national_rank";
        m_rankingIndex = GAMERANKING_STEP.NATIONAL_DATA_INIT;
        start_moveAni();
    }

    void WeekButtonDelegate(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // The row number is read from the parent of the tapped select image.
            GameObject _parentObj = ptr.targetObj.transform.parent.gameObject;
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
            SpriteText _sprite = null;
            _sprite = ObjectTools.findChild(_parentObj, "01_num_text").GetComponent<SpriteText>() as SpriteText;
            // The displayed number minus one gives the list index, so "7" selects entry 6.
            m_slectlistitem = System.Convert.ToInt32((_sprite).text) - 1;

            // The other nation is recorded before the request, because GET_WEEK_DATA sends
            // m_mynational and m_othernational.
            m_othernational = Data_NetWork.instance.nationalRankingList[m_slectlistitem].local_cd;
            Set_RankingStep(GAMERANKING_STEP.GET_WEEK_DATA);
        }
    }

    //국가목록에서 button
    void SelectButtonDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
            SpriteText _sprite = null;
            _sprite = ObjectTools.findChild(ptr.targetObj.gameObject, "01_num_text").GetComponent<SpriteText>() as SpriteText;
            m_slectlistitem = System.Convert.ToInt32((_sprite).text) - 1;
            // Set_RankingStep reads m_slectlistitem to pick the nation code for the character
            // request.
            Set_RankingStep(GAMERANKING_STEP.GET_CHR_DATA);
        }
    }

    //국가목록 data 대입
    void Set_NationalRank(GameObject _row, WeeklyLbNew _data)
    {
        SpriteText _sprite = null;
        UIStateToggleBtn _toggleflag = (UIStateToggleBtn)ObjectTools.findChild(_row, "02_flags").GetComponent("UIStateToggleBtn");
        _toggleflag.SetToggleState(_data.local_cd);

        _sprite = (SpriteText)ObjectTools.findChild(_row, "04_national_text").GetComponent("SpriteText");
        _sprite.Text = _data.local_cd;

        Set_MedalRank(_row, _data);
    }

    // 개인랭킹 data 대입
    void Set_ChrRank(GameObject _row, WeeklyLbNew _data)
    {
        SpriteText _sprite = null;

        _sprite = (SpriteText)ObjectTools.findChild(_row, "04_chr_text").GetComponent("SpriteText");
        _sprite.Text = Util.Get_Namelong(_data.character_name, 8);

        Set_MedalRank(_row, _data);
    }

    // 메달 data 대입
    void Set_MedalRank(GameObject _row, WeeklyLbNew _data)
    {
        SpriteText _sprite = null;

        _sprite = (SpriteText)ObjectTools.findChild(_row, "05_gold_text").GetComponent("SpriteText");
        _sprite.Text = _data.first_cnt + string.Empty;

        if (_data.first_cnt > 999999)
        {
            _sprite.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }

        _sprite = (SpriteText)ObjectTools.findChild(_row, "06_silver_text").GetComponent("SpriteText");
        _sprite.Text = _data.second_cnt + string.Empty;

        if (_data.second_cnt > 999999)
        {
            _sprite.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }

        _sprite = (SpriteText)ObjectTools.findChild(_row, "07_bronze_text").GetComponent("SpriteText");
        _sprite.Text = _data.third_cnt + string.Empty;

        if (_data.third_cnt > 999999)
        {
            _sprite.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }

        _sprite = (SpriteText)ObjectTools.findChild(_row, "08_total_text").GetComponent("SpriteText");
        _sprite.Text = _data.total_cnt + string.Empty;

        if (_data.total_cnt > 999999)
        {
            _sprite.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
    }

    /// <summary>
    /// Searches for the nation of the player's character in the current slot and returns the first
    /// matching 0-based index, or -1. The result depends on list order, which is why it is called
    /// again after sorting.
    /// </summary>
    int Check_myNationalRank()
    {
        BaseChar _chrInfo = Util.Get_MyChrData(BaseGame.slotIndex);
        if (Data_NetWork.instance.nationalRankingList.Count > 0)
        {
            for (int _i = 0; (_i < Data_NetWork.instance.nationalRankingList.Count); _i++)
            {
                if (Data_NetWork.instance.nationalRankingList[_i].local_cd == Util.Get_NationName(_chrInfo._nationality))
                {
                    return _i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the player's rank number itself, not a list index, or -1 when the server sent no
    /// entry for the player.
    /// </summary>
    int Check_myChrRank()
    {
        if (Data_NetWork.instance.chrRakingList.rank == null)
        {
            return -1;
        }
        int _chrindex = ((int)(Data_NetWork.instance.chrRakingList.rank.rank));
        return _chrindex;
    }

    /// <summary>
    /// Polls only during GET_ steps. AUTO_SUCCESS re-enters the same step so its request is sent.
    /// On a ranking state, success moves the step ahead by 3 to its INIT value. Failure shows the
    /// popup when retrycount is above zero, and otherwise re-sends the same request.
    /// </summary>
    void Update()
    {
        switch (m_rankingIndex)
        {
            case GAMERANKING_STEP.GET_NATIONAL_DATA:

            case GAMERANKING_STEP.GET_CHR_DATA:

            case GAMERANKING_STEP.GET_WEEK_DATA:
                if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS)
                {
                    Set_RankingStep(m_rankingIndex);
                }

                else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL)
                {
                    Show_NetDelayPOPUP();
                }

                else if (Data_NetWork.instance.netmgmt.netstate == NET_STATE.WEEK_NATION_GET
                    || Data_NetWork.instance.netmgmt.netstate == NET_STATE.WEEK_CHRNATION_GET
                    || Data_NetWork.instance.netmgmt.netstate == NET_STATE.WEEK_HISTORY_GET)
                {

                    if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.SUCCESS)
                    {
                        Set_RankingStep((GAMERANKING_STEP)((int)m_rankingIndex + 3));
                    }
                    else if (Data_NetWork.instance.netmgmt.net_process == NET_PROCESS.FAIL)
                    {
                        if (Data_NetWork.instance.netmgmt.retrycount > 0)
                        {
                            Show_NetDelayPOPUP();
                        }
                        else
                        {
                            Set_RankingStep(m_rankingIndex);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Starts the whole chain with the national ranking request.
    /// </summary>
    void Set_RankingStep()
    {
        Set_RankingStep(GAMERANKING_STEP.GET_NATIONAL_DATA);
    }

    void Set_RankingStep(GAMERANKING_STEP _index)
    {
        m_rankingIndex = _index;
        // Clearing the process state keeps Update from acting on a result left over from an
        // earlier step.
        Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);

        switch (m_rankingIndex)
        {
            //국가랭킹 호출 및 받기
            case GAMERANKING_STEP.GET_NATIONAL_DATA:
                // When Check_AutoLogin is false, nothing is sent here. Update re-enters this step
                // once netstate reaches AUTO_SUCCESS.
                if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
                {
                    Data_NetWork.instance.netmgmt.Request_Week_Nation_GET();
                }
                break;

            //개인랭킹 호출 및 받기
            case GAMERANKING_STEP.GET_CHR_DATA:
                if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
                {
                    // Reads nationalRankingList at the tapped index, so the national list must
                    // still be loaded.
                    Data_NetWork.instance.netmgmt.Request_Week_ChrNation_GET(Data_NetWork.instance.nationalRankingList[m_slectlistitem].local_cd);
                }
                break;

            case GAMERANKING_STEP.GET_WEEK_DATA:
                if (Data_NetWork.instance.netmgmt.Check_AutoLogin())
                {
                    Data_NetWork.instance.netmgmt.Request_WeekHistory_GET(m_mynational, m_othernational);
                }
                break;

            //국가랭킹 data화면 대입
            case GAMERANKING_STEP.NATIONAL_DATA_INIT:

            // 개인 data화면 대입
            case GAMERANKING_STEP.CHR_DATA_INIT:
            // All three INIT steps share Set_Data_Init, which tells them apart by the step it
            // receives.
            case GAMERANKING_STEP.WEEK_DATA_INIT:
                Set_Data_Init(m_rankingIndex);
                break;
        }
    }

    /// <summary>
    /// Resets both the network and pp states, so Update stops seeing the failed state while the
    /// popup is open.
    /// </summary>
    void Show_NetDelayPOPUP()
    {
        Popup_Util.View_NetWorkErrorPopup(this);

        Data_NetWork.instance.netmgmt.set_netprocess(NET_STATE.NULL, NET_PROCESS.NULL);
        Data_NetWork.instance.ppmgmt.Set_StateProcess(PPCommand.PPC_EMPTY, PP_PROCESS.NULL);
    }

    //통신팝업 delegate - return_Home
    void Popup_NetDelayDelegate()
    {
        PopupMgmt.startMoveList(PopupMgmt._slectpopup, true);

        Set_RankingStep(GAMERANKING_STEP.NULL);

        ObjectTools.Use_GameObj_Method("menu_cmd", "GoHome");
    }

    /// <summary>
    /// Returning to the national panel re-enables the menu buttons even when another menu is
    /// active. The slide-in and its delayed sound (0.25 s) run only while the ranking menu is
    /// current.
    /// </summary>
    public void start_moveAni()
    {
        if (m_panelname == "00_national_rank")
        {
            //메뉴버튼 인스턴스 상태복귀
            ObjectTools.Use_GameObj_Method("menu_cmd", "RunMenuBtnEnable");
        }

        if (BaseMenu.menuIndex != CM_MENU.RANKING)
        {
            return;
        }
		
		DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.25f);
        ObjectTools.panelBringInForward(m_panelname);
    }



    /// <summary>
    /// Sends back whichever panel m_panelname names, so it must be called before m_panelname
    /// changes.
    /// </summary>
    public void stop_moveAni()
    {
        ObjectTools.panelDismissBack(m_panelname);
    }
}
