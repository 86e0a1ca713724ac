/*
 * Routes numbered UI commands from game scenes to on-screen prefabs, font images, voice clips and
 * camera paths. One lazily created instance holds the scene references. Connect must run before
 * any command that plays sound, because it fills the sound manager those calls use. ShowCommonUI
 * casts the main type to a scene command and either calls named methods on prefabs by string or
 * passes the sub type and parameter to a private handler that casts the sub type in turn.
 * ReleaseInstance clears the references and drops the instance, so the next GetInstance starts
 * unconnected.
 */
using UnityEngine;
using System;



public class JoinGameUIMgmt {
	
	#region Var_UI
	protected UIManager _uiManager;	
	protected GameObject _gameImgFont;
	/// <summary>
	/// Switches between 0 and 1 on each EffectSoundPlay call, starting at 0, so that back-to-back
	/// voice clips go to two different play methods in turn. Release does not reset it.
	/// </summary>
	protected int _waitEffectSoundChannel;
	protected cm_sound _uiSoundMgmt;
	#endregion
	
	#region Singleton
	/// <summary>
	/// Protected so outside code goes through GetInstance, while subclasses can still call it.
	/// </summary>
	protected JoinGameUIMgmt() {
	}
	
	
	protected static JoinGameUIMgmt _jGUiMgmtInstance = null;
	/// <summary>
	/// Creates the instance on the first call and returns that same object until ReleaseInstance
	/// clears it. A new instance is not connected until Connect is called on it.
	/// </summary>
	public static JoinGameUIMgmt GetInstance() {
		
		if (_jGUiMgmtInstance == null) {
			_jGUiMgmtInstance = new JoinGameUIMgmt();
		}
		
		return _jGUiMgmtInstance;
	}
	
	/// <summary>
	/// Disconnect runs before the field is cleared, so the old instance lets go of its scene
	/// objects. Calling this twice is harmless because of the null check.
	/// </summary>
	public static void ReleaseInstance() {
		if (_jGUiMgmtInstance != null) {
			_jGUiMgmtInstance.Disconnect();
		}
		
		_jGUiMgmtInstance = null;
	}
	#endregion
	
	
	public cm_sound UiSoundMgmt {
		get {
			return this._uiSoundMgmt;
		}
	}
		
		
	/// <summary>
	/// Looks up scene objects by name, so it must run after the scene that holds them is loaded.
	/// The shared BaseGame.sound is filled only if it is still unset, and then this class reuses
	/// it. Unity's GameObject.Find returns null when no active object has the name, and
	/// GetComponent on that would throw.
	/// </summary>
	public virtual void Connect() {
		this._uiManager = CommonMisc.GetComponent<UIManager> ("UIManager");
		
		_gameImgFont = GameObject.Find("game_font");
		
		
		if (BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		
		_uiSoundMgmt = BaseGame.sound;
		
		
	}

	
	/// <summary>
	/// Clears the references only when Connect has set the UI manager. An instance that was never
	/// connected is left as it is.
	/// </summary>
	protected void Disconnect() {
		if (this._uiManager != null) {
			Release();
		}
	}
	
	protected void Release() {
		this._uiManager = null;
		this._gameImgFont = null;
		this._uiSoundMgmt = null;
	}
	
	
	/// <summary>
	/// Worked sequence: the counter starts at 0, so the first call uses Play_Sound and sets it to
	/// 1. The second call uses Play_Sound_Second and sets it back to 0. The third call uses
	/// Play_Sound again.
	/// </summary>
	public void EffectSoundPlay(CM_SOUND index) {
		if (_waitEffectSoundChannel == 0) {
			this._uiSoundMgmt.Play_Sound(index, false);					
			_waitEffectSoundChannel++;		
			
		} else {
			this._uiSoundMgmt.Play_Sound_Second(index, false);			
			_waitEffectSoundChannel--;	
		}
		
	}
	
	
	#region Control_UI	
	/// <summary>
	/// The int arguments are cast straight to the enums. A value with no case reaches the default
	/// branch and is only logged.
	/// </summary>
	public void ShowCommonUI(int mainType, int subType, float parameter) {
		switch((ESceneCommand)mainType) {
		case ESceneCommand.ShowUIImgFont : 				CommandShowUIImgFont(subType, parameter);										break;		
		
		// The prefab's data is set before its move animation starts, so the animation shows the
		// new list.
		case ESceneCommand.ShowUIPlayerList :				ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");
																	ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");					break;
		
		case ESceneCommand.ShowUIPlayer :					ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");
																	ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "start_moveAni");						break;		
		
		case ESceneCommand.ShowUIGame : 												CommandShowUIGame(subType, parameter);											break;
		
		case ESceneCommand.ShowUIWMRecordIntro : 										CommandShowUIWMRecordIntro(subType, parameter);									break;
		
		case ESceneCommand.ShowUISetRecord:											CommandShowUISetRecord(subType, parameter);										break;
		
		case ESceneCommand.ShowUISetRanking:											CommandShowUISetRanking(subType, parameter);									break;
		
		// Both record checks run before the end prefab reads player data, so it can show their
		// results.
		case ESceneCommand.ShowUIPersonRecord:										Util.Check_RankRecord();
																								Util.Check_NewGameRocord();
																								ObjectTools.Use_GameObj_Method("UI_Player_end_Prefab", "setPlayerData");			
																								CharManager.GetInstance().PlayerUserActivePersonRecord();						break;		
		
		case ESceneCommand.ShowUIRewardsPopup:										CommandShowUIRewardsPopup(subType, parameter);									break;
		
		case ESceneCommand.ShowUIResult:												CommandShowUIResult(subType, parameter);										break;
		
		case ESceneCommand.ShowUIPlayerAbility:										ObjectTools.Use_GameObj_Method("UI_Player_ability_Prefab", "initAbilityData");	break;										
		
		// Does nothing unless a mission exists. TelrevioManager.IsQuest picks the success or fail
		// reward popup. Any nonzero parameter also plays the matching character animation, and 0
		// shows only the popup.
		case ESceneCommand.ShowUIQuestResult:											if (BaseQuest.instance().Check_ExistenceMission() == true)
																								{
																									if (TelrevioManager.IsQuest() == true)
																									{
																										CommandShowUIRewardsPopup((int)EUICommandSubType.SetMissionSuccessReward, 0.0f);
																										if (parameter != 0.0f)
																										{
																											CharManager.GetInstance().PlayerUserAsset.MissionPlayAnimation(true);																											
																										}
																									}
																									else
																									{
																										CommandShowUIRewardsPopup((int)EUICommandSubType.SetMissionFailReward, 0.0f);
																										if (parameter != 0.0f)
																										{
																											CharManager.GetInstance().PlayerUserAsset.MissionPlayAnimation(false);																											
																										}
																									}																									
																								}
																								break;
		
				
		default : 																				Debug.LogError("======= Error - ShowCommonUI - MainType : " + mainType);						break;		
		}
	}
	
	
	#region Fonction_Control_UI
	
