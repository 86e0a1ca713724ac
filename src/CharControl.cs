using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharControl {
	// add component
	public enum EAddComponentType : int {
		ComponentLog,
		ComponentLogSaveBtn,	// auto play 이면 사용하지 않음
		ComponentTrigger
	}
	
	/// <summary>
	/// A tap record. A ValidValue above zero is what marks it as a speed-up tap.
	/// </summary>
	protected struct TuchClickInfo {
		public ETouchControlPos ControlPosType;		// 입력한 LR터치 위치
		public bool IsSpeedUpValidClick;				// 속도 증가에 영향을 주는 입력 유무
		public float ValidValue;							// 유효 입력의 경우 보정 기준(최대 1f)
		public float SpeedUpClickTime;				// 속도 증가에 영향을 입력시 시간값
		
		public TuchClickInfo(ETouchControlPos controlType, float validValue, float time) {
			ControlPosType = controlType;
			ValidValue = validValue;
			SpeedUpClickTime = time;

			if (ValidValue > 0f) {
				IsSpeedUpValidClick = true;
			} else {
				IsSpeedUpValidClick = false;
			}
		}
	}

	// 캐릭터 자산 주인
	protected CharAsset _owner;

	// 캐릭터 구성요소 : 캐릭터 보유
	protected CharPawn _charPawn;

	// 캐릭터 로그 시스템 업데이트 유무
	protected bool _enableUpdateCharLogSystem;

	// 캐릭터 로그 시스템 컴포넌트
	protected cm_logSystem _charLogSystem;

	// 추가 컴포넌트 선택
	protected BitArray _addComponentBits;

	// 캐릭터 트리거 이동 처리를 위한 컴포넌트
	protected BoxCollider _boxCollider;
	protected Rigidbody _rigidbody;

	// 캐릭터 로그 시스템 컨트롤을 위한 변수
	// 입력 컨트롤 클릭 리스트
    protected List<TuchClickInfo> _tuchClickInfoList = null;
    protected ETouchControlPos _targetUISpeedControlClickType = ETouchControlPos.None;
    protected float _tuchLastSpeedUpClickTime = 0f;

	//////// GET, SET ////////
	// 캐릭터 로그 시스템 업데이트 유무
	public bool EnableUpdateCharLogSystem {
		set { _enableUpdateCharLogSystem = value; }
		get { return _enableUpdateCharLogSystem; }
	}

	public cm_logSystem CharLogSystem {
		get { return _charLogSystem; }
	}

	public bool IsComponentLog {
		get { return _addComponentBits.Get((int)EAddComponentType.ComponentLog); }
	}

	public bool IsComponentLogSaveBtn {
		get { return _addComponentBits.Get((int)EAddComponentType.ComponentLogSaveBtn); }
	}

	public bool IsComponentTrigger {
		get { return _addComponentBits.Get((int)EAddComponentType.ComponentTrigger); }
	}



	/// <summary>
	/// 보유 요소들 참조 연결
    /// addComponentBits : EAddComponentType
	/// </summary>
	public virtual void Initialize(CharAsset owner, CharPawn charPawn, BitArray addComponentBits) {
		_owner = owner;
		_charPawn = charPawn;
		_addComponentBits = addComponentBits;
		_tuchClickInfoList = new List<TuchClickInfo>();

		// 지뢰물 기록은 초기화
		BaseValues baseValues = _owner.GetPlayerRecord();
		// The player record is cleared here, so Initialize must run after LinkPlayerObject has set
		// it.
		baseValues.set_record.Clear();
		baseValues.record = 0;


        // Required
		// 로그 시스템 사용
		if (IsComponentLog) {
			AddComponentLog();
		}

		// 트리거 이동 시스템 사용
		if (IsComponentTrigger) {
			AddComponentTrigger();
		}
	}

	// 리소스 제거
	public virtual void Release() {
		// 캐릭터 자산 주인
		_owner = null;

		// 보유 요소들 참조 연결
		_charPawn = null;
		_charLogSystem = null;
		_addComponentBits = null;
		_boxCollider = null;
		_rigidbody = null;
		_tuchClickInfoList.Clear();
		_tuchClickInfoList = null;
	}

    // 캐릭터 제어부
	public virtual void UpdateControl(float deltaTime) {
        // 캐릭터 로그 시스템
		UpdateCharLogSystem(SceneStageManager.GetInstance().UpdateStageFrameCount);
	}

    // box collider 의 center값, size값 적용
	public void SetColliderSize(ref Vector3 center, ref Vector3 size) {
		if (_boxCollider != null) {
			_boxCollider.center = center;
			_boxCollider.size = size;
		}
	}

    // 캐릭터 개체를 로딩된 로그데이터로 초기화 하는 과정
	public void ReLoadLogSystem() {
		string gameName = Util.Get_LogGameName(BaseGame.gameIndex);
		int logDataIndex = JoinGameInfoMgmt.GetInstance().GetLogDataIndex(_owner.PlayerLine);

		// 사용자 캐릭터
		if (_owner.IsUserPlayer) {
			// The user log name takes the lane and a user suffix, while NPC logs are picked by a
			// per-lane data index.
			gameName = gameName + (_owner.PlayerLine + "_User");
			_charLogSystem.Set_Start(IsComponentLogSaveBtn, false);
			_charLogSystem.Init_LoadSaveData(gameName, true);
		}
		else {
			// NPC는 로그데이터 초기화
			gameName += logDataIndex;
			_charLogSystem.Set_Start(false, true);
			_charLogSystem.Init_LoadSaveData(gameName, true);

			// 지뢰물 기록 설정
			_owner.GetPlayerRecord().record = _charLogSystem.Log_Record;
			_owner.GetPlayerRecord().viewrecord = _charLogSystem.Log_Record;

			// 로그 데이터 없으면 로그 출력 후 종료
			if (_charLogSystem.Get_EventTotal() <= 0) {
				PopupMgmt.Instance.OpenNoticeTextPopup("LOG - ERROR - event_TotalCnt ERROR");
			}
		}
	}

	// 추가 컴포넌트 - 캐릭터 로그 시스템
	private void AddComponentLog() {
		_charLogSystem = _owner.GetPlayerBody().AddComponent<cm_logSystem>();
	}

	// 추가 컴포넌트 - 캐릭터 트리거 이동 처리
	private void AddComponentTrigger() {
		_boxCollider = _owner.GetPlayerBody().AddComponent<BoxCollider>();
		_boxCollider.isTrigger = true;
		
		_rigidbody = _owner.GetPlayerBody().AddComponent<Rigidbody>();
		_rigidbody.useGravity = false;

		Vector3 size = Vector3.zero;
		Vector3 center = Vector3.zero;
		// Only male and female get a sized box; any other gender keeps a zero-size collider.
		switch(_owner.GetPlayerInfo()._gender)
		{
		case BaseChar.EN_GENDER.DEF_MALE:
		case BaseChar.EN_GENDER.DEF_FEMALE:
			center = new Vector3(0f, 1f, 0f);
			size = new Vector3(0.5f, 2f, 0.4f);
			break;
		}
		
		SetColliderSize(ref center, ref size);
	}

    // 캐릭터 로그 시스템 이벤트 갯수
	protected int LogEventCheck(int stageFrameCount) {
		if (_charLogSystem == null) {
			return 0;
		}
		
		// This counts consecutive events from the current index whose frame is at or before the
		// stage frame. The log is assumed to be sorted by frame, so scanning stops at the first
		// future event.
		int reserveIndex = _charLogSystem.CurrentIndex;
		int reserveTotal = _charLogSystem.Get_EventTotal();
		int fireCount = 0;
		
		// 이벤트 재생
		for (int cnt = reserveIndex; cnt < reserveTotal; cnt++) {
			int eventFrameCount = _charLogSystem.Get_framebuf (cnt);
			
			// 같거나 작으면 호출할 시간 - 처리한다.
			if (eventFrameCount <= stageFrameCount) {
				fireCount++;
			} else {
				break;
			}
		}
		
		return fireCount;
	}

    // 캐릭터 로그 시스템 업데이트
	protected void UpdateCharLogSystem(int stageFrameCount) {
		if (!_enableUpdateCharLogSystem)
			return;

		// 사용자 캐릭터면 사용하지 않음
		if (_owner.IsUserPlayer || _charLogSystem == null || _charLogSystem.Get_LoadLog() == false)
			return;

		// 캐릭터 로그 시스템 : 로그 데이터 체크
		int fireCount = LogEventCheck(stageFrameCount);
		if (fireCount > 0) {
			int eventIndex = _charLogSystem.CurrentIndex;
			for(int cnt = 0; cnt < fireCount; cnt++) {
				ELogSystemEvent eventType = (ELogSystemEvent)_charLogSystem.Get_Event(eventIndex);
				float value = _charLogSystem.Get_Value(eventIndex);
				
				// log event Enum
				switch (eventType) {
				case ELogSystemEvent.PlayStartSpeedForce:
					_owner.PlayStartSpeedForce(value);
					break;
				case ELogSystemEvent.AccrueSpeedForceUp:
					_owner.AccrueSpeedForceUp(value);
					break;
				case ELogSystemEvent.CharSpeedForceUp:
					_owner.CharSpeedForceUp(value);
					break;
				case ELogSystemEvent.CharSpeedForceDown:
					_owner.CharSpeedForceDown(value);
					break;
				case ELogSystemEvent.CharSpeedForceImmed:
					_owner.CharSpeedForceImmed(value);
					break;
				}
				
				eventIndex++;
			}
			
			// The index is advanced past every fired event, so each one fires exactly once.
			_charLogSystem.CurrentIndex = eventIndex;
		} else if (!_owner.IsUserPlayer && _charLogSystem.CurrentIndex == _charLogSystem.Get_EventTotal()) {
			// After the log runs out, a slow NPC (rate below 0.3) not in EndState gets an 18 force
			// boost each frame, so it keeps moving instead of stopping short.
			if (_owner.CharAssetState != ECharAssetState.EndState && _owner.GetCurrentMoveSpeedRate() < 0.3f) {
				// 캐릭터 로그 시스템의 이벤트가 완료되면, 캐릭터가 속도감소 상태면 포스를 올려준다.
				_owner.CharSpeedForceUp(18f);
			}
		}
	}



	// 부스트 함수를 위한 터치 컨트롤 변수
	public void WriteUISpeedControlResult(ETouchControlPos controlType, float validValue, float activeTime) {
		TuchClickInfo tempClickInfo = new TuchClickInfo(controlType, validValue, activeTime);
		_tuchClickInfoList.Add(tempClickInfo);
	}

	public void ClearUISpeedControlResult() {
		_targetUISpeedControlClickType = ETouchControlPos.None;
		_tuchClickInfoList.Clear();
		_tuchLastSpeedUpClickTime = 0f;
	}

	// Speed가 UP되는 조작이 행해진 입력 클릭에 대한 유무
	// 입력했으나 무효인 경우에도 동작에 관여했다면 true
	protected bool IsSpeedUpClicks(bool isValidClick) {
		if (isValidClick) {
			// 입력 이력 중에 SpeedUp의 유효한 입력이 있음 유무(즉시 속도가 증가된 패킷 버튼 입력)
			foreach (TuchClickInfo info in _tuchClickInfoList) {
				if (info.IsSpeedUpValidClick) {
					return true;
				}
			}
		} else {
			// 입력 이력 중에 SpeedUp에 조금이라도 영향을 미치는 입력이 있음을 체크
			if (_tuchClickInfoList.Count > 0)
				return true;
		}
		
		return false;
	}

	// 입력 패킷이 연달아 조작이 이루어진 pair인지 유무를 확인한다.
	// 입력했으나 무효인 경우에도 동작에 관여했다면 true
	protected bool IsSpeedUpPairClicks(bool isValidClick) {
		// 클릭 입력한 카운트를 체크한다.
		if (_tuchClickInfoList.Count < 2) {
			return false;
		}

		// 입력 패킷이 연달아 조작?
		bool isInputLRCombo = false;
		bool[] isLControl = new bool[2];
		for(int i = 0; i < 2; i++) {
			isLControl[i] = false;
		}
		if (isValidClick) {
			// 입력 이력 중에 SpeedUp의 유효한 입력이 있음 유무(즉시 속도가 증가된 패킷 버튼 입력)
			foreach (TuchClickInfo info in _tuchClickInfoList) {
				if (info.IsSpeedUpValidClick) {
					// ControlPosType is used as an index 0/1; any other value would be out of
					// range.
					isLControl[(int)info.ControlPosType] = true;	// 입력한 left, right 체크
				}
			}
		} else {
			// 입력 이력 중에 SpeedUp에 조금이라도 영향을 미치는 입력이 있음을 체크
			foreach (TuchClickInfo info in _tuchClickInfoList) {
				isLControl[(int)info.ControlPosType] = true;	// 입력한 left, right 체크
			}
		}

		// 리스트에 있는 모든 입력을 순환하면서
		// L, R 이 모두 존재 하는 경우 true
		if (isLControl[0] && isLControl[1]) {
			isInputLRCombo = true;
		}

		isLControl = null;

		return isInputLRCombo;
	}


	// 입력 결과를 리스트 정리
	protected virtual void UpdateSpeedUpClicks(out int succeedClickCount, out int missClickCount) {
		// lrType maps the tap just made to the side expected next. Index 0 maps to RControl and 1
		// to LControl, so each tap sets up the opposite side.
		ETouchControlPos[] lrType = new ETouchControlPos[2];
		lrType[0] = ETouchControlPos.RControl;
		lrType[1] = ETouchControlPos.LControl;

		succeedClickCount = 0;
		missClickCount = 0;

		TuchClickInfo lastSucceedInput = new TuchClickInfo();
		lastSucceedInput.SpeedUpClickTime = _tuchLastSpeedUpClickTime;

		foreach (TuchClickInfo info in _tuchClickInfoList) {
			if (info.IsSpeedUpValidClick) {
				// On devices flagged with input problems every valid tap counts, and no
				// alternation or timing is checked.
				if (SceneStageManager.GetInstance().IsInputProblemDevice) {
					succeedClickCount++;
				} else {
					if (_targetUISpeedControlClickType == ETouchControlPos.None) {
						// none되어서 일단 적중
						succeedClickCount++;
						_targetUISpeedControlClickType = lrType[(int)info.ControlPosType];
					} else {
						bool succeedCheck = false;
						if (info.ControlPosType == _targetUISpeedControlClickType) {
							if (lastSucceedInput.SpeedUpClickTime != 0) {
								float inputClickTimeGap = Mathf.Abs(info.SpeedUpClickTime - lastSucceedInput.SpeedUpClickTime);
								// A tap on the expected side must come at least 0.05s after the
								// last accepted tap. A wrong side or a faster tap counts as a miss
								// and resets the expected side.
								if (inputClickTimeGap >= 0.05f) // 난이도 기준치
								{
									// 성공
									succeedCheck = true;
								}
							} else {
								succeedCheck = true;
							}
						}
						
						if (succeedCheck) {
							succeedClickCount++;
							
							// 왼쪽 오른쪽을 돌아가면서 입력한다.
							_targetUISpeedControlClickType = lrType[(int)info.ControlPosType];
						} else {
							missClickCount++;
                            _targetUISpeedControlClickType = ETouchControlPos.None;	// 클릭 기준 초기화
						}
					}

					lastSucceedInput = info;
					// The last tap time is kept across calls, so the timing check spans frames.
					_tuchLastSpeedUpClickTime = lastSucceedInput.SpeedUpClickTime;
				}
        	}
		}
				
		_tuchClickInfoList.Clear();

		lrType = null;
	}

	// 입력 결과를 리스트 정리
	protected virtual void UpdateSpeedUpClicks(ref List<float> succeedValueList, out int missClickCount) {
		ETouchControlPos[] lrType = new ETouchControlPos[2];
		lrType[0] = ETouchControlPos.RControl;
		lrType[1] = ETouchControlPos.LControl;

		succeedValueList.Clear();
		missClickCount = 0;

		TuchClickInfo lastSucceedInput = new TuchClickInfo();
		lastSucceedInput.SpeedUpClickTime = _tuchLastSpeedUpClickTime;

		foreach (TuchClickInfo info in _tuchClickInfoList) {
			if (info.IsSpeedUpValidClick) {
				if (SceneStageManager.GetInstance().IsInputProblemDevice) {
					succeedValueList.Add(info.ValidValue);
				} else {
					if (_targetUISpeedControlClickType == ETouchControlPos.None) {
						// none되어서 일단 적중
						succeedValueList.Add(info.ValidValue);
						_targetUISpeedControlClickType = lrType[(int)info.ControlPosType];
					} else {
						bool succeedCheck = false;
						if (info.ControlPosType == _targetUISpeedControlClickType) {
							if (lastSucceedInput.SpeedUpClickTime != 0) {
								float inputClickTimeGap = Mathf.Abs(info.SpeedUpClickTime - lastSucceedInput.SpeedUpClickTime);
								if (inputClickTimeGap >= 0.05f) // 난이도 기준치
								{
									// 성공
									succeedCheck = true;
								}
							} else {
								succeedCheck = true;
							}
						}
						
						if (succeedCheck) {
							succeedValueList.Add(info.ValidValue);
							
							// 왼쪽 오른쪽을 돌아가면서 입력한다.
							_targetUISpeedControlClickType = lrType[(int)info.ControlPosType];
						} else {
							missClickCount++;
                            _targetUISpeedControlClickType = ETouchControlPos.None;	// 클릭 기준 초기화
						}
					}

					lastSucceedInput = info;
					_tuchLastSpeedUpClickTime = lastSucceedInput.SpeedUpClickTime;
				}
			}
		}
		
		_tuchClickInfoList.Clear();
		lrType = null;
	}

	protected virtual void UpdateSpeedUpPairClicks(ref List<float> validValueList) {
		validValueList.Clear();

		if (_tuchClickInfoList.Count < 2) {
			return;
		}
		
		// 특수 기술 사용이 실패하지 않는 입력패킷(연속으로 입력한 마지막 패킷까지 index를 저장)
		int lastInputIndex = 0;
		
		// 이전 입력 index
		int idx	= 0;
		
		if (SceneStageManager.GetInstance().IsInputProblemDevice) {
			for (int cnt = 1; cnt < _tuchClickInfoList.Count; cnt++) {
				// 이전, 이후 값을 체크
				TuchClickInfo backupInfo = _tuchClickInfoList[idx];
				TuchClickInfo currentInfo = _tuchClickInfoList[cnt];
				
				if (backupInfo.IsSpeedUpValidClick || currentInfo.IsSpeedUpValidClick) {
					float maxSpeedRate = Mathf.Max(currentInfo.ValidValue, backupInfo.ValidValue);
					validValueList.Add(maxSpeedRate);
					
					// 사용한 쌍은 건너뛰고 다음 쌍부터 조사한다.
					idx++;
					cnt++;
					
					// On problem devices any adjacent pair with at least one valid tap counts, and
					// both taps are used up.
					lastInputIndex = cnt;
				}
				
				// 중요!!!
				idx++;
			}
		} else {
			// 가드 : 중지 조건식을 추가하게 되면 mainLoop문 변경 필요함
			for (int cnt = 1; cnt < _tuchClickInfoList.Count; cnt++) {
				// 이전, 이후 값을 체크
				TuchClickInfo backupInfo = _tuchClickInfoList[idx];
				TuchClickInfo currentInfo = _tuchClickInfoList[cnt];
				
				if (backupInfo.IsSpeedUpValidClick &&
				    currentInfo.IsSpeedUpValidClick &&
				    backupInfo.ControlPosType != currentInfo.ControlPosType) {
					
					float inputClickTimeGap = Mathf.Abs(currentInfo.SpeedUpClickTime - backupInfo.SpeedUpClickTime);
					// Elsewhere a pair needs two valid taps on opposite sides within 0.1s of each
					// other. It adds the larger of the two values.
					if (inputClickTimeGap <= 0.1f) // 난이도 기준치
					{
						float maxSpeedRate = Mathf.Max(currentInfo.ValidValue, backupInfo.ValidValue);
						validValueList.Add(maxSpeedRate);
						
						// 사용한 쌍은 건너뛰고 다음 쌍부터 조사한다.
						idx++;
						cnt++;
						
						lastInputIndex = cnt;
					}
				}
				
				// 중요!!!
				idx++;
			}
		}

		// Taps up to and including the last used pair are dropped. The RemoveRange count is
		// lastInputIndex.
		if (lastInputIndex >= _tuchClickInfoList.Count)	{
			// 전체 clear
			_tuchClickInfoList.Clear();
		} else {
			// 남은 값 제거
			_tuchClickInfoList.RemoveRange(0, lastInputIndex);
		}
	}
}
