/*
 * Drives a tabbed menu with four panel tabs and an item sub-panel that holds nine category lists,
 * leaving tab contents, category refresh and item selection to derived classes. Awake runs
 * Initialize once, which finds buttons and panels under _uiMenuRootObj and hooks their input. A
 * tab tap goes through SetPanelTabState to UIPanelBringIn and SetActivePanelProduct, while a
 * category tap goes to SetActiveItemPanelProduct. _currentTabIndex and _currentItemProductIndex
 * record which scroll lists are visible, and UIClose resets both. Install and UnInstall are paired
 * through the _isInstallUI flag.
 */
using UnityEngine;




public abstract class UICommonShopLocker : MonoBehaviour
{
    /// <summary>
    /// ItemListBtn00 to ItemListBtn08 are array indices, and MaxItemListBtn (9) sizes the arrays
    /// and bounds the loops. Initialize finds each button by the member's name, so renaming a
    /// member changes which child object it looks up.
    /// </summary>
    public enum EItemListChangeBtn
    {
        None = -1,
        ItemListBtn00,
        ItemListBtn01,
        ItemListBtn02,
        ItemListBtn03,
        ItemListBtn04,
        ItemListBtn05,
        ItemListBtn06,
        ItemListBtn07,
        ItemListBtn08,
        MaxItemListBtn,
        BtnEnd = MaxItemListBtn,
        Max = MaxItemListBtn,
    }

    /// <summary>
    /// MaxPanel (4) sizes the tab arrays. ItemPanel_SubPanel also has the value 4, which lies
    /// outside every tab array, so SetPanelTabState ignores it.
    /// </summary>
    public enum EPanelTabBtn
    {
        None = -1,
        Panel_0 = 0,
        Panel_1 = 1,
        Panel_2 = 2,
        Panel_3 = 3,
        MaxPanel = 4,
        TabEnd = MaxPanel,
        ItemPanel_SubPanel = 4,
    } 

    /// <summary>
    /// Tab reopened by the sub-panel's return button. While it is None, SetPanelTabState does
    /// nothing and the tap only plays a sound.
    /// </summary>
    protected EPanelTabBtn _itemPanelTabIndex = EPanelTabBtn.None;
    /// <summary>
    /// None means no tab scroll list is marked visible.
    /// </summary>
    protected EPanelTabBtn _currentTabIndex = EPanelTabBtn.None;
    /// <summary>
    /// None means no category is open. ItemListChangeBtnInput accepts taps only in this state.
    /// </summary>
    protected EItemListChangeBtn _currentItemProductIndex = EItemListChangeBtn.None;
    protected bool _isAwake = false;
    protected bool _isInstallUI = false;
    protected bool _isEntryStartCoroutine = false;
    protected menu_main _menuMain = null;
    protected menu_chr _menuChr = null;
    protected GameObject _uiMenuRootObj = null;
    /// <summary>
    /// Initialize reads this array and _uiMenuRootObj, and this class never assigns either of them.
    /// Both must therefore hold MaxPanel names and a root object before Awake runs Initialize.
    /// </summary>
    protected string[] _panelTabBtnObjNames = null;
    protected string[] _panelTabObjNames = null;
    protected UIButton[] _panelTabBtns = null;
    protected UIPanel[] _panelTabs = null;
    protected UIButton[] _itemPanelTabProductBtns = null;
    protected UIPanel _itemSubPanel = null;
    /// <summary>
    /// Holds nine keys in EItemListChangeBtn order. This class only creates the array and clears
    /// it.
    /// </summary>
    protected string[] _itemSubPanelMainNameKeys = null;
    protected UIStateToggleBtn _itemSubPanelMainName = null;
    protected UIStateToggleBtn _itemSubPanelMainIcon = null;
    /// <summary>
    /// Slots may stay null. UIClose, UnInstall and SetActivePanelProduct skip null slots.
    /// </summary>
    protected UIPanelScrollListObj[] _panelTabScrollListObjs = null;
    protected UIPanelScrollListObj[] _itemSubPanelScrollListObjs = null;
    protected UIStatItemPanel _uiItemStatInfo = null;

