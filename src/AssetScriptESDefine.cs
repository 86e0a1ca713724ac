using UnityEngine;

//-------------------------------------------------------------------
// ChaAssetCtrl 에서 쓰는 Enum정의
//-------------------------------------------------------------------

// 캐릭터 명령어
public enum ECharAssetCommand
{
	//-------------------------------------------------------------------
	// Mecanim
	AutoPlayAnimEnable	= 1,
	/// <summary>
	/// Follows AutoPlayAnimEnable = 1, so this is 2 and no command has the value 0.
	/// </summary>
	PlayAnimation,
	PlayAnimCrossFade,
}

// 캐릭터 상태
public enum ECharAssetState
{
	None = 0,
	IdleState,
	FoulState,
	PlayState,
	EndState,
	/// <summary>
	/// Count of states; new states go above it.
	/// </summary>
	MaxState,
}
 
//-------------------------------------------------------------------
// BaseGame 에서 쓰는 Enum정의
//-------------------------------------------------------------------

// 스포츠 종류
public enum EGameSportMode
{
	None = 0,

	SwimFreestyle,
	SwimButterfly,
	Polejump,

	/// <summary>
	/// Count of sport modes, counting None at 0.
	/// </summary>
	SportModeMax,
}

// 클릭 타이밍
public enum EClickTiming
{
	None = 0,

	Awesome,
	Good,
	Miss,

	MaxClickTiming
}

// 폴짐프 뜀 타입
public enum EPolejumpType
{
	/// <summary>
	/// None is -1 so that Run starts at 0 and the real jump types can index arrays directly.
	/// </summary>
	None = -1,

	Run = 0,
	Tap,
	Release,

	Max,
}

// Ready 애니메이션 클립 인덱스
public enum EAnimReadyClipIndex
{
	/// <summary>
	/// The values are clip indexes into the ready animation list, so their order must match that
	/// list.
	/// </summary>
	ClipOnyourmark = 0,
	ClipGetset,
}

// 애니메이션 그룹
public enum EAnimGroupType
{
	None = 0,

	Idle,
	Ready,

	AwardFirst,
	AwardOther,

	SwimStart,
	UnderSwim,
	FreeSwim,
	ButterSwim,

	SwimLazy,
	SwimTurn,
	SwimGoal,

	SwimWin,
	SwimLose,

	SwimAwardFirst,
	SwimAwardOther,
	 
	PolejumpRunIdle,
	PolejumpRun,

	PolejumpPushSucceed,
	PolejumpPushFastMiss,
	PolejumpPushLateMiss,
	PolejumpPushMissIdle,

	PolejumpReleaseFastMiss1, 
	PolejumpReleaseFastMiss2,
	PolejumpReleaseLateMiss,

	PolejumpLose,
}

// 재생방식
public enum EAnimClipPlayMode
{
	Order = 0,
	Random,
	Turn,

	// Other names of Order: the clips play once, in order, and the end event goes to the asset.
	Sequence = Order,
	WrapOnce = Order,
	PlayMode_Normal = Order,
}


//-------------------------------------------------------------------
// SceneMain 에서 쓰는 Enum정의
//-------------------------------------------------------------------

// Main Command 타입
public enum EMainCommandGroup
{
	None = 0,

	MainProcess,
	Request_PP,
	Request_NET,

	/// <summary>
	/// Count of command groups, counting None.
	/// </summary>
	Max,
	Count = Max,
}

// Main 프로세스 타입
public enum EMainProcessType
{
	None = 0,

	ShopItemInstallUI,
	ShopUIOpen,

	LockerUIOpen,
	Max,
	Count = Max,
}

// Main 프로세스 결과
public enum EMainProcessResultType
{
	None = 0,

	Success,
	Failed,
}

// 결제 통화 종류
public enum ECurrencyType
{
	None = 0,

	WWW,
	USD,
	CHY,
	KRW,
}

