using UnityEngine;
using System;
using System.Collections;


/// <summary>
/// None is -1 so the first real guide takes value 0 and Max equals the count of guide types, usable
/// as an array length.
/// </summary>
public enum ESwimGuideType
{
	None = -1,
	SwimReady,
	SwimGo,
	SwimTurn,
	Freestyle,
	Butterfly,
	Max,
	
}

/// <summary>
/// LControl is 0 and RControl is 1, so the pair indexes two-element control arrays; Max is 2.
/// </summary>
public enum ETouchControlPos
{
	None = -1,
	LControl,
	RControl,
	Max,
}

public enum ETouchControlState
{
	None,
	Reset,
	EnableTrue,
	EnableFalse,
	ShowTurnClick,
}

public enum FOUL_RESULT{
	DISQUALIFY,		// 失格
	TIMEOUT,		// 時間切れ
}

public enum GAMESLOT_TYPE{
	ROCK,
	REGIONAL,		// リージョナル
	NATIONAL,		// ナショナル
	OLYMPIC,		// オリンピック
	GRAND_SLAM,
	TRAINING = ROCK,			// 0: locked
	GAME_EVENT1 = REGIONAL,		// + event type
}

/// <summary>
/// Members carry implicit values in declaration order; inserting one shifts every later value,
/// including any value stored or compared as an integer.
/// </summary>
public enum  GAME_STATE{
	NULL,
	GROUNDVIEW,		// 周回
	LISTVIEW,		// スタメンリスト表示
	PLAYERVIEW,		// 選手視点
	ONYOURMARK,		// On YourMark
	GETSET,			// GetSet
	GO,				// Go
	RUN,
	GOAL,
	FOUL,
	TIMEOUT,
	LOCK1,
	LOCK2,
	JUMP1,
	JUMP2,
	JUMP3,
	SETSTART,
	SETVIEW,
	SETEND,
	RESULT,
	DISQUALIFY,
	PERSON_RECORD,
	PROCESS_CHECK,
	NEW_RECORD,
	PAUSE,
	RETRY,
	RETRYWAIT,
	ABILITY_INIT,
	ABILITY_START,
	ABILITY_END,
	AWARDS_INIT,
	AWARDS_START,
	AWARDS_END,
}


/// <summary>
/// Phases are grouped in numeric blocks (100, 120, 200, 300, 350, 400, 500, 600, 700, 800, 900), so
/// a phase can be tested by range, and members added inside a block must stay below the next
/// block's start.
/// </summary>
public enum GGameState
{
	EMPTY = 0,		// 競技開始
	RESTART,
	
	/// <summary>
	/// Members after an explicit value continue counting from it: INTRODUCE_ALL_PLAYER is 101 and
	/// INTRODUCE_EVENTS is 103.
	/// </summary>
	INTRODUCE = 100,					// 選手紹介開始
	INTRODUCE_ALL_PLAYER,				// 全員と観客
	INTRODUCE_EACH_PLAYER,				// 一人ずつ
	INTRODUCE_EVENTS,					// 競技内容
	
	MISSION = 120,						// ミッション
	MISSION_DISP,						// ミッション表示
	MISSION_HIDE,						// ミッション非表示

	BEGINNING_START = 200,				// 競技開始
	
	/// <summary>
	/// ROUND is 300, so ROUND_START is 301 through ROUND_CLOSING at 309; a tenth entry here would
	/// still fit below FOUL at 350.
	/// </summary>
	ROUND = 300,						// 回開始
	ROUND_START,						// 回開始
	ROUND_START_HIDE,					// >GetSet hide
	ROUND_READY,						// Ready構え
	ROUND_GO,							// スタート開始
	ROUND_SHOT,							// 発砲射撃
	ROUND_SIGHTING,						// 視点移動
	ROUND_FIRE,							// スコア判定中
	ROUND_DISP_SCORE,					// スコア表示
	ROUND_CLOSING,

	FOUL = 350,							// フライング
	DISQUALIFY,							// 失格
	TIMEOUT,							// タイムアウト