    public abstract void ItemSelect( IUIObject selectedItem, bool isSelect );
    public abstract void ItemSelectPopupMsg(IUIObject selectedItem);
    protected abstract void InitializePanelTab(EPanelTabBtn tabID);
    protected abstract void RefreshWearItemGameType(EItemListChangeBtn itemSubPaneType);

    public bool IsInstallUI
    {
        get { return _isInstallUI; }
    }

    public bool IsEntryStartCoroutine
    {
        get { return _isEntryStartCoroutine; }
    }

    public UIStatItemPanel UIStatInfo
    {
        get { return _uiItemStatInfo; }
    }

    /// <summary>
    /// The _isAwake flag is never reset, so Initialize runs at most once per instance.
    /// </summary>
    public void Awake()
    {
        if ( _isAwake == true )
            return;

        _isAwake = true;
        Initialize();
    }

    public void Start()
    {
    }

    /// <summary>
    /// Passes the fixed time step to UpdateUI on each physics step. The base UpdateUI is empty.
    /// </summary>
    public void FixedUpdate()
    {
        UpdateUI(Time.fixedDeltaTime);
    }

    /// <summary>
    /// Both OnDestroy and OnApplicationQuit call UnInstall, and its _isInstallUI guard makes the
    /// second call a no-op.
    /// </summary>
    void OnDestroy()
    {
        UnInstall();
    }

    void OnApplicationQuit()
    {
        UnInstall();
    }

    /// <summary>
    /// Loads the item and popup text tables in the saved language, then caches the two menu
    /// references. Further calls are ignored until UnInstall clears the flag.
    /// </summary>
    public virtual void Install()
    {
        if ( _isInstallUI == true )
            return;

        _isInstallUI = true;

        Util_Language.instance.Init_Localization_Text(CM_TEXT.ITEM, (CM_LANGUAGE)GameSaveLoad.instance.Get_Data().language);
        Util_Language.instance.Init_Localization_Text(CM_TEXT.POPUP, (CM_LANGUAGE)GameSaveLoad.instance.Get_Data().language);

        _menuMain = MainCommon.Instance.GetMenuMain();
        _menuChr  = MainCommon.Instance.GetMenuCharacter();
    }

    /// <summary>
    /// Reopening the stored tab runs SetActivePanelProduct, which hides the open category list and
    /// the stat panel.
    /// </summary>
    public void ItemSubPanelReturnBtnInputTap()
    {
        BaseGame.sound.Play_Sound((CM_SOUND)CM_SOUND.SFX_BASIC_BUTTON, false);
        SetPanelTabState(_itemPanelTabIndex, true);
    }

    /// <summary>
    /// The tapped object is matched against the tab buttons by reference. For example, tapping the
    /// third button gives Panel_2. The previous tab's button goes back to NORMAL, and Panel_2 is
    /// brought in with its button DISABLED. A tap on an unknown object changes nothing.
    /// </summary>
    public void PanelTabBtnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;

        BaseGame.sound.Play_Sound((CM_SOUND)CM_SOUND.SFX_BASIC_BUTTON, false);

        EPanelTabBtn tabID = EPanelTabBtn.None;
        for ( EPanelTabBtn i = EPanelTabBtn.Panel_0; i < EPanelTabBtn.MaxPanel; ++i )
        {
            if (_panelTabBtns[(int)i] == (UIButton)ptr.targetObj)
            {
                tabID = i;
                break;
            }
        }

