/*
 * Drives a panel of six stat rows (Strength through Mind), each with current and maximum texts,
 * two indicator toggles and a progress bar, plus a separate character info panel. The refresh
 * methods compute or receive stat values, compare them with the cached baseline in _abilityStats,
 * and set texts, indicator states and colors. Each changed row either has its bar snapped or gets
 * a target that it animates toward. ReplayProgressBars arms FixedUpdate, which eases bars toward
 * their targets and disarms itself once no bar moves. Start builds the row array, so it must run
 * before any refresh call.
 */
using UnityEngine;

public class UIStatItemPanel : MonoBehaviour
{
	protected bool _isVisible;
	/// <summary>
	/// Seconds still to wait before the bar animation starts moving; only read while
	/// _updateProgressStep is nonzero.
	/// </summary>
	protected float _updateProgressDelay;
	/// <summary>
	/// Bar change per fixed tick; zero means no animation is running, and FixedUpdate does nothing.
	/// </summary>
	protected float _updateProgressStep;
	/// <summary>
	/// One UI row. Because this is a struct, rows are changed in place through
	/// _itemStatInfos[index].Field; copying an element into a local and editing that would leave
	/// the array unchanged.
	/// </summary>
	protected struct ItemStatInfo
	{
		public SpriteText			NowStatText;
		public UIStateToggleBtn		NowDirectionTBtn;
		public SpriteText			MaxStatText;
		public UIStateToggleBtn		MaxDirectionTBtn;
		public UIProgressBar		ProgressBar;
		/// <summary>
		/// Fraction the bar animates toward; 0 marks a row that FixedUpdate leaves alone because
		/// its bar was set directly.
		/// </summary>
		public float				TargetProgressValue;

	};
	/// <summary>
	/// Seven entries, but every loop in this class uses only indices 1 to 6, so entry 0 is never
	/// filled or read.
	/// </summary>
	protected ItemStatInfo[] _itemStatInfos;
	/// <summary>
	/// Baseline per row: [i,0] is the current value and [i,1] the maximum. RefreshItemStatInfo
	/// updates it, and the preview methods compare against it without changing it.
	/// </summary>
	protected int[,] _abilityStats;

	/// <summary>
	/// Found by name in the whole scene, so it can be null; SetVisible and RefreshChrInfoPanel
	/// check for that.
	/// </summary>
	protected GameObject _chrInfoPanelObj;

	/// <summary>
	/// Neutral gray for the maximum text; blue marks a higher preview maximum and red a lower one.
	/// </summary>
	protected Color _maxStatTextColor = new Color(0.325f, 0.325f, 0.325f);
	protected Color _maxStatTextColor_up = new Color(0.062f, 0.062f, 0.921f);
	protected Color _maxStatTextColor_down = new Color(0.870f, 0.109f, 0.109f);
	
	public bool IsVisible 
	{ 
		get { return _isVisible; } 
	}

	private void Start()
	{
		
		// Global lookup by object name; if no object has this name, the character panel features
		// are silently skipped.
		_chrInfoPanelObj = GameObject.Find("menu_modeSelect_ability_panel");

		_itemStatInfos = new ItemStatInfo[7];
		_abilityStats = new int[7, 2];

		string[] parentTransNames = new string[7]{"Level","Strength","Balance","Agility","Accuracy","Flexibility","Mind"};
		// Starts at 1, so the "Level" name at index 0 is never looked up and only rows Strength
		// through Mind are bound.
		for ( int index = 1; index < 7; index ++)
		{
			GameObject parentObj = CommonMisc.GetGameObject(base.gameObject, parentTransNames[index]);
			_itemStatInfos[index].NowStatText = CommonMisc.GetGameObject(parentObj.gameObject, "NowText").GetComponent<SpriteText>();
			_itemStatInfos[index].NowDirectionTBtn = CommonMisc.GetGameObject(parentObj.gameObject, "NowDirection").GetComponent<UIStateToggleBtn>();
			_itemStatInfos[index].MaxStatText = CommonMisc.GetGameObject(parentObj.gameObject, "MaxText").GetComponent<SpriteText>();
			_itemStatInfos[index].MaxDirectionTBtn = CommonMisc.GetGameObject(parentObj.gameObject, "MaxDirection").GetComponent<UIStateToggleBtn>();
			_itemStatInfos[index].ProgressBar = CommonMisc.GetGameObject(parentObj.gameObject, "Progress").GetComponent<UIProgressBar>();

			// Bars and targets start at zero, and both baseline values start at 0, so the first
			// RefreshItemStatInfo sees every row as changed.
			_itemStatInfos[index].ProgressBar.Value = 0.0f;
			_itemStatInfos[index].TargetProgressValue = 0.0f;

			_abilityStats[index, 0] = 0;
			_abilityStats[index, 1] = 0;
		}
	}