	ROUND_RESULT = 400,					// 回結果
	ROUND_RESULT_SHOW,					// 回結果画面表示
	ROUND_RESULT_DISP_SCORE,			// 各リングに結果表示

	WORLD_RECORD = 500,					// 世界記録チェック画面表示
	/// <summary>
	/// PERSON_RECORD jumps to 550 within the 500 block, so NEW_RECORD is 551.
	/// </summary>
	PERSON_RECORD = 550,				// 自己記録チェック
	NEW_RECORD,							// 記録更新画面

	TOTAL_RESULT = 600,					// 合計結果
	TOTAL_RESULT_SHOW,					// 合計結果画面表示、得点表示
	TOTAL_RESULT_DISP_SCORE,			// >得点再生
	TOTAL_RESULT_DISP_STAT,				// >観客、きませんでした表示

	ABILITY_INIT= 700,					// 能力失格
	ABILITY_START,
	ABILITY_END,
	AWARDS_INIT = 800,					// 表彰式 初期化
	/// <summary>
	/// MAX_STATE follows PROCESSING and is 901, not a count of the states.
	/// </summary>
	PROCESSING = 900,					// 状態処理中
	MAX_STATE,

	NONE = EMPTY,						// the double trap starts from here
	SHOT_FINISH = ROUND_RESULT,			// the shots of a set are over ...
	GAME_FINISH = PROCESSING,			// ... up to the end of the result blocks
}

#region Kayak

public enum KAYAK_ANI_STATUS
{
	PAUSE,
	MAX,
};

/// <summary>
/// スクリーンを分割して、左.中央.右に分け、上下に３分するのを９分割。
/// 一時停止中の方向パッドのランク処理用データ
/// </summary>
public enum KAYAK_CAMERA_MOVE_AREA
{
	AREA_LEFT,
	AREA_CENTER,
	AREA_RIGHT,
	AREA_UP,
	AREA_DOWN,
	AREA_LEFT_UP,
	AREA_LEFT_DOWN,
	AREA_RIGHT_UP,
	AREA_RIGHT_DOWN,
	AREA_CENTER_UP,
	AREA_CENTER_DOWN,
	AREA_OTHER,
};

/// <summary>
/// 各タイミングの移動アニメのコールバックTYPE
/// </summary>
public enum KAYAK_ITWEEN_CALLBACK_TYPE
{
	TYPE_IS_SHOW_SCORE,
	TYPE_IS_HIDE_SCORE,
	TYPE_IS_SHOW_COMBO,
	TYPE_IS_HIDE_COMBO,
	TYPE_IS_MAX,
}

/// <summary>
/// 呼び出し時脳波計測応答戻り値
/// </summary>
public enum KAYAK_RET_NEXTSET
{
	// 結果処理から次セット受付に移れなかった。コンテニューなし。
	RET_IS_CONTINUE		= 	-1,		// 時間切れ

	// 結果表示から実行された場合は、その後、セット開始タイミングで脳波コンティニュー
	// 		結果が２位以下、あるいはセット２終わった時点２位なら２回戦、
	// 		結果が３回戦で３位以下、ファイナル終わった時点で３位以下なら通常コンテニュー
	RET_NEXT_IS_SET		=	0,		// 次の回アップ結果処理
	/// <summary>
	/// Only this value is positive; -1 and 0 are the other two outcomes.
	/// </summary>
	RET_END_GAME_SET	=	1,		// 最終セット完了

}

/// <summary>
/// セット定義
/// </summary>
public enum KAYAK_SET_DEFINE
{
	// 予選；１
	SET_IS_1,

	// ２回戦；２
	SET_IS_2,

	// ３回戦；３
	SET_IS_3,

	// ファイナル；４
	SET_IS_4,

	/// <summary>
	/// SET_IS_MAX is 4, the number of sets, with SET_IS_1 at 0.
	/// </summary>
	SET_IS_MAX,
}

public enum KAYAK_WIND_DIR
{
	/// <summary>
	/// NULL is 0, so the eight directions run from AWD_N at 1 to AWD_NW at 8 and AWD_MAX is 9, not
	/// 8.
	/// </summary>
	NULL,	// NULLは箱庭から付かずに最初に 追い風を付けた時
	AWD_N,
	AWD_NE,
	AWD_E,
	AWD_SE,
	AWD_S,
	AWD_SW,
	AWD_W,
	AWD_NW,
	AWD_MAX,
};