        if (tabID != EPanelTabBtn.None)
        {
            SetPanelTabState(_currentTabIndex, false);
            SetPanelTabState(tabID, true);
        }
    }
    
    /// <summary>
    /// Category taps are ignored while a category is open. Leaving the sub-panel through
    /// SetActivePanelProduct resets the index to None.
    /// </summary>
    public void ItemListChangeBtnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;
        if (_currentItemProductIndex != EItemListChangeBtn.None)
            return;

        EItemListChangeBtn tabID = EItemListChangeBtn.None;
        for ( EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.MaxItemListBtn; ++i )
        {
            if (_itemPanelTabProductBtns[(int)i] == (UIButton)ptr.targetObj)
            {
                tabID = i;
                break;
            }
        }

        if (tabID != EItemListChangeBtn.None)
        {
            // The toggle state is the enum value, so ItemListBtn03 selects state 3. The states of
            // MainName and MainIcon must follow the enum order.
            _itemSubPanelMainName.SetToggleState((int)tabID);
            _itemSubPanelMainIcon.SetToggleState((int)tabID);
            SetActiveItemPanelProduct(tabID);
        }
    }

    /// <summary>
    /// This runs first in Initialize, so the arrays exist before the loops fill them.
    /// </summary>
    protected virtual void InitializeVariables()
    {
        _panelTabBtns = new UIButton[(int)EPanelTabBtn.MaxPanel];
        _panelTabs = new UIPanel[(int)EPanelTabBtn.MaxPanel];
        _itemPanelTabProductBtns = new UIButton[(int)EItemListChangeBtn.MaxItemListBtn];

        _itemSubPanelMainNameKeys = new string[] {
            "All",
            "Athletics",
            "Swimming",
            "Shooting",
            "Canoe Slalom",
            "Archery",
            "Hair Style",
            "Makeup",
            "Special",
        };

        _panelTabScrollListObjs = new UIPanelScrollListObj[(int)EPanelTabBtn.MaxPanel];
        _itemSubPanelScrollListObjs = new UIPanelScrollListObj[(int)EItemListChangeBtn.MaxItemListBtn];
    }

    protected virtual void Initialize()
    {
        InitializeVariables();

        // InitializePanelTab(i) is called after tab i's button is stored and hooked.
        for (EPanelTabBtn i = EPanelTabBtn.Panel_0; i < EPanelTabBtn.MaxPanel; ++i)
        {
            GameObject tabBtnObj = ObjectTools.findChild(_uiMenuRootObj, _panelTabBtnObjNames[(int)i]);
            _panelTabBtns[(int)i] = tabBtnObj.GetComponent<UIButton>();
            _panelTabBtns[(int)i].AddInputDelegate(this.PanelTabBtnInput);

            InitializePanelTab(i);
        }

        for (EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.MaxItemListBtn; ++i)
        {
            // i.ToString() gives names such as "ItemListBtn05", and findChild uses that name to
            // locate the button.
            GameObject itemChangeObj = ObjectTools.findChild(_uiMenuRootObj, i.ToString());
            _itemPanelTabProductBtns[(int)i] = itemChangeObj.GetComponent<UIButton>();
            _itemPanelTabProductBtns[(int)i].AddInputDelegate(this.ItemListChangeBtnInput);
        }

        InitializeItemSubPanel();


        // Looks up "ItemStatPanel" under the parent object, so this component needs a parent
        // transform.
        _uiItemStatInfo = CommonMisc.GetComponent<UIStatItemPanel>(this.transform.parent.gameObject, "ItemStatPanel");
    }

    protected virtual void InitializeItemSubPanel()
    {
        GameObject itemSubPanelObj = ObjectTools.findChild(_uiMenuRootObj, "PanelItemSubPanel_4");
        _itemSubPanel = itemSubPanelObj.GetComponent<UIPanel>();

        GameObject mainNameObj = CommonMisc.GetGameObject(itemSubPanelObj, "MainName");
        _itemSubPanelMainName = mainNameObj.GetComponent<UIStateToggleBtn>();

        GameObject mainIconObj = CommonMisc.GetGameObject(itemSubPanelObj, "MainIcon");
        _itemSubPanelMainIcon = mainIconObj.GetComponent<UIStateToggleBtn>();

        GameObject mainReturnBtnObj = CommonMisc.GetGameObject(itemSubPanelObj, "MainReturnBtn");
        UIButton mainReturnBtn = mainReturnBtnObj.GetComponent<UIButton>();
        // The button calls the method by its string name on TAP, so renaming
        // ItemSubPanelReturnBtnInputTap breaks the link.
        mainReturnBtn.scriptWithMethodToInvoke = this;
        mainReturnBtn.methodToInvoke = "ItemSubPanelReturnBtnInputTap";
        mainReturnBtn.whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    }

    /// <summary>
    /// Scroll lists are uninstalled before their references are dropped. _isAwake is not reset, so
    /// Initialize does not rebuild these fields afterwards.
    /// </summary>
    protected virtual void UnInstall()
    {
        if ( _isInstallUI == false )
            return;

        _isInstallUI = false;

        _menuMain = null;
        _menuChr  = null;

        if (_panelTabScrollListObjs != null)
        {
            for (EPanelTabBtn i = EPanelTabBtn.Panel_0; i < EPanelTabBtn.MaxPanel; ++i)
            {
                if (_panelTabScrollListObjs[(int)i] != null)
                {
                    _panelTabScrollListObjs[(int)i].UnInstall();
                    _panelTabScrollListObjs[(int)i] = null;
                }
            }
        }
        _panelTabScrollListObjs = null;

        if (_itemSubPanelScrollListObjs != null)
        {
            for (EItemListChangeBtn i = EItemListChangeBtn.ItemListBtn00; i < EItemListChangeBtn.MaxItemListBtn; ++i)
            {
                if (_itemSubPanelScrollListObjs[(int)i] != null)
                {
                    _itemSubPanelScrollListObjs[(int)i].UnInstall();
                    _itemSubPanelScrollListObjs[(int)i] = null;
                }
            }
        }
        _itemSubPanelScrollListObjs = null;

        _uiMenuRootObj = null;
        _panelTabBtnObjNames = null;
        _panelTabObjNames = null;
        _panelTabBtns = null;
        _panelTabs = null;
        _itemPanelTabProductBtns = null;
        _itemSubPanel = null;
        _itemSubPanelMainNameKeys = null;
        _itemSubPanelMainName = null;
        _itemSubPanelMainIcon = null;
        _uiItemStatInfo = null;
    }

    protected virtual void UpdateUI(float deltaTime)
    {
    }

    /// <summary>
    /// Hides the open lists and the stat panel, clears both indices and returns every tab button to
    /// NORMAL. Panel positions are left as they are.
    /// </summary>
    protected void UIClose()
    {
        if (_currentTabIndex != EPanelTabBtn.None)
        {
            if (_panelTabScrollListObjs[(int)_currentTabIndex] != null)
                _panelTabScrollListObjs[(int)_currentTabIndex].SetVisible(false);
        }

        if (_currentItemProductIndex != EItemListChangeBtn.None)
        {
            if (_itemSubPanelScrollListObjs[(int)_currentItemProductIndex] != null)
                _itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SetVisible(false);
        }
        _uiItemStatInfo.SetVisible(false);

        _currentTabIndex = EPanelTabBtn.None;
        _currentItemProductIndex = EItemListChangeBtn.None;

        for ( EPanelTabBtn i = EPanelTabBtn.Panel_0; i < EPanelTabBtn.MaxPanel; ++i )
            SetTabButtonState(_panelTabBtns[(int)i], UIButton.CONTROL_STATE.NORMAL);
    }

    /// <summary>
    /// The matching panel moves to local origin and every other panel moves to y = 100, so only one
    /// panel sits at origin. Passing _itemSubPanel moves all four tabs away.
    /// </summary>
    protected void UIPanelBringIn(UIPanel uiPanel)
    {
        for ( EPanelTabBtn i = EPanelTabBtn.Panel_0; i < EPanelTabBtn.MaxPanel; ++i )
        {
            if (_panelTabs[(int)i] == uiPanel)
            {
                _panelTabs[(int)i].transform.localPosition = Vector3.zero;
            }
            else
            {
                Vector3 vector = new Vector3(0, 100, 0);
                _panelTabs[(int)i].transform.localPosition = vector;
            }
        }

        if (_itemSubPanel == uiPanel)
        {
            _itemSubPanel.transform.localPosition = Vector3.zero;
        }
        else
        {
            Vector3 vector = new Vector3(0, 100, 0);
            _itemSubPanel.transform.localPosition = vector;
        }
    }

    protected void SetTabButtonState(UIButton button, UIButton.CONTROL_STATE state)
    {
        if (button != null)
            button.SetControlState(state);
    }

    protected virtual void SetPanelTabState(EPanelTabBtn tabIndex, bool isEnable)
    {
        // The range check rejects None (-1) and any value of 4 or more, including
        // ItemPanel_SubPanel.
        if (tabIndex > EPanelTabBtn.None && tabIndex < EPanelTabBtn.MaxPanel)
        {
            if (isEnable == true)
            {
                UIPanelBringIn(_panelTabs[(int)tabIndex]);
                SetActivePanelProduct(tabIndex);
                SetTabButtonState(_panelTabBtns[(int)tabIndex], UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                SetTabButtonState(_panelTabBtns[(int)tabIndex], UIButton.CONTROL_STATE.NORMAL);
            } 
        }
    }

    /// <summary>
    /// Hides the previous tab list and any open category list before showing the new tab's list.
    /// After that, RefreshWearItemGameType(None) is called and the stat panel is hidden.
    /// </summary>
    protected virtual void SetActivePanelProduct(EPanelTabBtn panelTabIndex)
    {
        if (_currentTabIndex != EPanelTabBtn.None)
        {
            if (_panelTabScrollListObjs[(int)_currentTabIndex] != null)
                _panelTabScrollListObjs[(int)_currentTabIndex].SetVisible(false);
            _currentTabIndex = EPanelTabBtn.None;
        }

        if (_currentItemProductIndex != EItemListChangeBtn.None)
        {
            if (_itemSubPanelScrollListObjs[(int)_currentItemProductIndex] != null)
                _itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SetVisible(false);
            _currentItemProductIndex = EItemListChangeBtn.None;
        }

        _currentTabIndex = panelTabIndex;
        UIPanelScrollListObj visObj = _panelTabScrollListObjs[(int)panelTabIndex];
        if (visObj != null)
            visObj.SetVisible(true);

        RefreshWearItemGameType(EItemListChangeBtn.None);
        _uiItemStatInfo.SetVisible(false);
    }

    /// <summary>
    /// Reopening the same category returns early. The tab list is not hidden here: its panel is
    /// only moved away, and _currentTabIndex still names the tab, so SetActivePanelProduct hides
    /// that list later.
    /// </summary>
    protected virtual void SetActiveItemPanelProduct(EItemListChangeBtn itemProductIndex)
    {
        if (_currentItemProductIndex == itemProductIndex)
            return;

        // The stat panel is shown and refreshed only when coming from no open category, which is
        // the only state that ItemListChangeBtnInput lets through.
        if (_currentItemProductIndex == EItemListChangeBtn.None)
        {
            _uiItemStatInfo.SetVisible(true);
            _uiItemStatInfo.RefreshItemStatInfo(true);
        }

        UIPanelBringIn(_itemSubPanel);
        _currentItemProductIndex = itemProductIndex;
        _itemSubPanelScrollListObjs[(int)_currentItemProductIndex].SetVisible(true);
        RefreshWearItemGameType(_currentItemProductIndex);
    }
}