	private void OnDestroy()
	{
		_chrInfoPanelObj = null;
		_itemStatInfos = null;
		_abilityStats = null;
	}

	void FixedUpdate()
	{
		if (_updateProgressStep != 0.0f)
		{
			// The delay counts down one fixed step per tick; the bars hold still until it reaches
			// zero or below.
			if (_updateProgressDelay > 0.0f)
			{
				_updateProgressDelay -= Time.fixedDeltaTime;
			}
			else
			{
				bool isPlayingEnd = false;
				// Each row with a positive target moves by one step toward it, clamped so it never
				// overshoots. For example, with step 0.02 and a target of 0.5 from 0, the bar
				// arrives after 25 ticks.
				for ( int index = 1; index < 7; index++)
				{
					float nowValue = _itemStatInfos[index].ProgressBar.Value;
					float targetValue = _itemStatInfos[index].TargetProgressValue;
					// Rows with a target of 0 were snapped directly by a refresh method and are
					// skipped here.
					if (targetValue > 0)
					{
						if (targetValue > nowValue)
						{
							// Despite its name, this flag is true while at least one bar is still
							// moving.
							isPlayingEnd = true;
							_itemStatInfos[index].ProgressBar.Value = Mathf.Min(nowValue + _updateProgressStep, targetValue);
						}
						else if (targetValue < nowValue)
						{
							isPlayingEnd = true;
							_itemStatInfos[index].ProgressBar.Value = Mathf.Max(nowValue - _updateProgressStep, targetValue);
						}
					}
				}

				// step초기화.
				if (isPlayingEnd == false)
				{
					// Clearing the step here is what stops the animation until ReplayProgressBars
					// arms it again.
					_updateProgressDelay = 0.0f;
					_updateProgressStep = 0.0f;
				}
			}
		}
	}

	public void ClearAbilityStats()
	{
		// Zeroing the baseline forces the next RefreshItemStatInfo to treat every row as changed
		// and set new targets.
		for ( int abilityIndex = 1; abilityIndex < 7; abilityIndex++)
		{
			_abilityStats[abilityIndex, 0] = 0;
			_abilityStats[abilityIndex, 1] = 0;
		}
	}

	public void SetVisible(bool isVisible)
	{
		// Repeated calls with the same state do nothing, so the position changes and the stat
		// clear below run only on a real change.
		if (_isVisible == isVisible)
			return;

		// 눈에 보여지는 상태에 이 함수를 호출하면 위치가 변경되도록 처리.
		if (isVisible)
		{
			// Showing the panel moves it to x = -9 and shifts the character panel down to y =
			// -3.6.
			Vector3 tmpPos = base.gameObject.transform.localPosition;
			tmpPos.x = -9.0f;
			base.gameObject.transform.localPosition = tmpPos;

			if (_chrInfoPanelObj != null)
			{
				tmpPos.Set(0.0f, -3.6f, 0.0f);
				_chrInfoPanelObj.transform.localPosition = tmpPos;
			}
		}
		else
		{
			// Before hiding, the character panel is refilled from the current slot's player name,
			// nation and level, so it shows the real character again after any preview.
			BaseChar _baseCharacter = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
			RefreshChrInfoPanel(_baseCharacter._playerName, Util.Get_NationName(_baseCharacter._nationality), Util.Get_MyAbility(BaseGame.slotIndex, BASE_STATE.LV, BASE_VALUE.NUM));

			Vector3 tmpPos = base.gameObject.transform.localPosition;
			tmpPos.x = -40.0f;
			base.gameObject.transform.localPosition = tmpPos;

			if (_chrInfoPanelObj != null)
				_chrInfoPanelObj.transform.localPosition = Vector3.zero;

			// Hiding resets the baseline, so the next display starts from fresh comparisons.
			ClearAbilityStats();
		}
		
		_isVisible = isVisible;
	}