// 착용 아이템 장착 구분
public enum EMemberWearItemEquipType
{
	None = 0,

	MyEquip,
	OtherEquip,
}

// 아이템 종류
public enum ENWItemType
{
	None = 0,

	VCashItem,
	StaminaItem,
	CharacterItem,
	WearItem,
	ConsumeItem,
	StatItem,
	GameOpenItem,

	Max,
}

// 착용 아이템 부위
public enum ENWItemWearType
{
	None = 0,

	HAIR,
	MAKE_UP,
	FACE,
	CAP,
	GOGGLE,
	TOP,
	BOTTOM,
	SHOES,
	POLE,
	GUN,
	ARROW,
	CANOE,
	OAR,

	Max,
	NONE = None,
}

// Character slots, each with its wear items
public enum ENWItemSlotLimit
{
	Acc_Slot_Count = 3,
}

// A basic wear item counts once for each slot
public enum ENWItemWearCntType
{
	Equip_Max = (int)ENWItemSlotLimit.Acc_Slot_Count,
}

//-------------------------------------------------------------------
// Scene 에서 쓰는 공통 Enum정의
//-------------------------------------------------------------------

// 애니메이션 재생상태
public enum EAnimPlayState
{
	None = 0,

	PlayIdle,
	Play,
	PlayEnd,

	EndBreak,
}

// 방향타입
public enum EDirectionType
{
	None = 0,

	Forward,
	Back,
	Up,
	Down,
	Left,
	Right,
}

// 카메라 타입
public enum EPjumpCamType
{
	MainCamera = 0,
	PlayCamera,
	GameCamTypeMax,

	/// <summary>
	/// GuiCamera equals GameCamTypeMax (2), so game cameras are 0 and 1 and the GUI camera is 2.
	/// </summary>
	GuiCamera = GameCamTypeMax,
	CameraTypeMax,
}

// 폴짐프 카메라 뷰 타입
public enum EPjumpCamPathType
{
	IntroPath01,
	IntroPath02,
	IntroPath03,
	IntroUserPath,

	ReadyPath,				// 통합 카메라 패스 그룹

	RunPath,				// 통합 카메라 패스 그룹

	EndUserPath,

	JumpSucceedPath01,
	JumpSucceedPath02,
	PushMissPathFast,
	PushMissPathLate,
	ReleaseMissPathFast1,
	ReleaseMissPathFast2,
	ReleaseMissPathLate,

	EndPersonRecord,

	/// <summary>
	/// EndResultPathBegin and EndGameResult01 share a value so the result paths can be walked from
	/// Begin up to, but not including, EndResultPathMax.
	/// </summary>
	EndResultPathBegin,
	EndGameResult01 = EndResultPathBegin,
	EndGameResult02,
	EndGameResult03,
	EndResultPathMax,

	/// <summary>
	/// Awarding01 reuses EndResultPathMax, so the awarding paths follow the result paths with no
	/// gap.
	/// </summary>
	Awarding01 = EndResultPathMax,
	Awarding02,
	Awarding03,
	Awarding04,

	MaxCamPathType,
}

// Pole vault cameras, as EPjumpCamType
public enum EGameCamera
{
	GAME_MAX = (int)EPjumpCamType.GameCamTypeMax,
	GUI = (int)EPjumpCamType.GuiCamera,
	MAX_PJUMP = (int)EPjumpCamType.CameraTypeMax,
}