public enum K_Motion
{
	/// <summary>
	/// Explicit values keep each motion's number fixed if entries are reordered; _MAX at 21 equals
	/// the motion count.
	/// </summary>
	_EMPTY		= -1,

	_READY_1	= 0,
	_READY_2	= 1,
	_START		= 2,
	_ROW_LEFT_1	= 3,
	_ROW_LEFT_2	= 4,
	_ROW_LEFT_STAND	= 5,
	_ROW_RIGHT_1 = 6,
	_ROW_RIGHT_2 = 7,
	_ROW_RIGHT_STAND = 8,
	_LEFT_CRASH	= 9,
	_RIGHT_CRASH = 10,
	_LEFT_ER = 11,
	_RIGHT_ER = 12,
	_LOSE = 13,
	_WIN = 14,
	_IDLE_1 = 15,
	_IDLE_2 = 16,
	_IDLE_3 = 17,
	_IDLE_4 = 18,
	_IDLE_5 = 19,
	_IDLE_6 = 20,
	_MAX = 21,
	_STAY_01 = _IDLE_1,		// + 0..5
	_CHANGE_1 = _READY_1,
}


// kayakAniControl's current clip names: body and equipment.
public enum eAnimationTYPE
{
	BODY,
	EQUIP,
	MAX,
}

/// <summary>
/// 各レベルの定義
/// </summary>
public enum K_SetTime
{
	// 共通
	INIT=0,

	// ＳＴＡＲＴ合図開始不受付から
	START=1,
	
	FINISH=2,

	MAX = 3,

}


public enum KayakCameraState
{
	CAM_STATE_EMPTY = -1,

	// 開始、選手入場、向かい合い、コメント
	CAM_STATE_INTRO_PLAYERS_1,	// Intro_Action01Cam が呼ばれる

	// 開始、選手入場、向かい合い、コメント
	CAM_STATE_INTRO_PLAYERS_2,	// Intro_Action02Cam が呼ばれる

	CAM_STATE_INTRO_PLAYERS_3,	// 結果、選手に近づきながら一旦引いて

	// 開始、自分入場
	CAM_STATE_INTRO_USER,		// Intro_UserCam が呼ばれる

	// 分離レール用	シーンによろて振り分ける
	CAM_STATE_RAIL_CAM,

	// 各記録発表カット
	CAM_STATE_PERSON_RECORD,	// 自己ベスト

	/// <summary>
	/// The three record cuts stay adjacent so their values follow in order.
	/// </summary>
	CAM_STATE_RECORD_1,			// 世界記録
	CAM_STATE_RECORD_2,			// オリンピック記録
	CAM_STATE_RECORD_3,			// ナショナル記録

	CAM_STATE_WIN_OR_FAILED,	// 競技結果カット

	// 表彰インターフェイスカット
	CAM_STATE_AWARD_1,	// ０秒から１秒半くらい
	CAM_STATE_AWARD_2,	// １秒半から、２：４秒位
	CAM_STATE_AWARD_3,	// ２：４秒から、そのままカットが続く。選手カットで終わり
	CAM_STATE_AWARD_4,	// インタビュー

	//=========================================これ以下はアクションカメラ
	CAM_STATE_USER_CORNER_N,
	/// <summary>
	/// Action camera states follow the cut states; new cut states added above would shift every
	/// action camera value.
	/// </summary>
	CAM_STATE_USER_CORNER_L,
	CAM_STATE_USER_CORNER_R,
	CAM_STATE_USER_ER,
	CAM_STATE_USER_WALL_L,
	CAM_STATE_USER_WALL_R,
	CAM_STATE_USER_GATE,
	CAM_STATE_USER_NEAR_L,
	CAM_STATE_USER_NEAR_R,
	//=========================================

	MAX,
};
#endregion

#region Log
public enum LOG_EVENT  {
	NULL,
	STATE,
	SPEEDPLUS,
	SPEEDMINUS,
	SPEEDSET,
	SCORE,
}

