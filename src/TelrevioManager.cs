using UnityEngine;

/// <summary>
/// Holds the mission, trophy and NG-word tables. The Unity-style callbacks here are never invoked
/// by the engine, since this class is not a MonoBehaviour.
/// </summary>
public class TelrevioManager {
	public static bool m_awake = false;
	
	public static PelveTor.CNMB_MISSION _dbMission;
	public static PelveTor.CNMB_TROPHY _dbTrophy;
	public static PelveTor.CNMB_NGWORD _dbNgWord;

	static TelrevioManager s_Instance = null;
	public static QuestChecker _questChecker;


	/// <summary>
	/// TelrevioManager 인스턴스 생성 함수
	/// </summary>
	/// <returns></returns>
	public static TelrevioManager instance() {
		if (s_Instance == null) {
			s_Instance = new TelrevioManager();
			s_Instance.Init();
		}
		
		return s_Instance;
	}

	
	void OnApplicationQuit(){
		s_Instance = null;
	}

	public void Init(){
		
		//Data 초기화
		OpenData();
		//퀘스트 체커 인스턴스 생성
		if(_questChecker == null){
			_questChecker = new QuestChecker();
		}
	}
	public void OnDestroy(){
		s_Instance = null;
	}
	/// <summary>
	/// 처음 한 번만 인스턴스를 생성한다.
	/// </summary>
	private void Awake() {
		if(m_awake)	return;
		m_awake = true;
		instance();
	}
	/// <summary>
	/// 커다란 넘어프 열어서 telrevio 데이터 받는다.
	/// </summary>
	public static void OpenData() {
		_dbTrophy = new PelveTor.CNMB_TROPHY();
		_dbMission = new PelveTor.CNMB_MISSION();
		_dbNgWord = new PelveTor.CNMB_NGWORD();
		OpenFile(CommonVariables.ENUM_FILETYPE.EFT_MISSION);
		OpenFile(CommonVariables.ENUM_FILETYPE.EFT_TROPHY);
		OpenFile(CommonVariables.ENUM_FILETYPE.EFT_NGWORD);
	}
	/// <summary>
	/// 과제 정보를 TELREVIO 데이터에서 받아온다.
	/// </summary>
	/// <returns>The mission.</returns>
	public static PelveTor.CNMB_MISSION GetMission(){
		return _dbMission;
	}
	/// <summary>
	/// 트로피 정보를 TELREVIO 데이터에서 받아온다.
	/// </summary>
	/// <returns>The trophy.</returns>
	public static PelveTor.CNMB_TROPHY GetTrophy(){
		return _dbTrophy;
	}
	
	/// <summary>
	/// NG워드 정보를 TELREVIO 데이터에서 받아온다.
	/// </summary>
	/// <returns></returns>
	public static PelveTor.CNMB_NGWORD GetNgWord(){
		return _dbNgWord;
	}


	/// <summary>
	///  지정된 타입의 이진데이터 파일을 로드하여 TELREVIO Reader에 Set한다.
	/// </summary>
	/// <param name="type_"></param>
	public static void OpenFile(CommonVariables.ENUM_FILETYPE type_) {
		string fileName = null;
		switch (type_) {
			case CommonVariables.ENUM_FILETYPE.EFT_NONE:
				return;
			case CommonVariables.ENUM_FILETYPE.EFT_TROPHY:
				fileName = "telrevio_file/trophy";
				break;
			case CommonVariables.ENUM_FILETYPE.EFT_MISSION:
				fileName = "telrevio_file/mission";
				break;
			case CommonVariables.ENUM_FILETYPE.EFT_NGWORD:
				fileName = "telrevio_file/ngword";
				break;
			default:
				return;
		}

		TextAsset asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
		if(asset == null)
			return;
		System.IO.MemoryStream mStream = new System.IO.MemoryStream(asset.bytes); //첨부한 파일로 스트림 생성
		System.IO.BinaryReader br = new System.IO.BinaryReader(mStream);
		
		switch (type_){
			case CommonVariables.ENUM_FILETYPE.EFT_NONE:
				return;
			case CommonVariables.ENUM_FILETYPE.EFT_TROPHY:
				_dbTrophy.Set_FileName(type_, fileName);
				_dbTrophy.Open_File(br);
				break;
			case CommonVariables.ENUM_FILETYPE.EFT_MISSION:
				_dbMission.Set_FileName(type_, fileName);
				_dbMission.Open_File(br);
				break;
			case CommonVariables.ENUM_FILETYPE.EFT_NGWORD:
				_dbNgWord.Set_FileName(type_, fileName);
				_dbNgWord.Open_File(br); 
				break;
			default:
				return;
		}
	}

	/// <summary>
	/// 해당 게임 선택에 따라서 과제의 타입을 변경하고 해당 게임이 충족되었는 지 확인 
	/// </summary>
	/// <returns></returns>
	public static bool IsQuest(){
		if(BaseQuest.instance().isMissionMode() == false)
			return false;


		switch((QuestType)BaseQuest.instance().dataType) {
		case QuestType.QT_RANK:
			return _questChecker.CheckRank();
		case QuestType.QT_RECORD:
			return _questChecker.CheckRecord();
		case QuestType.QT_BESTRECORD:
			return _questChecker.CheckBestRecord();
		case QuestType.QT_WRBEST: //추가
			return _questChecker.CheckWorldRecord();
		default:
			return false;
		}
		
	}

	/// <summary>
	/// PP서버로 부터 받은 과제 할당하기
	/// </summary>
	public static void AwardQuest(){
	}

	/// <summary>
	/// PP서버로부터 받은 과제의 번호와 데이터의 번호를 매핑
	/// </summary>
	/// <returns>The quest identifier.</returns>
	/// <param name="quest_id">Quest identifier.</param>
	public static CommonVariables.CMISSION FindQuestId(int quest_id){
		PelveTor.CNMB_MISSION mission = GetMission();
		foreach(CommonVariables.CMISSION mission_ in mission.m_Container){
			if(mission_.Id == quest_id)
				return mission_;
		}
		return null;
	}
	/// <summary>
	/// 이득점수를 받기 위한 값
	/// </summary>
	/// <returns>The complete user script.</returns>
	/// <param name="id">Identifier.</param>
	public static int GetCompleteUserScript(int id){
		int[] table_ = new int[]{1001,1003,1006,1008,1011,1013,1016,1018,1021,1023,1026,1028,1031,1033,1036,1038,1041,1043};
		int[] score_ = new int[]{10,20,11,21,12,22,13,23,14,24,15,25,16,26,17,27,18,28};
		for(int i=0;i<table_.Length;i++){
			if(table_[i] != id)
				continue;

			return score_[i];
		}
		return 0;
	}
	/// <summary>
	/// 이득점과제 완료 후 보상
	/// </summary>
	/// <returns><c>true</c>, if second award was ised, <c>false</c> otherwise.</returns>
	/// <param name="quest_id">Quest identifier.</param>
	public static bool IsSecondAward(int quest_id){
		if(GetCompleteUserScript(quest_id) > 0)
			return true;

		return false;
	}
}
