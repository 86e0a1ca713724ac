using UnityEngine;
using System.Collections.Generic;

public class CharAsset : MonoBehaviour {

	// 에니메이션 크로스페이드 타임
	public const float DCrossFadeTime = 0.24f;

	// 에니메이션 종료시 호출 이벤트함수
	protected const string DEventAnimEndFuncName = "OnEventAnimEnd";

	// 캐릭터 자산 상태
	protected ECharAssetState _charAssetState;

	// 사용자 캐릭터 유무(NPC는 false)
	protected bool _isUserPlayer;

	// 캐릭터 라인 설정
	protected int _playerLine;

	// 목표거리를 달성한 캐릭터 순위 및 보너스 순위
	protected int _localPlayerRanking;

	// 움직임 상태별 이동 수치 기준
	protected float _moveSpeedAwesomeRate;
	protected float _moveSpeedGoodRate;
	protected float _moveSpeedNormalRate;
	protected float _moveSpeedInitLazyRate;
	protected float _moveSpeedLazyRate;

	// 움직임 상태별 애니메이션 속도 기준
	protected float _animSpeedAwesome;
	protected float _animSpeedGood;
	protected float _animSpeedNormal;
	protected float _animSpeedInitLazy;
	protected float _animSpeedLazy;

	// 속도 포스 최대치
	protected float _speedForceMax;

	// 속도 목표 포스 결과값 보간 부드러운 조절 값
	protected float _targetSpeedForceSmoothing;

	// 속도 목표 포스 감소 값
	protected float _reduceSpeedForceSmoothing;

	// 속도 타겟 포스 적립
	protected float _accrueSpeedForce;

	// 속도 목표 포스
	protected float _targetSpeedForce;

	// 속도 현재 포스
	protected float _currentSpeedForce;

	// 속도 입력 가점 계수(State 부스트)
	protected float _timeMoveSpeedMax;

	// 속도 현재 이동 수치(0.00000 ~ 1.00000)
	protected float _currentMoveSpeedRate;

	// 최대 이동 값에 비례하는 이동 값 
	protected float _currentTimeMoveSpeed;

	// 현재 애니메이션 스피드
	protected float _currentAnimationSpeed;

	// (임시) 이동하는 방향
	protected Vector3 _directionVector;

	// 캐릭터가 이동하는 방향
	protected float _moveDirection;

	// 속도 조절 정지 유무(캐릭터 애니메이션 동작은 유효함)
	protected bool _isSpeedLocked;

	// 실제 애니메이션에 반영(움직임) 유무
	protected bool _applyMoveSpeedLocked;

	// 육상 플레이어 데이터 참조
	protected playerObject _playerObj;

	// 플레이어 기록 레파지토리
	protected BaseValues _playerRecord;

	// 캐릭터 구성요소 : 캐릭터 보유
	protected CharPawn _charPawn;

	// 캐릭터 구성요소 : 제어부
	protected CharControl _charControl;

	// 캐릭터 구성요소 : 애니메이션
	protected CharAnimationSet _animationSet;

	// BaseAsset Command
	protected List<GameCommand> _commandList;

	// BaseAsset Command - fire list
	protected List<GameCommand> _fireCommandList;

//////// GET, SET ////////
	// 캐릭터 자산 상태
	public ECharAssetState CharAssetState {
		get { return _charAssetState; }
	}

	// 사용자 캐릭터 유무(NPC는 false)
	public bool IsUserPlayer {
		get { return _isUserPlayer; }
	}

	// 캐릭터 라인 설정
	public int PlayerLine {
		get { return _playerLine; }
		set { _playerLine = value; }
	}

	// 목표거리를 달성한 캐릭터 순위 및 보너스 순위
	public int LocalPlayerRanking {
		get { return _localPlayerRanking; }
		set { _localPlayerRanking = value; }
	}

	// 움직임 상태별 이동 수치 기준 - 어썸
	public float MoveSpeedAwesomeRate {
		get { return _moveSpeedAwesomeRate; }
	}

	// 캐릭터가 이동하는 방향
	public float MoveDirection {
		get { return _moveDirection; }
	}

	// 속도 조절 정지 유무(캐릭터 애니메이션 동작은 유효함)
	public bool IsSpeedLocked {
		get { return _isSpeedLocked; }
	}