	public void RefreshChrInfoPanel(string playerName, string nationality, int chrLevel)
	{
		if (_chrInfoPanelObj == null)
			return;
		
		SpriteText pSpriteText;
		// Child objects are looked up by name on every call, not cached.
		pSpriteText = (SpriteText)ObjectTools.findChild(_chrInfoPanelObj, "03_txt_name").GetComponent("SpriteText");
		// The name is passed through Util.Get_Namelong with a limit of 8 before display.
		pSpriteText.Text = Util.Get_Namelong(playerName, 8);
		
		UIStateToggleBtn pTBtn;
		pTBtn = (UIStateToggleBtn)ObjectTools.findChild(_chrInfoPanelObj, "04_flags").GetComponent("UIStateToggleBtn");
		pTBtn.SetToggleState(nationality);
		
		pSpriteText = (SpriteText)ObjectTools.findChild(_chrInfoPanelObj, "02_txt_lv").GetComponent("SpriteText");
		pSpriteText.Text = string.Format("{0}",chrLevel);
	}

	public void RefreshItemStatInfo(bool isReplayProgressBar)
	{
		// An empty slot leaves the rows untouched.
		if (Util.Check_SlotEmpty(BaseGame.slotIndex)){
			return;
		}

		/// Level, Str, Bal, Agl, Acc, Flx, Mind..............	
		for ( int abilityIndex = 1; abilityIndex < 7; abilityIndex++)
		{
			// The loop casts the row index directly to BASE_STATE, so row i reads stat i.
			int nowValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUM);
			int maxValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUMMAX);

			_itemStatInfos[abilityIndex].NowStatText.Text = string.Format("{0}",nowValue);
			// State 0 is used for the neutral indicator here; this method always shows the actual
			// stats, so both indicators and the max color are reset.
			_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(0);
			_itemStatInfos[abilityIndex].MaxStatText.Text = string.Format("{0}",maxValue);
			_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor;
			_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(0);
			