// ログ記録用-------------------------------------------
public enum LogLevel
{
    DEBUG,
    INFO,
    WARN,
    ERROR,
}
#endregion

#region Network
public enum NET_PROCESS
{
	NULL,
	START,
	SUCCESS,
	FAIL,
	DATAERROR,
	PREVIOUS_VERSION,
	
};

public enum NET_STATE
{
	NULL,								// ステータス初期化
	AUTO_PPLOGIN,						// 端末自動ログイン
	AUTO_SERVERLOGIN,					// サーバーアカウント自動ログイン（サーバー未登録時に実行）　-> ログインと同じ処理
	AUTO_SUCCESS,
	AUTO_FAIL,
	VERSION_UPDATE,
	LOGIN,								// 通常ログイン -> 通常の基本処理
	GAMELOG_ADD,						// ゲーム記録追加
	COMPETITORS_GET,					// 競技者のユーザー一覧取得
	STORAGE_SAVE,						// アプリデータ保存
	GIFTLISTS_GET,						// プレゼント一覧を取得する
	GIFT_GET,							// プレゼントを受け取る
	COUPON_GET,							// クーポンを取得する
	WEEK_NATION_GET,					// 国別週間記録情報取得
	WEEK_CHRNATION_GET,					// 選手 x 国別週間記録情報取得
	WEEK_CHR_GET,						// 選手別週間記録情報取得
	CHINAMOBILE_LOG_ADD,				// ：：　追加情報取得
	STARCOIN_LOG_ADD,					// ：：　追加情報取得
	WEEK_HISTORY_GET,					// ：：　追加情報取得
	CHARACTER_RANK_INIT,
	CHARACTER_RANK_GET,
	CHARACTER_RANK_SET,
	GMT_TIME_GET,
	
};

public enum PG
{
	CYBERPAY = 0,
	PAYGATE,
	MOBILI,
	MOP,	// MobageOpenPlatform
	CHINAPAYMENT,	// ChinaPayment
	TSTORE,	// T Store
	GOOGLEPLAY,
	OLLEHMARKET,	// KT 国内版Market
	OZSTORE,	// OZ Store
}
#endregion

public enum PLAYER_STATE{
	/// <summary>
	/// NULL is -1, so IDLE is 0 and TOTALCOUNT equals the number of animation states.
	/// </summary>
	NULL=-1,
	
	IDLE,		// 待機
	STAY1,		// 着座
	STAY2,		// 着座
	STAY3,		// 着座
	WAIT1,
	WAIT2,
	WAIT3,
	WAIT4,
	WAIT5,
	WAIT6,
	STAY_LOOP,
	READY,		// Ready
	GETSET,		// GetSet
	GO,			// Go
	RUN0,		// ゆっくり
	RUN1,		// クロール(遅い)
	RUN2,		// スイム(普通)
	RUN3,		// スイム(速め)
	RUN4,		// スイム(速め)
	RUN5,		// スイム(最大)
	SPURT,		// スパート
	RUN_ERROR,	// スイムレーン外れたときのあがき
	JUMP_ERROR1,	// ゴール失敗
	JUMP_ERROR2,	// ゴール失敗
	JUMP1,		// ゴールジャンプ
	JUMP2,		// ゴールジャンプ
	JUMP3,		// ゴールジャンプ
	GOAL1,		// ゴール
	GOAL2,		
	GOAL3,	
	FOUL,
	
	WIN1,		// 勝ち1
	WIN2,		// 勝ち2
	WIN3,		// 勝ち3
	SOSO,		// 引分け
	LOSE1,		// 負け1
	LOSE2,		// 負け2
	LOSE3,		// 負け3

	RWD_WIN1,	// リワード表彰
	RWD_WIN2,	// リワード表彰
	RWD_WIN3,	// リワード表彰
	RWD_SOSO,	// リワード表彰
	RWD_LOSE1,	// リワード表彰
	RWD_LOSE2,	// リワード表彰
	RWD_LOSE3,	// リワード表彰

	TOTALCOUNT,