/// <summary>
/// Paths PjumpCameraMgmt chains, in EPjumpCamPathType numbering: the three audience shots are the
/// result paths, the award shots the awarding paths; the end of the set's ready shot starts the
/// run (PlayPath(4) in SetReadyState), whose run shot follows the runner; the other chains lie past
/// MaxCamPathType.
/// </summary>
public enum EGameCamIndex
{
	GAME_READY_CONTAINER_END = (int)EPjumpCamPathType.ReadyPath,
	GAME_READY_POLE = (int)EPjumpCamPathType.RunPath,
	PLAY_STANDUP_SUCCESS_START = (int)EPjumpCamPathType.JumpSucceedPath01,
	PLAY_STANDUP_SUCCESS_PRO = (int)EPjumpCamPathType.JumpSucceedPath02,
	PLAY_EFFECT_AUDIENCE_NORMAL = (int)EPjumpCamPathType.EndGameResult01,
	PLAY_EFFECT_AUDIENCE_SUPER,
	PLAY_EFFECT_AUDIENCE_PRO,
	PLAY_USER_AWARD_BASIC = (int)EPjumpCamPathType.Awarding01,
	PLAY_USER_AWARD_HOT,
	PLAY_USER_AWARD_ENERGY,
	PLAY_USER_AWARD_SUPER,
	GAME_START = (int)EPjumpCamPathType.MaxCamPathType,
	GAME_LIFT_FLY,
	GAME_READY_CONTAINER,
	PLAY_POLE_JUMP_READY,
	PLAY_POLE_JUMP_NORMAL,
	PLAY_STANDUP_SUCCESS_SPECIAL_FIRST,
	PLAY_STANDUP_SUCCESS_SPECIAL_SECOND,
	PLAY_STANDUP_SUCCESS_SPECIAL_THIRD,
}

// The user's place (0 = first): first plays the SUPER award shot, second HOT, third ENERGY
public enum EPoleRecordRank
{
	GRADE_ENERGY = 0,
	GRADE_HOT,
	GRADE_BASIC,
}

public enum CameraPathCount
{
	RankAward = (int)EPjumpCamPathType.EndPersonRecord,
}

// Main states of SceneStateChange (the parameter is the sub state)
public enum EPolejumpStage
{
	MOTION_POLETING = (int)ESceneState.PlayState,
}

public enum EPjumpSceneState
{
	AwardMessage = (int)ESceneState.SetEndState,
}

// Pole vault guides (0 is the one shown at the start)
public enum EGuideState
{
	JumpPush = 1,
	JumpFastMiss,
}

// Events on the PolejumpPushSucceed clip carry its group (CharAsset.IsValidAnimationEvent)
public enum EAnimEventIntParameter
{
	PolejumpRelease = (int)EAnimGroupType.PolejumpPushSucceed,
}

// ShowUIImgFont judgement fonts
public enum PjumpUIStageObject
{
	JumpPushPerfect = (int)EUICommandSubType.ImgFontUIAwesome,
	JumpPushGreat = (int)EUICommandSubType.ImgFontUIPerfect,
	JumpPushGood = (int)EUICommandSubType.ImgFontUIGood,
}

public enum EToggleBtnState
{
	TOGGLE_OFF = 0,
	TOGGLE_ON,
}

// 수영 카메라 뷰 타입
public enum ESwimCamPathType
{
	IntroPath01,
	IntroPath02,
	IntroPath03,
	IntroUserPath,

	ReadyPath,

	/// <summary>
	/// FoulPathBegin and FoulPath01 share one value; FoulPathMax is one past FoulPath02.
	/// </summary>
	FoulPathBegin,
	FoulPath01 = FoulPathBegin,
	FoulPath02,
	FoulPathMax,

	/// <summary>
	/// TurnPath reuses FoulPathMax, so the foul range ends where the turn path starts.
	/// </summary>
	TurnPath = FoulPathMax,

	EndGameWaitPath,

	EndPersonRecord,

	EndResultPathBegin,
	EndGameResult01 = EndResultPathBegin,
	EndGameResult02,
	EndResultPathMax,

	/// <summary>
	/// Awarding01 reuses EndResultPathMax, so awarding follows the two result paths with no gap.
	/// </summary>
	Awarding01 = EndResultPathMax,
	Awarding02,
	Awarding03,
	Awarding04,

	MaxCamPathType,
}