			// A changed row becomes the new baseline. For example, a now value of 30 and a max of
			// 60 give a target of 0.5, and the bar either restarts from 0 to animate or jumps
			// straight to 0.5.
			if ((_abilityStats[abilityIndex, 0] != nowValue) || 
			    (_abilityStats[abilityIndex, 1] != maxValue))
			{
				_abilityStats[abilityIndex, 0] = nowValue;
				_abilityStats[abilityIndex, 1] = maxValue;
				_itemStatInfos[abilityIndex].TargetProgressValue = (float)nowValue / (float)maxValue;

				if (isReplayProgressBar)
					_itemStatInfos[abilityIndex].ProgressBar.Value = 0.0f;
				else
					_itemStatInfos[abilityIndex].ProgressBar.Value = _itemStatInfos[abilityIndex].TargetProgressValue;
			}
			else
			{
				// An unchanged row is snapped to its ratio and excluded from animation.
				_itemStatInfos[abilityIndex].TargetProgressValue = 0.0f;
				_itemStatInfos[abilityIndex].ProgressBar.Value = (float)nowValue / (float)maxValue;
			}			
		}
		
		// The bars only animate when a replay is requested; otherwise the values set above are
		// final.
		if (isReplayProgressBar)
			ReplayProgressBars();
	}

	public void RefreshViewerItemStatInfo(SlotWearMemberItem viewerWearMemberItem)
	{
		if (Util.Check_SlotEmpty(BaseGame.slotIndex)){
			return;
		}

		CommonVariables.ShopItemRow_Wear shopItem = new CommonVariables.ShopItemRow_Wear();
		// If the total stats cannot be built for the given wear set, the panel is left as it was.
		if (ShopItemMgmt.Instance.GetEquipWearItem_TotalStat(viewerWearMemberItem, shopItem) == false){
			shopItem = null;
			return;
		}

		/// Level, Str, Bal, Agl, Acc, Flx, Mind..............	
		for ( int abilityIndex = 1; abilityIndex < 7; abilityIndex++)
		{
			// These are preview values that include the given item totals; the baseline is only
			// compared, never overwritten, so the next preview still measures against the same
			// stats.
			int nowValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUM, shopItem);
			int maxValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUMMAX, shopItem);

			if ((_abilityStats[abilityIndex, 0] != nowValue) || 
			    (_abilityStats[abilityIndex, 1] != maxValue))
			{
				_itemStatInfos[abilityIndex].TargetProgressValue = (float)nowValue / (float)maxValue;
				_itemStatInfos[abilityIndex].ProgressBar.Value = 0.0f;
				_itemStatInfos[abilityIndex].NowStatText.Text = string.Format("{0}",nowValue);
				
				// Indicator state 1 means the value rose and state 2 means it fell against the
				// baseline. The max text also turns blue or red in the same way.
				if (nowValue > _abilityStats[abilityIndex, 0])
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(1);
				}
				else if (nowValue < _abilityStats[abilityIndex, 0])
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(2);
				}
				else
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(0);
				}

				_itemStatInfos[abilityIndex].MaxStatText.Text = string.Format("{0}",maxValue);

				if (maxValue > _abilityStats[abilityIndex, 1])
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(1);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor_up;
				}
				else if (maxValue < _abilityStats[abilityIndex, 1])
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(2);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor_down;
				}
				else
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(0);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor;
				}
			}
			else
			{
				_itemStatInfos[abilityIndex].TargetProgressValue = 0.0f;
				// When nothing changed, the row shows the baseline values with neutral indicators
				// and a bar snapped to its ratio.
				_itemStatInfos[abilityIndex].ProgressBar.Value = (float)_abilityStats[abilityIndex, 0] / (float)_abilityStats[abilityIndex, 1];
				_itemStatInfos[abilityIndex].NowStatText.Text = string.Format("{0}",_abilityStats[abilityIndex, 0]);
				_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(0);
				_itemStatInfos[abilityIndex].MaxStatText.Text = string.Format("{0}",_abilityStats[abilityIndex, 1]);
				_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(0);
				_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor;
			}			
		}
		
		// The bars of changed rows restart from 0 and animate toward their preview ratio.
		ReplayProgressBars();		
		shopItem = null;

	}

	public void RefreshWearItemStatInfo(ShopItem shopItem)
	{
		if (Util.Check_SlotEmpty(BaseGame.slotIndex)){
			return;
		}
		
		// The slot's worn set is copied into a new SlotWearMemberItem via Copy, and the candidate
		// item is applied to that new object.
		SlotWearMemberItem viewerWearMemberItem_1 = ShopItemMgmt.Instance.GetSlotWearMemberItem(BaseGame.slotIndex);
		SlotWearMemberItem viewerWearMemberItem_2 = new SlotWearMemberItem();
		viewerWearMemberItem_2.Copy(viewerWearMemberItem_1);

		// If the item cannot be set into the copied set, the preview is abandoned with no UI
		// change.
		if (viewerWearMemberItem_2.SetWearMemberItem(shopItem) == false){
			viewerWearMemberItem_2 = null;
			return;
		}
		
		CommonVariables.ShopItemRow_Wear viewerShopItem = new CommonVariables.ShopItemRow_Wear();
		// The totals of the modified set feed Util.Get_MyAbility below, in the same way as
		// RefreshViewerItemStatInfo does with its argument.
		if (ShopItemMgmt.Instance.GetEquipWearItem_TotalStat(viewerWearMemberItem_2, viewerShopItem) == false){
			viewerWearMemberItem_2 = null;
			viewerShopItem = null;
			return;
		}

		/// Level, Str, Bal, Agl, Acc, Flx, Mind..............
		for ( int abilityIndex = 1; abilityIndex < 7; abilityIndex++)
		{
			int nowValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUM, viewerShopItem);
			int maxValue = Util.Get_MyAbility(BaseGame.slotIndex, (BASE_STATE)abilityIndex, BASE_VALUE.NUMMAX, viewerShopItem);
			
			// The comparison and display rules below match RefreshViewerItemStatInfo: rising
			// values get state 1 and blue, falling values get state 2 and red, and unchanged rows
			// are snapped to the baseline.
			if ((_abilityStats[abilityIndex, 0] != nowValue) || _abilityStats[abilityIndex, 1] != maxValue)
			{
				_itemStatInfos[abilityIndex].TargetProgressValue = (float)nowValue / (float)maxValue;
				_itemStatInfos[abilityIndex].ProgressBar.Value = 0.0f;
				_itemStatInfos[abilityIndex].NowStatText.Text = string.Format("{0}",nowValue);

				if (nowValue > _abilityStats[abilityIndex, 0])
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(1);
				}
				else if (nowValue < _abilityStats[abilityIndex, 0])
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(2);
				}
				else
				{
					_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(0);
				}

				_itemStatInfos[abilityIndex].MaxStatText.Text = string.Format("{0}",maxValue);

				if (maxValue > _abilityStats[abilityIndex, 1])
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(1);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor_up;
				}
				else if (maxValue < _abilityStats[abilityIndex, 1])
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(2);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor_down;
				}
				else
				{
					_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(0);
					_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor;
				}
			}
			else
			{
				_itemStatInfos[abilityIndex].TargetProgressValue = 0.0f;
				_itemStatInfos[abilityIndex].ProgressBar.Value = (float)_abilityStats[abilityIndex, 0] / (float)_abilityStats[abilityIndex, 1];
				_itemStatInfos[abilityIndex].NowStatText.Text = string.Format("{0}",_abilityStats[abilityIndex, 0]);
				_itemStatInfos[abilityIndex].NowDirectionTBtn.SetToggleState(0);
				_itemStatInfos[abilityIndex].MaxStatText.Text = string.Format("{0}",_abilityStats[abilityIndex, 1]);
				_itemStatInfos[abilityIndex].MaxDirectionTBtn.SetToggleState(0);
				_itemStatInfos[abilityIndex].MaxStatText.Color = _maxStatTextColor;
			}			
		}

		ReplayProgressBars();

		viewerWearMemberItem_2 = null;
		viewerShopItem = null;

	}

	public void RefreshStatItemStatInfo(CommonVariables.ShopItemRow_Stat statShopItem)
	{
		// 스탯 아이템을 구매 할때 구매 결과를 볼 수 있도록 프로그래스바를 변경시킨다.

		BASE_VALUE baseValue = BASE_VALUE.VALUE_MAX;
		// "CUR" adds to the current value and "MAX" adds to the maximum; any other target type
		// exits before any row changes.
		switch (statShopItem.Add_target_type){
		case "CUR":
			baseValue = BASE_VALUE.NUM;
			break;
		case "MAX":
			baseValue = BASE_VALUE.NUMMAX;
			break;
		default:
			return;
		}
		
		// A negative index means the stat type is not recognised and nothing changes.
		int abilityIndex = Util_Network.Get_MainStatIndex(statShopItem.Add_stat_type);
		if (abilityIndex < 0)
			return;

		// The returned index is zero-based, while rows start at 1, hence the +1.
		BASE_STATE baseState = (BASE_STATE)(abilityIndex + 1);

		/// Level, Str, Bal, Agl, Acc, Flx, Mind..............	
		for ( int index = 1; index < 7; index++)
		{
			// The preview is built only from the cached baseline, not from fresh Util stats, so it
			// relies on a prior RefreshItemStatInfo.
			int nowValue = _abilityStats[index, 0];
			int maxValue = _abilityStats[index, 1];

			if (index == (int)baseState)
			{
				if (baseValue == BASE_VALUE.NUM)
				{
					// Only an increase is previewed. For example, a baseline of 40/80 with a MAX
					// item of +10 shows 40/90 and a target of about 0.444.
					nowValue += statShopItem.Add_stat_cnt;

					_itemStatInfos[index].NowDirectionTBtn.SetToggleState(1);
					_itemStatInfos[index].MaxStatText.Color = _maxStatTextColor;
					_itemStatInfos[index].MaxDirectionTBtn.SetToggleState(0);
				}
				else
				{
					maxValue += statShopItem.Add_stat_cnt;

					_itemStatInfos[index].NowDirectionTBtn.SetToggleState(0);
					_itemStatInfos[index].MaxStatText.Color = _maxStatTextColor_up;
					_itemStatInfos[index].MaxDirectionTBtn.SetToggleState(1);
				}
				
				_itemStatInfos[index].TargetProgressValue = (float)nowValue / (float)maxValue;
				_itemStatInfos[index].ProgressBar.Value = 0.0f;
				_itemStatInfos[index].NowStatText.Text = string.Format("{0}",nowValue);
				_itemStatInfos[index].MaxStatText.Text = string.Format("{0}",maxValue);
			}
			else
			{
				// Every other row is snapped to its baseline ratio with neutral indicators.
				_itemStatInfos[index].TargetProgressValue = 0.0f;
				_itemStatInfos[index].ProgressBar.Value = (float)nowValue / (float)maxValue;
				_itemStatInfos[index].NowStatText.Text = string.Format("{0}",nowValue);
				_itemStatInfos[index].NowDirectionTBtn.SetToggleState(0);
				_itemStatInfos[index].MaxStatText.Text = string.Format("{0}",maxValue);
				_itemStatInfos[index].MaxDirectionTBtn.SetToggleState(0);
				_itemStatInfos[index].MaxStatText.Color = _maxStatTextColor;
			}			
		}

		ReplayProgressBars();
	}

	public void RefreshCharacterItemStatInfo(CommonVariables.ShopItemRow_Character characterItem)
	{
		// 캐릭터 아이템을 구매 할때 구매 결과를 볼 수 있도록 프로그래스바를 변경시킨다.
		_itemStatInfos[1].NowStatText.Text = string.Format("{0}", characterItem.Str);
		// Each row's target is the item's value divided by its maximum; the baseline in
		// _abilityStats is not touched.
		_itemStatInfos[1].MaxStatText.Text = string.Format("{0}", characterItem.Str_max);
		_itemStatInfos[1].TargetProgressValue = (float)characterItem.Str / (float)characterItem.Str_max;
		
		_itemStatInfos[2].NowStatText.Text = string.Format("{0}", characterItem.Bal);
		_itemStatInfos[2].MaxStatText.Text = string.Format("{0}", characterItem.Bal_max);
		_itemStatInfos[2].TargetProgressValue = (float)characterItem.Bal / (float)characterItem.Bal_max;
		
		_itemStatInfos[3].NowStatText.Text = string.Format("{0}", characterItem.Agi);
		_itemStatInfos[3].MaxStatText.Text = string.Format("{0}", characterItem.Agi_max);
		_itemStatInfos[3].TargetProgressValue = (float)characterItem.Agi / (float)characterItem.Agi_max;
		
		_itemStatInfos[4].NowStatText.Text = string.Format("{0}", characterItem.Acc);
		_itemStatInfos[4].MaxStatText.Text = string.Format("{0}", characterItem.Acc_max);
		_itemStatInfos[4].TargetProgressValue = (float)characterItem.Acc / (float)characterItem.Acc_max;
		
		_itemStatInfos[5].NowStatText.Text = string.Format("{0}", characterItem.Flx);
		_itemStatInfos[5].MaxStatText.Text = string.Format("{0}", characterItem.Flx_max);
		_itemStatInfos[5].TargetProgressValue = (float)characterItem.Flx / (float)characterItem.Flx_max;
		
		_itemStatInfos[6].NowStatText.Text = string.Format("{0}", characterItem.Mnd);
		_itemStatInfos[6].MaxStatText.Text = string.Format("{0}", characterItem.Mnd_max);
		_itemStatInfos[6].TargetProgressValue = (float)characterItem.Mnd / (float)characterItem.Mnd_max;
		
		// All bars restart from 0 with neutral indicators and then animate toward the item's
		// ratios.
		for ( int index = 1; index < 7; index++)
		{
			_itemStatInfos[index].NowDirectionTBtn.SetToggleState(0);
			_itemStatInfos[index].MaxDirectionTBtn.SetToggleState(0);
			_itemStatInfos[index].MaxStatText.Color = _maxStatTextColor;
			_itemStatInfos[index].ProgressBar.Value = 0.0f;
		}

		ReplayProgressBars();
		
		// ChrChoiceIndex packs 8 choices per npcIndex: npcIndex * 8, plus 4 if the gender is
		// "WOMAN", plus a random 0 to 3. For example, npcIndex 5, a woman and a random 2 give 46,
		// and 46 / 8 = 5 feeds Get_NationName.
		int npcIndex = Random.Range(0,30);
		int npcBaseIndex = 0;	// 남
		if (characterItem.Gender.Equals("WOMAN")){
			npcBaseIndex = 1;	// 여
		}
		// The chosen index is written back into the passed item, so the caller's object is
		// changed.
		characterItem.ChrChoiceIndex = npcIndex * 8 + (npcBaseIndex * 4 + Random.Range(0,4));
		string name = Util.Get_NPCName(characterItem.ChrChoiceIndex);
		string nationalityStr = Util.Get_NationName((characterItem.ChrChoiceIndex)/8);
			
		// The preview character is shown at level 1.
		RefreshChrInfoPanel(name, nationalityStr, 1);
	}

	protected void ReplayProgressBars()
	{
		// 프로그래스바 애니메이션 연출...
		_updateProgressDelay = 0.0f;
		// The animation starts with no delay, and each fixed tick moves the bars by 0.02 of the
		// full bar.
		_updateProgressStep = 0.02f;
	}
}
