/*
 * A MonoBehaviour that sends the game's server requests and tracks the auto-login sequence,
 * sharing its results through the Data_NetWork singleton. Each Request_ method sets a network
 * state with NET_PROCESS.START, which shows the network popup, counts a retry and arms a 7-second
 * timeout, and then runs an NMRequest coroutine. The request's CALLBACK_ method parses the WWW
 * reply with NWParser, stores the parsed data and ends the request with SUCCESS, DATAERROR (stored
 * as FAIL) or FAIL. Ending a request hides the popup and stops this component's coroutines, which
 * cancels the timeout. Auto-login is a state machine: Set_AutoLoginStep starts a step, and Update
 * polls the platform and server managers each frame to choose the next step.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Survives scene loads (see Awake), so one instance keeps the login flag, the current state and
/// any pending timeout across scenes.
/// </summary>
public class Network_Mgmt : MonoBehaviour
{
    /// <summary>
    /// Gates the verbose Debug.Log dumps in the callbacks; the stored results and the process
    /// outcome are the same either way.
    /// </summary>
    public bool IsDebug = true;
	
	/// <summary>
	/// Becomes true only when a login reply parses into a result, and false on a parse or transport
	/// failure; Check_AutoLogin reads it to decide whether a server login is still needed.
	/// </summary>
	public bool isLogin = false;
    public int Debug_ppid;

    public bool IsRequestMainCommon = false;

    /// <summary>
    /// Gate for Update: while false, the per-frame auto-login polling does nothing.
    /// Set_AutoLoginStep clears it while it changes state and sets it again at the end.
    /// </summary>
    private bool isUpdate;
    /// <summary>
    /// Wraps retry_count. Every START adds one and every SUCCESS resets it to zero, so a value
    /// above zero after a FAIL means at least one attempt was made since the last success.
    /// </summary>
    public int retrycount
    {
        get { return retry_count; }
        set { retry_count = value; }
    }
    /// <summary>
    /// Wraps net_state, the request or auto-login step that is current; Update switches on it and
    /// the timeout coroutine compares against it.
    /// </summary>
    public NET_STATE netstate
    {
        get { return net_state; }
        set { net_state = value; }
    }

    /// <summary>
    /// Public field and property share one value; writing either one changes what Update and
    /// TimeOutDelay see.
    /// </summary>
    public NET_STATE net_state;
    /// <summary>
    /// Outcome of the current request: START while waiting, then SUCCESS, FAIL, PREVIOUS_VERSION or
    /// NULL (set when an auto-login step begins). DATAERROR is never kept here, because
    /// set_netprocess turns it into FAIL.
    /// </summary>
    public NET_PROCESS net_process;
    public int retry_count;
    /// <summary>
    /// Game id of the last CHARACTER_RANK_GET request, kept so its callback can work out which save
    /// slot receives the rank; a second request sent before the first reply replaces it.
    /// </summary>
    public int select_index = 0;


    /// <summary>
    /// Unity calls this once before any Update, so the gate, the login flag and the retry count all
    /// start cleared.
    /// </summary>
    void Awake()
	{
        isUpdate = false;
		isLogin = false;
        retrycount = 0;
        // Keeps this component and its coroutines alive when a new scene loads, so replies that
        // arrive after a scene change still reach their callbacks.
        DontDestroyOnLoad(this);
    }


    /// <summary>
    /// 네트워크 에러 메시지 
    /// </summary>
    /// <returns></returns>
    private string Get_NetworkErrorMessage()
    {
        // Every transport-error branch stores this fixed code in Data_NetWork.errorMsg.
        return "5000";
    }
    /// <summary>
    /// Begins a request or auto-login step by recording both the state and the process. Only START
    /// shows the popup, counts a retry and arms the timeout; any other process just overwrites the
    /// two fields.
    /// </summary>
    public void set_netprocess(NET_STATE _state, NET_PROCESS _process)
    {
        net_state = _state;
        net_process = _process;
        if (_process == NET_PROCESS.START)
        {
            Popup_Util.View_NetWorkPopup();
            // Counted before the reply arrives, so Update's retry checks after a FAIL always see
            // this attempt included.
            retrycount++;
            // The timer captures the state passed in here, so a timer left over from an earlier
            // request is ignored once the state has moved on.
            Set_TimeOutDelay(net_state, 7f);
        }
    }

    /// <summary>
    /// Ends a request. Every callback and the timeout call this, and it hides the popup for any
    /// process passed in.
    /// </summary>
    public void set_netprocess(NET_PROCESS _process)
    {
        net_process = _process;
        // A success clears the retry count, so the next failure again starts with one counted
        // attempt.
        if (_process == NET_PROCESS.SUCCESS)
        {
            retrycount = 0;
        }
        else if (net_process == NET_PROCESS.DATAERROR)
        {
            // Rewrites DATAERROR as FAIL, so pollers such as Update never see DATAERROR and a bad
            // reply is handled like a network failure.
            _process = NET_PROCESS.FAIL;
            net_process = _process;
        }

        // Runs for every outcome, including START passed through this overload, so the popup
        // opened by the two-argument overload always closes here.
        Popup_Util.Hide_NetWorkPopup();

        // Stops every coroutine started on this MonoBehaviour, which includes the pending
        // TimeOutDelay, so a late timeout can't overwrite the outcome just set.
        if (_process != NET_PROCESS.START)
        {
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Update reads the outcome through this getter on Data_NetWork.instance.netmgmt.
    /// </summary>
    public NET_PROCESS get_netprocess()
    {
        return net_process;
    }

    /// <summary>
    /// Arms a one-shot timeout by running TimeOutDelay as a coroutine on this component, where
    /// set_netprocess(NET_PROCESS) can stop it.
    /// </summary>
    public void Set_TimeOutDelay(NET_STATE _index, float _delay)
    {
        StartCoroutine(TimeOutDelay(_index, _delay));
    }
    

    /// <summary>
    /// After the delay, forces FAIL only if the same state is still waiting on START. For example,
    /// a LOGIN request armed with 7 seconds and still on START at 7 seconds becomes FAIL; if its
    /// reply arrived first, StopAllCoroutines has already ended this coroutine.
    /// </summary>
    private IEnumerator TimeOutDelay(NET_STATE _index, float _delay)
    {
        yield return new WaitForSeconds(_delay);

        if (net_state == _index && net_process == NET_PROCESS.START)
        {
            // Goes through the normal ending path, so the popup hides and the remaining coroutines
            // stop just as they do for a network error.
            set_netprocess(NET_PROCESS.FAIL);
        }
    }
    /// <summary>
    /// 자동로 로그인 체크
    /// </summary>
    /// <returns></returns>
    public bool Check_AutoLogin()
    {
        // Checks the platform login first and the server login second, and starts the first step
        // that is missing. Only when both are done does it enter AUTO_SUCCESS and return true;
        // each false return means an auto-login step is now running and Update will move it
        // forward.
        Debug.Log("[Check_AutoLogin]  Data_NetWork.instance.ppmgmt._ppLogin=" + Data_NetWork.instance.ppmgmt._ppLogin
            + "isLogin=" + isLogin);

        if (!Data_NetWork.instance.ppmgmt._ppLogin)
        {
            Set_AutoLoginStep(NET_STATE.AUTO_PPLOGIN);
            return false;
        }

        if (!isLogin)
        {
            Set_AutoLoginStep(NET_STATE.AUTO_SERVERLOGIN);
            return false;
        }

        Set_AutoLoginStep(NET_STATE.AUTO_SUCCESS);
        return true;
    }




    /// <summary>
    /// 자동로그인 스탭설정
    /// </summary>
    /// <param name="_state"></param>
    public void Set_AutoLoginStep(NET_STATE _state)
    {
        // Polling is paused while the state changes, so Update can't act on a state that is only
        // half set.
        isUpdate = false;
        // Records the step with process NULL. A step therefore never arms the timeout or counts a
        // retry itself; only the requests it launches do that.
        set_netprocess(_state, NET_PROCESS.NULL);

        // Each case starts the work for its step. AUTO_SUCCESS and AUTO_FAIL have no work, and
        // Update has no case for them, so the sequence stops there.
        switch (_state)
        {
            case NET_STATE.AUTO_PPLOGIN:
                // The platform manager's state is reset to empty or NULL before AutoLogin, so
                // Update doesn't read a SUCCESS or FAIL left over from an earlier attempt.
                Data_NetWork.instance.ppmgmt.Set_StateProcess(PPCommand.PPC_EMPTY, PP_PROCESS.NULL);
                Data_NetWork.instance.ppmgmt.AutoLogin();
                break;
            case NET_STATE.AUTO_SERVERLOGIN:
            case NET_STATE.LOGIN:
                // Server login goes through Data_NetWork.instance.netmgmt, and Update reads that
                // same object's process and retry count to judge the result.
                Data_NetWork.instance.netmgmt.Request_Login();
                break;
            case NET_STATE.VERSION_UPDATE:
                // Passes this component to the new-version popup, which is then shown.
                Popup_Util.View_NetWorkNewVersionPopup(this);
                break;
            case NET_STATE.AUTO_FAIL:
                break;
        }
        // Polling resumes only after the step's work has started.
        isUpdate = true;
    }

    /// <summary>
    /// 이전버전 업데이트
    /// </summary>
    private void Popup_NetNewVersionOk()
    {
        // Opens the store download URL from the device settings; the app keeps running.
        string _url = Util_DevieceSetting.Get_DownLoadUrl();
        Application.OpenURL(_url);
    }

    private void Popup_NetNewVersionNO()
    {
        // Ends the app by killing its own process, followed by Application.Quit.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
        Application.Quit();
    }


    private void Update()
    {
        // Nothing is polled until the first Set_AutoLoginStep call has finished.
        if (!isUpdate) return;

        // Moves auto-login forward once per frame by watching the manager each step depends on.
        // States without a case here (the ordinary requests, AUTO_SUCCESS, AUTO_FAIL and
        // VERSION_UPDATE) are ignored.
        switch (netstate)
        {
            case NET_STATE.AUTO_PPLOGIN:
                if (Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.SUCCESS)
                {
                    // A platform SUCCESS without a login flag matches neither branch, so the state
                    // stays AUTO_PPLOGIN and is checked again next frame.
                    if (Data_NetWork.instance.ppmgmt._ppLogin)
                    {
                        Set_AutoLoginStep(NET_STATE.AUTO_SERVERLOGIN);
                    }
                }
                else if (Data_NetWork.instance.ppmgmt._ppProcess == PP_PROCESS.FAIL)
                {
                    // A platform failure is retried only while the platform manager's retry count
                    // is zero; once it is above zero, the sequence stops at AUTO_FAIL.
                    if (Data_NetWork.instance.ppmgmt._retryCount > 0)
                    {
                        Set_AutoLoginStep(NET_STATE.AUTO_FAIL);
                    }
                    else
                    {
                        Set_AutoLoginStep(NET_STATE.AUTO_PPLOGIN);
                    }
                }
                break;
            case NET_STATE.AUTO_SERVERLOGIN:
            case NET_STATE.LOGIN:
                // The process is read up to three times in one frame. START and NULL match no
                // branch, so the state keeps waiting until a callback or the timeout ends the
                // request.
                if (Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.SUCCESS)
                {
                    Set_AutoLoginStep(NET_STATE.AUTO_SUCCESS);
                }
                else if (Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.FAIL)
                {
                    // After a server-login failure, a retry count above zero stops the sequence at
                    // AUTO_FAIL; a count of zero tries the login again through the LOGIN step.
                    if (Data_NetWork.instance.netmgmt.retrycount > 0)
                    {
                        Set_AutoLoginStep(NET_STATE.AUTO_FAIL);
                    }
                    else
                    {
                        Set_AutoLoginStep(NET_STATE.LOGIN);
                    }
                }
                else if (Data_NetWork.instance.netmgmt.get_netprocess() == NET_PROCESS.PREVIOUS_VERSION)
                {
                    // Set by CALLBACK_LOGIN when a forced update is needed, and leads to the
                    // new-version popup.
                    Set_AutoLoginStep(NET_STATE.VERSION_UPDATE);
                }
                break;


        }
    }

    /// <summary>
    /// 로그인 - LOGIN
    /// </summary>
    public void Request_Login()
    {
        // Builds and sends the LOGIN request; CALLBACK_LOGIN handles the reply.
        NMRequest _nmrequest = new NMRequest();
        TimeStampConvert _timeStampConvert = new TimeStampConvert();


        // Current local time converted by TimeStampConvert; the same string is hashed into the key
        // and sent as its own field.
        string _today = _timeStampConvert.ConvertJavaTimeStamp(System.DateTime.Now).ToString();
        // The key is the MD5 of the fixed prefix, the platform id, the server key, the timestamp
        // and the fixed suffix, joined in that order. Changing the order or any part gives a
        // different hash.
        string _key = Util_Network.Get_MD5("KEY_PREFIX_PLACEHOLDER_" + Data_NetWork.instance.pp_id + Data_NetWork.instance.svr_key + _today + "_KEY_SUFFIX_PLACEHOLDER");

        long _market_index = Util_DevieceSetting.Get_Market_Index();
        // Sent along with the market index and the locale code taken from the saved language
        // setting.
        string _ipaddress = Network.player.ipAddress;
        string _locale_cd = Util_Network.Get_LanguageName(GameSaveLoad.instance.Get_Data().language);

        // Must come before the coroutine starts, so the state is LOGIN and the timeout is armed
        // before any reply can be handled.
        set_netprocess(NET_STATE.LOGIN, NET_PROCESS.START);

        StartCoroutine(_nmrequest.Net_login(Data_NetWork.instance.pp_id,
                                            _key, 
                                            _today, 
                                            _market_index, 
                                            _ipaddress, 
                                            _locale_cd,
                                            CALLBACK_LOGIN));
    }
    /// <summary>
    /// Handles the login reply. A transport error gives FAIL; a reply that doesn't parse gives
    /// DATAERROR, which is stored as FAIL; otherwise the session data is stored and the result is
    /// SUCCESS or PREVIOUS_VERSION.
    /// </summary>
    private void CALLBACK_LOGIN(WWW www)
    {
        // A null error means the HTTP exchange finished; whether the body is usable is decided by
        // the parser below.
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Null from the parser is the only failure test on the body.
            logData _result = _parser.parseLoginFromJsonString(www.text);

			//선언된 변수라서 카운트 체크는 하지 않음
			if (_result != null)
            {

                // The member id and token are stored before the version check, so they are kept
                // even when the login ends with PREVIOUS_VERSION.
                Data_NetWork.instance.member_id = _result.member_id;
                Data_NetWork.instance.auth_token = _result.token;

                // Both conditions are needed: a different version with a force flag other than "Y"
                // continues as a normal login. With a different version and the flag set to "Y",
                // login stops here.
                if (Util_Setting.Get_Version() !=  _result.pack.version && _result.pack.force_update_yn == "Y")
                {
                    // 업데이트 버전이 이전
                    set_netprocess(NET_PROCESS.PREVIOUS_VERSION);
                    // This return skips setting isLogin, so it keeps its earlier value, and the
                    // retry count isn't reset because the outcome isn't SUCCESS.
                    return;
                }

                // Server-check data is stored only when the list has entries; an empty or missing
                // list leaves ischeck_server and check as they were.
                if((_result.check != null) && (_result.check.Count > 0))
                {
                    Data_NetWork.instance.ischeck_server = true;
                    Data_NetWork.instance.check = _result.check;
                }

                if (IsDebug)
                {
                    Debug.Log("_result _ member_id = " + _result.member_id);
                    Debug.Log("_result _ pp_id = " + _result.pp_id);
                    Debug.Log("_result _ check_yn = " + _result.check_yn);

                    Debug.Log("_result _ pack.package_id = " + _result.pack.package_id);
                    Debug.Log("_result _ pack.app_store = " + _result.pack.app_store);
                    Debug.Log("_result _ pack.app_store_url = " + _result.pack.app_store_url);
                    Debug.Log("_result _ pack.version = " + _result.pack.version);

                    if ((_result.check != null) && (_result.check.Count > 0))
                    {
                        Debug.Log("_result _ Check[0].tem_check_id = " + _result.check[0].tem_check_id);
                        Debug.Log("_result _ Check[0].check_message = " + _result.check[0].check_message);
                        Debug.Log("_result _ Check[0].start_dt = " + _result.check[0].start_dt);
                        Debug.Log("_result _ Check[0].end_dt = " + _result.check[0].end_dt);
                        Debug.Log("_result _ Check[0].display_yn = " + _result.check[0].display_yn);
                    }
                }
                
                // The flag is set before the SUCCESS outcome, so anything that reacts to SUCCESS
                // already sees the player as logged in.
                this.isLogin = true;
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                // The body didn't parse; DATAERROR is turned into FAIL by set_netprocess.
                this.isLogin = false;
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            // Transport failure: the login flag is cleared and the fixed error code stored, for
            // Update or the UI to handle.
            this.isLogin = false;
            set_netprocess(NET_PROCESS.FAIL);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();

            Debug.Log("loginCallback _ Error = " + www.error);
        }
    }

    /// <summary>
    /// 게임로그 쌓기 - GAMELOG_ADD;
    /// </summary>
    public void Request_GameLog_Add()
    {
        // Shortcut overload that sends the fixed argument values shown, with empty character data
        // and name.
        Request_GameLog_Add(0, 1600, 2, string.Empty, string.Empty, 1);
    }

    /// <summary>
    /// 게임로그 저장
    /// </summary>
    /// <param name="_gamemode"></param>
    /// <param name="_record"></param>
    /// <param name="_result"></param>
    public void Request_GameLog_Add(long _gamemode, long _record, long _result,
        string _chrData, string _chrname, int _nationality)
    {
        TimeStampConvert _timeStampConvert = new TimeStampConvert();
        string _today = _timeStampConvert.ConvertJavaTimeStamp(System.DateTime.Now).ToString();

        NMRequest _nmrequest = new NMRequest();
        // Arms the state and timeout before the request coroutine starts, like every request here.
        set_netprocess(NET_STATE.GAMELOG_ADD, NET_PROCESS.START);

        StartCoroutine(_nmrequest.Net_GameLog_Add(_gamemode, _record, _result, _chrData, 
                    _today,
                    _chrname, _nationality,                                          
                    CALLBACK_GAMELOG_ADD));
    }

    /// <summary>
    /// Takes a string result from the reply and stores it as Data_NetWork.bestresult. A null string
    /// is a data error; any other string, including an empty one, counts as success.
    /// </summary>
    private void CALLBACK_GAMELOG_ADD(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();

            string _result = _parser.parseStringResultGetFromJsonString(www.text);            
            if (_result != null)
            {
                Data_NetWork.instance.bestresult = _result;                
                if (IsDebug)
                {
                    Debug.Log("_result _ Best = " + _result);                    
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 경쟁자 정보갖오기 - COMPETITORS_GET
    /// </summary>
    public void Request_Competitors_Get()
    {
        NMRequest _nmrequest = new NMRequest();


        set_netprocess(NET_STATE.COMPETITORS_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Competitors_Get(CALLBACK_COMPETITORS_GET));
    }

    private void CALLBACK_COMPETITORS_GET(WWW www)
    {
        if (www.error == null)
        {
            // Log data is reset before parsing, so it is cleared even when the reply turns out to
            // be a data error.
            Data_NetWork.instance.initLogData();

            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Each BestRecord supplies the key, the platform id, the character string and the game
            // data copied below.
            List<BestRecord> _result = _parser.parseCompetitorsListFromJsonString(www.text);

            if (_result != null)
            {
                if (IsDebug)
                {
                    Debug.Log(" ======== _result COMPETITORS count ======= " + _result.Count);
                    for (int i = 0; i < _result.Count; ++i)
                    {
                        Debug.Log("_i= " + i + "_result _ character_id = " + _result[i].character_id);
                        Debug.Log("_i= " + i + "_result _ pp_id = " + _result[i].pp_id);
                        Debug.Log("_i= " + i + "_result _ record = " + _result[i].record);
                        Debug.Log("_i= " + i + "_result _ result = " + _result[i].result);
                        Debug.Log("_i= " + i + "_result _ character_str = " + _result[i].character_str);
                        Debug.Log("_i= " + i + "_result _ key = " + _result[i].key);
                        Debug.Log("_i= " + i + "_result _ member_id = " + _result[i].member_id);
                    }
                }

                // An empty list still ends in SUCCESS, but leaves LogReceiveCount and the arrays
                // as initLogData left them.
                if (_result.Count > 0)
                {
                    Data_NetWork.instance.LogReceiveCount = _result.Count;
                    for (int i = 0; i < _result.Count; ++i)
                    {                        
                        // The Data_NetWork arrays are filled by index, so each one must have at
                        // least as many slots as there are records.
                        Data_NetWork.instance.Loadgamekey[i] = _result[i].key;
                        Data_NetWork.instance.Loadppid[i] = _result[i].pp_id;
                        Data_NetWork.instance.ChrData[i] = _result[i].character_str;
                        Data_NetWork.instance.LoadgameData[i] = _result[i].data;
                    }
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 스토리지 저장 - STORAGE_SAVE;
    /// </summary>
    public void Request_Storage_Save(string data)
    {
        NMRequest _nmrequest = new NMRequest();
        set_netprocess(NET_STATE.STORAGE_SAVE, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Storage_Save(
             data, CALLBACK_STORAGE_SAVE));
    }

    private void CALLBACK_STORAGE_SAVE(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();

            // A false result, whether the server said no or the body didn't parse, gives
            // DATAERROR.
            bool _result = _parser.parseBoolResultGetFromJsonString(www.text);
            // Stored before the branch, so the flag is written for a failed save as well as a good
            // one.
            Data_NetWork.instance.isSavestorage = _result;

            if (_result)
            {
                if (IsDebug)
                {
                    Debug.Log(" ======== _result TRUE ======= ");
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 리워드 리스트 가져오기 - GIFTLISTS_GET
    /// </summary>
    public void Request_GiftLists_Get()
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.GIFTLISTS_GET, NET_PROCESS.START);
        // Asks for the full gift list using the "ALL" filter.
        StartCoroutine(_nmrequest.Net_GiftLists_Get("ALL", CALLBACK_GIFTLISTS_GET));
    }

    private void CALLBACK_GIFTLISTS_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Empties the current list object before parsing. On a parse failure it stays empty;
            // on success the field is replaced with the new list, and other holders of the old
            // object see it empty.
            Data_NetWork.instance.giftList.Clear();
            List<ReWard> _result = _parser.parseRewardListFromJsonString(www.text);
            if (_result != null)
            {
                // Replaced by reference, so later changes to giftList change the parser's list.
                Data_NetWork.instance.giftList = _result;
                if (IsDebug)
                {
                    Debug.Log("===== REWARD COUNT ==" + _result.Count + " =================");
                    for (int i = 0; i < _result.Count; ++i)
                    {
                        Debug.Log("_i= " + i + "_result _ reward_id = " + _result[i].reward_id);
                        Debug.Log("_i= " + i + "_result _ total_cnt = " + _result[i].total_cnt);
                        Debug.Log("_i= " + i + "_result _ used_cnt = " + _result[i].used_cnt);
                        Debug.Log("_i= " + i + "_result _ member_id = " + _result[i].member_id);
                        Debug.Log("_i= " + i + "_result _ give_type = " + _result[i].type);
                        Debug.Log("_i= " + i + "_result _ give_dt = " + _result[i].give_dt);
                    }
                    
                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }


    /// <summary>
    /// 리워드 받기 - GIFT_GET
    /// </summary>
    public void Request_Gift_Get(long _reward_id)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.GIFT_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Gift_Get(_reward_id, CALLBACK_GIFT_GET));
    }

    private void CALLBACK_GIFT_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // The same reply shape as the other true/false endpoints: false leads to DATAERROR.
            bool _result = _parser.parseBoolResultGetFromJsonString(www.text);
            Data_NetWork.instance.isReciveGift = _result;
            if (_result)
            {
                if (IsDebug)
                {
                    Debug.Log("Get _ Finish ");
                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    
    /// <summary>
    /// 쿠폰받기
    /// </summary>
    /// <param name="_cuponstr"></param>
    public void Request_Coupon_Get(string _cuponstr)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.COUPON_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Coupon_Get(_cuponstr, CALLBACK_COUPON_GET));
    }

    private void CALLBACK_COUPON_GET(WWW www)
    {
        if (www.error == null)
        {        //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            CouPon _result = _parser.parseGet_CoponFromJsonString(www.text);
            // Cleared before the check, so after a failed reply couponItem is null rather than the
            // last coupon.
            Data_NetWork.instance.couponItem = null;
            if (_result != null)
            {
                if (IsDebug)
                {
                    Debug.Log(" _result _ coupon_id = " + _result.coupon_id);
                    Debug.Log(" _result _ partner_id = " + _result.partner_id);
                    Debug.Log(" _result _ cnt = " + _result.cnt);
                    Debug.Log(" _result _ start_dt = " + _result.start_dt);
                    Debug.Log(" _result _ end_dt = " + _result.end_dt);
                    Debug.Log(" _result _ type = " + _result.type);
                }

                Data_NetWork.instance.couponItem = _result;                
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }


    /// <summary>
    /// 주간 국가 랭킹 가져오기 - WEEK_NATION_GET
    /// </summary>
    public void Request_Week_Nation_GET()
    {
        NMRequest _nmrequest = new NMRequest();

        TimeStampConvert _timeStampConvert = new TimeStampConvert();
        // The request takes the current local time converted by TimeStampConvert.
        string _today = _timeStampConvert.ConvertJavaTimeStamp(System.DateTime.Now).ToString();

        set_netprocess(NET_STATE.WEEK_NATION_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Week_Nation_GET(_today, CALLBACK_WEEK_NATION_GET));
    }

    private void CALLBACK_WEEK_NATION_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Unlike most callbacks here, no DATAERROR branch follows: the block below always ends
            // with SUCCESS.
            List<WeeklyLbNew> _result = _parser.parseWeeklyLbNewFromJsonString(www.text);

            {
                // The existing list is emptied only if one exists; a null list is left null.
                if (Data_NetWork.instance.nationalRankingList != null)
                {
                    Data_NetWork.instance.nationalRankingList.Clear();
                }
                // A null parse keeps the emptied or null list, and the outcome is still SUCCESS.
                if (_result != null )
                {
                    Data_NetWork.instance.nationalRankingList = _result;
                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 주간 캐릭터 선택 가져오기 - WEEK_CHRNATION_GET
    /// </summary>
    public void Request_Week_ChrNation_GET(string _nationality)
    {
        NMRequest _nmrequest = new NMRequest();

        TimeStampConvert _timeStampConvert = new TimeStampConvert();
        string _today = _timeStampConvert.ConvertJavaTimeStamp(System.DateTime.Now).ToString();

        set_netprocess(NET_STATE.WEEK_CHRNATION_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Week_ChrNation_GET(_nationality, _today, CALLBACK_WEEK_CHRNATION_GET));
    }

    private void CALLBACK_WEEK_CHRNATION_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Nulled before parsing, so a failed reply leaves chrRakingList null rather than
            // holding old rankings.
            Data_NetWork.instance.chrRakingList = null;
            WeeklyLbResultNew _result = _parser.parseWeeklyLbResultNewFromJsonString(www.text);

            if (_result != null)
            {
                Data_NetWork.instance.chrRakingList = _result;
                if (IsDebug)
                {
                    // 랭킹
                    if (_result.rank != null)
                    {
                        Debug.Log(" rank _ rank = " + _result.rank.rank);
                        Debug.Log(" rank _ local_cd = " + _result.rank.local_cd);
                        Debug.Log(" rank _ total_cnt = " + _result.rank.total_cnt);
                        Debug.Log(" rank _ first_cnt = " + _result.rank.first_cnt);
                        Debug.Log(" rank _ second_cnt = " + _result.rank.second_cnt);
                        Debug.Log(" rank _ third_cnt = " + _result.rank.third_cnt);
                        Debug.Log(" rank _ weekly_lb_id = " + _result.rank.weekly_lb_id);
                    }

                    //결과값
                    Debug.Log("== COUNT ==" + _result.ranks.Count + " =================");
                    for (int i = 0; i < _result.ranks.Count; ++i)
                    {
                        Debug.Log(" ranks[" + i + "] _ rank = " + _result.ranks[i].rank);
                        Debug.Log(" ranks[" + i + "] _ local_cd = " + _result.ranks[i].local_cd);
                        Debug.Log(" ranks[" + i + "] _ total_cnt = " + _result.ranks[i].total_cnt);
                        Debug.Log(" ranks[" + i + "] _ first_cnt = " + _result.ranks[i].first_cnt);
                        Debug.Log(" ranks[" + i + "] _ second_cnt = " + _result.ranks[i].second_cnt);
                        Debug.Log(" ranks[" + i + "] _ third_cnt = " + _result.ranks[i].third_cnt);
                        Debug.Log(" ranks[" + i + "] _ weekly_lb_id = " + _result.ranks[i].weekly_lb_id);
                    }


                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 주간 캐릭터 랭킹 가져오기 - WEEK_CHR_GET
    /// </summary>
    public void Request_Week_Chr_GET()
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.WEEK_CHR_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Week_Chr_GET(CALLBACK_WEEK_CHR_GET));
    }

    private void CALLBACK_WEEK_CHR_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // The parsed result is only logged when IsDebug is set; nothing from it is stored in
            // Data_NetWork.
            CharacterLbResult _result = _parser.parseCharacterLbResultFromJsonString(www.text);
            if (_result != null)
            {
                if (IsDebug)
                {
                    Debug.Log(" rank _ rank = " + _result.rank.character_id);
                    Debug.Log(" rank _ local_cd = " + _result.rank.game_id);
                    Debug.Log(" rank _ total_cnt = " + _result.rank.pp_id);
                    Debug.Log(" rank _ first_cnt = " + _result.rank.record);
                    Debug.Log(" rank _ second_cnt = " + _result.rank.character_str);
                    Debug.Log(" rank _ third_cnt = " + _result.rank.character_name);
                    Debug.Log(" rank _ weekly_lb_id = " + _result.rank.key);
                    Debug.Log(" rank _ weekly_lb_id = " + _result.rank.data);
                    Debug.Log(" rank _ weekly_lb_id = " + _result.rank.member_id);
                    Debug.Log(" rank _ weekly_lb_id = " + _result.rank.rank);

                    //결과값
                    Debug.Log("== COUNT ==" + _result.ranks.Count + " =================");
                    for (int i = 0; i < _result.ranks.Count; ++i)
                    {
                        Debug.Log(" ranks[" + i + "] _ rank = " + _result.ranks[i].character_id);
                        Debug.Log(" ranks[" + i + "] _ local_cd = " + _result.ranks[i].game_id);
                        Debug.Log(" ranks[" + i + "] _ total_cnt = " + _result.ranks[i].pp_id);
                        Debug.Log(" ranks[" + i + "] _ first_cnt = " + _result.ranks[i].record);
                        Debug.Log(" ranks[" + i + "] _ second_cnt = " + _result.ranks[i].character_str);
                        Debug.Log(" ranks[" + i + "] _ third_cnt = " + _result.ranks[i].character_name);
                        Debug.Log(" ranks[" + i + "] _ weekly_lb_id = " + _result.ranks[i].key);
                        Debug.Log(" ranks[" + i + "] _ weekly_lb_id = " + _result.ranks[i].data);
                        Debug.Log(" ranks[" + i + "] _ weekly_lb_id = " + _result.ranks[i].member_id);
                        Debug.Log(" ranks[" + i + "] _ weekly_lb_id = " + _result.ranks[i].rank);
                    }                    
                }

                // A non-null result is the only test for success here.
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 중국 모바일 로그쌓기 - CHINAMOBILE_LOG_ADD
    /// </summary>
    /// <param name="item_id"></param>
    /// <param name="total_price"></param>
    /// <param name="item_type"></param>
    public void Request_Chinamobile_Log_ADD(string item_id, string total_price, string item_type)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.CHINAMOBILE_LOG_ADD, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Chinamobile_Log_ADD(item_id, total_price,
            item_type, CALLBACK_CHINAMOBILE_LOG_ADD));
    }

    private void CALLBACK_CHINAMOBILE_LOG_ADD(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체 BEGIN
            NWParser _parser = new NWParser();

            // Nothing is stored from this reply; only true versus false decides SUCCESS or
            // DATAERROR.
            bool _result = _parser.parseBoolResultGetFromJsonString(www.text);


            if (_result)
            {
                if (IsDebug)
                {
                    Debug.Log("Get _ Finish ");
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 별모음 로그 쌓기 - STARCOIN_LOG_ADD
    /// </summary>
    /// <param name="item_id"></param>
    /// <param name="star"></param>
    public void Request_StarCoin_Log_ADD(string item_id, long star)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.STARCOIN_LOG_ADD, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_StarCoin_Log_ADD(
            item_id, star, CALLBACK_STARCOIN_LOG_ADD));
    }

    private void CALLBACK_STARCOIN_LOG_ADD(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();

            // Same handling as the other log endpoints: the result only chooses SUCCESS or
            // DATAERROR.
            bool _result = _parser.parseBoolResultGetFromJsonString(www.text);
            

            if (_result)
            {
                if (IsDebug)
                {
                    Debug.Log("Get _ Finish ");
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }


    /// <summary>
    /// 지난주 랭킹 조회 - WEEK_HISTORY_GET
    /// </summary>
    /// <param name="_local_cd1"></param>
    /// <param name="_local_cd2"></param>
    public void Request_WeekHistory_GET(string _local_cd1, string _local_cd2)
    {
        NMRequest _nmrequest = new NMRequest();

        TimeStampConvert _timeStampConvert = new TimeStampConvert();
        // This request sends the current timestamp along with the two locale codes.
        string _today = _timeStampConvert.ConvertJavaTimeStamp(System.DateTime.Now).ToString();

        set_netprocess(NET_STATE.WEEK_HISTORY_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_WeekHistory_GET(_today, _local_cd1, _local_cd2, CALLBACK_WEEKHISTORY_GET));
    }

    private void CALLBACK_WEEKHISTORY_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            List<RankingHistory> _result = _parser.parseRankingHistoryFromJsonString(www.text);

            // The history's data list is emptied before the null check, so a data error leaves it
            // empty.
            Data_NetWork.instance.weekHistoryList.data.Clear();
            if (_result != null)
            {
                // Replaced by the parser's list on success.
                Data_NetWork.instance.weekHistoryList.data = _result;
                if (IsDebug)
                {
                    Debug.Log("==== WEEKHISTORY COUNT ==== "  + _result.Count + " =================" );
                    for (int i = 0; i < _result.Count; ++i)
                    {
                        Debug.Log("_i= " + i + "_result _ local_cd = " + _result[i].local_cd);
                        for (int j = 0; j < _result[i].data.Count; ++j)
                        {
                            Debug.Log("_i= [" + i + "] _j= ["+ j + "] _result _ weekly_lb_id = " + _result[i].data[j].weekly_lb_id);
                            Debug.Log("_i= [" + i + "] _j= [" + j + "]_result _ rank = " + _result[i].data[j].rank);
                        }
                    }

                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 캐릭터 랭킹 초기화 - CHARACTER_RANK_INIT
    /// </summary>
    public void Request_CharacterRank_INIT(
        long R_100M, long R_110MH, long R_TJ, long R_PV, long R_100MF,
        long R_100MB, long R_CS, long R_DT, long R_AR,
        string character_id, string character_name, string local_cd)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.CHARACTER_RANK_INIT, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_CharacterRank_INIT(
            R_100M, R_110MH, R_TJ, R_PV, R_100MF,
            R_100MB,  R_CS,  R_DT,  R_AR,
            character_id, character_name, local_cd, CALLBACK_CHARACTERRANK_INIT));
    }

    private void CALLBACK_CHARACTERRANK_INIT(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();

            // Only true versus false is used; the nine record values sent with the request aren't
            // returned or stored.
            bool _result = _parser.parseBoolResultGetFromJsonString(www.text);


            if (_result)
            {
                if (IsDebug)
                {
                    Debug.Log("Get _ Finish ");
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }


    /// <summary>
    /// 캐릭터 랭킹 조회 - CHARACTER_RANK_GET
    /// </summary>
    /// <param name="character_id"></param>
    /// <param name="game_id"></param>
    public void Request_CharacterRank_GET(string character_id, int game_id)
    {
        NMRequest _nmrequest = new NMRequest();

        // Saved before sending, because the reply carries only the rank, and the callback needs
        // the game id to choose the save slot.
        select_index = game_id;

        set_netprocess(NET_STATE.CHARACTER_RANK_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_CharacterRank_GET(character_id, game_id, CALLBACK_CHARACTERRANK_GET));
    }

    private void CALLBACK_CHARACTERRANK_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();

            // A value of -1 or below is treated as a parse or server failure; 0 and above are
            // accepted as a rank.
            long _result = _parser.parseLongResultGetFromJsonString(www.text);
            if (_result > -1)
            {
                // Turns the current save slot and the game id saved in select_index into an index
                // into best_rank.
                int __game_id = Util.Get_ArraySlotIndex(BaseGame.slotIndex, select_index);

                Data_NetWork.instance.rocord_rank = _result;
                // The long rank is narrowed to int for the save data.
                NewSaveLoad.instance.Get_Data().best_rank[__game_id] = (int)Data_NetWork.instance.rocord_rank;
                // Saves to storage right away, so the rank survives even if the app closes before
                // the SUCCESS is handled.
                NewSaveLoad.instance.Save();



                if (IsDebug)
                {
                    Debug.Log("Get _ Finish " + _result);
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 캐릭터 기록 갱신 - CHARACTER_RANK_SET
    /// </summary>
    public void Request_CharacterRank_SET(string character_id, string character_name, long record, string local_cd,
        int game_id)
    {
        NMRequest _nmrequest = new NMRequest();

        set_netprocess(NET_STATE.CHARACTER_RANK_SET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_CharacterRank_SET(
            character_id, character_name, record, local_cd, game_id,
            CALLBACK_CHARACTERRANK_SET));
    }

    private void CALLBACK_CHARACTERRANK_SET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // Holds the result string and two rank values that are copied into Data_NetWork below.
            CharacterRankingSet _result = _parser.parseCharacterRankinginitFromJsonString(www.text);

            if (_result != null)
            {
                if (IsDebug)
                {
                    Debug.Log("_result _ result = " + _result.result);
                    Debug.Log("_result _ current_rank = " + _result.record_rank);
                    Debug.Log("_result _ record_rank = " + _result.current_rank);
                }

                // bestresult receives the result string; the comparison with "NEW_RECORD" below
                // depends on it.
                Data_NetWork.instance.bestresult = _result.result;
                Data_NetWork.instance.current_rank = _result.record_rank;
                Data_NetWork.instance.rocord_rank = _result.current_rank;


                // When the result string is "NEW_RECORD", current_rank is set to the rocord_rank
                // value, so both fields end up the same.
                if (Data_NetWork.instance.bestresult == "NEW_RECORD")
                {
                    Data_NetWork.instance.current_rank = Data_NetWork.instance.rocord_rank;
                }


                // Only a positive rank is saved; 0 or a negative value leaves the stored best rank
                // alone.
                if (Data_NetWork.instance.rocord_rank > 0)
                {
                    // The slot comes from BaseGame's current slot and game indices, not from the
                    // game_id argument of the request.
                    int __index = Util.Get_ArraySlotIndex(BaseGame.slotIndex, BaseGame.gameIndex);

                    NewSaveLoad.instance.Get_Data().best_rank[__index] = (int)Data_NetWork.instance.rocord_rank;
                    NewSaveLoad.instance.Save();
                }

                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }

    /// <summary>
    /// 서버 타임 갖오기 - GMT_TIME_GET
    /// </summary>
    /// <param name="item_id"></param>
    /// <param name="star"></param>
    public void Request_Gmt_time_GET(string item_id, long star)
    {
        // The item_id and star arguments aren't passed on; the request takes only the callback.
        NMRequest _nmrequest = new NMRequest();
        set_netprocess(NET_STATE.GMT_TIME_GET, NET_PROCESS.START);
        StartCoroutine(_nmrequest.Net_Gmt_time_GET(CALLBACK_GMT_TIME_GET));
    }

    private void CALLBACK_GMT_TIME_GET(WWW www)
    {
        if (www.error == null)
        {
            //결과 에러 체그 BEGIN
            NWParser _parser = new NWParser();
            // The Unix epoch is used both as the default NowTime and as the value that marks a
            // failed parse.
            DateTime __time_UTC = new DateTime(1970, 1, 1, 0, 0, 0);
            Data_NetWork.instance.NowTime = __time_UTC;
            DateTime _result = _parser.parseDataTimeResultGetFromJsonString(www.text);
            // Only a time other than the epoch counts as valid; on failure NowTime stays at the
            // epoch preset above.
            if (_result != __time_UTC)
            {
                // The parsed server time replaces the epoch default only after the check passes.
                Data_NetWork.instance.NowTime = _result;

                if (IsDebug)
                {
                    Debug.Log("Get _ Finish = " + _result);
                }
                set_netprocess(NET_PROCESS.SUCCESS);
            }
            else
            {
                set_netprocess(NET_PROCESS.DATAERROR);
            }
            //결과 에러 체크 END
        }
        else
        {
            Debug.Log("loginCallback _ Error = " + www.error);
            Data_NetWork.instance.errorMsg = Get_NetworkErrorMessage();
            set_netprocess(NET_PROCESS.FAIL);
        }
    }
}
