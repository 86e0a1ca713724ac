/*
 * Turns touch events on the left, right, jump and spurt buttons into press states and a queue of
 * key presses for the game to read. Start registers one handler per button, and each disabled left
 * or right button shares the handler of its enabled twin. Every handler first asks Touch_KeyRock
 * whether input is allowed right now. A press records PRESS and appends to key_sied_buf, which
 * Check_SidekeyTemp drains one entry at a time. Left and right presses also play one of four
 * pooled particle effects at the touch point, and OnDestroy removes the pool and the handlers.
 */
using UnityEngine;
using System.Collections.Generic;

public class cm_touchButton : MonoBehaviour {
	
	private Camera guicamera;
	private Vector3 point;
	private bool key_rock;
	
	public UIButton				leftButton;
	public UIButton				rightButton;
	public UIButton				leftDisableButton;
	public UIButton				rightDisableButton;
	public UIButton				jumpButton;
	public UIButton				spurtButton;
	
	public GameObject parricle_button;
	private int m_paticleindex;
	private int m_maxpaticle;
	/// <summary>
	/// Pool of four effects reused round robin by set_paticle. Clear(true) in init keeps them from
	/// showing anything before their first press.
	/// </summary>
	private ParticleSystem[] paticleSystem;
	private GameObject[] parricle_obj;
	
	public PRESS_STATE		leftInfo;
	public PRESS_STATE		rightInfo;
	public PRESS_STATE		jumpInfo;
	public PRESS_STATE		spurtInfo;
	
	/// <summary>
	/// FIFO of pressed keys, filled only during GO or RUN and read oldest first by
	/// Check_SidekeyTemp.
	/// </summary>
	public List<PRESS_KEY> 	key_sied_buf;

	void Start () {
		guicamera = GameObject.Find("GuiCamera").GetComponent<Camera>();
		key_sied_buf = new List<PRESS_KEY>();

		// 터치 이벤트 핸들러 등록
		leftButton.AddInputDelegate( new EZInputDelegate( leftInputDelegate ) );
		rightButton.AddInputDelegate( new EZInputDelegate( RightInputDelegate ) );
		leftDisableButton.AddInputDelegate( new EZInputDelegate( leftInputDelegate ) );
		rightDisableButton.AddInputDelegate( new EZInputDelegate( RightInputDelegate ) );
		jumpButton.AddInputDelegate( new EZInputDelegate( JumpInputDelegate ) );
		spurtButton.AddInputDelegate( new EZInputDelegate( SpurtInputDelegate ) );

		init_paticle();
	}

	void init_paticle()
	{
		m_paticleindex = 0;
		m_maxpaticle = 4;
		
		paticleSystem = new ParticleSystem[m_maxpaticle];
		parricle_obj = new GameObject[m_maxpaticle];
		
		m_paticleindex = 0;
		
		for( int i = 0 ; i < m_maxpaticle; i++ ){
			parricle_obj[i] = (GameObject)Instantiate(parricle_button,Vector3.zero,Quaternion.identity);
			paticleSystem[i] =  parricle_obj[i].GetComponent<ParticleSystem>();
			paticleSystem[i].Clear(true);
		}
	}
	/// <summary>
	/// The index wraps after the last slot, 0, 1, 2, 3, 0, so a fifth quick press restarts the
	/// first effect.
	/// </summary>
	void set_paticle(Vector3 _position)
	{
		paticleSystem[m_paticleindex].transform.position = _position;
		paticleSystem[m_paticleindex].Clear(true);
		paticleSystem[m_paticleindex].Play();
		
		m_paticleindex++;
		if( m_paticleindex  > m_maxpaticle - 1 ){
			m_paticleindex = 0;
		}
	}
	
	void OnDestroy()
	{
		for( int i = 0 ; i < m_maxpaticle; i++ ){
			paticleSystem[i] = null;
			Destroy(parricle_obj[i]);
		}
		paticleSystem = null;
		parricle_obj = null;
		
		// Each removal builds a new delegate of the same method, matching the instances added in
		// Start.
		leftButton.RemoveInputDelegate( new EZInputDelegate( leftInputDelegate ) );
		rightButton.RemoveInputDelegate( new EZInputDelegate( RightInputDelegate ) );
		leftDisableButton.RemoveInputDelegate( new EZInputDelegate( leftInputDelegate ) );
		rightDisableButton.RemoveInputDelegate( new EZInputDelegate( RightInputDelegate ) );
		jumpButton.RemoveInputDelegate( new EZInputDelegate( JumpInputDelegate ) );
		spurtButton.RemoveInputDelegate( new EZInputDelegate( SpurtInputDelegate ) );
	}

	/// <summary>
	/// Resets all four press states to NULL and empties the key queue.
	/// </summary>
	public void Clear() {
		leftInfo = PRESS_STATE.NULL;
		rightInfo = PRESS_STATE.NULL;
		jumpInfo = PRESS_STATE.NULL;
		spurtInfo = PRESS_STATE.NULL;
		
		Init_keyTemp();
	}	
	