	// 실제 애니메이션에 반영(움직임) 유무
	public bool IsApplyMoveSpeedLocked {
		get { return _applyMoveSpeedLocked; }
	}

	// 캐릭터 파라메타값 참조를 위한 캐릭터 정보값 반환
	public BaseChar GetPlayerInfo() {
		return _playerObj._playerAttrs;
	}

	// 캐릭터 파라메타값 참조를 위한 캐릭터 정보값 반환
	public int GetPlayerAbility(BASE_STATE state, BASE_VALUE value) {
		// Stats above 1000 are compressed: the excess is capped at 30000, divided by 100 and
		// offset by 1000. For example, 5000 becomes 5000/100 + 1000 = 1050, and 40000 becomes
		// 30000/100 + 1000 = 1300. Values of 1000 or less pass through unchanged, so 1000 maps to
		// 1000 while 1001 drops to 1010.
		int abilityValue = GetPlayerInfo()._playerStats[(int)state, (int)value];

		if (abilityValue > 1000) {
			abilityValue = Mathf.Min(abilityValue, 30000) / 100;
			abilityValue += 1000;
		}
			
		return abilityValue;
	}

	// 캐릭터 파라메타값 참조를 위한 캐릭터 본체 오브젝트 참조
	public GameObject GetPlayerBody() {
		return _playerObj._body;
	}

	// 캐릭터 파라메타값 참조를 위한 캐릭터 정보값 반환
	public BaseValues GetPlayerRecord() {
		return _playerRecord;
	}

	// 캐릭터 구성요소 : 캐릭터 보유
	public CharPawn CharPawn {
		get { return _charPawn; }
	}

	// 캐릭터 구성요소 : 제어부
	public CharControl CharControl {
		get { return _charControl; }
	}

	// 캐릭터 구성요소 : 애니메이션
	public CharAnimationSet AnimationSet {
		get { return _animationSet; }
	}


	// 스크립트가 인스턴스화되는 동안 Awake가 호출됩니다.
	void Awake() {
		_commandList = new List<GameCommand>();
		_fireCommandList = new List<GameCommand>();

		ResetParameter();
	}

	// 이 게임 개체 MonoBehaviour가 파괴되면 OnDestroy 호출
	void OnDestroy() {
		Release();
	}

	// 보유 컴포넌트 참조 연결
	public void LinkComponent(CharPawn charPawn, CharControl charControl, CharAnimationSet animationSet) {
		_charPawn = charPawn;
		_charControl = charControl;
		_animationSet = animationSet;
	}

	// 캐릭터 파라메타값 참조를 위한 연결
	public void LinkPlayerObject(bool isUserPlayer, int playerLine, playerObject playerObj, BaseValues playerRecord) {
		_isUserPlayer = isUserPlayer;
		_playerLine = playerLine;
		_playerObj = playerObj;
		_playerRecord = playerRecord;
	}


	// CharAsset 초기화
	public virtual void Install(System.Collections.BitArray controlAddComponents, TempAnimData animData) {

		// 캐릭터 보유물 초기화
		_charPawn.Initialize(this, _charControl);

		// 캐릭터 제어부, 컴포넌트 요소 선택 초기화
		_charControl.Initialize(this, _charPawn, controlAddComponents);

		// 캐릭터 애니메이션 요소 초기화
		_animationSet.InstallAnimationData(this, GetPlayerBody().animation, animData);
	}

	// 리소스 제거
	protected virtual void Release() {
		// 캐릭터 파라메타값 레파지토리 제거
		_isUserPlayer = false;
		_playerLine = 0;
		_playerObj = null;
		_playerRecord = null;

		// 캐릭터 보유물 제거
		_charPawn.Release();
		_charPawn = null;

		// 캐릭터 제어부 제거
		_charControl.Release();
		_charControl = null;

		// 캐릭터 애니메이션 요소 제거
		_animationSet.Release();
		_animationSet = null;

		// BaseAsset Command
		_commandList.Clear();
		_commandList = null;

		// BaseAsset Command - fire list
		_fireCommandList.Clear();
		_fireCommandList = null;
	}