	// cm_chr's names for the same clips; its ranges and offsets run over the values above.
	WAIT_A = IDLE, WAIT_C = STAY2, MENU_A = WAIT1, MENU_F = WAIT6, TRI_C = STAY_LOOP,
	TRI_READY = READY, FINISH = GETSET, TRI_START = GO, TRI_STOP = RUN0,
	TRI_RUN_A = RUN1, TRI_RUN_B, TRI_RUN_C, TRI_RUN_D, TRI_RUN_E,
	TRI_FALSE = RUN_ERROR, TRI_WIN = WIN1, LOSE_A = LOSE1, LOSE_D = RWD_WIN1, LOSE_I = RWD_LOSE3,
	MAX = TOTALCOUNT
}



public enum POPUP_ID
{
	P_ID_PP_NULL							= 0 ,

	P_ID_PP_101	= 101		,
	P_ID_PP_102	= 102		,
	P_ID_PP_103	= 103		,
	P_ID_PP_104	= 104		,
	P_ID_PP_105	= 105		,
	P_ID_PP_210	= 210		,
	P_ID_PP_211	= 211		,
	P_ID_PP_310	= 310		,
	P_ID_PP_311	= 311		,
	P_ID_PP_410	= 410		,
	P_ID_PP_450	= 450		,
	P_ID_PP_451	= 451		,
	P_ID_PP_452	= 452		,
	P_ID_PP_453	= 453		,
	P_ID_PP_500	= 500		,
	P_ID_PP_501	= 501		,
	P_ID_PP_600	= 600		,
	P_ID_PP_601	= 601		,
	P_ID_PP_602	= 602		,
	P_ID_PP_603	= 603		,
	
	/// <summary>
	/// P_ID_MAX is 9, below every real popup id, so it is neither an upper bound nor a count of
	/// ids.
	/// </summary>
	P_ID_MAX	= 9			,
}


public enum PRESS_KEY{
	NULL,
	LEFT,
	RIGHT,
	JUMP,
	SPURT,
}

public enum PRESS_STATE{
	NULL,
	PRESS,
	MOVE,
}



#region PPM -------------------------------------------


public enum PPCommand {
	PPC_EMPTY = -1,
	PPC_INITIALIZE,
	PPC_AUTOLOGIN,
	PPC_LOGIN,
	PPC_OPENHOME,
	PPC_SAVEDATA,
	PPC_LOADDATA,
	PPC_VIRTUAL_ACCOUNTS,
	PPC_RETRIEVE_INAPP_PRODUCTS,
	PPC_RETRIEVE_VCASH_PRODUCTS,
	PPC_PAYMENT_VAPRODUCT,
	PPC_LISTPROMOTIONBANNERS,
	PPC_OPENPROMOTIONBANNER,
	/// <summary>
	/// PPC_MAX equals the command count because PPC_EMPTY is -1.
	/// </summary>
	PPC_MAX,
};



public enum PPCommandRecv {
	PPCR_EMPTY = -1,
    PPCR_AutoLogIn,
    PPCR_failedToAutoLogIn,
    PPCR_LogIn,
    PPCR_didLogOut,
    PPCR_LogOut,
    PPCR_ClosePmangPlusView,
    PPCR_didRetrieveMyProfile,
    PPCR_failedToRetrieveMyProfile,
    PPCR_pmangplusDidClosePmangPlusView,
    PPCR_didGetQuest,
    PPCR_failedToGetQuest,
    PPCR_didListQuestgroups,
    PPCR_failedToListQuestgroups,
    PPCR_didListQuests,
	PPCR_failedToListQuests,
	PPCR_didCompleteQuest,
	PPCR_failedToCompleteQuest,
	PPCR_didCompleteQuests,
	PPCR_failedToCompleteQuests,
	PPCR_didUpdateMyScore,
	PPCR_failedToUpdateMyScore,
	PPCR_didSaveValueToStorage,
	PPCR_failedToSaveValueToStorage,
	PPCR_didGetValueFromStorage,
	PPCR_failedToGetValueFromStorage,
	PPCR_listPromotionBanners,
	PPCR_didClosePromotionBanner,
	PPCR_didRetrieveAchievementInfos,
	PPCR_failedToRetrieveAchievementInfos,
	PPCR_didUpdateMyAchievement,
	PPCR_failedToUpdateMyAchievement,
	PPCR_didRetrieveVaccounts,
	PPCR_failedToRetrieveVaccounts,
	PPCR_didRetrieveInAppProducts,
	PPCR_failedToRetrieveInAppProducts,
	PPCR_didRetrieveVCashProducts,
	PPCR_failedToRetrieveVCashProducts,
	PPCR_didRetrieveVaProductCheckout,
	PPCR_failedToRetrieveVaProductCheckout,
	PPCR_didPostMessage,
	PPCR_failedToPostMessage,