// Swimming: the ShowUIImgFont, ShowUIGuide and character command numbers
public enum ESceneImgFontType
{
	Normal = (int)EUICommandSubType.ImgFontUISpeedLocked,
}

public enum ESceneStateGuideType
{
	StartPush = (int)ESwimGuideType.SwimTurn,
}

// Animation group of PlayAnimCrossFade (the parameter is the clip)
public enum EReadyAnimation
{
	FootLessBounce = (int)EAnimGroupType.Ready,
}

// 수영 카메라 타입
public enum ESwimCamType
{
	IntroCamera = 0,
	PlayCamera,
	GameCamTypeMax,

	/// <summary>
	/// GuiCamera equals GameCamTypeMax (2), right after the two game cameras.
	/// </summary>
	GuiCamera = GameCamTypeMax,
	CameraTypeMax,
}

// 아이템 패널 타입
public enum EItemPanelType
{
	/// <summary>
	/// None is -1 so that VCash starts at 0.
	/// </summary>
	None = -1,

	VCash = 0,
	Stamina,
	Character,
	Hot,

	/// <summary>
	/// Begin_Game_group and Athletics share one value; the per-sport panels run from here up to,
	/// but not including, Max_Game_group.
	/// </summary>
	Begin_Game_group,
	Athletics = Begin_Game_group,
	Swimming,
	Shooting,
	Canoe,
	Archery,
	Max_Game_group,
	
	/// <summary>
	/// Hair reuses Max_Game_group, so the non-game panels follow the sport group with no gap.
	/// </summary>
	Hair = Max_Game_group,
	Makeup,
	Special,

	MaxType,
	Max = MaxType,
	ITEMPANEL_ARENA_MAN = Begin_Game_group,
	ITEMPANEL_COUNT = Max_Game_group,
}

// 터치 UI 타이밍 타입
public enum EJumpTouchUITiming
{
	None = 0,

	TouchUISucceed,
	TouchUIFastMiss1,
	TouchUIFastMiss2,
	TouchUILateMiss,
	Init = None,
}

// 터치 UI 타입
public enum EJumpTouchUIwaitType
{
	None = 0,

	Hide,

	JumpPush,
	JumpRelease,
}


// 로그 이벤트 타입
public enum ELogSystemEvent
{
	None = 0,

	PlayStartSpeedForce,
	AccrueSpeedForceUp,
	CharSpeedForceUp,
	CharSpeedForceDown,
	CharSpeedForceImmed,
	Score,

	MaxLogSystemEvent,

}

// 폴짐프 로그 이벤트
public enum ELogSystemPjumpEvent
{
	/// <summary>
	/// Starts where ELogSystemEvent ends, so the pole jump events take values after the common log
	/// events and the two sets never overlap; adding a common event moves these values.
	/// </summary>
	CharPolejumpPush = (int)ELogSystemEvent.MaxLogSystemEvent,
	CharPolejumpRelease,
}

// Log event of a pole vault set score
public enum EControlEvent
{
	SetUpScore = (int)ELogSystemEvent.Score,
}

// 네트워킹 예외처리를 위한 디버그용 결과설정 종류
public enum EDebugJumpResultType
{
	None = 0,

	PushMissFast,
	PushMissLate,

	ReleaseMissFast1,
	ReleaseMissFast2,
	ReleaseMissLate,

	JumpSucceedBegin,
	JumpSucceedPeak,
	JumpSucceedEnd,

	JumpSucceedOrgAni
}

// Pole vault link objects, as ELinkPjumpStageObj
public enum SceneStageObject
{
	ProceController = (int)ELinkPjumpStageObj.MattressObj,
	JumpPushUIAn = (int)ELinkPjumpStageObj.JumpAnalyze,
	JumpPushUIBox = (int)ELinkPjumpStageObj.JumpPushLine,
	JumpReleaseUIBox = (int)ELinkPjumpStageObj.JumpReleaseLine,
}

// 링크되는 스탭지 오브젝트
public enum ELinkPjumpStageObj
{
	StartPos = 0,