	// 애니메이션 클립 이벤트 추가
	public void AddAnimEvent(ref AnimationClip animClip, bool isAnimEndEvent, string eventFuncName, float eventTime, int intParameter) {
		// Only the user's runner gets clip events, so NPC clips never call OnEventAnimEnd or the
		// named function.
		if (!_isUserPlayer)
			return;

		bool addAnimEndEvent = isAnimEndEvent;
		// Looping and ping-pong clips never end, so they skip the end event even when the caller
		// asks for one.
		if (animClip.wrapMode == WrapMode.Loop || animClip.wrapMode == WrapMode.PingPong) {
				addAnimEndEvent = false;
		}

		bool addFuncEvent = true;
		// A function event needs a positive time and a non-empty name; an event at time zero is
		// not added.
		if (eventTime <= 0 || eventFuncName.Length <= 0) {
			addFuncEvent = false;
		}

		if (addAnimEndEvent) {
			float animEndEventTime = 0f;
			// Clips longer than twice the crossfade time fire the end event one crossfade before
			// the end, so the next clip can blend in. For a 1.0s clip the event lands at 0.76s.
			// Shorter clips fall back to the midpoint.
			if (animClip.length > 0.48f)
				// 애니메이션 마지막 0.24 초
				animEndEventTime = animClip.length - DCrossFadeTime;
			else {
				// 애니메이션 길이의 절 반
				animEndEventTime = animClip.length / 2f;
				Debug.LogError ("======= WARNING - AddAnimEvent - [Clip length : " + animClip.length + " ]");
			}

			AnimationEvent animEndEventObject = new AnimationEvent();
			animEndEventObject.time = animEndEventTime;
			animEndEventObject.functionName = DEventAnimEndFuncName;
			// The int parameter carries the animation group type, which IsValidAnimationEvent
			// compares with the group that is playing.
			animEndEventObject.intParameter = intParameter;

			animClip.AddEvent(animEndEventObject);
		}

		if (addFuncEvent) {
			AnimationEvent animEventObject = new AnimationEvent();
			animEventObject.time = eventTime;
			animEventObject.functionName = eventFuncName;
			animEventObject.intParameter = intParameter; 

			animClip.AddEvent(animEventObject);
		}
	}

	// 지정된 애니메이션 재생
	public virtual void PlayAnimation(EAnimGroupType animType, int index, float speed) {
		_animationSet.PlayAnimation(animType, index, speed);
	}

	// 지정된 애니메이션 크로스 페이드 재생
	public virtual void PlayAnimCrossFade(EAnimGroupType animType, int index, float speed) {
		_animationSet.PlayAnimCrossFade(animType, index, speed);
	}

	// 미션 애니메이션 재생
	public virtual void MissionPlayAnimation(bool success) {
		//===========================================
		// char별 특수 애니메이션 사용시 override 사용
		//===========================================
	}

	// 캐릭터 변수 초기화
	public virtual void ResetParameter()
	{
		// Only PlayState and FoulState let UpdateCharSpeed run, so a reset runner stays still
		// until a start force is applied.
		_charAssetState = ECharAssetState.IdleState;

		// 캐릭터가 목표거리 달성시 순위 및 보너스 순위
		_localPlayerRanking = 0;

		// 움직임 상태별 이동 수치 기준
		_moveSpeedAwesomeRate = 0.8f;
		_moveSpeedGoodRate = 0.6f;
		_moveSpeedNormalRate = 0.3f;
		_moveSpeedInitLazyRate = 0.2f;
		_moveSpeedLazyRate = 0.1f;

		// 캐릭터 상태별 애니메이션 속도 기준
		_animSpeedAwesome = 1f;
		_animSpeedGood = 1f;
		_animSpeedNormal = 1f;
		_animSpeedInitLazy = 1f;
		_animSpeedLazy = 1f;

		// 속도 포스 최대치
		_speedForceMax = 100f;

		// 속도 목표 포스 보간 부드러운 조절 값
		_targetSpeedForceSmoothing = 100f;

		// 속도 목표 포스 감소 값
		_reduceSpeedForceSmoothing = 100f;

		// 속도 포스 적립값
		_accrueSpeedForce = 0f;

		// 속도 목표 포스
		_targetSpeedForce = 0f;

		// 속도 현재 포스
		_currentSpeedForce = 0f;

		// 속도 입력 가점 계수(State 부스트)
		_timeMoveSpeedMax = 10f;

		// 속도 현재 이동 수치(0.00000 ~ 1.00000)
		_currentMoveSpeedRate = 0f;

		// 속도 입력 가점 계수에 이동 수치를 곱한 결과 값
		_currentTimeMoveSpeed = 0f;

		// 현재 애니메이션 스피드
		_currentAnimationSpeed = 1f;

		// 캐릭터가 이동하는 방향
		_moveDirection = 1f;

		// 속도 조절 정지 유무(캐릭터 애니메이션 동작은 유효함)
		_isSpeedLocked = false;

		// 실제 애니메이션에 반영(움직임) 유무
		_applyMoveSpeedLocked = false;
	}

