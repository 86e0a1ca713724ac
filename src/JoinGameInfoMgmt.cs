/*
 * Sets up the entry data for one match. The static game index is turned into a sport mode, and the
 * shared BaseGame player arrays are filled for five lines. Each line's player is created and
 * linked to the CharManager instance, so that manager must already exist and be initialized before
 * Connect is called. It also holds the per-line log data indexes shared with the camera and the
 * assets.
 */
using UnityEngine;

public class JoinGameInfoMgmt
{
	protected EN_GAMETYPE	_enGametype;
	protected EGameSportMode _gameSportMode;
	protected int[]			_logDataIndexs;

	protected static JoinGameInfoMgmt _jGInfoMgmtInstance = null;

	protected JoinGameInfoMgmt () {
	}

	//
	//	Static

	public static JoinGameInfoMgmt GetInstance () {
		// Created on first access. ReleaseInstance drops it, and the next call creates a fresh
		// one.
		if (_jGInfoMgmtInstance == null) {
			_jGInfoMgmtInstance = new JoinGameInfoMgmt ();
		}
		return _jGInfoMgmtInstance;
	}

	public static void ReleaseInstance () {
		if (_jGInfoMgmtInstance != null) {
			_jGInfoMgmtInstance.Disconnect ();
		}
		_jGInfoMgmtInstance = null;
	}

	//
	//	Public Prop

	public EGameSportMode	GameSportMode			{ get { return _gameSportMode; } }

	//
	//	Public

	public bool Connect (EN_GAMETYPE enGametype) {
		_enGametype = enGametype;

		// Only game indexes 3, 4 and 5 are accepted. Any other index logs an error and returns
		// before any shared game data is cleared.
		if (!AnalyseGameIndex (BaseGame.gameIndex)) {
			Debug.LogError ("======= Error - JoinGameInfo Connect (gameIndex) : " + BaseGame.gameIndex);
			return false;
		}

		BaseGame.clearGameData ();

		//	GameEntry 정보
		JoinGameUIMgmt.GetInstance ().Connect ();

		//	Player Object 정보
		BaseGame.playerMaxCout = 5;

		// Integer Random.Range excludes the top value, so the user gets a line from 0 to 4.
		BaseGame.myLineNumber = Random.Range (0, BaseGame.playerMaxCout);
		BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
		BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];

		// Lines are created and linked in order 0 to 4, and that order sets the CharManager list
		// order.
		for (int i = 0; i < BaseGame.playerMaxCout; i++) {
			BaseGame.humanObj[i] = new playerObject ();
			BaseGame.baseValues[i] = new BaseValues ();
			CreateBaseGamePlayer (BaseGame.humanObj[i], BaseGame.baseValues[i], i, _enGametype);
		}
		return true;
	}

	protected void Disconnect () {
		_gameSportMode = EGameSportMode.None;

		// Empties the shared player arrays but leaves their length and playerMaxCout as they are.
		for (int i = 0; i < BaseGame.playerMaxCout; i++) {
			BaseGame.humanObj[i] = null;
			BaseGame.baseValues[i] = null;
		}
		BaseGame.clearGameData ();
		_logDataIndexs = null;
	}

	public void LogDataIndexExtract () {		//	Camera 와 Asset에서 공유해하는 Line 별 Log Data Index
		if (_logDataIndexs != null) {
			_logDataIndexs = null;
		}
		// Replaces the whole index table. GetLogDataIndex reads it by player line, so this has to
		// run first.
		_logDataIndexs = Util.Select_LogData ();
	}

	public int GetLogDataIndex (int playerLine) {
		if (_logDataIndexs == null) {
			Debug.LogError ("======= Error - JoinGameInfo [ log Data Index NULL ]");
		}
		return _logDataIndexs[playerLine];
	}

	//
	//	private

	private bool AnalyseGameIndex (int gameIndex) {
		switch (gameIndex) {
		case 3:		//	폴점프
			_gameSportMode = EGameSportMode.Polejump;
			break;
		case 4:		//	수영 자유형
			_gameSportMode = EGameSportMode.SwimFreestyle;
			break;
		case 5:		//	수영 접영
			_gameSportMode = EGameSportMode.SwimButterfly;
			break;
		default:
			return false;
		}
		return true;
	}

	private void CreateBaseGamePlayer (playerObject playerObj, BaseValues playerRecord, int playerLine, EN_GAMETYPE gameObjMode) {
		//	User Player
		bool isUserPlayer = false;
		if (BaseGame.myLineNumber == playerLine) {
			isUserPlayer = true;
			playerObj.create (Util.Get_SlotName (BaseGame.slotIndex), false, gameObjMode);
		} else {
			if (BaseGame.gameMode == 1) {		//	네트워크
				int idx = playerLine;
				if (playerLine > BaseGame.myLineNumber) {
					idx -= 1;
				}
				string checkData = Data_NetWork.instance.ChrData[idx];
				// Slot data that is null, empty or shorter than 20 characters falls back to a
				// training player for that line.
				if (checkData == null || checkData.Equals (string.Empty) || checkData.Length < 20) {
					playerObj.create (Util.Get_TrainingName (playerLine), true, gameObjMode);
				} else {
					playerObj.create (idx.ToString (), false, gameObjMode);
				}
			} else {		//	NPC
				playerObj.create (Util.Get_TrainingName (playerLine), true, gameObjMode);
			}
		}
		
		CharManager.GetInstance ().LinkPlayerObject (playerObj, playerRecord, playerLine, isUserPlayer);
	}

	//
	//	확장

	public int GetGameEntryPlayer () {
		return BaseGame.playerMaxCout;
	}
}
