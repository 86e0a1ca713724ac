/*
 * Drives the end-of-game reward popup. It binds its buttons to handler methods by name, then one
 * of three entry points fills the panel and picks a step. Set_RewardStarType shows a world,
 * olympic or personal record panel, while the two mission methods show a clear or fail panel with
 * the mission text. Each entry point ends in Set_Reward_step, which reaches START_ANI to play
 * sounds and bring panels forward. The button handlers call end_moveAni to dismiss those panels,
 * so m_panelAniName and m_panelReward must still hold the same names when that happens.
 */
using UnityEngine;

public class cm_rewards : MonoBehaviour {
	//UI Popup 액션, 순서 정의
	enum GAMEREWARD_STEP 
	{
		NULL = 0,
		NET_SET_WR,
		NET_SET_OR,
		NET_SET_PB,
		START_ANI,
		RETRY_STAMINA,//Retry는 그다음 메서드가 수행되고, 의도와 다르게 수행 할 경우 메니져를 찾아서 에러남. 그래서 구별.  
	}
	private GAMEREWARD_STEP m_RewardStep;
	//참조 데이터
	private REWARD_TYPE m_popupType; 
	/// <summary>
	/// Name of the text panel shown and hidden by start_moveAni and end_moveAni; it also decides
	/// which buttons Set_ShowOkRetry_Btn reveals and which sounds play.
	/// </summary>
	private string m_panelAniName;
	/// <summary>
	/// Name of the reward panel; left empty for a failed mission, in which case the top point bar
	/// animates in its place.
	/// </summary>
	private string m_panelReward;
	
	void Start() 
	{
		Set_MethodToInvoke();
	}
	
	//스크립트 수행 작업
	void Set_MethodToInvoke()
	{
		GameObject rewardpanel = gameObject;
		if(rewardpanel == null)
			return;
		
		// The shared sound manager is looked up only if nothing has set it yet, since every button
		// handler plays through it.
		if(BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		
		//이벤트 메서드등록
		UIButton button;
		// Parallel to methodInvoke: entry i of each array pairs a child button with the method
		// name it calls, so both must keep the same length and order; the menu and mission-ok
		// buttons both lead to set_menu.
		string[] buttonName= new string[]
		{
			"11_btn_ok",			
			"12_btn_menu",
			"13_btn_retry",
			"14_btn_missionok"			
		};
		string[] methodInvoke = new string[]
		{
			"set_ok",
			"set_menu",
			"set_retryPopup",
			"set_menu"
		};
		
		for(int i = 0;i < buttonName.Length;i++)
		{
			// Each named child must exist and carry a UIButton, since the result is used without a
			// null check.
			button = ObjectTools.findChild(rewardpanel, buttonName[i]).GetComponent<UIButton>();
			button.scriptWithMethodToInvoke = this;
			button.methodToInvoke = methodInvoke[i];
		}
	}
	
	//버튼 함수 모음
	public void set_ok()//확인
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
		// Game indices 3, 4 and 5 hand control to SceneStageManager, and every other index
		// messages the Game_Process object; both paths dismiss the reward panels first.
		switch(BaseGame.gameIndex)
		{
		//1:1형식을 유지해서 해당 게임진행중일때  실행하게.
		case 3:
		case 4:
		case 5:
			{
				end_moveAni();
				SceneStageManager.GetInstance().RewardsUINextBtn();
				break;
			}
		default:
			{
				end_moveAni();
				GameObject.Find("Game_Process").SendMessage("Change_state",GAME_STATE.PROCESS_CHECK);
				break;
			}
		}
	}
	