	// UI 현재 스피드 출력
	public float GetUiTextCurMoveSpeed() {
		// This is the same speed the runner moves per second at the current rate. A rate of 0.5
		// with a max of 10 shows 5.
		return _timeMoveSpeedMax * _currentMoveSpeedRate;
	}

	// UI 스피드 최대값 회수
	public float GetTimeMoveSpeedMax() {
		return _timeMoveSpeedMax;
	}

	// UI 현재 이동 수치 출력
	public float GetCurrentMoveSpeedRate() {
		return _currentMoveSpeedRate;
	}


	// 파울로 캐릭터에게 강제 감소 포스가 떨어졌다.
	// 파울난 캐릭터는 감소 포스 그받을 포스의 수준과 값을 누적 적립해도 된다. 어차피 캐릭터 엔딩이라서..
	public virtual void FoulStartSpeedForce(float force) {
		// 파울 엔딩 진입
		_charAssetState = ECharAssetState.FoulState;

		// 포스 적립 -> 부스트 형식으로 포스 증가 시키기
		_accrueSpeedForce += force;
		// The foul force goes straight into the current force rather than being smoothed in over
		// frames. Any part above the headroom stays accrued.
		AccrueSpeedForceImmed();
	}


	// 본게임 시작시 캐릭터에게 부여되는 기본 가볍게 달리기 포스가 준다.
	public virtual void PlayStartSpeedForce(float force) {
		// User force events are logged with the stage frame count so a replay can fire them on the
		// same frame. NPCs are driven by that replay, so they are never logged.
		if (CharControl.CharLogSystem != null && _isUserPlayer) {
			CharControl.CharLogSystem.Set_Event(SceneStageManager.GetInstance().UpdateStageFrameCount, (byte)ELogSystemEvent.PlayStartSpeedForce, force);
		}

		// 게임 진입
		_charAssetState = ECharAssetState.PlayState;

		// 포스 적립 -> 부스트 형식으로 포스 증가 시키기
		_accrueSpeedForce += force;
		AccrueSpeedForceImmed();
	}

	// 캐릭터에게 포스 적립을 한다 -> 부스트 형식으로 포스 증가 시키기
	public virtual void AccrueSpeedForceUp(float force) {
		if (CharControl.CharLogSystem != null && _isUserPlayer) {
			CharControl.CharLogSystem.Set_Event(SceneStageManager.GetInstance().UpdateStageFrameCount, (byte)ELogSystemEvent.AccrueSpeedForceUp, force);
		}

		_accrueSpeedForce += force;
	}

	// 캐릭터에게 포스가 강하게 주어진다.
	public virtual void CharSpeedForceUp(float force) {
		if (CharControl.CharLogSystem != null && _isUserPlayer) {
			CharControl.CharLogSystem.Set_Event(SceneStageManager.GetInstance().UpdateStageFrameCount, (byte)ELogSystemEvent.CharSpeedForceUp, force);
		}
		
		// Only the target is raised here; the current force catches up at the smoothing rate in
		// UpdateCharSpeed.
		_targetSpeedForce += force;

		// 포스를 씌워보았자 맥스, 포스 목표를 맥스에 두기 제한 한다.
		if (_targetSpeedForce > _speedForceMax)
			_targetSpeedForce = _speedForceMax;
	}


	// 캐릭터 포스가 소멸 된다.
	public virtual void CharSpeedForceDown(float force) {
		if (CharControl.CharLogSystem != null && _isUserPlayer) {
			CharControl.CharLogSystem.Set_Event(SceneStageManager.GetInstance().UpdateStageFrameCount, (byte)ELogSystemEvent.CharSpeedForceDown, force);
		}
		
		_targetSpeedForce -= force;
		
		// 포스가 0 이하가 되면 목표를 0으로 두기 제한 한다.
		if (_targetSpeedForce < 0f)
			_targetSpeedForce = 0f;
	}