	/// <summary>
	/// Returns true when touches must be ignored. In the triple jump (gameIndex 2), input is
	/// allowed in LOCK2, JUMP1 or JUMP2, or while the local player's state is 11 to 19. In other
	/// games, only the state range 11 to 19 allows it. For example, player state 15 always lets
	/// input through.
	/// </summary>
	bool Touch_KeyRock()
	{
		if(BaseGame.gameIndex == 2){ //triple
			if( Game_Data.state == GAME_STATE.LOCK2 ||
				Game_Data.state == GAME_STATE.JUMP1 ||
				Game_Data.state == GAME_STATE.JUMP2 ||
				(Game_Data.player_data[BaseGame.myLineNumber].state >=  11 && Game_Data.player_data[BaseGame.myLineNumber].state <=  19 )){
				return false;
			}else{
				return true;
			}			
		}else{
			if(Game_Data.player_data[BaseGame.myLineNumber].state >=  11 && Game_Data.player_data[BaseGame.myLineNumber].state <=  19 )
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
	
	// 터치시 눌림 판단 리스너(왼쪽)
	void leftInputDelegate( ref POINTER_INFO ptr ) {
		if( Touch_KeyRock()){
			return;
		}
		
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) {				
			leftInfo = PRESS_STATE.PRESS;
			
			// The screen position is projected 8 units in front of the GUI camera so the particle
			// appears over the pressed spot.
			point = guicamera.ScreenToWorldPoint(new Vector3(ptr.origPos.x, ptr.origPos.y, 8));
			set_paticle(point);
			Add_SidekeyTemp(PRESS_KEY.LEFT);
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {
			leftInfo = PRESS_STATE.MOVE;
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ) {
			leftInfo = PRESS_STATE.NULL;
		}
	}
	// 터치시 눌림 판단 리스너(오른쪽)
	void RightInputDelegate( ref POINTER_INFO ptr ) {
		if( Touch_KeyRock()){
			return;
		}
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) {			
			rightInfo = PRESS_STATE.PRESS;
			
			point = guicamera.ScreenToWorldPoint(new Vector3(ptr.origPos.x, ptr.origPos.y, 8));
			set_paticle(point);
			
			Add_SidekeyTemp(PRESS_KEY.RIGHT);
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {
			rightInfo = PRESS_STATE.MOVE;
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ) {
			rightInfo = PRESS_STATE.NULL;
		}
	}
	// 터치시 눌림 판단 리스너(점프) 
	void JumpInputDelegate( ref POINTER_INFO ptr ) {
		if( Touch_KeyRock()){ return; }
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) {
			// Jump empties the queue before adding itself, so earlier side presses are dropped and
			// JUMP is the only queued key.
			Init_keyTemp(); // 키버퍼 초기화 
			
			jumpInfo = PRESS_STATE.PRESS;	
			Add_SidekeyTemp(PRESS_KEY.JUMP);
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {
			jumpInfo = PRESS_STATE.MOVE;
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ) {
			jumpInfo = PRESS_STATE.NULL;
		}
	}
	
	// 터치시 눌림 판단 리스너(스퍼트)
	void SpurtInputDelegate( ref POINTER_INFO ptr ) {
		if( Touch_KeyRock()){ return; }		
		
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS ) {
			// Spurt likewise replaces any queued side presses with a single SPURT.
			Init_keyTemp(); // 키버퍼 초기화 
			
			spurtInfo = PRESS_STATE.PRESS;
			Add_SidekeyTemp(PRESS_KEY.SPURT);
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG ) {
			spurtInfo = PRESS_STATE.MOVE;
		}
		else if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ) {
			spurtInfo = PRESS_STATE.NULL;
		}
	}
	
	// 사이드 키버퍼 초기화 
	public void Init_keyTemp() {
		key_sied_buf.Clear();
	}
	// 사이드 키버퍼에 추가 
	public void Add_SidekeyTemp(PRESS_KEY _event) {
		// Presses outside GO and RUN are not queued at all, though the press state above is still
		// set.
		if( Game_Data.state == GAME_STATE.GO ||
			Game_Data.state == GAME_STATE.RUN ){
			key_sied_buf.Add(_event);
		}
	}
	// 사이드 키버퍼 상태값 판단 
	public PRESS_KEY Check_SidekeyTemp() {
		// Returns PRESS_KEY.NULL when the queue is empty, otherwise removes and returns the oldest
		// entry.
		PRESS_KEY key = PRESS_KEY.NULL;
		
		if( key_sied_buf.Count > 0 ) {
			key = key_sied_buf[0];
			key_sied_buf.RemoveAt( 0 );
		}
		return key;
	}
	
	// 사이드 버튼 보이고 감추기
	public void set_ui(bool _left,bool _right)
	{
		if( _left == true ){
			leftButton.Hide(false);
			leftDisableButton.Hide(true);
			leftButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}else{
			leftButton.Hide(true);
			leftDisableButton.Hide(false);
			leftDisableButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
		//right
		if( _right == true ){
			rightButton.Hide(false);
			rightDisableButton.Hide(true);
			rightButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}else{
			rightButton.Hide(true);
			rightDisableButton.Hide(false);
			rightDisableButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}
}
