/*
 * Shows the post-game ability screen. It applies the round's experience rewards to the player's
 * seven stats, animates the bars filling, then offers menu and retry buttons. initAbilityData
 * works out each stat's reward from rank, game and consumable items, writes the new levels
 * straight into the character's stats and saves them. view_state keeps the pre-reward values, and
 * Update advances them a few points per frame until every stat's pending reward is spent. When the
 * animation ends, the buttons appear and depleted consumables are reported one popup at a time;
 * retry and menu route by game index.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class cm_player_ability : MonoBehaviour
{
	/// <summary>
	/// Only RETRY_STAMINA triggers any work in Set_AbilityStep; NULL just records the step.
	/// </summary>
	private enum ABILITY_STEP
	{
		NULL			= 0,
		RETRY_STAMINA	= 1,
	}

	private ABILITY_STEP	m_abilitystep;
	/// <summary>
	/// Gates Update: set true by start_moveAni and cleared once every stat's pending experience has
	/// been shown.
	/// </summary>
	private bool			isUpdate;
	/// <summary>
	/// start_moveAni sets this to 40 frames; the experience sound starts when it counts down to
	/// zero.
	/// </summary>
	private int				m_updateDelayCount; // 능력치 하나 올릴때마다 딜레이 체크
	private int[]			m_levelUpStat = new int[7]; // 레벨업한 스탯(1 == 레벨업, 0 == 안올라감)
	private bool[]			isactive_state = new bool[7]; // 활성화 된 스텟
	/// <summary>
	/// Rows follow abilityname order, with row 0 as the character level; these are the values from
	/// before this round's reward.
	/// </summary>
	private int[,]			temp_state = new int[7, 5]; // 원래 스탯(연산용 백업) [0] == 스탯 레벨 , [1] == 스탯 경험치 , [2] == 임시 max 값 , [3] == 원래 max 값 , [4] == 임시 보상 value
	private int[,]			view_state = new int[7, 5]; // 출력용 [0] == 스탯 레벨 , [1] == 스탯 경험치 , [2] == 임시 max 값 , [3] == 원래 max 값 , [4] == 임시 보상 value
	/// <summary>
	/// Child object names for each stat row, indexed like the rows of temp_state and view_state.
	/// </summary>
	private string[]		abilityname = new string[]{"03_ability","04_strength","05_balance","06_agility","07_accuracy","08_flexibility","09_mind"};
	/// <summary>
	/// Level counter that the animation advances as it runs, used for the cap check and for the
	/// next max in Update.
	/// </summary>
	private int[]			start_num = new int[7];
	
	private List<int>		item_buf = new List<int>(); // 보상 아이템이 인벤에 꽉 찼을 경우 체크를 위한 변수
	/// <summary>
	/// Index into item_buf of the next depleted item to report.
	/// </summary>
	private int				item_buf_count;

	/// <summary>
	/// The local player's stats; the first four columns of _playerStats follow the same order as
	/// temp_state's.
	/// </summary>
	private BaseChar		myChar;
	
	// Use this for initialization
	void Start () 
	{
		for(int i = 0; i < m_levelUpStat.Length;i++)
		{
			m_levelUpStat[i] = 0;
		}
		Set_AbilityStep(ABILITY_STEP.NULL);
		
		if(BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		
		isUpdate			= false;
		m_updateDelayCount	= 0;
		// The menu and replay buttons stay hidden until the animation finishes.
		Set_MethodToInvoke();
	}

	private void Set_MethodToInvoke()
	{
		GameObject obj = this.gameObject;
		if(obj == null){ return;	}
		UIButton		button;
		string[] button_name = new string[2]{"11_btn_menu","11_btn_replay"};
		string[] button_method = new string[2]{"set_Menu","set_Retrywait"};

		for(int i = 0; i < button_name.Length; i++)
		{
			// Each button calls, by name, the method at the same index on this component when
			// pressed.
			button = ObjectTools.findChild(obj,button_name[i]).GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = button_method[i];
			button.Hide(true);
		}
	}
	
	private void View_MenuButton(bool _isHideButton)
	{
		GameObject obj = this.gameObject;
		if(obj == null){ return; }
		UIButton		button;
		string[] button_name = new string[2]{"11_btn_menu","11_btn_replay"};

		for(int i = 0; i < button_name.Length; i++)
		{
			button = ObjectTools.findChild(obj,button_name[i]).GetComponent<UIButton>();
			button.Hide(_isHideButton);
		}
	}	
	
	// 재시작 버튼 클릭
	public void go_Retrywait()
	{
		// Game indexes 0–8 fall into three groups, and any other index does nothing. Pop and
		// three-channel games go back through Game_Process's RETRYWAIT state, while sports games
		// push a RestartPlay scene command.
		switch(BaseGame.gameIndex)
		{
			case 0: case 1: case 2: // 팝 게임
			{	
				stop_moveAni();
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
				GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.RETRYWAIT);
				break;
			}
			case 3: case 4: case 5: // 스포츠 게임
			{	
				stop_moveAni();
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");

                SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.RestartPlay, 0, 0.0f, 0.0f);
				break;
			}
			case 6: case 7: case 8: // 3채널 게임
			{	
				stop_moveAni();
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
				GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.RETRYWAIT);
				break;
			}
		}
	}
	
	public void set_Retrywait()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_PLAY_BUTTON);
		Popup_Util.View_RetryPopup(BaseGame.myLineNumber, this);
	}
	
	public void PopupStaminaEnoughOk()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		// Marks the retry as a stamina game, so Get_Stet multiplies the next results' rewards by
		// ten.
		BaseGame.isStaminainGame = true;
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		Set_AbilityStep(ABILITY_STEP.RETRY_STAMINA);
	}
	
	public void PopupStaminaUseNo()
	{	PopupMgmt.startMoveList(PopupMgmt._slectpopup,true); }

	public void PopupStaminaEmptyOk()
	{	
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		// In challenge mode (gameMode 1) this only opens the stamina panel and does not retry.
		// Otherwise it retries as a non-stamina game, which still passes popup_pay to Use_Stamina
		// in Set_AbilityStep.
		if(BaseGame.gameMode == 1)
		{	ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","Active_StaminaPanel");	}
		else
		{
			BaseGame.isStaminainGame = false;	
			Set_AbilityStep(ABILITY_STEP.RETRY_STAMINA);	
		}
	}

	// 능력치 적용 스텝 셋팅
	private void Set_AbilityStep(ABILITY_STEP _index)
	{
		m_abilitystep = _index;
		
		// Entering RETRY_STAMINA spends popup_pay stamina for the save slot and restarts at once;
		// both callers close the popup before setting it.
		switch(m_abilitystep)
		{
			case ABILITY_STEP.RETRY_STAMINA:
			{
				Util.Use_Stamina(BaseGame.slotIndex,PopupMgmt.popup_pay,true);
				go_Retrywait();
				break;
			}
		}
		
	}
	
	// 메뉴 클릭
	public void set_Menu()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_PLAY_BUTTON);

		// Sports games also stop this panel's animation and leave through a scene command with a
		// 0.5 argument. The other groups load menu_main directly.
		switch(BaseGame.gameIndex)
		{
			case 0: case 1: case 2:  // 팝 게임
			{
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
				Util.Set_LoadLevel("menu_main");
				break;
			}
			case 3: case 4: case 5:  // 스포츠 게임
			{
				stop_moveAni();
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");

				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0.0f, 0.5f);
				break;
			}
			case 6: case 7: case 8:  // 3채널 게임
			{
				ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
				Util.Set_LoadLevel("menu_main");
				break;
			}
		}
	}
	 
	/// <summary>
	/// Entry point for the results: the round's rank and record in BaseGame.baseValues must already
	/// be set, because every reward here is derived from them.
	/// </summary>
	public void initAbilityData()
	{
		item_buf.Clear();
		item_buf_count = 0;
		start_num.Initialize();
		view_state.Initialize();
		temp_state.Initialize();
		myChar = BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs;
		
		for(int i = 0 ; i < 7 ; i++)
		{
			isactive_state[i] = false;
			// Copies the level, exp and cap; column 2, the exp needed for the current level, is
			// recomputed below from the level.
			start_num[i] = myChar._playerStats[i,0];
			temp_state[i,0] = myChar._playerStats[i,0];
			temp_state[i,1] = myChar._playerStats[i,1];
			temp_state[i,3] = myChar._playerStats[i,3];
			
			// The character level (row 0) is always active and takes a rank reward: rank 0 gives
			// 5, 1 gives 3, 2 gives 2, and 3 or 4 give 1.
			if(i == 0)
			{
				isactive_state[i]	= true;
				temp_state[i,4]		= (short)Get_RankValue(BaseGame.baseValues[BaseGame.myLineNumber].rank);
			}
			else
			{	temp_state[i,4] = (short)Get_Stet(BaseGame.gameIndex, i, BaseGame.baseValues[BaseGame.myLineNumber].rank, BaseGame.isStaminainGame);	}

			myChar._playerStats[i,2] = Util.Check_MaxStetLv(i, myChar._playerStats[i,0]);
			
			temp_state[i,2] = myChar._playerStats[i,2];

			// A stat with a reward is always marked active, but its reward is zeroed unless the
			// record exceeds a threshold. The threshold is 1 for game indexes 0, 1, 4 and 5 and 0
			// for the rest, so a record of 1 in game 0 shows the stat with no gain.
			if(temp_state[i,4] > 0)
			{
				int startNumOfGames = 0;
				if(BaseGame.gameIndex == 0 || BaseGame.gameIndex == 1 || BaseGame.gameIndex == 4 || BaseGame.gameIndex == 5)
				{	startNumOfGames = 1;	}

				if(BaseGame.baseValues[BaseGame.myLineNumber].record > startNumOfGames)
				{	isactive_state[i] = true;	}			
				else
				{
					isactive_state[i]	= true;
					temp_state[i,4]		= 0;
				}

			}
		}

		for(int i = 0 ; i < 7 ; i++)
		{
			if(isactive_state[i])
			{
				// An active stat with a consumable item multiplies its reward by Add_exp_cnt (6
				// becomes 12 with a count of 2). PopMemberItem is then called, and a return of 0
				// queues the item for the depletion popup.
				ShopItem item = ShopItemMgmt.Instance.MemberConsumeItems[i];

				if(item != null)
				{
					CommonVariables.ShopItemRow_Consume sic = (CommonVariables.ShopItemRow_Consume)item.ShopItemDB;
					temp_state[i,4] = temp_state[i,4]*sic.Add_exp_cnt;

					// 아이템 수량 업데이트 
					if(ShopItemMgmt.Instance.PopMemberItem(sic.Item_key_id) == 0)
					{	item_buf.Add(sic.Item_key_id);	} // 아이템이 다 소진되었다면 리스트에 추가 
				}				
			}
		}
		
		// Set_PlusStatsData must run first, because it fills view_state, which the UI and the
		// animation read. The save comes after the stats have changed.
		Set_PlusStatsData(); 
		Set_UiAbilityData();
		Util.Save_MyChrData(BaseGame.myLineNumber);
		start_moveAni();
	}
	

	
	/// <summary>
	/// Applies each stat's reward to myChar and handles several level-ups from one reward.
	/// checkStat stays on a stat while it levels, and the reward is folded into exp on the first
	/// pass. Example: exp 8, max 10 and reward 15 give a level-up with exp 13. If the new max is 12
	/// it levels again with exp 1, then moves on. At the cap, exp is pinned to the max and the rest
	/// is lost.
	/// </summary>
	private void Set_PlusStatsData()
	{
		// True here means this stat is finished and the loop can move to the next one.
		bool		isLevelUp			= false; 
		int			checkStat			= 0;
		bool		isNextStat			= true;
		int			get_rewardplus		= 0;
		int[]		get_plus_stats		= new int[7];

		
		for(int i = 0; i < 7; i++)
		{	get_plus_stats[i] = temp_state[i,4];	}
			
		do {
			
			get_rewardplus = myChar._playerStats[checkStat,1] + get_plus_stats[checkStat]; // 스탯 레벨업 체크
			
			if(myChar._playerStats[checkStat,2] <= get_rewardplus)
			{
				// The level has already reached the cap in column 3, so the level stays and exp is
				// held at the max.
				if(myChar._playerStats[checkStat,0] >= myChar._playerStats[checkStat,3])
				{
					isLevelUp = true;
					get_plus_stats[checkStat]			= 0;
					myChar._playerStats[checkStat,1]	= myChar._playerStats[checkStat,2];
				}
				else
				{	
					isLevelUp = false;
					get_plus_stats[checkStat]			= 0;
					myChar._playerStats[checkStat,0]	++;
					myChar._playerStats[checkStat,1]	= (get_rewardplus - myChar._playerStats[checkStat,2]);
						
					myChar._playerStats[checkStat,2]	= Util.Check_MaxStetLv(checkStat, myChar._playerStats[checkStat,0]); // 업그레이드 된 스탯 레벨업 엘리멘트(max) 계산
						
					// A character level-up passes the slot's stamina max to Use_Stamina and checks
					// level achievements. Other stats check stat achievements.
					if(checkStat == 0) // 레벨업
					{	
						Util.Use_Stamina(BaseGame.slotIndex,Util.Get_StaminaMax(BaseGame.slotIndex), false);
						BaseTrophy.instance().CheckingAchievement_Level(myChar);
					}
					else
					{	BaseTrophy.instance().CheckingAchievement_Stat();	}
				}
				
			}
			else
			{		
				isLevelUp = true;
				myChar._playerStats[checkStat,1]= get_rewardplus;
				get_plus_stats[checkStat]		= 0;
			}
				
			if(isLevelUp)
			{
				checkStat++;
				if(checkStat >= 7)
				{	 isNextStat = false;	}
			}
				
		} while(isNextStat);


		////───── UI 툴 Test 시작 
		view_state = (int[,])temp_state.Clone();
		// view_state begins as a copy of the pre-reward snapshot, so the animation runs up from
		// the old values. Worn-item bonuses for stats 1–6 are added only to the shown level, never
		// to myChar.
		int get_ability			= 0;
		CommonVariables.ShopItemRow_Wear	itemInfo = ShopItemMgmt.Instance.GetEquipWearItem_Stat(BaseGame.slotIndex);

		if(itemInfo != null)
		{
			for(int i = 1; i < 7; i++)
			{
				get_ability = 0;
				
				switch(i)
				{
				case 1:	{ get_ability = itemInfo.Str; break; }	
				case 2:	{ get_ability = itemInfo.Bal; break; }	
				case 3:	{ get_ability = itemInfo.Agi; break; }	
				case 4:	{ get_ability = itemInfo.Acc; break; }	
				case 5:	{ get_ability = itemInfo.Flx; break; }	
				case 6:	{ get_ability = itemInfo.Mnd; break; }	
				}
				
				view_state[i,0] += get_ability;
			}
		}
		////───── UI 툴 Test 끝
	}
	
	private	void Set_UiAbilityData()
	{
		GameObject obj			= this.gameObject;
		GameObject statusbar	= null;

		/* 타이틀 부분 셋팅 시작 */
		Display_Util.Set_TitleToggle(obj,"00_title01","00_title02");
		/* 타이틀 부분 셋팅 끝 */

		/* 상단바 셋팅 시작 */
		statusbar						= ObjectTools.findChild(obj,"01_bar");
		UIStateToggleBtn	rank		= (UIStateToggleBtn)statusbar.GetComponent("UIStateToggleBtn");

		// Ranks above 2 use bar state 1, and the top three use state 3.
		if(BaseGame.baseValues[BaseGame.myLineNumber].rank > 2)
		{	(rank as AutoSpriteBase).SetState(1);	}
		else
		{	(rank as AutoSpriteBase).SetState(3); }

		rank = (UIStateToggleBtn)ObjectTools.findChild(statusbar,"01_no").GetComponent("UIStateToggleBtn");
		(rank as AutoSpriteBase).SetState(BaseGame.baseValues[BaseGame.myLineNumber].rank);

		SpriteText national			= (SpriteText)ObjectTools.findChild(statusbar,"02_nation").GetComponent("SpriteText");
		national.Text				= Util.Get_NationName(myChar._nationality);
		UIStateToggleBtn flag		= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"03_flags").GetComponent("UIStateToggleBtn");
		(flag as AutoSpriteBase).SetState((int)myChar._nationality);
		SpriteText charname 		= (SpriteText)ObjectTools.findChild(statusbar,"04_PlayerName").GetComponent("SpriteText");
				
		// Get_Namelong gets a length of 7 instead of 8 when the record is 0 and the name is longer
		// than 8.
		if(BaseGame.baseValues[BaseGame.myLineNumber].record == 0 && myChar._playerName.Length > 8)
		{	charname.Text			= Util.Get_Namelong(myChar._playerName, 7);	}
		else
		{	charname.Text			= Util.Get_Namelong(myChar._playerName, 8);	}

		rank									= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"05_medal").GetComponent("UIStateToggleBtn");
		
		// The medal found here is hidden again below and shown again only in challenge mode for
		// ranks 0–2.
		if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3)
		{	(rank as AutoSpriteBase).SetState(BaseGame.baseValues[BaseGame.myLineNumber].rank);	}
		else
		{	rank.Hide(true);	}
		
		SpriteText record						= (SpriteText)ObjectTools.findChild(statusbar,"06_record").GetComponent("SpriteText");
		
		{	record.Text							= Util.Convert_RecordText(BaseGame.gameIndex,BaseGame.baseValues[BaseGame.myLineNumber].record,true);		}
		
		UIStateToggleBtn or						= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"07_OrReward").GetComponent("UIStateToggleBtn");
		UIStateToggleBtn tr						= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"07_TrReward").GetComponent("UIStateToggleBtn");
		UIStateToggleBtn medal					= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"05_medal").GetComponent("UIStateToggleBtn");

		or.Hide(true);
		tr.Hide(true);
		medal.Hide(true);
		
		if(BaseGame.gameMode == 1)
		{
			if(BaseGame.baseValues[BaseGame.myLineNumber].rank < 3)
			{
				or.Hide(false);

				// isGameReward holds a line number per reward slot. The first slot matching the
				// local line picks the toggle, checked in the order wr, or, pb1, with medal as the
				// fallback.
				if(BaseGame.isGameReward[0] == BaseGame.myLineNumber)
				{	or.SetToggleState("wr");	}
				else if(BaseGame.isGameReward[1] == BaseGame.myLineNumber)
				{	or.SetToggleState("or");	}
				else if(BaseGame.isGameReward[2] == BaseGame.myLineNumber)
				{	or.SetToggleState("pb1");	}
				else
				{	or.SetToggleState("medal");	}

				medal.Hide(false);
				(medal as AutoSpriteBase).SetState(BaseGame.baseValues[BaseGame.myLineNumber].rank);
			}
		}
		else
		{
			if(BaseGame.isGameReward[2] == BaseGame.myLineNumber)
			{	tr.Hide(false);	}
		}
		

		/* 상단바 끝 */
		
		/* 캐릭레벨 셋팅 시작 */
		statusbar						= ObjectTools.findChild(obj,"03_ability");
		SpriteText chr_level			= (SpriteText)ObjectTools.findChild(statusbar,"03_lv_txt").GetComponent("SpriteText");
		chr_level.Text					= string.Format("{0}",temp_state[0,0]);
		UIProgressBar chr_prgressbr		= (UIProgressBar)ObjectTools.findChild(statusbar,"04_lv_prgress").GetComponent("UIProgressBar");
		// Updata_AbilityView, at the end of this method, sets this bar again from view_state using
		// a float ratio.
		chr_prgressbr.Value				= (1*temp_state[0,1])/temp_state[0,2];
		(chr_prgressbr as AutoSpriteControlBase).Text	= string.Format("{0}/{1}",temp_state[0,1],temp_state[0,2]);
		
		/* 캐릭레벨 셋팅 끝 */
		
		/* 스탯 셋팅 시작 */
		
		float[] 	value_list	= new float[4]{-0.8754768f,-2.357471f,-3.858101f,-5.374298f};
		// Active stats 1–6 are stacked in order into the four local y slots of value_list, and
		// inactive rows are moved to world y -40.
		int			position	= 0;
		
		for(int i = 0; i < 7; i++)
		{
			statusbar = ObjectTools.findChild(obj,abilityname[i]);

			// 활성화된 스탯을 재정렬 함
			if(i > 0)
			{
				if(isactive_state[i])
				{
					statusbar.transform.localPosition	= new Vector3(statusbar.transform.localPosition.x,value_list[position],statusbar.transform.localPosition.z);
					position++;
				}
				else
				{	statusbar.transform.position		= new Vector3(statusbar.transform.position.x,-40,statusbar.transform.position.z);	 }
				
				SpriteText stat_max		= (SpriteText)ObjectTools.findChild(statusbar,"05_maxlv_txt").GetComponent("SpriteText");

				// Every branch shows the cap stored in view_state column 3.
				if(BaseGame.gameMode == 0 && BaseGame.isStaminainGame)	// 스테미나
				{	stat_max.Text = string.Format("Max{0}",view_state[i,3]);					}
				else if(BaseGame.gameMode == 1)							// 챌린지 
				{
					{	stat_max.Text = string.Format("Max{0}",view_state[i,3]);				}
				}
				else 
				{	stat_max.Text = string.Format("Max{0}",view_state[i,3]);					}
			}

			CommonVariables.ShopItemRow_Consume sic = null;
			ShopItem item = ShopItemMgmt.Instance.MemberConsumeItems[i];
			UIStateToggleBtn item_img				= (UIStateToggleBtn)ObjectTools.findChild(statusbar,"06_item_img").GetComponent("UIStateToggleBtn");
			SpriteText item_text					= (SpriteText)ObjectTools.findChild(statusbar,"07_item_txt").GetComponent("SpriteText");

			// The item icon's state is named after the item's Add_exp_cnt, and its text shows
			// MemberItemAccumulated. With no item, the icon hides and the count reads 0.
			if(item != null)
			{	
				sic = (CommonVariables.ShopItemRow_Consume)item.ShopItemDB;	
				item_img.Hide(false);
				item_img.SetToggleState(sic.Add_exp_cnt + "");				
				item_text.Text = item.MemberItemAccumulated + "";
			}
			else
			{	
				item_img.Hide(true);
				item_text.Text = "0";
			}
			
			UIButton stat_lvup				= (UIButton)ObjectTools.findChild(statusbar,"08_plus_img").GetComponent<UIButton>();
			stat_lvup.Hide(true);
		}
		
		View_LevelUpImg(false);
		Updata_AbilityView();
		/* 스탯 셋팅 끝 */
	}
	
	/// <summary>
	/// Shows or hides the level-up text, arrow, rewards and stamina images together; hiding also
	/// runs transition 0 on the text and arrow.
	/// </summary>
	void View_LevelUpImg(bool _isView)
	{
		// 레벨업 이미지
		UIButton	img_levelup_text;
		UIButton	img_levelup_arrow;
		UIButton	img_rewards;
		UIButton	img_stamina;

		GameObject	uiobj			= this.gameObject;

		img_levelup_arrow			= ObjectTools.findChild(uiobj,"12_lv_imgarrow").GetComponent<UIButton>();
		img_levelup_text			= ObjectTools.findChild(uiobj,"13_lv_imgtext").GetComponent<UIButton>();
		img_rewards					= ObjectTools.findChild(uiobj,"10_rewards_img").GetComponent<UIButton>();
		img_stamina					= ObjectTools.findChild(uiobj,"10_stamina_img").GetComponent<UIButton>();

		if(_isView)
		{	
			img_levelup_text.Hide(false);
			img_levelup_arrow.Hide(false);
			img_rewards.Hide(false);
			img_stamina.Hide(false);
		}
		else
		{
			img_levelup_text.Hide(true);
			img_levelup_arrow.Hide(true);
			
			ObjectTools.startTransition(0,0,uiobj,"12_lv_imgarrow","UIButton");
			ObjectTools.startTransition(0,0,uiobj,"13_lv_imgtext","UIButton");

			img_levelup_text.Hide(true);
			img_levelup_arrow.Hide(true);
			img_rewards.Hide(true);
			img_stamina.Hide(true);
		}
	}
	
	/// <summary>
	/// After the delay, each frame moves up to 3 pending exp (view_state column 4) into the shown
	/// exp for each stat, so a pending 7 shows as 3, 3, 1 over three frames. A stat counts as
	/// complete once its pending value is zero or less, and the animation ends when all seven are
	/// complete.
	/// </summary>
	void Update()
	{
		if(!isUpdate) // 에니메이션 효과를 위한
		{	return;	}
		
		if(m_updateDelayCount > 0)//사운드를 맞추기 위한 딜레이 카운트
		{	m_updateDelayCount--;

			if(m_updateDelayCount == 0)
			{	BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_EXP_EFF, true);	}
			
			return;	
		}

		int complete_check				= 0;
		int max_exp						= 0;
		
		
		for(int i = 0; i < 7; i ++)
		{
			{
				max_exp = 3;
				
				if(view_state[i,4] < max_exp)
				{	max_exp = view_state[i,4];	}
				
				if(view_state[i,4] >= max_exp && max_exp > 0)
				{
					view_state[i,1]	+= max_exp;
					view_state[i,4]	-= max_exp;
						
					// At the cap, where start_num reaches column 3, exp is held at the max and
					// pending is dropped. Otherwise a full bar raises the shown level, resets exp
					// to 0 and marks the row for yellow text.
					if(view_state[i,1] >= view_state[i,2] && start_num[i] >= view_state[i,3])
					{
						view_state[i,1]		= view_state[i,2];
						view_state[i,4]		= 0;
					}
					else if(view_state[i,1] >= view_state[i,2])
					{
						start_num[i]		+=1;
						view_state[i,0]		+= 1;
						view_state[i,1]		= 0;
						view_state[i,2]		= Util.Check_MaxStetLv(i,start_num[i]);	
						m_levelUpStat[i]	= 1;
						
						// A character level-up during the animation shows the level-up images and
						// refreshes stamina and the top-point display.
						if(i == 0)	// 레벨업
						{	
							View_LevelUpImg(true);
							
							Util.Update_Stamina();
							Util.Use_Stamina(BaseGame.slotIndex,Util.Get_StaminaMax(BaseGame.slotIndex), false);
							ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","toppoint_setData");
						}
					}
				}
				else
				{	complete_check++;	}
			}
		}		
		
		
		Updata_AbilityView();

		// The finishing order is: stop the exp sound, show the menu buttons, stop updating, then
		// report depleted items.
		if(complete_check >= 7)
		{
			BaseGame.sound.Stop_Sound2();
			View_MenuButton(false);
			isUpdate = false;
			Check_ComsumItemPopup();
		}
	}

	/// <summary>
	/// Shows one depleted item at a time. PopupGetItemOk calls back here after each popup closes,
	/// until item_buf_count reaches the list's length.
	/// </summary>
	private void Check_ComsumItemPopup()
	{
		if(item_buf.Count > 0 && item_buf.Count > item_buf_count)	// 버퍼에 아이템이 있다면
		{	Set_Emptyitem_popup(item_buf[item_buf_count]);	item_buf_count++;	}
	}

	/// <summary>
	/// Fills PopupMgmt's shared fields before setListData and opening, with the OK button wired to
	/// PopupGetItemOk. The text is entry 4093 followed by the item's localized name on a new line,
	/// and the icon path is the panel type's folder plus Res_name.
	/// </summary>
	private void Set_Emptyitem_popup(int _item_id)
	{
		BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_POPUP_RESULTIND, false);
		PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_452;	
		PopupMgmt.popup_paytype = PAY_TYPE.ITEM;
		PopupMgmt._text =  LanguageManager.GetText(4, "4093"); //4093 = 아이템 소진 내용
		ShopItem _shopItem = ShopItemMgmt.Instance.GetShopItem(_item_id);
		PopupMgmt._text = PopupMgmt._text + "\n" + LanguageManager.GetText(3, _shopItem.ShopItemDB.NameKey); // 아이템 이름 키로 실제 이름 가져옴

		string _iconpath = Util.GetIconResFilePath(_shopItem.UIPanelType);
		_iconpath = _iconpath + "/"  + _shopItem.ShopItemDB.Res_name;

		PopupMgmt.popup_itemstr = _iconpath;
		PopupMgmt.setListData(PopupMgmt._slectpopup);
		PopupMgmt.AddButtonInputDelegate("ok",this,"PopupGetItemOk");
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,false);
		ObjectTools.init_blockInput();
	}

	public void PopupGetItemOk()
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_BASIC_BUTTON, false);
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		Check_ComsumItemPopup();
	}	
	
	/// <summary>
	/// Writes view_state to the screen for active rows only. Row 0 goes to the level text and bar
	/// found by name across the scene, and rows 1–6 go under their abilityname object. The bar
	/// value is exp/max as a float, so 3/12 gives 0.25.
	/// </summary>
	private void Updata_AbilityView()
	{
		GameObject		obj;
		SpriteText		levelText;
		UIProgressBar	levelbar;
		
		for(int i = 0; i < 7; i++)
		{
			if(isactive_state[i])
			{
				if(i == 0)
				{

					levelText				= (SpriteText)UnityEngine.GameObject.Find("03_lv_txt").GetComponent("SpriteText");
					levelText.Text			= string.Format("{0}",view_state[i,0]);

					levelbar				= (UIProgressBar)UnityEngine.GameObject.Find("04_lv_prgress").GetComponent("UIProgressBar");
					(levelbar as AutoSpriteControlBase).Text			= string.Format("{0}/{1}",view_state[i,1],view_state[i,2]);
					float _tempf 			= (float)view_state[i,1]/(float)view_state[i,2];
					levelbar.Value			= _tempf;
				}
				else
				{
					UnityEngine.GameObject	statmg;
					UIProgressBar			statbar;
					
					statmg		= UnityEngine.GameObject.Find(abilityname[i]);
					statbar		= (UIProgressBar)ObjectTools.findChild(statmg, "02_slot_prgress").GetComponent("UIProgressBar");
					(statbar as AutoSpriteControlBase).Text			= string.Format("{0}/{1}",view_state[i,1],view_state[i,2]);
					float _tempf 	= (float)view_state[i,1]/(float)view_state[i,2];
					statbar.Value	= _tempf;

					
					// 레벨 업이 되는 순간에 색상 변경하기 위한 루틴										
					levelText		= (SpriteText)ObjectTools.findChild(statmg,"04_lv_txt").GetComponent("SpriteText");

					// A row that levelled up during this animation shows its level in yellow
					// through the [#FFEB00] tag until start_moveAni clears the flag.
					if(m_levelUpStat[i] == 1)
					{	levelText.Text = string.Format("[#FFEB00]{0}",view_state[i,0]);	}
					else
					{   levelText.Text = string.Format("{0}",view_state[i,0]);	 }
				}
			}
		}
	}
	
	/// <summary>
	/// Reward multiplier by rank index: 0 gives 5, 1 gives 3, 2 gives 2, and 3 or 4 give 1. A rank
	/// outside 0–4 throws IndexOutOfRangeException.
	/// </summary>
	private int Get_RankValue(int _rank)
	{
		int[,]	rank = new int[5,1]{{5},{3},{2},{1},{1}};
		return	rank[_rank,0];
	}	

	/// <summary>
	/// Base reward for stat _value (1–6) in game _game (0–8): the table cell times the rank
	/// multiplier, times 10 in a stamina game. Example: game 0, stat 3, rank 0 in a stamina game
	/// gives 3 * 5 * 10 = 150. A 0 cell means the stat gains nothing in that game.
	/// </summary>
	private int Get_Stet(int _game, int _value, int _rank,bool _isstamina)
	{
		int stet_num;
		int unit = _isstamina ? 10 : 1; // 스태미나 여부 확인
		
		int[,]	gamestat = new int[9,6]{ {0,1,3,0,1,1}, 	// 팝 - lv1
									   	 {3,0,1,0,1,1},		// 팝 - lv2
									   	 {3,1,1,0,1,0},		// 팝 - lv3
									   	 {2,1,1,0,2,0},		// 스포츠 - lv1
									   	 {0,0,1,2,1,2},		// 스포츠 - lv2
									   	 {0,0,1,2,2,1},		// 스포츠 - lv3
									   	 {0,3,1,1,0,1},		// 3채널 - lv1
									   	 {0,2,0,1,1,2},		// 3채널 - lv2
									   	 {1,1,0,3,0,1}};	// 3채널 - lv3
									   	
		stet_num = gamestat[_game,_value-1] * Get_RankValue(_rank) * unit ;
		return stet_num;	
	}

	/// <summary>
	/// Starts the results animation: 40 frames of delay before the exp sound and bar filling,
	/// level-up marks cleared, and menu buttons hidden until Update finishes. The top-point prefab
	/// is refreshed and animated alongside this panel.
	/// </summary>
	public void start_moveAni()
	{
		isUpdate				= true;
		m_updateDelayCount		= 40;

		for(int i = 0; i < m_levelUpStat.Length;i++)
		{	m_levelUpStat[i] = 0;	}

		
		Updata_AbilityView();
		View_MenuButton(true);

		BaseGame.rewardStar = 0;

		ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","toppoint_setData");
		ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","start_moveAni");
		ObjectTools.panelBringInForward("UI_Player_ability_Prefab");
	}
	
	/// <summary>
	/// Stops the music and sends this panel back; retry and the sports menu path call it before
	/// leaving.
	/// </summary>
	public void stop_moveAni()
	{
		BaseGame.sound.Stop_Music();
		ObjectTools.panelDismissBack("UI_Player_ability_Prefab");
	}	
}