	// 캐릭터 포스 즉시 전환(설정값)
	public virtual void CharSpeedForceImmed(float force) {
		if (CharControl.CharLogSystem != null && _isUserPlayer) {
			CharControl.CharLogSystem.Set_Event(SceneStageManager.GetInstance().UpdateStageFrameCount, (byte)ELogSystemEvent.CharSpeedForceImmed, force);
		}
		
		// This sets both target and current, so the jump has no smoothing. Values are clamped to
		// 0..max.
		_targetSpeedForce = Mathf.Clamp(force, 0, _speedForceMax);
		_currentSpeedForce = _targetSpeedForce;
	}

	// 포스 적립 시키기
	protected void AccrueSpeedForceBring() {
		// Accrued force drains into the target only up to the remaining headroom below the max;
		// the rest waits for later frames. With a max of 100, a target of 90 and 25 accrued, the
		// target becomes 100 and 15 stays accrued.
		if (_accrueSpeedForce > 0f) {
			float availableSpeed = _speedForceMax - _targetSpeedForce;

			if (availableSpeed > _accrueSpeedForce) {
					_targetSpeedForce += _accrueSpeedForce;
					_accrueSpeedForce = 0f;
			} else {
					_targetSpeedForce += availableSpeed;
					_accrueSpeedForce -= availableSpeed;
			}
		}
	}

	// 포스 즉시 전환
	protected void AccrueSpeedForceImmed() {
		AccrueSpeedForceBring();

		float gapSpeed = _targetSpeedForce - _currentSpeedForce;
		// Adding the whole gap sets current equal to target. It is written as a step but has no
		// smoothing.
		_currentSpeedForce += gapSpeed;
	}

	// 애니메이션 스피드 컨버트
	protected float ConvertToAnimationSpeed(float moveSpeedRate) {
		if (moveSpeedRate >= _moveSpeedAwesomeRate) {
			return _animSpeedAwesome;
		}
		else if (moveSpeedRate >= _moveSpeedGoodRate) {
			return _animSpeedGood;
		}
		else if (moveSpeedRate >= _moveSpeedNormalRate) {
			return _animSpeedNormal;
		}
		else if (moveSpeedRate >= _moveSpeedInitLazyRate) {
			return _animSpeedInitLazy;
		}

		return _animSpeedLazy;
	}

	// 현재 이동 수치 적용하기
	protected virtual void ApplyCurrentMoveSpeed() {
		// Below the lazy rate (0.1) the runner neither moves nor changes animation speed, so the
		// last animation speed stays in place.
		if (_currentMoveSpeedRate >= _moveSpeedLazyRate && !_applyMoveSpeedLocked) {
			Vector3 newPos = _directionVector * _currentTimeMoveSpeed * _moveDirection;
			_charPawn.AddPosition(newPos.x, newPos.y, newPos.z);

			// 이동에 맞는 애니메이션 스피드 적용하기
			float newAnimationSpeed = ConvertToAnimationSpeed(_currentMoveSpeedRate);
			// The animation set is only updated when the speed bucket changes, not every frame.
			if (newAnimationSpeed != _currentAnimationSpeed) {
				_currentAnimationSpeed = newAnimationSpeed;
				_animationSet.SetCurrentAnimSpeed(_currentAnimationSpeed);
			}
		}
	}