	/// <summary>
	/// Received callbacks take implicit values from 0, so their order sets each value; PPCR_MAX is
	/// the count.
	/// </summary>
	PPCR_MAX
};
#endregion
#region PP
public enum PP_PROCESS
{
	NULL,
	START,
	SUCCESS,
	FAIL,
	RETRY,
	DATAERROR,
	
};
#endregion

#region PPL
public enum QuestType {
	QT_RANK = 0,
	QT_RECORD,
	QT_ERROR,
	QT_FOUL,
	QT_FAIL,
	QT_SETRECORD,
	QT_BESTRECORD,
	QT_WRBEST,

	QT_MAX
};

public enum QuestAwardType {
	QAT_STAT = 0,
	
	QAT_MAX
};

// Goal of a mission or trophy row: 0 not reached, 1 reached.
public enum QUEST_GOAL {
	NO = 0,
	FIRST,
};

public enum State {
	PPQ_EMPTY = -1,
	PPQ_GET_LISTQUESTS = 0,
	PPQ_GET_QUEST,
	PPQ_GET_QUEST_ALL,
	PPQ_UPDATE_LIST,
	PPQ_COMPLETE,
};

#endregion


public enum TARGET_TYPE {
	TARGET_IN = 0,
	TARGET_TEN,
	TARGET_LEFT,
	TARGET_RIGHT,
	TARGET_OUTSIDE_LEFT,
	TARGET_OUTSIDE_RIGHT
	, MAX
};


public enum TEMP_TYPE
{
	SECURITY = 0,
	FIRST_CHRITEM,
	FIRST_RANK,
	CHARGED_COMPENSATE,
};

public enum Storage_Type
{
	APP = 0,
	MEMBER,
};

public enum TOASTBANNER_DISPLAY_STATE
{
	SHOW,
	POSTPONE
}

#region "タイトル画面 タブ・ScrollView下部elements格納パネル"

/// <summary>
/// タイトル画面 タブ・Panel
/// </summary>
public enum TP_TAP {
	TPT_NOVICE,
	TPT_CHAMPION,
	TPT_REGIONAL,		//リージョナル
	TPT_NATIONAL,		//ナショナル
	TPT_OLYMPIC,		//オリンピック
	TPT_GRANDSLAM,		//グランドスラム
	TPT_CHARACTER,		//選手別記録
	TPT_LEVEL,			//レベル別記録
	TPT_STAR,			//ゲットスター
	TPT_400,			//４００m
	TPT_500,			//５００m
	TPT_650,			//６５０m
	TPT_1000,			//１０００m
	TPT_BRONZE,			//銅メダル
	TPT_SILVER,			//銀メダル
	TPT_GOLD,			//金メダル
	TPT_MAX,

};

/// <summary>
/// タイトル画面 タブ・ScrollView下部elements格納ビューのPanelタブ
/// </summary>
public enum TP_SV_TAP{
	TPST_TROPHY   , 
	TPST_CHARACTER,	//選手別記録
	/// <summary>
	/// Some members here share names with TP_TAP members but hold different values: TPT_LEVEL is 2
	/// here and 7 there.
	/// </summary>
	TPT_LEVEL,		//レベル別記録
	TPT_STAR,		//ゲットスター
	TPST_AWARD    ,
	TPST_BRONZE   ,	//銅メダル
	TPT_SILVER    ,	//銀メダル
	TPT_GOLD      ,	//金メダル
	TPST_MAX      ,
};