	private void CommandShowUIImgFont(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		// Plays only the voice and shows no font image, unlike the cases that follow.
		case EUICommandSubType.ImgFontUIOnyourmark:			EffectSoundPlay(CM_SOUND.VOICE_ONYOURMARK);
															break;		
		
		case EUICommandSubType.ImgFontUIGetset:				EffectSoundPlay(CM_SOUND.VOICE_GETSET);
															Display_Util.Show_FontUI("font_getset");
															break;
										  
		case EUICommandSubType.ImgFontUIReady:				EffectSoundPlay(CM_SOUND.VOICE_READY);
															Display_Util.Show_FontUI("font_ready");
															break;
				
		// The float is truncated to int. For example, 2.7 becomes 2 and selects the second trial.
		// Values other than 1, 2 and 3 do nothing and are not logged.
		case EUICommandSubType.ImgFontUISetReady:			switch((int)parameter)
															{
															case 1 : EffectSoundPlay(CM_SOUND.VOICE_FIRST_TRIAL);
																	 Display_Util.Show_FontUI("font_1st");
																	 break;
			
															case 2 : EffectSoundPlay(CM_SOUND.VOICE_SECOND_TRIAL);
																	 Display_Util.Show_FontUI("font_2st");
																	 break;
						  
															case 3 : EffectSoundPlay(CM_SOUND.VOICE_THIRD_TRIAL);
																	 Display_Util.Show_FontUI("font_3st");
																	 break;
															}		
															break;
										  
		case EUICommandSubType.ImgFontUIFoul:				EffectSoundPlay(CM_SOUND.VOICE_FOUL);
															Display_Util.Show_FontUI("font_foul");
															// The audience sound goes through Play_Music, not
															// EffectSoundPlay, so it does not move the channel
															// counter. It plays only in FirtGameMode.
															if (BaseGame.gameMode == (int)EGameMode.FirtGameMode)
															{
																this._uiSoundMgmt.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
															}
															break;
		
		case EUICommandSubType.ImgFontUIGo:					EffectSoundPlay(CM_SOUND.VOICE_GO);
															Display_Util.Show_FontUI("font_go");
															break;
		
		case EUICommandSubType.ImgFontUITimeout:			EffectSoundPlay(CM_SOUND.VOICE_TIMEOUT);
															Display_Util.Show_FontUI("font_timeout");
															if (BaseGame.gameMode == (int)EGameMode.FirtGameMode)
															{
																this._uiSoundMgmt.Play_Music(CM_SOUND.SFX_AUDIENCE_3RD, false);
															}
															break;
		
		case EUICommandSubType.ImgFontUIDisqualify :		EffectSoundPlay(CM_SOUND.VOICE_DISQUALIFIED);
															Display_Util.Show_FontUI("font_disqualify");
															break;
		
		case EUICommandSubType.ImgFontUISpeedLocked :		EffectSoundPlay(CM_SOUND.SFX_SPEED_LOCK);
															Display_Util.Show_FontUI("font_speedlock");
															break;
				
		// The four judgement fonts play no voice and leave the channel counter unchanged.
		case EUICommandSubType.ImgFontUIAwesome:			Display_Util.Show_FontUI("font_awesome");
															break;
											
		case EUICommandSubType.ImgFontUIPerfect:			Display_Util.Show_FontUI("font_perfect");
															break;
											
		case EUICommandSubType.ImgFontUIGood:				Display_Util.Show_FontUI("font_good");
															break;
		
		case EUICommandSubType.ImgFontUIMiss:				Display_Util.Show_FontUI("font_miss");
															break;
		
		default : 									Debug.LogError("======= Error - CommandShowUIImgFont - SubType : " + subType);				break;
		}
	}
	
	
	/// <summary>
	/// Moves the game panel to the front or back by prefab name. The parameter is not used.
	/// </summary>
	private void CommandShowUIGame(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		case EUICommandSubType.GameUIVisibleTrue:		ObjectTools.panelBringInForward("UI_Game_Prefab");														break;				
		
		case EUICommandSubType.GameUIVisibleFalse:		ObjectTools.panelDismissBack("UI_Game_Prefab");															break;
		
		default : 									Debug.LogError("======= Error - CommandShowUIGame - SubType : " + subType);				break;
		}
	}
	
	
	private void CommandShowUIWMRecordIntro(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		// Data is set before the move animation starts. The hide case only stops the animation.
		case EUICommandSubType.WMRecordIntroShow:		ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");							
														ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "start_moveAni");					break;
		
		case EUICommandSubType.WMRecordIntroHide:		ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "stop_moveAni");					break;
		
		default : 									Debug.LogError("======= Error - CommandShowUIWMRecordIntro - SubType : " + subType);		break;
		}
	}
	
	
	private void CommandShowUISetRecord(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		// Here the animation is started first and the data is set after it. The hide case calls
		// setClear rather than stopping an animation.
		case EUICommandSubType.SetRecordShow:			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "start_moveAni");
														ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setData");						break;
			
		case EUICommandSubType.SetRecordHide:			ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setClear");						break;
		
		default : 									Debug.LogError("======= Error - CommandShowUISetRecord - SubType : " + subType);			break;
		}
	}
	
	
	private void CommandShowUISetRanking(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		// Rank data is loaded before the animation, the same order as the record intro.
		case EUICommandSubType.SetRankingShow:			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");
														ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");					break;
			
		case EUICommandSubType.SetRankingHide:			ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");					break;
		
		default : 									Debug.LogError("======= Error - CommandShowUISetRanking - SubType : " + subType);			break;
		}
	}
	
	
	private void CommandShowUIRewardsPopup(int subType, float parameter) {
		switch((EUICommandSubType)subType) {
		
		// Each sub type calls one method on the rewards popup prefab by name. ShowUIQuestResult
		// also reaches this method with the two mission sub types.
		case EUICommandSubType.SetMissionSuccessReward:	ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionSuccessReward");	break;
		
		case EUICommandSubType.SetMissionFailReward:	ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionFailReward");		break;			
		
		case EUICommandSubType.SetRewardStarType:		ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");			break;	
		
		default : 									Debug.LogError("======= Error - CommandShowUIRewardsPopup - SubType : " + subType);		break;
		}
	}
	
	
	/// <summary>
	/// Ignores both arguments. The result list is always filled first. The camera path then depends
	/// on the game: Marathon is checked first. Otherwise a path is chosen only when the player is
	/// in EndState, and otherwise no camera path plays.
	/// </summary>
	private void CommandShowUIResult(int subType, float parameter) {
		ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");
		if (BaseGame.gameIndex == (int)EGameType.Marathon)
		{
			// UnityEngine.Random.Range with int arguments excludes the maximum, so n is 15, 16 or
			// 17.
			int n = UnityEngine.Random.Range(15, 18);
			iTweenCameraMgmt.GetInstance().PlayPath(n);
		}
		else if (CharManager.GetInstance().PlayerUserAsset.CharAssetState == ECharAssetState.EndState)
		{
			// With the same exclusive maximum, n here is 10 or 11.
			int n = UnityEngine.Random.Range(10, 12);
			iTweenCameraMgmt.GetInstance().PlayPath(n);
		}
	}
	
	#endregion		
	#endregion	
	
} // End of class. - JoinGameUIMgmt