	// 캐릭터 스피드 업데이트
	protected virtual int UpdateCharSpeed(float deltaTime) {
		// The return value is 1 only when the full force update ran, and 0 when the runner is not
		// racing or its speed is locked.
		if (_charAssetState != ECharAssetState.PlayState && _charAssetState != ECharAssetState.FoulState)
			return 0;

		// 속도 조절 정지 유무(캐릭터 애니메이션 동작은 유효함)
		if (_isSpeedLocked) {
			// When speed is locked the force values freeze, but the last per-frame move is still
			// applied, so the runner keeps moving at its frozen speed.
			ApplyCurrentMoveSpeed();
			return 0;
		}

		// ================================================ //
		// 포스 목표 결과값 보간 & 목표 포스 감소 시키기
		// ================================================ //

		// 포스 적립 -> 부스트 형식으로 포스 증가 시키기
		AccrueSpeedForceBring();

		if (_currentSpeedForce > 0 || _targetSpeedForce > 0) {
			// 현재 포스가 목표 포스를 따라온다 & 보간
			float moveSpeedGap = _targetSpeedForceSmoothing * deltaTime;
			float speedGap = _targetSpeedForce - _currentSpeedForce;
			float speed = Mathf.Abs(speedGap) > moveSpeedGap ? moveSpeedGap : speedGap;
			_currentSpeedForce = Mathf.Clamp((_currentSpeedForce + speed), 0, _targetSpeedForce);
		}

		if (_targetSpeedForce > 0) {
			// ReduceSpeedForceSmoothing 1초동안에 감소 시키는 값
			_targetSpeedForce -= _reduceSpeedForceSmoothing * deltaTime;

			// 목표 포스 감소 결과가 0 이하로 떨어지면 0으로 제한
			if (_targetSpeedForce < 0)
				_targetSpeedForce = 0;
		}

		// ================================================ //
		// 포스 결과 적용 움직임 수치 (난이도 게이지 연동값) 결정해서 유니티 포지션에 반영하기
		// ================================================ //

		if (_currentSpeedForce > 0) {
			// 최대 이동 포스 결과값에 비례하는 이동 수치 구하기
			_currentMoveSpeedRate = _currentSpeedForce / _speedForceMax;
			
			// 최대 이동 값에 비례하는 이동 값 구하기
			_currentTimeMoveSpeed = _timeMoveSpeedMax * (_currentMoveSpeedRate * deltaTime);
		}
		else {
			// 포스 결과값이 없으면 속도 이동 중단
			_currentMoveSpeedRate = 0f;
			_currentTimeMoveSpeed = 0f;
		}

		// 최종적으로 이동 수치 반영하기( ApplyMoveSpeed -> ApplyCurrentMoveSpeed )
		ApplyCurrentMoveSpeed();
		return 1;
	}


	// push state
	// < 오버라이드용으로 확장된 CharAssetCommand파일에 Command Enum 필요>
	// < 오버라이드용으로 확장된 CharAssetCommand파일에 OneCommand Enum 필요>
	public void PushOneCommand(ECharAssetCommand mainType, int subType, float parameter, float delayTime) {

		// 같은 명령어 종류가 이미 Push 되어 있으면 중복으로 추가하지 않는다.
		foreach (GameCommand order in _commandList) {
			// Push is skipped when the same main and sub type is already queued, even if the
			// parameter or delay differs. The first queued command wins.
			if (order.MainType == (int)mainType && order.SubType == subType) {
				return;	// push를 안함
			}
		}

		// push
		GameCommand pushOrder = new GameCommand((int)mainType, subType, parameter, delayTime);
		_commandList.Add (pushOrder);
	}

	// pop state
	// < 오버라이드용으로 확장된 CharAssetCommand파일에 Command Enum 필요>
	// < 오버라이드용으로 확장된 CharAssetCommand파일에 OneCommand Enum 필요>
	public void PopOneCommand(ECharAssetCommand mainType, int subType, float parameter) {

		// list 개수
		int count = _commandList.Count;
		bool popOK = false;

		for (int cnt = 0; cnt < count; cnt++) {
			GameCommand order = _commandList[cnt];
			if (order.MainType == (int)mainType && order.SubType == subType) {
				// A parameter of 0 acts as a wildcard; any other value must match exactly. Only
				// the first match is removed.
				if (parameter == 0 || order.Parameter == parameter) {
					popOK = true;
				}
			}

			if (popOK) {
				_commandList.RemoveAt(cnt);
				return;
			}
		}
	}