#endregion

public enum TOPPANEL_TYPE
{
	NULL,
	
	STAR,		// Get Star
	STAMINA,	// Stamin容量分
};

/// <summary>
/// GuiCamera reuses GameCamTypeMax's value 1, so the main camera is the only game camera and
/// CameraTypeMax is 2.
/// </summary>
public enum Triple_CamType{
	MainCamera=0,
	GameCamTypeMax,
	GuiCamera=GameCamTypeMax,
	CameraTypeMax,
};

// Camera indexes of Triple_CameraMgmt, as Triple_CamType.
public enum CAMERA_INDEX{
	GUI_CAM = (int)Triple_CamType.GuiCamera,
	CAM_MAX = (int)Triple_CamType.CameraTypeMax,
};

public enum GAME_CAMERA_INDEX{
	CAM_MAX = (int)Triple_CamType.GameCamTypeMax,
};

/// <summary>
/// Camera paths Triple_CameraMgmt chains; BRINGIN has two more variants after it and the
/// REWARD paths follow rank order.
/// </summary>
public enum Triple_cam_index{
	LOGO = 0,
	TITLE,
	lOOP_TITLE,
	SET_START,
	BRINGIN,
	FLOW_RESULT = BRINGIN + 3,
	FLOW_ALL_RESULT,
	SET_ASCENT,
	GAMEOVER,
	GAME_RESULT,
	FINAL_STAGE,
	RANKING,
	REWARD_1ST,
	REWARD_2ND,
	REWARD_3RD,
};

public enum Triple_PathType{
	Intro01Path=0,		//	スイムのゲームレベル、また合図が遅い
	Intro02Path,		// 	カット助走２、異なるイントロか、合図の際ゲームレベルが速い
	Intro03Path,		// 	最後に到着するカット
	IntroUserPath,		// 	ユーザーがカットインから向かうまで
	ReadyPath,			//	フライング後からはじめのReady
	Run_01Path,			//	スタートしてからのパス
	Jump_01Path,		// 	ターン時のパス
	Endgame_userForcus01Path,	// 	ゲーム終了画面からの群衆ビューもっとも離れた距離 //１位
	Endgame_userForcus02Path,	// 	２位時ゲーム終了画面からの群衆ビュー遠いほうから２番目	// ２位
	Endgame_userForcus03Path,	// 	３位時ゲーム終了画面からの群衆ビューまんなか	// ３位
	EndGame_result01Path,
	EndGame_result02Path,
	EndGame_result03Path,
	Foul_01Path,
	Foul_02Path,
	Screen01Path,
	Screen02Path,
	Screen03Path,
	Awarding01Path,
	Awarding02Path,
	Awarding03Path,
	Awarding04Path,
	EndGame_personalPath,
	DisqualifyPath,				// 失格時
	MaxCamPathType
};

public enum Type{
	POLE = 0,
	SUCC_AREA,
	WALL_L,
	WALL_R,
	SKIP_AREA,
	GATE_LT_01,
	GATE_LT_02,
	GATE_RT_01,
	GATE_RT_02,
	MAX
};

public enum UMPIRE_TYPE
{
	STAND = 0,
	SET,
	WHITE_UP,
	RED_UP
};


public enum arcUserLayer {
	/// <summary>
	/// Values 20 to 22 mirror kayakUserLayer; both name the same layer numbers.
	/// </summary>
	ARCRAP_LAYER_CAMERA_GUI = 20,
	ARCRAP_LAYER_CAMERA_PLAYER = 21,
	ARCRAP_LAYER_CAMERA_MAIN   = 22,
	ARCRAP_MAX,
	
}

public enum kayakUserLayer {
	KAYAKRAP_LAYER_CAMERA_GUI = 20,
	KAYAKRAP_LAYER_CAMERA_PLAYER = 21,
	KAYAKRAP_LAYER_CAMERA_MAIN   = 22,
	KAYAKRAP_MAX,
	
}