	DecorationCamBig,
	DecorationCamSmall,

	JumpBar,
	EffectJumpPushLine,

	JumpAnalyze,

	JumpPushLine,
	JumpReleaseLine,

	JumpCameraPos,

	MattressBox,
	MattressObj,

	LinkObjMax,
}

// 스위밍에 링크되는 게임 스탭지 오브젝트
public enum ELinkSwimStageObj
{
	BeginPlace = 0,
	UserLine,
	RailCam,
	
	LinkObjMax,
}

// 스위밍 슬로우모션 이펙트 타입 정보
public enum ESMEffectType
{
	/// <summary>
	/// None is -1 so that Win starts at 0 and the real effect types can be used as indexes.
	/// </summary>
	None = -1,

	Win,
	Lazy,
	Enter,
	Turn,
	Goal,
	Freestyle,
	Butterfly,

	Max,
	Start = Enter,
	Winner = Win,
	end = Max,
}

//-------------------------------------------------------------------
// Scene 에서 UI 커멘드 에서 쓰는 Enum정의
//-------------------------------------------------------------------

// ShowUIWMRecordIntro sub type: CommonTypeCount shows the board, + 1 hides it
public enum ENWGameType
{
	CommonTypeCount = (int)EUICommandSubType.WMRecordIntroShow,
}

// 씬에서 쓰는 UI 이벤트 명령어 리스트
public enum ESceneCommand
{
	None = 0,
	ShowUIImgFont,
	ShowUIPlayerList,
	ShowUIPlayer,
	ShowUIGame,
	ShowUIWMRecordIntro,
	ShowUISetRecord,
	ShowUISetRanking,
	ShowUIPersonRecord,
	ShowUIRewardsPopup,
	ShowUIResult,
	ShowUIPlayerAbility,
	ShowUIQuestResult,
	ShowUIGuide,
	ShowUIControl,

	SceneChangeSportMenu,
	RestartPlay,
	SceneStateChange,
}


//--------------------------------------------------------------------
// 공통 enum
//--------------------------------------------------------------------
// 모드 종류
public enum ESceneGameMode
{
	Training = 0,
	Olympic,
}

// 스테이지 상태
public enum ESceneState
{
	None = 0,
	PauseState,
	IntroState,
	ReadyState,
	SetReadyState,
	FoulState,
	TimeOutState,
	DisqualifyState,
	PlayState,
	SetEndState,
	EndGameState,
	AwardState,
}

// 서브 스테이지 상태 (메인상태가 전환되지 않더라도 설정가능)
public enum ESceneSubState
{
	None = 0,
	IntroSubGeneral,
	IntroSubUser,
	ReadySubOnyourmark,
	ReadySubGetset,
	PlaySubStart,
	PlaySubGame,
	SetEndSubWaiting,
	SetEndSubFinish,
	EndGameSubWaiting,
	EndGameSubFinish,
	ReadySubEnd,

	// The swimming scene's names for the sub states above
	Intro = IntroSubGeneral,
	Video = IntroSubUser,
	CountBegin = ReadySubOnyourmark,
	ReadySubStart = ReadySubOnyourmark,
	CountGo = ReadySubGetset,
	GoldSprintStartLead = PlaySubStart,
	GoldSprintStartMove = PlaySubGame,
	GameEndAnim = EndGameSubWaiting,
	EndSubRanking = EndGameSubFinish,
}

//--------------------------------------------------------------------
// 모든씬 사운드타입 열거
//--------------------------------------------------------------------
public enum ESoundType
{
	/// <summary>
	/// None is -1 so that sfx_foul starts at 0 and MaxSoundType is the count of real sounds.
	/// </summary>
	None = -1,
	sfx_foul,
	sfx_onyourmarks,
	sfx_ready,
	sfx_go,
	sfx_set1,
	sfx_set2,
	sfx_set3,

	MaxSoundType,
}