	// 명령어 업데이트
	// < 오버라이드용으로 확장된 CharAssetCommand파일에 Command Enum 필요>
	protected void CommandUpdate(float deltaTime) {
		// 명령어 처리
		for (int cnt = 0; cnt < _commandList.Count; cnt++) {
			bool fire = false;
			GameCommand order = _commandList[cnt];
	
			// 시간 처리
			if (order.DelayTime > 0) {
				// The command is a class value whose accrued time persists between frames. A delay
				// of zero or less fires on the next update.
				order.AccrueTime += deltaTime;
				if (order.AccrueTime >= order.DelayTime) {
					fire = true;
				}
			} else {
				// 시간처리 이벤트가 아님
				fire = true;
			}
	
			// 리스트에서 빼서 command reg 에 등록
			if (fire) {
				_fireCommandList.Add(order);
				// Stepping the index back after RemoveAt keeps the next element from being
				// skipped.
				_commandList.RemoveAt(cnt);
				cnt--;
			}
		}
	
		// Command Fire
		foreach (GameCommand order in _fireCommandList) {
			switch ((ECharAssetCommand)order.MainType) {
			case ECharAssetCommand.AutoPlayAnimEnable:
				if (order.SubType > 0)
					_animationSet.IsAutoPlayAnimEnable = true;
				else
					_animationSet.IsAutoPlayAnimEnable = false;
				break;
	
			case ECharAssetCommand.PlayAnimation:
				_animationSet.PlayAnimation((EAnimGroupType)order.SubType, (int)order.Parameter);
				break;
			case ECharAssetCommand.PlayAnimCrossFade:
				_animationSet.PlayAnimCrossFade((EAnimGroupType)order.SubType, (int)order.Parameter);
				break;
		
			default:
				CommandUpdateExtend(order, deltaTime);
				break;
			}
		}
	
		// Commands that fire are dropped and not requeued; a command with an unknown main type is
		// passed to CommandUpdateExtend.
		_fireCommandList.Clear();
	}

	// 명령어 업데이트 확장 명령어 override 설정
	protected virtual void CommandUpdateExtend(GameCommand command, float deltaTime) {
	}

	// 트리거 진입 override 설정
	public virtual void OnTriggerEnter(Collider order) {
	}

	// 에니메이션 클립이 이벤트 함수를 호출했나 검증
	protected bool IsValidAnimationEvent(AnimationEvent eventOrder) {
		// 현 재생 중인 에니메이션 타입과 같지 않은경우
		if (_animationSet.CurrentAnimGroupType != (EAnimGroupType)eventOrder.intParameter) {
			return false;
		}

		// 현 재생중인 에니메이션 클립과 같지 않은 경우
		if (_animationSet.PlayingClipName != eventOrder.animationState.name) {
			return false;
		}

		// Working
		return true;
	}


	// 보유 특수 파워 트리거 체크
	// 에니메이션의 트리거 걸린 이벤트 함수
	public void OnAnimEventSound(AnimationEvent eventOrder) {
		// 보유 에니메이션 클립과 같은 경우에만 재생
		if (!_isUserPlayer || _animationSet.PlayingClipName != eventOrder.animationState.name)
			return;

		// The sound index must fall within 0..101 to be treated as a CM_SOUND value; anything else
		// is ignored.
		if (eventOrder.intParameter >= 0 && eventOrder.intParameter < 102) {
			JoinGameUIMgmt.GetInstance().EffectSoundPlay((CM_SOUND)eventOrder.intParameter);
		} 
	}

	// 에니메이션의 트리거 걸린 이벤트 함수
	public void OnEventAnimEnd(AnimationEvent eventOrder) {

		// 현 재생중인 에니메이션 클립과 같지 않은 경우
		if (!IsValidAnimationEvent(eventOrder))
			return;

		//====================================//
		// Char Face Control( 진행 중 타입 선택 )
		// 게임 전체에 순차로 재생하고, 에니메이션 감쌍 클립이 재생시 trigger call back
		//====================================//
		switch (_animationSet.CurrentAnimGroupPlayMode)
		{
		// Random and Turn groups chain on to their next clip by themselves. Other play modes go to
		// the extension hook.
		case EAnimClipPlayMode.Random:
		case EAnimClipPlayMode.Turn:
			_animationSet.AutoPlayAnimCrossFade();
			break;
		default:
			// extend 호출
			OnEventAnimEndExtend(eventOrder);
			break;
		}
	}
	// 추가 구현
	protected virtual void OnEventAnimEndExtend(AnimationEvent eventOrder) {
	}

	// 자산 업데이트
	public virtual void UpdateAsset(float deltaTime) {
		// Commands run before control and pawn updates, and the speed update comes last, so it
		// sees this frame's log-replayed force changes.
		CommandUpdate(deltaTime);
		_charControl.UpdateControl(deltaTime);
		_charPawn.UpdatePawn(deltaTime);
		_animationSet.UpdateAnimation(deltaTime);

		// 캐릭터 스피드 업데이트
		UpdateCharSpeed(deltaTime);
	}
}