public enum eAvatarAngle{
	/// <summary>
	/// Values run symmetrically from -4 to 4 around CENTER, so negating a value mirrors the angle.
	/// </summary>
	LEFT_ROLL = -4,
	LEFT_3 = -3,
	LEFT_2 = -2,
	LEFT_1 = -1,
	CENTER = 0,
	RIGHT_1 = 1,
	RIGHT_2 = 2,
	RIGHT_3 = 3,
	RIGHT_ROLL = 4,
};


public enum EUICommandSubType {
	None = 0,
	ImgFontUIOnyourmark,
	ImgFontUIGetset,
	ImgFontUIReady,
	ImgFontUISetReady,
	ImgFontUIFoul,
	ImgFontUIGo,
	ImgFontUITimeout,
	ImgFontUIDisqualify,
	ImgFontUISpeedLocked,
	ImgFontUIAwesome,
	ImgFontUIPerfect,
	ImgFontUIGood,
	ImgFontUIMiss,
	GameUIVisibleTrue,
	GameUIVisibleFalse,
	WMRecordIntroShow,
	WMRecordIntroHide,
	SetRecordShow,
	SetRecordHide,
	SetRankingShow,
	SetRankingHide,
	SetMissionSuccessReward,
	SetMissionFailReward,
	SetRewardStarType
}

public enum PAY_TYPE
{
	STAR,			// 星消費
	STAMINA,		// スタミナ消費
	MONEY,			// お金
	ITEM,
	/// <summary>
	/// MONEY_USD is set to 3, the same value as ITEM, so PAY_TYPE.ITEM == PAY_TYPE.MONEY_USD and a
	/// switch cannot hold both cases.
	/// </summary>
	MONEY_USD = 3,	// USドル
	MONEY_CHY = 4,	// 人民元
	MONEY_KRW = 5,	// KRW
}

/// <summary>
/// Pairs a quest state with a flag for whether that state's request is in flight.
/// </summary>
public struct QState
{
    public State state_;
    public bool isRequest;
}
/// <summary>
/// REWORD_TYPE and REWARD_TYPE both define STAR as 0, but their second members differ.
/// </summary>
public enum REWORD_TYPE {
	STAR,
	END
};
public enum REWARD_TYPE {
	STAR = 0,
	ITEM1
};
#region Tapjoy
public enum TapjoyBannerAdSize
{
	//! Banner ad size @b 320x50 (iPhone)
	TJC_AD_BANNERSIZE_320X50 = 0,

	//! Banner ad size @b 640x100 (tablets)
	TJC_AD_BANNERSIZE_640X100 = 1,

	//! Banner ad size @b 768x90 (tablets)
	TJC_AD_BANNERSIZE_768X90 = 2,
};

/// <summary>
/// Each attribute is a type and value pair of strings.
/// </summary>
public struct TapjoyVirtualGoodAttribute {
	public string type;
	public string value;
}

public struct TapjoyVirtualGood {
	public string name;
	public string type;
	public string storeItemID;
	public string description;
	public int price;
	public string dataURL;
	public string imageURL;
	public int owned;
	public string thumbURL;
	public string productID;
	/// <summary>
	/// ArrayList is untyped, so element types are checked only at runtime.
	/// </summary>
	public ArrayList attributes;
}
#endregion
#region TOP画面 ガイド説明画面
public enum TYPE_MEDAL
{
	GOLD,
	SILVER,
	BRONZE,
	MAX,
};

public enum TYPE_RECORD
{
	WORLD,
	OLYMPIC,
	MY,
	TOTAL
};

#endregion

public enum TYPE_NEWRECORD
{
	NULL = -1,
	LINE1,
	LINE2,
	LINE3,
	LINE4,
	LINE5
};

public enum eFlowSpeed {
	FS_A,
	FS_B,
	FS_C,
	FS_D,
	FS_E,
	FS_F,
	FS_MAX
};

public enum eOrientationMode {
	NODE, TANGENT
}

public enum eEndPointsMode {
	AUTO, AUTOCLOSED, EXPLICIT
}

public enum eWrapMode {
	ONCE, LOOP
}

public enum SearchField {
	ALL,
	EMAIL,
	NICKNAME,
}

public enum STARDIUM_STAND {
	NULL,
	SMALL,
	LARGE
}