	public void set_menu()//목록으로
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
		switch(BaseGame.gameIndex)
		{
		//1:1형식을 유지해서 해당 게임진행중일때  실행하게.
		case 3:
		case 4:
		case 5:
			{
				end_moveAni();
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0f, 0.5f);
				break;
			}
		default:
			{
				end_moveAni();
				Util.Set_LoadLevel("menu_main");
				break;
			}
		}
	}
	
	public void go_Retrywait()//다시하기_함수
	{
		BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON);
		switch(BaseGame.gameIndex)
		{
		//1:1형식을 유지해서 해당 게임진행중일때  실행하게.
		case 3:
		case 4:
		case 5:
			{
				end_moveAni();
				SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.RestartPlay, 0, 0f, 0f);
				break;
			}
		default:
			{
				end_moveAni();
				GameObject.Find("Game_Process").SendMessage("Change_state",GAME_STATE.RETRYWAIT);
				break;
			}
		}
	}
	public void set_retryPopup() //다시하기팝업_함수
	{
   		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		// Shows the retry popup for the local player's line with this component as its target; the
		// Popup handlers below close the selected popup through PopupMgmt.
		Popup_Util.View_RetryPopup(BaseGame.myLineNumber,this);
	}
	
	public void PopupStaminaEnoughOk()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
		// Marks stamina as spent in game; the RETRY_STAMINA step then charges stamina and restarts
		// through go_Retrywait.
		BaseGame.isStaminainGame = true;
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		Set_Reward_step(GAMEREWARD_STEP.RETRY_STAMINA);
	}
	public void PopupStaminaUseNo()
	{
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
	}
	public void PopupStaminaEmptyOk()
	{
		PopupMgmt.startMoveList(PopupMgmt._slectpopup,true);
		// When a mission exists or gameMode is 1, no retry starts and the top point bar opens its
		// stamina panel; otherwise the retry goes ahead with isStaminainGame cleared.
		if(BaseQuest.instance().Check_ExistenceMission() || BaseGame.gameMode == 1)
		{
			ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","Active_StaminaPanel");
		}
		else
		{
			BaseGame.isStaminainGame = false;
			Set_Reward_step(GAMEREWARD_STEP.RETRY_STAMINA);//다시하기 보상팝업 수행X 버튼 수행
		}
	}
	 
	
	public void Set_RewardStarType()
	{
		// Set_Popup reads BaseGame.rewardStar as it stands, so that value must be set before this
		// call.
		Set_Popup(REWARD_TYPE.STAR);
	}
	
	public void Set_StepMissionSuccess()
	{
		GameObject rewardpanel;
		QuestSecondInfo questAppear = BaseQuest.instance().GetSecondInfo();
		QuestFirstInfo questStar = BaseQuest.instance().GetFirstInfo();
		//★,이벤트 보상 정의
		if(questAppear != null && questStar != null)
		{
			m_popupType = REWARD_TYPE.ITEM1;
			m_panelReward = "22_popup_item1";
			rewardpanel = GameObject.Find(m_panelReward);
			
			// Both quest infos are present here; the else branch treats a missing first info
			// as zero stars.
			BaseGame.rewardStar = questStar.val;
			// Set_Star_Data refreshes the top point bar, which adds BaseGame.rewardStar to the
			// saved total, so the assignment above must come first.
			Set_Star_Data(rewardpanel,questStar.val);
			Set_item_Data(rewardpanel,(int)questAppear.index,(int)questAppear.type,questStar.val);
		}
		else
		{
			m_popupType = REWARD_TYPE.STAR;
			m_panelReward = "20_popup_star";
			rewardpanel = GameObject.Find(m_panelReward);
			
			// Reached when either quest info is null; a missing first info counts as zero stars.
			BaseGame.rewardStar = questStar != null ? questStar.val : 0;
			Set_Star_Data(rewardpanel,questStar != null ? questStar.val : 0);
		}
		
		//기록표-퀘스트설명 종목
		Set_RecordMission_Data(false);
		// Set before Set_ShowOkRetry_Btn, which reveals only the mission ok button for this panel
		// name.
		m_panelAniName = "panel_mission_clear";
		
		Set_ShowOkRetry_Btn();
		
		Set_Reward_step(GAMEREWARD_STEP.START_ANI);
	}
	
	void ArcDtrapMissionAni(bool success)
	{
		// Only game indices 7 and 8 get a player animation; any other index, or a missing starter
		// object, makes this a no-op.
		AniStateType state = AniStateType.WIN;
		if(!success) state = AniStateType.LOSE;
	
		if(BaseGame.gameIndex == 7)
		{
			GameObject obj = GameObject.Find("DtrapStarter");
			if(obj != null)
			{
				obj.GetComponent<DtrapMain>().getManager()._playerManager.SetAniStateType(state);
			}
		}
		else if(BaseGame.gameIndex == 8)
		{
			GameObject obj = GameObject.Find("ArcStarter");
			if(obj != null)
			{
				obj.GetComponent<ArcMain>().getManager().getPlayerManager().SetAniStateType(state);
			}
		}
	}
	
	public void Set_MissionSuccessReward()
	{
		Set_StepMissionSuccess();
		ArcDtrapMissionAni(true);
	}
	
	public void Set_MissionFailReward()
	{
		Set_RecordMission_Data(false);
		m_panelAniName = "panel_mission_fail";
		m_panelReward = string.Empty;
		Set_ShowOkRetry_Btn();
		
		// Zeroing rewardStar before refreshing the top point bar keeps an earlier reward from
		// being added to the shown star count.
		BaseGame.rewardStar = 0;
		ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","toppoint_setData");
		Set_Reward_step(GAMEREWARD_STEP.START_ANI);
		ArcDtrapMissionAni(false);
	}
	
	private void Set_Popup(REWARD_TYPE _type)
	{
		int mode = 0;
		string[] panelType = new string[]
		{
			"panel_world",
			"panel_olympic",
			"panel_personal"
		};
		m_popupType = _type;
		m_panelReward = "20_popup_star";
		//공용 처리
		GameObject rewardpanel = gameObject;
		if(rewardpanel == null)
			return;
		GameObject rewardType =  GameObject.Find(m_panelReward);
		if(rewardType == null)
			return;
		
		//WR,OR,PB 분류
		mode = Util.Check_RewardValue();
		// mode from Util.Check_RewardValue indexes panelType, so 0 gives the world panel, 1 the
		// olympic and 2 the personal one; it also picks the network step below.
		m_panelAniName = panelType[mode];
		
		Set_RecordMission_Data(true);
		Set_ShowOkRetry_Btn();
		Set_Star_Data(rewardType,BaseGame.rewardStar);
		
		if(mode == 2)
			Set_Reward_step(GAMEREWARD_STEP.NET_SET_PB);
		else if(mode == 0)
			Set_Reward_step(GAMEREWARD_STEP.NET_SET_WR);
		else if(mode == 1)
			Set_Reward_step(GAMEREWARD_STEP.NET_SET_OR);
		else
			Set_Reward_step(GAMEREWARD_STEP.START_ANI);
	}
	
	//★지급기능 처리
	private void Set_item_Data(GameObject _panelObj,int _eventindex,int _eventtype,int _star)
	{
		GameObject ticket = ObjectTools.findChild(_panelObj,"05_item1");
		
		//이미지 처리
		UIStateToggleBtn img = (UIStateToggleBtn)ObjectTools.findChild(ticket,"00_ticket").GetComponent("UIStateToggleBtn");
		// The ticket toggle takes the event type as its state, and the image toggle below takes
		// the event index.
		img.SetState(_eventtype); 
		img = (UIStateToggleBtn)ObjectTools.findChild(ticket,"01_img_event").GetComponent("UIStateToggleBtn");
		img.SetState(_eventindex); 
		
		//텍스트 처리
		SpriteText txtObj = (SpriteText)ObjectTools.findChild(_panelObj,"00_star_text").GetComponent("SpriteText");
		txtObj.Text = _star+string.Empty;
		
		//퀘스트에 작성된 게임을 오픈하는 처리
		Util.Set_GameOpen(_eventindex, (GAMESLOT_TYPE)(GAMESLOT_TYPE.GAME_EVENT1 + _eventtype));
	}
	//★ 스텝처리
	private void Set_Star_Data(GameObject _rewardType,int _value)
	{
		//텍스트 처리
		SpriteText txtObj = (SpriteText)ObjectTools.findChild(_rewardType,"00_star_text").GetComponent("SpriteText");
		txtObj.Text = _value+string.Empty;
		//소유스타 보여주기
		ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","toppoint_setData");
		
		// Only a positive value reaches Util.Use_Star, so zero stars, as in the missing first-info
		// case, skip it.
		if(_value>0)
		{
			Util.Use_Star(_value,false);
		}
	}
	//퀘스트 텍스트, 기록보드 됬으면 텍스트처리 기록처리
	private void Set_RecordMission_Data(bool _isrecord)
	{
		UIButton recordBTN;
		UIButton missionBTN;
		
		GameObject rewardpanel = gameObject;
		missionBTN = (UIButton)ObjectTools.findChild(rewardpanel,"03_mission_back").GetComponent("UIButton");
		recordBTN = (UIButton)ObjectTools.findChild(rewardpanel,"04_record_back").GetComponent("UIButton");
		
		// true shows the record board with the local player's record text; false shows the mission
		// board with the quest description.
		if(_isrecord)
		{
			recordBTN.Hide(false);
			missionBTN.Hide(true);
			recordBTN.Text = Util.Convert_RecordText(BaseGame.gameIndex,BaseGame.baseValues[BaseGame.myLineNumber].record,true);
		}
		else
		{
			recordBTN.Hide(true);
			missionBTN.Hide(false);
			
			SpriteText txtObj = (SpriteText)ObjectTools.findChild(rewardpanel,"00_mission_text").GetComponent("SpriteText");
			Util_Language.instance.Set_spriteText(txtObj,CM_TEXT.MISSION,BaseQuest.instance().desc);
		}
	}
	//보여줄 버튼을 컨트롤
	private void Set_ShowOkRetry_Btn()
	{
		GameObject rewardpanel = gameObject;
		//버튼 정의
		UIButton ok = (UIButton)ObjectTools.findChild(rewardpanel,"11_btn_ok").GetComponent("UIButton");
		UIButton menu = (UIButton)ObjectTools.findChild(rewardpanel,"12_btn_menu").GetComponent("UIButton");
		UIButton retry = (UIButton)ObjectTools.findChild(rewardpanel,"13_btn_retry").GetComponent("UIButton");
		UIButton missionok = (UIButton)ObjectTools.findChild(rewardpanel,"14_btn_missionok").GetComponent("UIButton");
		
		// All four buttons are hidden first, so a panel name outside the switch leaves none of
		// them visible.
		ok.Hide(true);
		menu.Hide(true);
		retry.Hide(true);
		missionok.Hide(true);
		
		switch(m_panelAniName)
		{
		case "panel_world":
		case "panel_olympic":
		case "panel_personal":
			//all ok
			ok.Hide(false);
			break;	
		case "panel_mission_clear":
			missionok.Hide(false);
			break;
		case "panel_mission_fail":
			menu.Hide(false);
			retry.Hide(false);
			break;
		}
	}
	// 기록판넬에서 종목에 맞는 워류표's 판을 새로 갱신시키는 부분.
	private void Set_Reward_step(GAMEREWARD_STEP _step)
	{
		m_RewardStep = _step;
		
		switch(m_RewardStep)
		{
		// The three network steps finish by recursing into START_ANI; only the world record step
		// first messages 01_BoardRecord, and only for game indices 0 to 3.
		case GAMEREWARD_STEP.NET_SET_WR://world record
			{
				switch(BaseGame.gameIndex)
				{
				case 0:
				case 1:
				case 2:
				case 3:
					{
						GameObject.Find("01_BoardRecord").SendMessage("Set_WrRecord");
						break;
					}
				}	
				Set_Reward_step(GAMEREWARD_STEP.START_ANI);
				break;
			}
		case GAMEREWARD_STEP.NET_SET_OR://다른 종목도 모양을 잡아놓자. 해당 종목 메서드 void Set_WRecord... 가 없을 경우 넘긴다.
			{
				Set_Reward_step(GAMEREWARD_STEP.START_ANI);
				break;
			}
		case GAMEREWARD_STEP.NET_SET_PB://펜싱넓이계산은 담당자 컨펌이 필요한데,,, 담당자 컨펌이 안나기 때문에 크기만 추가해두기로 했다. 펜싱은 해당기능 탈거.
			{
				Set_Reward_step(GAMEREWARD_STEP.START_ANI);
				break;
			}
		case GAMEREWARD_STEP.START_ANI:
			{
				start_moveAni();
				break;
			}
		case GAMEREWARD_STEP.RETRY_STAMINA://처리방식, 최근접방식  게임소멸은 최근접 
			{
				// Charges the popup's stamina price to the current slot before the retry starts.
				Util.Use_Stamina(BaseGame.slotIndex,PopupMgmt.popup_pay,true);
				go_Retrywait();//한항목에서만
				break;
			}
		}
	}
	
	//팝업 애니 처리========
	public void start_moveAni()
	{
		// Record panels play a voice line; mission clear plays applause, and fail or any other
		// name plays the other audience sound.
		switch(m_panelAniName)
		{
		case "panel_world": BaseGame.sound.Play_Sound_Second(CM_SOUND.VOICE_WR); break;
		case "panel_olympic": BaseGame.sound.Play_Sound_Second(CM_SOUND.VOICE_OR); break;
		case "panel_personal": BaseGame.sound.Play_Sound_Second(CM_SOUND.VOICE_PB); break;
		case "panel_mission_clear":
			BaseGame.sound.Play_Music(CM_SOUND.SFX_AUDIENCE_CLAP, false);
			BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_REWARD_POPUP);
			break;
		case "panel_mission_fail":
		default:
			BaseGame.sound.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
			BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_REWARD_POPUP);
			break;
		}
		
		//Nodepanel
		ObjectTools.panelBringInForward("UI_RewardsPopup_Prefab");
		// With no reward panel, the top point bar is animated in instead; end_moveAni makes the
		// same choice, so m_panelReward must not change between the two calls.
		if(m_panelReward != string.Empty)
		{
			ObjectTools.panelBringInForward(m_panelReward);
		}
		else
		{
			ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","start_moveAni");
		}
		
		//참조 보상Text Panel
		Display_Util.Show_FontUI(m_panelAniName);
		//배경 폭죽
		ObjectTools.panelBringInForward("10_UI_acc"); 
		GameObject rewardpanel = GameObject.Find("UI_RewardsPopup_Prefab");
		// Runs the transition on the children 08_acc_01 through 08_acc_09.
		for(int i = 1;i < 10;i++)
		{
			ObjectTools.startTransition(0,0,rewardpanel,"08_acc_0"+i,"UIButton");
		}
	}
	public void end_moveAni()
	{
		BaseGame.sound.Stop_Music();
		BaseGame.sound.Stop_Sound2();
		//Nodepanel
		ObjectTools.panelDismissBack("UI_RewardsPopup_Prefab");
		if(m_panelReward != string.Empty)
		{
			ObjectTools.panelDismissBack(m_panelReward);
		}
		else
		{
			ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab","stop_moveAni");
		}
		
		//참조 보상Text Panel
		ObjectTools.panelDismissBack(m_panelAniName);
		
		//배경 폭죽
		ObjectTools.panelDismissBack("10_UI_acc");
	} 
}
