/*
 * Paces the local player's idle animations between shots with one standby timer shared by two
 * routines. UpdateToAimAndWait plays an aim pose while bullets remain and an empty-gun pose
 * otherwise, and UpdateToWaitingAndHand raises the other arm only when out of bullets. Both do
 * nothing from SHOT_FINISH up to GAME_FINISH and while "chr_sho_03" plays.
 */
using UnityEngine;

public class DtrapControl : MonoBehaviour {
	private		bool	_is_attached = false;
	private		DtrapMain		_dtrapMain;
	private		DtrapManager	_dtrapManager;
	private 	float	_standby_time = 0.0f;
	private		float	_max_standby_time  = 1.5f;
	private		float	_max_waiting_and_hand_time = 1.5f;
	
	void Awake()
	{
		Attached();
	}
	
	/// <summary>
	/// Runs from both Awake and Start. _is_attached is set only when both DtrapMain and its manager
	/// are found, so Start can retry a lookup that failed in Awake.
	/// </summary>
	void	Attached()
	{
		if(_is_attached){ return; }
		GameObject game_object = GameObject.Find("DtrapStarter");
		_dtrapMain = game_object.GetComponent<DtrapMain>();
		if(_dtrapMain == null)
		{	_dtrapManager = _dtrapMain.getManager();	}

		if(_dtrapManager == null)
		{	_dtrapManager = _dtrapMain.getManager();	}
		
		if(_dtrapMain != null && _dtrapManager != null )
		{	_is_attached = true; 	}
	}
	
	// Use this for initialization
	void Start ()
	{
		Attached();
	}
	
	void	UpdateToAimAndWait()
	{
		DtrapGameState game_state = _dtrapManager.getGameState();
		if(game_state.state >= GGameState.SHOT_FINISH && game_state.state < GGameState.GAME_FINISH)
		{
			return;
		}
		
		_standby_time += Time.deltaTime;
		if(_dtrapManager._playerManager.IsPlaying(BaseGame.myLineNumber, "chr_sho_03") == true ){ return;}
		// The timer keeps growing while the shot clip plays, so the pose can fire as soon as that
		// clip ends.
		if(_max_standby_time > _standby_time){	return; }
		
		if( game_state.getRemainedBullet() > 0 )
		{
			_standby_time = 0.0f;
			_dtrapManager._playerManager.playAimAndWaitAnimation();
		}
		else
		{
			_standby_time = 0.0f;
			// After an empty-gun pose the next wait is a random 1 to 2 seconds; the aim branch
			// keeps the previous threshold, which starts at 1.5.
			_max_standby_time = UnityEngine.Random.Range(1.0f, 2.0f);
			_dtrapManager._playerManager.playEmptyIsBulletAnimation();
		}
	}
	
	void	UpdateToWaitingAndHand()
	{
		DtrapGameState game_state = _dtrapManager.getGameState();
		if(game_state.state >= GGameState.SHOT_FINISH && game_state.state < GGameState.GAME_FINISH)
		{ return; }
		
		_standby_time += Time.deltaTime;
		if(_dtrapManager._playerManager.IsPlaying(BaseGame.myLineNumber, "chr_sho_03") == true ){ return;}
		if(_max_waiting_and_hand_time > _standby_time){	return; }
		if( game_state.getRemainedBullet() > 0 )
		{	return;		}		// 장전 되었으면 넘어 간다.
		_standby_time = 0.0f;
		_max_waiting_and_hand_time = UnityEngine.Random.Range(1.0f, 2.0f);
		_dtrapManager._playerManager.playStayAnimation(BaseGame.myLineNumber, true); // 반대쪽 팔을 들자.!!		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void	OnGUI()
	{
	}
}
