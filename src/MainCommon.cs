/*
 * Keeps one persistent MonoBehaviour that queues and runs three groups of commands: main-process
 * steps, PP server requests and NET requests. Callers push commands into per-group lists, and a
 * push is refused while the same command type is still queued or parked as failed. Each
 * FixedUpdate first removes commands that earlier fires marked as done. It then fires every
 * not-yet-fired command, main-process first, then PP, then NET. Request results come back through
 * PPRequestProcess and NetRequestProcess, which retry or move the command to the failed list and
 * show an error popup whose OK button re-pushes it. Main-process handlers return a fire mode that
 * decides whether the command is removed next tick, kept behind a progress popup until
 * FinishMainProcessCommand, or left running in the background.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainCommon : MonoBehaviour
{
  protected MainCommon()
  {
  }

  protected static MainCommon s_instance = null;
  /// <summary>
  /// Lazily resolves the singleton. It reuses a MainCommon already in the scene, otherwise builds
  /// one from the prefab, and caches the result in s_instance until UnInstall clears it.
  /// </summary>
  public static MainCommon Instance
  {
    get
    {
      if (s_instance == null)
      {
        // Searching the scene first means a MainCommon placed in a scene is adopted instead of a
        // second copy being instantiated.
        MainCommon instance = FindObjectOfType(typeof(MainCommon)) as MainCommon;
        if (instance == null)
        {
          instance = CreateInstance();
        }

        if (instance != null)
        {
          // Awake is called by hand so the command maps and manager links exist before the first
          // caller uses the instance. If Unity has already run Awake on this object, the _isAwake
          // guard makes this call return at once.
          instance.Awake();
        }
        s_instance = instance;

        // A null instance is reported only inside the editor. In a player build the getter quietly
        // returns null.
        if (s_instance == null && Application.isEditor == true)
        {
          Debug.LogError("MainCommon - Instance ERROR");
        }
      }
      return s_instance;
    }
  }

  protected static MainCommon CreateInstance()
  {
    // Loads the prefab from the Resources folder and clones it. The returned component comes from
    // the clone and is null if the prefab has no MainCommon on it.
    GameObject prefab = (GameObject)Resources.Load("prefabs/MainCommon", typeof(GameObject));
    GameObject obj = (GameObject)Instantiate(prefab);
    MainCommon instance = obj.GetComponent<MainCommon>();
    return instance;
  }


  /// <summary>
  /// Set by the first Awake so initialization runs once; UnInstall resets it.
  /// </summary>
  protected bool _isAwake = false;
  /// <summary>
  /// Set at the start of Install; exposed through IsInstall and reset by UnInstall.
  /// </summary>
  protected bool _isInstall = false;

  // MAIN COMMON DATA 
  public class MainCommandData
  {
    public EMainCommandGroup CommandGroup;
    /// <summary>
    /// False means the next FixedUpdate pass will fire the command. Firing sets it to true, and a
    /// handler can set it back to false to be fired again on the following tick.
    /// </summary>
    public bool IsFire;
    /// <summary>
    /// Stays None from construction. It is set only when a main-process handler returns Exclusive,
    /// and FinishMainProcessCommand reads it to decide whether to close the progress popup.
    /// </summary>
    public EFireCommandType FireCommandType;
    /// <summary>
    /// Holds the numeric value of the group's own enum: EMainProcessType, PPCommand or NET_STATE.
    /// Lookups and pops match on this number.
    /// </summary>
    public int CommandType;
    /// <summary>
    /// Step counter for multi-step main-process commands. Request commands are created with -1, and
    /// MainCommandSubStepUp advances it.
    /// </summary>
    public int SubStep;
    /// <summary>
    /// Number of automatic resends left after a failed request. It counts down by one per failure,
    /// and the command is parked as failed once it is zero.
    /// </summary>
    public int ValidRetry;
    public int IntParm;
    public float FloatParm;
    public string StrParm;
    public System.Object ObjParm;

    public MainCommandData(EMainCommandGroup commandGroup, 
                           int commandType, int subStep, 
                           int validRetry, 
                           int intParm, float floatParm, string strParm, 
                           object objParm)
    {
      this.CommandGroup = commandGroup;
      // New commands start unfired so that the next FixedUpdate picks them up.
      this.IsFire = false;
      this.CommandType = commandType;
      this.SubStep = subStep;
      this.ValidRetry = validRetry;
      this.IntParm = intParm;
      this.FloatParm = floatParm;
      this.StrParm = strParm;
      this.ObjParm = objParm;
    }
  }

  /// <summary>
  /// A deferred removal: the command to take out of its group list and the result type that is
  /// logged when UpdateAutoPopMainProcessCommand processes it.
  /// </summary>
  public class FinishAutoPopData
  {
    public EMainProcessResultType ResultType;
    public MainCommandData PopData;
  }

  /// <summary>
  /// One list per EMainCommandGroup value strictly between None and Count. Commands stay in their
  /// list from push until they are popped, including while fired and in flight, which is what makes
  /// the duplicate checks work.
  /// </summary>
  protected Dictionary<EMainCommandGroup, List<MainCommandData>> _mainCommandMap = null;
  /// <summary>
  /// Requests that ran out of retries. The Find methods consult it, so the same type cannot be
  /// pushed again until RetryRequestCommand empties it.
  /// </summary>
  protected List<MainCommandData> _failedMainCommandList = null;
  /// <summary>
  /// Removals queued during a fire pass. They are applied at the start of the next FixedUpdate and
  /// then the list is cleared.
  /// </summary>
  protected List<FinishAutoPopData> _autoPopMainProcessCommand = null;

  /// <summary>
  /// Stays null unless Install found a PPManager object while a PP id was set. While null, PP
  /// pushes are refused and PP sends do nothing.
  /// </summary>
  protected PPManager _ppManager = null;
  protected Network_Mgmt _networkMgmt = null;

  /// <summary>
  /// Holds the id of the error popup currently shown, or P_ID_PP_NULL when none is.
  /// RetryRequestCommand uses it to dismiss that popup.
  /// </summary>
  protected POPUP_ID _showErrorPopup = POPUP_ID.P_ID_PP_NULL;

  // DEBUG LOG
  protected bool _isPush_MPDebugLog = false;
  /// <summary>
  /// These Push, Fire and Finish flags switch Debug.Log output on for each stage and group. Awake
  /// sets all of them to false, so logging stays off unless they are changed afterwards.
  /// </summary>
  protected bool _isPush_PPDebugLog = false;
  protected bool _isPush_NETDebugLog = false;

  protected bool _isFire_MPDebugLog = false;
  protected bool _isFire_PPDebugLog = false;
  protected bool _isFire_NETDebugLog = false;

  protected bool _isFinish_MPDebugLog = false;
  protected bool _isFinish_PPDebugLog = false;
  protected bool _isFinish_NETDebugLog = false;


  public bool IsInstall
  {
    get { return _isInstall; }
  }


  /// <summary>
  /// Runs at most once per instance, whether Unity calls it or the Instance getter does.
  /// </summary>
  void Awake()
  {
    if (_isAwake == true)
    {
      return;
    }
    _isAwake = true;

    // Surviving scene loads keeps queued commands, the manager links and coroutines started on
    // this object alive across scene changes.
    DontDestroyOnLoad(this);

    // The lists must exist before FixedUpdate runs and before any push, because every queue
    // operation indexes _mainCommandMap.
    Initialize();

    Install();

    _isPush_MPDebugLog = false;
    _isPush_PPDebugLog = false;
    _isPush_NETDebugLog = false;

    _isFire_MPDebugLog = false;
    _isFire_PPDebugLog = false;
    _isFire_NETDebugLog = false;

    _isFinish_MPDebugLog = false;
    _isFinish_PPDebugLog = false;
    _isFinish_NETDebugLog = false;
  }

  // Use this for initialization
  void Start()
  {
  }

  void FixedUpdate()
  {
    // Applying pending removals first means a command that finished on the last tick is gone
    // before the fire passes and duplicate checks run again.
    UpdateAutoPopMainProcessCommand();

    // Main-process commands fire before PP and then NET requests in the same tick.
    UpdateMainProcessCommand();
    UpdatePPRequestCommand();
    UpdateNetRequestCommand();
  }

  // Update is called once per frame
  void Update()
  {
  }

  void OnDestroy()
  {
  }

  void OnApplicationQuit()
  {
    // Quitting tears down the queues and clears the singleton reference.
    UnInstall();
  }


  /// <summary>
  /// Guarded so the manager links are looked up only once. To re-link after the scene changes, call
  /// LinkPPManager or LinkNETManager directly.
  /// </summary>
  public void Install()
  {
    if (_isInstall == true)
    {
      return;
    }
    _isInstall = true;

    LinkPPManager();
    LinkNETManager();
  }

  public void LinkPPManager()
  {
    GameObject joinObj = GameObject.Find("PPManager");
    if (joinObj != null)
    {
      // The PP manager is linked only when a positive pp_id is already present. Otherwise
      // _ppManager stays null and every PP push returns false.
      if (Data_NetWork.instance.pp_id > 0)
      {
        _ppManager = joinObj.GetComponent<PPManager>();
      }
    }
  }

  public void LinkNETManager()
  {
    GameObject obj = GameObject.Find("Network_Mgmt");
    if (obj != null)
    {
      // Same rule for the network manager, keyed on a positive member_id.
      if (Data_NetWork.instance.member_id > 0)
      {
        _networkMgmt = obj.GetComponent<Network_Mgmt>();
      }
    }
  }


  /// <summary>
  /// Registered as the OK handler of the error popup. It dismisses that popup and re-pushes every
  /// parked request.
  /// </summary>
  public void RetryRequestCommand()
  {
    if (_showErrorPopup != POPUP_ID.P_ID_PP_NULL)
    {
      // Calls startMoveList with the recorded popup id and true, then forgets the id so a later
      // error can record a new one.
      PopupMgmt.startMoveList(_showErrorPopup, true);

      _showErrorPopup = POPUP_ID.P_ID_PP_NULL;
    }

    // The failed list is copied and then cleared before re-pushing. The push methods treat a
    // command type found in the failed list as a duplicate, so leaving it there would make every
    // retry be rejected.
    List<MainCommandData> retryCommandList = new List<MainCommandData>(_failedMainCommandList);
    _failedMainCommandList.Clear();

    // A re-pushed request keeps its current ValidRetry. That value is zero for anything that
    // reached the failed list, so one more failure shows the error popup again.
    foreach (MainCommandData mainCommand in retryCommandList)
    {
      switch (mainCommand.CommandGroup)
      {
        // PP PROTOCOL RETRY 재요청
        case EMainCommandGroup.Request_PP:
          {
            PushPPRequestCommand(mainCommand);
          }
          break;

        // NET PROTOCOL RETRY 재요청
        case EMainCommandGroup.Request_NET:
          {
            PushNetRequestCommand(mainCommand);
          }
          break;

        // Commands of any other group are only logged here. Because the failed list was already
        // cleared, they are dropped.
        default:
          {
            Debug.LogError("MainCommon - RetryRequestCommand - ERROR - CommandGroup : " + mainCommand.CommandGroup);
          }
          break;
      }
    }
  }

  /// <summary>
  /// Returns null when no object named Menu_Control exists or it lacks a menu_main component.
  /// </summary>
  public menu_main GetMenuMain()
  {
    GameObject menu_Control = GameObject.Find("Menu_Control");
    if (menu_Control == null)
    {
      return null;
    }
    return menu_Control.GetComponent<menu_main>();
  }

  /// <summary>
  /// Returns null when no object named Game_Chr exists or it lacks a menu_chr component.
  /// </summary>
  public menu_chr GetMenuCharacter()
  {
    GameObject game_Chr = GameObject.Find("Game_Chr");
    if (game_Chr == null)
    {
      return null;
    }
    return game_Chr.GetComponent<menu_chr>();
  }

  protected void InitializeVariables()
  {
    _mainCommandMap = new Dictionary<EMainCommandGroup, List<MainCommandData>>();

    // Relies on None and Count bracketing the real groups. For example, with MainProcess,
    // Request_PP and Request_NET between them, three empty lists are created.
    for (EMainCommandGroup type = EMainCommandGroup.None + 1; type < EMainCommandGroup.Count; type++)
    {
      List<MainCommandData> commandList = new List<MainCommandData>();

      _mainCommandMap.Add(type, commandList);
    }

    _failedMainCommandList = new List<MainCommandData>();
    _autoPopMainProcessCommand = new List<FinishAutoPopData>();
  }

  protected void Initialize()
  {
    InitializeVariables();
  }

  /// <summary>
  /// Resets the singleton and all queues. After this the next Instance access searches or
  /// instantiates again.
  /// </summary>
  protected void UnInstall()
  {
    s_instance = null;

    _isAwake = false;
    _isInstall = false;

    _showErrorPopup = POPUP_ID.P_ID_PP_NULL;

    for (EMainCommandGroup type = EMainCommandGroup.None + 1; type < EMainCommandGroup.Count; type++)
    {
      _mainCommandMap[type].Clear();
      // The dictionary entry is set to null after clearing, and the whole map is then cleared and
      // dropped.
      _mainCommandMap[type] = null;
    }
    _mainCommandMap.Clear();
    _mainCommandMap = null;

    _failedMainCommandList.Clear();
    _failedMainCommandList = null;

    _autoPopMainProcessCommand.Clear();
    _autoPopMainProcessCommand = null;

    _ppManager = null;
    _networkMgmt = null;
  }


  /// <summary>
  /// Builds the error text, replaces the progress popup with the error popup, and wires its OK
  /// button to RetryRequestCommand.
  /// </summary>
  protected void ShowNetWorkErrorPopup(EMainCommandGroup commandGroup, string commandType, object errorObj)
  {
    // The text is the group name, then the command type on a new line, then the error text on a
    // third line when one is given.
    string errorText = commandGroup.ToString();
    errorText += "\n " + commandType;
    if(errorObj != null )
    {
      // errorObj is cast directly to string, so callers must pass a string or null here.
      errorText += "\n " +(string)errorObj;
    }

    PopupMgmt.Instance.CloseProgressPopup();
    // Recording the id here is how RetryRequestCommand later knows which popup to dismiss.
    _showErrorPopup = POPUP_ID.P_ID_PP_601;

    PopupMgmt.setListData(_showErrorPopup);
    PopupMgmt._text = errorText;
    PopupMgmt._buttontext = LanguageManager.GetText(4, "4006");
    // The handler is attached by method name on this object, so renaming RetryRequestCommand
    // breaks the button.
    PopupMgmt.AddButtonInputDelegate("ok", this, "RetryRequestCommand");
    PopupMgmt.startMoveList(_showErrorPopup, false);
  }

  /// <summary>
  /// Counts every queued command in the group, including ones already fired and waiting for a
  /// result.
  /// </summary>
  protected int GetRemainingCommand(EMainCommandGroup commandGroup)
  {
    List<MainCommandData> commandList = _mainCommandMap[commandGroup];

    return commandList.Count;
  }

  /// <summary>
  /// Counts only commands that have not been fired yet, meaning those the next FixedUpdate pass
  /// will send.
  /// </summary>
  protected int GetRemainingCommandNotFire(EMainCommandGroup commandGroup)
  {
    List<MainCommandData> commandList = _mainCommandMap[commandGroup];

    int count = 0;
    foreach (MainCommandData mainCommand in commandList)
    {
      if (mainCommand.IsFire == false)
      {
        count++;
      }
    }
    return count;
  }

  /// <summary>
  /// Matches on CommandType alone, ignoring the group. The NET and PP duplicate checks use this
  /// overload for both the active list and the failed list.
  /// </summary>
  protected bool FindRequestCommand(List<MainCommandData> commandList, int commandType)
  {
    foreach (MainCommandData mainCommand in commandList)
    {
      if (mainCommand.CommandType == commandType)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Also requires the group to match. FindPushMainCommand uses it on the mixed failed list so only
  /// main-process entries count there.
  /// </summary>
  protected bool FindRequestCommand(List<MainCommandData> commandList, EMainCommandGroup commandGroup, int commandType)
  {
    foreach (MainCommandData mainCommand in commandList)
    {
      if (mainCommand.CommandGroup == commandGroup && mainCommand.CommandType == commandType)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Removes and returns the first command with the given type, or null if none matches. It returns
  /// straight after RemoveAt, so the shifted indexes are never read.
  /// </summary>
  protected MainCommandData PopRequestCommand(List<MainCommandData> commandList, int commandType)
  {
    int cnt = commandList.Count;
    for (int index = 0; index < cnt; index++)
    { 
      MainCommandData mainCommand = commandList[index];
      if (mainCommand.CommandType == commandType)
      {
        commandList.RemoveAt(index);

        return mainCommand;
      }
    }

    return null;
  }


  /// <summary>
  /// Defers removal to the next FixedUpdate instead of removing at once. That keeps the list
  /// unchanged while UpdateRequestCommand is still looping over it.
  /// </summary>
  protected void PushAutoPopMainProcessCommand(MainCommandData mainCommand, EMainProcessResultType resultType)
  {
    FinishAutoPopData finishAutoPopData = new FinishAutoPopData();
    finishAutoPopData.ResultType = resultType;
    finishAutoPopData.PopData = mainCommand;

    _autoPopMainProcessCommand.Add(finishAutoPopData);
  }

  protected void UpdateAutoPopMainProcessCommand()
  {
    int popCnt = _autoPopMainProcessCommand.Count;
    for (int index = 0; index < popCnt; index++)
    {
      FinishAutoPopData finishData = _autoPopMainProcessCommand[index];
      MainCommandData popMainCommand = finishData.PopData;

      List<MainCommandData> commandList = _mainCommandMap[popMainCommand.CommandGroup];
      // Removes the first queued command of the same type in the recorded group. If
      // FinishMainProcessCommand or Fire_StopCoroutine already popped it, nothing is removed.
      PopRequestCommand(commandList, popMainCommand.CommandType);

      switch (popMainCommand.CommandGroup)
      {
        case EMainCommandGroup.MainProcess:
          {
            if (_isFinish_MPDebugLog == true)
            {
              EMainProcessType mainCommandType = (EMainProcessType)popMainCommand.CommandType;
              Debug.Log("Finish [ AUTO POP ] MAIN Process Command - ResultType : " + finishData.ResultType + " / EMainProcessType : " + mainCommandType + " / SubStep :" + popMainCommand.SubStep);
            }
          }
          break;

        case EMainCommandGroup.Request_PP:
          {
            if (_isFinish_PPDebugLog == true)
            {
              PPCommand commandType = (PPCommand)popMainCommand.CommandType;
              Debug.Log("Finish [ AUTO POP ] PP Process Command  - ResultType : " + finishData.ResultType + " / PPCommand : " + commandType);
            }
          }
          break;

        case EMainCommandGroup.Request_NET:
          {
            if (_isFinish_NETDebugLog == true)
            {
              NET_STATE commandType = (NET_STATE)popMainCommand.CommandType;
              Debug.Log("Finish [ AUTO POP ] NET Process Command  - ResultType : " + finishData.ResultType + " / NET_STATE : " + commandType);
            }
          }
          break;
      }

      // Each entry is nulled before the list is cleared, so the whole batch is processed exactly
      // once.
      _autoPopMainProcessCommand[index] = null;
    }
    _autoPopMainProcessCommand.Clear();
  }

  protected void UpdateRequestCommand(List<MainCommandData> commandList)
  {
    // The count is read once, so commands appended during this pass are fired on the next tick.
    int cnt = commandList.Count;
    for (int index = 0; index < cnt; index++)
    {
      MainCommandData fireMainCommand = commandList[index];
      if (fireMainCommand.IsFire == false)
      {
        // IsFire is set before sending, so a command is fired once. The exception is a handler
        // that sets IsFire back to false, which causes a re-fire on the next tick.
        fireMainCommand.IsFire = true;

        SendRequestCommand(fireMainCommand);
      }
    }
  }

  /// <summary>
  /// Routes a fired command to the handler for its group. An unknown group is only logged, and the
  /// command stays in its list marked fired.
  /// </summary>
  protected void SendRequestCommand(MainCommandData mainCommand)
  {
    switch (mainCommand.CommandGroup)
    {
      case EMainCommandGroup.MainProcess:
        FireMainProcessCommand(mainCommand);
        break;
      case EMainCommandGroup.Request_PP:
        SendPPRequestCommand(mainCommand);
        break;
      case EMainCommandGroup.Request_NET:
        SendNetRequestCommand(mainCommand);
        break;
      default:
        {
          Debug.LogError("MainCommon - SendRequestCommand - ERROR - CommandGroup : " + mainCommand.CommandGroup);
          return;
        }
    }
  }

  // NET REQUEST
  public bool PushNetRequestCommand(MainCommandData mainCommandData)
  {
    // Re-pushing from an existing command creates a new MainCommandData. It copies the type, retry
    // count and parameters, but SubStep goes back to -1 and IsFire to false.
    return PushNetRequestCommand((NET_STATE)mainCommandData.CommandType,
                                 mainCommandData.ValidRetry,
                                 mainCommandData.IntParm,
                                 mainCommandData.FloatParm,
                                 mainCommandData.StrParm,
                                 mainCommandData.ObjParm);
  }

  /// <summary>
  /// The shorter overloads fill missing parameters with 0, 0.0f, string.Empty and null.
  /// </summary>
  public bool PushNetRequestCommand(NET_STATE commandType, int validRetry)
  {
    return PushNetRequestCommand(commandType, validRetry, 0, 0.0f, string.Empty, null);
  }

  public bool PushNetRequestCommand(NET_STATE commandType, int validRetry, int intParm)
  {
    return PushNetRequestCommand(commandType, validRetry, intParm, 0.0f, string.Empty, null);
  }

  public bool PushNetRequestCommand(NET_STATE commandType, int validRetry, int intParm, float floatParm)
  {
    return PushNetRequestCommand(commandType, validRetry, intParm, floatParm, string.Empty, null);
  }

  public bool PushNetRequestCommand(NET_STATE commandType, int validRetry, int intParm, float floatParm, string strParm)
  {
    return PushNetRequestCommand(commandType, validRetry, intParm, floatParm, strParm, null);
  }

  public bool PushNetRequestCommand(NET_STATE commandType, int validRetry, int intParm, float floatParm, string strParm, object objParm)
  {
    // Returns false and queues nothing when no network manager was linked during Install.
    if (_networkMgmt == null)
    {
      return false;
    }

    // 중복 확인 
    if (FindNetRequestCommand(commandType) == true)
    {
      return false;
    }

    // NET requests always get SubStep -1 and join the end of the NET list. The next FixedUpdate
    // fires them.
    MainCommandData mainCommand = new MainCommandData(EMainCommandGroup.Request_NET,
                                                              (int)commandType,
                                                              -1,
                                                              validRetry,                                                      
                                                              intParm,
                                                              floatParm,
                                                              strParm,
                                                              objParm);

    _mainCommandMap[EMainCommandGroup.Request_NET].Add(mainCommand);

    if (_isPush_NETDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.Request_NET);
      Debug.Log("Push NET Request Process - NET_STATE : " + commandType + " / Remaining Command : " + remainingCommand);
    }
    return true;
  }

  public bool FindNetRequestCommand(NET_STATE commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_NET];
    if (FindRequestCommand(commandList, (int)commandType) == true)
    {
      return true;
    }

    // A type parked in the failed list also counts as present, which blocks new pushes until
    // RetryRequestCommand runs.
    return FindRequestCommand(_failedMainCommandList, (int)commandType);
  }

  /// <summary>
  /// Result callback for a NET request: it removes the request, then resends, parks it or closes
  /// the progress popup.
  /// </summary>
  public void NetRequestProcess(NET_STATE commandType, NET_PROCESS process, object result)
  {
    // An unmatched result, for example one arriving after the request was already popped, is
    // ignored.
    MainCommandData popCommandData = PopNetRequestCommand(commandType);
    if (popCommandData == null)
    {
      return;
    }

    // NET HTTP WEB REQUEST 성공 이외는  
    if (process != NET_PROCESS.SUCCESS)
    {
      // PPServerManager 현재 구조 retry 계산은 START 에 행하고 있다 ( 최초 요청시 retryCount 에 +1을 해줘야함..) 
      if (popCommandData.ValidRetry > 0)
      {
        // Total attempts are ValidRetry + 1. For example, 2 gives a resend at 1, another at 0, and
        // the third failure parks the request.
        popCommandData.ValidRetry--;

        // The request was popped just above, so the duplicate check passes. If the network manager
        // is null by now, the push returns false and the request is lost.
        PushNetRequestCommand(popCommandData);
      }
      else
      {
        // The request is parked before the popup is shown, so pressing OK finds it in the failed
        // list.
        _failedMainCommandList.Add(popCommandData);

        ShowNetWorkErrorPopup(EMainCommandGroup.Request_NET, commandType.ToString(), result);
      }
      return;
    }

    // ProgressPopup 의 차원에서 BackGround 상의 요청인지 Base와 비연관 접으로 하는 요청인지 구분이 필요할땐
    // 그것의 대한 처리가 필요하다... 현재 구조에서는  아래서 CloseProgress...를 호출하고 있다. 

    if (_isFinish_NETDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.Request_NET);
      Debug.Log("Finish NET Request Process - NET_STATE : " + commandType + " / Remaining Command : " + remainingCommand);
    }

    // On success the progress popup that SendNetRequestCommand opened is closed.
    PopupMgmt.Instance.CloseProgressPopup();
  }

  protected MainCommandData PopNetRequestCommand(NET_STATE commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_NET];
    return PopRequestCommand(commandList, (int)commandType);
  }

  protected void UpdateNetRequestCommand()
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_NET];
    UpdateRequestCommand(commandList);
  }

  /// <summary>
  /// Called during the fire pass. With no linked network manager it returns and opens no progress
  /// popup. Otherwise it opens the progress popup, which a successful result or the error popup
  /// path closes.
  /// </summary>
  protected void SendNetRequestCommand(MainCommandData mainCommand)
  {
    if (_networkMgmt == null)
    {
      return;
    }

    NET_STATE commandType = (NET_STATE)mainCommand.CommandType;

    if (_isFire_NETDebugLog == true)
    {
      int remainingCommand = GetRemainingCommandNotFire(EMainCommandGroup.Request_NET);
      Debug.Log("Fire NET Request Process - NET_STATE : " + commandType + " / Remaining Command : " + remainingCommand);
    }

    // ProgressPopup 의 차원에서 BackGround 상의 요청인지 Base와 비연관 접으로 하는 요청인지 구분이 필요할땐
    // 그것의 대한 처리가 필요하다... 현재 구조에서는  아래서 CloseProgress...를 호출하고 있다.  
    PopupMgmt.Instance.OpenProgressPopup();
  }



  // PP REQUEST
  public bool PushPPRequestCommand(MainCommandData mainCommandData)
  {
    // Same rebuild as the NET version: SubStep returns to -1 and IsFire to false.
    return PushPPRequestCommand((PPCommand)mainCommandData.CommandType,
                                 mainCommandData.ValidRetry,
                                 mainCommandData.IntParm,
                                 mainCommandData.FloatParm,
                                 mainCommandData.StrParm,
                                 mainCommandData.ObjParm);
  }

  public bool PushPPRequestCommand(PPCommand commandType, int validRetry)
  {
    return PushPPRequestCommand(commandType, validRetry, 0, 0.0f, string.Empty, null);
  }

  public bool PushPPRequestCommand(PPCommand commandType, int validRetry, int intParm)
  {
    return PushPPRequestCommand(commandType, validRetry, intParm, 0.0f, string.Empty, null);
  }

  public bool PushPPRequestCommand(PPCommand commandType, int validRetry, int intParm, float floatParm)
  {
    return PushPPRequestCommand(commandType, validRetry, intParm, floatParm, string.Empty, null);
  }

  public bool PushPPRequestCommand(PPCommand commandType, int validRetry, int intParm, float floatParm, string strParm)
  {
    return PushPPRequestCommand(commandType, validRetry, intParm, floatParm, strParm, null);
  }

  /// <summary>
  /// Mirrors the NET push: it needs a linked PP manager, rejects a type already queued or parked,
  /// and appends to the PP list for the next fire pass.
  /// </summary>
  public bool PushPPRequestCommand(PPCommand commandType, int validRetry, int intParm, float floatParm, string strParm, object objParm)
  {
    if (_ppManager == null)
    {
      return false;
    }

    // 중복 확인 
    if (FindPPRequestCommand(commandType) == true)
    {
      return false;
    }

    MainCommandData mainCommand = new MainCommandData(EMainCommandGroup.Request_PP,
                                                              (int)commandType,
                                                              -1,
                                                              validRetry,
                                                              intParm,
                                                              floatParm,
                                                              strParm,
                                                              objParm);

    _mainCommandMap[EMainCommandGroup.Request_PP].Add(mainCommand);

    if (_isPush_PPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommandNotFire(EMainCommandGroup.Request_PP);
      Debug.Log("Push PP Request Command - PPCommand : " + commandType + " / Remaining Command : " + remainingCommand);
    }
    return true;
  }

  public bool FindPPRequestCommand(PPCommand commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_PP];
    if (FindRequestCommand(commandList, (int)commandType) == true)
    {
      return true;
    }

    // As with NET, parked failures also block a new push of the same PPCommand.
    return FindRequestCommand(_failedMainCommandList, (int)commandType);
  }

  public void FailedPPRequest(PPCommandRecv cmd)
  {
    return;
  }

  /// <summary>
  /// Mirrors NetRequestProcess: it pops the request, resends while ValidRetry is above zero,
  /// otherwise parks it and shows the error popup. On success it closes the progress popup.
  /// </summary>
  public void PPRequestProcess(PPCommand commandType, PP_PROCESS process, object result)
  {
    MainCommandData popCommandData = PopPPRequestCommand(commandType);
    if (popCommandData == null)
    {
      return;
    }

    // PP SERVER REQUEST 성공 이외는  
    if (process != PP_PROCESS.SUCCESS )
    {
      // PPServerManager 현재 구조 retry 계산은 START 에 행하고 있다 ( 최초 요청시 retryCount 에 +1을 해줘야함..) 
      if (popCommandData.ValidRetry > 0)
      {
        // Example: ValidRetry 1 allows one resend, so the second failure parks the command.
        popCommandData.ValidRetry--;

        PushPPRequestCommand(popCommandData);
      }
      else
      {
        _failedMainCommandList.Add(popCommandData);

        ShowNetWorkErrorPopup(EMainCommandGroup.Request_PP, commandType.ToString(), result);
      }
      return;
    }

    // ProgressPopup 의 차원에서 BackGround 상의 요청인지 Base와 비연관 접으로 하는 요청인지 구분이 필요할땐
    // 그것의 대한 처리가 필요하다... 현재 구조에서는  아래서 CloseProgress...를 호출하고 있다. 

    if (_isFinish_PPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.Request_PP);
      Debug.Log("Finish PP Request Process - PPCommand : " + commandType + " / Remaining Command : " + remainingCommand);
    }

    PopupMgmt.Instance.CloseProgressPopup();
  }

  protected MainCommandData PopPPRequestCommand(PPCommand commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_PP];
    return PopRequestCommand(commandList, (int)commandType);
  }

  protected void UpdatePPRequestCommand()
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.Request_PP];
    UpdateRequestCommand(commandList);
  }

  /// <summary>
  /// With no linked PP manager it returns without opening the progress popup. Otherwise it opens
  /// the progress popup, which PPRequestProcess or the error popup path closes.
  /// </summary>
  protected void SendPPRequestCommand(MainCommandData mainCommand)
  {
    if (_ppManager == null)
    {
      return;
    }

    PPCommand commandType = (PPCommand)mainCommand.CommandType;

    if (_isFire_PPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommandNotFire(EMainCommandGroup.Request_PP);
      Debug.Log("Fire PP Request Process - PPCommand : " + commandType + " / Remaining Command : " + remainingCommand);
    }

    // ProgressPopup 의 차원에서 BackGround 상의 요청인지 Base와 비연관 접으로 하는 요청인지 구분이 필요할땐
    // 그것의 대한 처리가 필요하다... 현재 구조에서는  아래서 CloseProgress...를 호출하고 있다.  
    PopupMgmt.Instance.OpenProgressPopup();
  }


  // MAIN PROCESS COMMAND
  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep)
  {
    // The shorter overloads default validRetry and intParm to 0, floatParm to 0.0f, strParm to
    // empty and objParm to null.
    return PushMainProcessCommand(commandType, subStep, 0, 0, 0.0f, string.Empty, null);
  }

  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep, int validRetry)
  {
    return PushMainProcessCommand(commandType, subStep, validRetry, 0, 0.0f, string.Empty, null);
  }

  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep, int validRetry, int intParm)
  {
    return PushMainProcessCommand(commandType, subStep, validRetry, intParm, 0.0f, string.Empty, null);
  }

  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep, int validRetry, int intParm, float floatParm)
  {
    return PushMainProcessCommand(commandType, subStep, validRetry, intParm, floatParm, string.Empty, null);
  }

  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep, int validRetry, int intParm, float floatParm, string strParm)
  {
    return PushMainProcessCommand(commandType, subStep, validRetry, intParm, floatParm, strParm, null);
  }

  /// <summary>
  /// Main-process commands need no manager link. They are refused only as duplicates, and the
  /// caller chooses the starting SubStep.
  /// </summary>
  public bool PushMainProcessCommand(EMainProcessType commandType, int subStep, int validRetry, int intParm, float floatParm, string strParm, object objParm)
  {
    // NetWork 통신이 발생하는Main Command 구조 일때의 구조 
    // 1. 중복 요청 방지 
    if (FindPushMainCommand(commandType) == true)
    {
      return false;
    }

    // The command is queued unfired in the MainProcess list and runs through
    // FireMainProcessCommand on the next FixedUpdate.
    MainCommandData mainCommand = new MainCommandData(EMainCommandGroup.MainProcess,
                                                      (int)commandType,
                                                      subStep,
                                                      validRetry,
                                                      intParm,
                                                      floatParm,
                                                      strParm,
                                                      objParm);

    _mainCommandMap[EMainCommandGroup.MainProcess].Add(mainCommand);

    if (_isPush_MPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommandNotFire(EMainCommandGroup.MainProcess);
      Debug.Log("Push MAIN Process Command - EMainProcessType : " + commandType
                                            + " / SUB STEP : " + subStep
                                            + " / Remaining Command : " + remainingCommand);
    }
    return true;
  }

  public bool FindPushMainCommand(EMainProcessType commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.MainProcess];
    if (FindRequestCommand(commandList, (int)commandType) == true)
    {
      return true;
    }

    // Only failed entries whose group is MainProcess count here, unlike the NET and PP checks.
    return FindRequestCommand(_failedMainCommandList, EMainCommandGroup.MainProcess, (int)commandType);
  }

  /// <summary>
  /// Ends a main-process command that stayed queued after firing, typically an Exclusive or
  /// Background one. Types outside the None..Count range, or types not queued, are ignored.
  /// </summary>
  public void FinishMainProcessCommand(EMainProcessType mainCommandType,
                                       EMainProcessResultType resultType, object result = null)
  {
    if (mainCommandType <= EMainProcessType.None || mainCommandType >= EMainProcessType.Count)
    {
      return;
    }

    // The command is popped immediately rather than deferred, so the same type can be pushed again
    // right away.
    MainCommandData mainCommand = PopMainProcessCommand(mainCommandType);
    if (mainCommand == null)
    {
      return;
    }

    // ProgressPopup - Exclusive 로 Fire 된 Command는 Fire 함수) 를 타고 들어오기 때문에 CloseProgressPopup 은 닫아 주어야 한다
    if (mainCommand.FireCommandType == EFireCommandType.Exclusive)
    {
      // Only Exclusive commands opened a progress popup when fired, so only they close one here.
      PopupMgmt.Instance.CloseProgressPopup();
    }

    if (_isFinish_MPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.MainProcess);
      Debug.Log("Finish MAIN Process Command - EMainProcessType : " + mainCommandType 
                                             + " / SUB STEP : " + mainCommand.SubStep
                                             + " / Result Type : " + resultType
                                             + " / Remaining Command : " + remainingCommand);
    }
  }

  public void PPFinishMainProcessCommand(PPCommand ppCommandType, System.Object result)
  {
    MainCommandData mainCommand = PopPPFinishMainCommandData(ppCommandType);
    if (mainCommand == null)
    {
      return;
    }

    bool isFinish = false;
    EMainProcessType mainCommandType = (EMainProcessType)mainCommand.CommandType;

    if (_isFinish_MPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.MainProcess);
      Debug.Log("Finish MAIN Process Command [ PP ] - EMainProcessType : " + mainCommandType
                                          + " / PPCommand : " + ppCommandType
                                          + " / Remaining Command : " + remainingCommand);
    }

    if (isFinish == false)
    {
      Debug.LogError("MainCommon - PPFinishMainProcessCommand - ERROR - mainCommandType : " + mainCommandType
                                                  + " / SubStep :" + mainCommand.SubStep
                                                  + " / PP CommandType :" + ppCommandType);
    }
  }

  public void NETFinishMainProcessCommand(NET_STATE netCommandType, System.Object result)
  {
    MainCommandData mainCommand = PopNETFinishMainCommandData(netCommandType);
    if (mainCommand == null)
    {
      return;
    }

    bool isFinish = false;
    EMainProcessType mainCommandType = (EMainProcessType)mainCommand.CommandType;

    if (_isFinish_MPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommand(EMainCommandGroup.MainProcess);
      Debug.Log("Finish MAIN Process Command [ NET ] - EMainProcessType : " + mainCommandType
                                          + " / NET_STATE : " + netCommandType
                                          + " / Remaining Command : " + remainingCommand);
    }

    if (isFinish == false)
    {
      Debug.LogError("MainCommon - NETFinishMainProcessCommand - ERROR - mainCommandType : " + mainCommandType
                                                  + " / SubStep :" + mainCommand.SubStep
                                                  + " / NET CommandType :" + netCommandType);
    }
  }


  /// <summary>
  /// Stops the shop install UI and removes its queued command, if one is queued or parked as
  /// failed.
  /// </summary>
  public void Fire_StopCoroutine()
  {
    if (FindPushMainCommand(EMainProcessType.ShopItemInstallUI) == true)
    {
      if (UIMenuShop.Instance != null)
      {
        UIMenuShop.Instance.Stop_InstallUI();
      }

      // Pops only from the active MainProcess list. A parked failed entry of this type stays where
      // it is.
      PopMainProcessCommand(EMainProcessType.ShopItemInstallUI);
    }
  }

  /// <summary>
  /// Tries the types in list order and pops the first one found. It returns null for a null or
  /// empty list or when none is queued.
  /// </summary>
  protected MainCommandData PopMainProcessCommand(List<EMainProcessType> commandTypeList)
  {
    if (commandTypeList == null || commandTypeList.Count <= 0)
    {
      return null;
    }

    MainCommandData commandData = null;
    foreach (EMainProcessType commandType in commandTypeList)
    {
      commandData = PopMainProcessCommand(commandType);
      if (commandData != null)
      {
        break;
      }
    }

    return commandData;
  }

  protected MainCommandData PopMainProcessCommand(EMainProcessType commandType)
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.MainProcess];
    return PopRequestCommand(commandList, (int)commandType);
  }

  protected void UpdateMainProcessCommand()
  {
    List<MainCommandData> commandList = _mainCommandMap[EMainCommandGroup.MainProcess];
    UpdateRequestCommand(commandList);
  }

  /// <summary>
  /// Runs the handler for the command's type, then acts on the returned mode: it queues removal,
  /// keeps the command with a progress popup, or leaves it in place.
  /// </summary>
  protected void FireMainProcessCommand(MainCommandData mainCommand)
  {
    EFireCommandType fireCommandType = EFireCommandType.Error;
    EMainProcessType mainCommandType = (EMainProcessType)mainCommand.CommandType;

    if (_isFire_MPDebugLog == true)
    {
      int remainingCommand = GetRemainingCommandNotFire(EMainCommandGroup.MainProcess);
      Debug.Log("Fire MAIN Process Command - EMainProcessType : " + mainCommandType 
                                           + " / SUB STEP : " + mainCommand.SubStep
                                           + " / Remaining Command : " + remainingCommand);
    }

    // Types with no case here leave fireCommandType at Error, so they are logged and removed as
    // Failed.
    switch (mainCommandType)
    {
      case EMainProcessType.ShopItemInstallUI:
        fireCommandType = Fire_ShopItemInstallUI(mainCommand);
        break;

      case EMainProcessType.ShopUIOpen:
        fireCommandType = Fire_ShopUIOpen(mainCommand);
        break;

      case EMainProcessType.LockerUIOpen:
        fireCommandType = Fire_LockerUIOpen(mainCommand);
        break;
    }

    switch (fireCommandType)
    {
      case EFireCommandType.Error:
        {
          Debug.LogError("MainCommon - FireMainProcessCommand - ERROR - mainCommandType : " + mainCommandType + " / SubStep :" + mainCommand.SubStep);
          // Removal is deferred to the next tick through the auto-pop list and logged with result
          // Failed.
          PushAutoPopMainProcessCommand(mainCommand, EMainProcessResultType.Failed);
        }
        break;

      case EFireCommandType.Finish:
        {
          // A handler that completes in one call returns Finish and is removed on the next tick
          // with result Success.
          PushAutoPopMainProcessCommand(mainCommand, EMainProcessResultType.Success);
        }
        break;

      case EFireCommandType.Exclusive:
        {
          // The mode is stored so FinishMainProcessCommand knows to close this progress popup. The
          // command stays queued and fired until that call pops it.
          mainCommand.FireCommandType = fireCommandType;
          // ProgressPopup - Exclusive 로 Fire 된 Command는 Fire 함수) 를 타고 들어오기 때문에 PopMainProcessCommand 에서 CloseProgressPopup 은 닫아 주어야 한다
          PopupMgmt.Instance.OpenProgressPopup();
        }
        break;
    }
  }

  // FIRE FUNCTION 에서 DATA만 변경되었을때 다시 요청하터를 등록 하기 위함 
  protected bool MainCommandSubStepUp(MainCommandData mainCommand, int subStepMax)
  {
    // Advances a step only while steps remain, then clears IsFire so the next FixedUpdate fires
    // the command again. For example, with subStepMax 3, SubStep 0 becomes 1 and returns true, but
    // SubStep 2 stays at 2 and returns false because 3 >= 3.
    if (mainCommand.SubStep + 1 >= subStepMax)
    {
      return false;
    }

    mainCommand.SubStep++;
    mainCommand.IsFire = false;
    return true;
  }


  protected MainCommandData PopPPFinishMainCommandData(PPCommand ppCommandType)
  {
    List<EMainProcessType> commandTypeList = new List<EMainProcessType>();

    MainCommandData mainCommand = PopMainProcessCommand(commandTypeList);

    commandTypeList.Clear();
    commandTypeList = null;

    return mainCommand;
  }

  protected MainCommandData PopNETFinishMainCommandData(NET_STATE netCommandType)
  {
    List<EMainProcessType> commandTypeList = new List<EMainProcessType>();

    MainCommandData mainCommand = PopMainProcessCommand(commandTypeList);

    commandTypeList.Clear();
    commandTypeList = null;

    return mainCommand;
  }

  // CommandType 에 대한 FireCommandType 처리 방식을 반환한다
  public EFireCommandType GetMainProcessFireCommandType(EMainProcessType mainCommandType)
  {
    // Out-of-range types give None.
    if (mainCommandType <= EMainProcessType.None || mainCommandType >= EMainProcessType.Count)
    {
      return EFireCommandType.None;
    }

    EFireCommandType fireCommandType = EFireCommandType.None;

    // ShopItemInstallUI maps to Background and every other valid type to Exclusive. This matches
    // what the shown Fire_ handlers return.
    switch (mainCommandType)
    {
      case EMainProcessType.ShopItemInstallUI:      
        fireCommandType = EFireCommandType.Background;
        break;

      default:
        fireCommandType = EFireCommandType.Exclusive;
        break;
    }
    return fireCommandType;
  }


  // FIRE COMMAND FUNCTIONS
  // Command Type == EMainProcessType.ShopItemInstallUI
  protected EFireCommandType Fire_ShopItemInstallUI(MainCommandData mainCommand)
  {
    // SubStep 값을 이용해서 Fire 처리를 완료 할지 다시 Main Command 에 등록 할지 결정 한다.
    int commandType = mainCommand.CommandType;

    // 1. Command Type Validate Check 
    if (commandType != (int)EMainProcessType.ShopItemInstallUI)
    {
      // Guards against the dispatcher routing the wrong type here. Error leads to an automatic
      // removal marked Failed.
      return EFireCommandType.Error;
    }

    // 2. 필요 객체 Validate Check 
    if (UIMenuShop.Instance == null)
    {
      // Without the shop UI the command fails and is removed on the next tick.
      return EFireCommandType.Error;
    }

    // 3. ShopItem Install 대기 
    if (ShopItemMgmt.Instance.IsInstall == false)
    {
      // Clearing IsFire makes the command re-fire on every FixedUpdate until ShopItemMgmt reports
      // installed, so this acts as a poll without a coroutine.
      mainCommand.IsFire = false;
      return EFireCommandType.Background;
    }

    // 4. ShopItem UI Process 명령 
    UIMenuShop.Instance.Fire_InstallUI();

    // Background leaves the command queued and marked fired, so it is not fired again. It stays
    // until FinishMainProcessCommand or Fire_StopCoroutine pops it, and until then any new push of
    // ShopItemInstallUI is rejected.
    return EFireCommandType.Background;
  }


  protected EFireCommandType Fire_ShopUIOpen(MainCommandData mainCommand)
  {
    int commandType = mainCommand.CommandType;
    if (commandType != (int)EMainProcessType.ShopUIOpen)
    {
      return EFireCommandType.Error;
    }

    if (UIMenuShop.Instance == null)
    {
      return EFireCommandType.Error;
    }

    // The coroutine runs on this persistent object, not on the shop UI.
    StartCoroutine(UIMenuShop.Instance.Open());
    // Exclusive keeps the command queued behind a progress popup until
    // FinishMainProcessCommand(ShopUIOpen) closes the popup and pops it.
    return EFireCommandType.Exclusive;
  }

  protected EFireCommandType Fire_LockerUIOpen(MainCommandData mainCommand)
  {
    int commandType = mainCommand.CommandType;
    if (commandType != (int)EMainProcessType.LockerUIOpen)
    {
      return EFireCommandType.Error;
    }

    if (UIMenuLocker.Instance == null)
    {
      return EFireCommandType.Error;
    }

    // Same pattern as the shop: a coroutine on this object, then an Exclusive wait for
    // FinishMainProcessCommand(LockerUIOpen).
    StartCoroutine(UIMenuLocker.Instance.Open());
    return EFireCommandType.Exclusive;
  }

  // ENUM
  public enum EFireCommandType
  {
    /// <summary>
    /// Default for a new command and the result for an out-of-range type. The fire dispatcher takes
    /// no action for it.
    /// </summary>
    None = 0,
    /// <summary>
    /// Logged, then the command is removed on the next tick with result Failed.
    /// </summary>
    Error,
    /// <summary>
    /// The handler completed in one call, and the command is removed on the next tick with result
    /// Success.
    /// </summary>
    Finish,
    /// <summary>
    /// A progress popup stays open and the command stays queued until FinishMainProcessCommand.
    /// </summary>
    Exclusive,
    /// <summary>
    /// No popup and no removal. The command stays queued until something pops it, or re-fires on
    /// the next tick if its handler cleared IsFire.
    /// </summary>
    Background,
  }
}
