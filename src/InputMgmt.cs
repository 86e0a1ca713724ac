/*
 * Turns a UI slider into a pull-and-release bow control for the ARC game. Start wires
 * SliderInputDelegate and looks up the ArcMain → ArcManager → player manager chain. Dragging
 * delays the shot state and, the first time the slider passes 0.9, resets calibration and shows
 * guides. Releasing by tap or move-off passes the value to UpdateSliderForControl, which fires the
 * arrow at 0.7 or more; otherwise Update rewinds the slider to zero. While the slider is pressed,
 * the pause button is moved off screen.
 */
using UnityEngine;

public class ArrowSliderInfo
{
	protected bool isDrag=false;
	protected bool isChanged=false;
	
	public bool IsDrag
	{
		get{ return isDrag; }
		set{ isDrag = value; }
	}
	
	public bool IsChanged
	{
		get{ return isChanged; }
		set{ isChanged = value; }
	}

	public void Init()
	{
		IsDrag = false;
		IsChanged = false;
	}
}

public class InputMgmt : MonoBehaviour {
	/// <summary>
	/// Minimum slider value, on a 0..1 scale, at which a release fires the arrow.
	/// </summary>
	private const float valueManjang = 0.7f;
	
	private	ArrowSliderInfo _sliderInfo;

	public UISlider	_slider;	
	private TextMesh _str;
	private ArcMain	_arcMain;
	private ArcPlayerManager _arcPlayerManager;		
	public ArcManager _arcManager;
			
	 private bool _IsPullAString;
	private bool _isStopSlider = false;
	
	private bool _reverse = false;
	private UIButton _pauseBtn;
	
	private Vector3 _pauseBtnPosition;
	
	private bool _pressedSlider = false;

	// Use this for initialization
	void Start () {
		if (BaseGame.sound == null) {
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		}
		
		if (BaseGame.gameIndex == (int)EGameIndex.ARC) {
			InitSlider ();
			LinkedObject ();
			_pauseBtn = GameObject.Find("button_pause").GetComponent<UIButton>();
			_pauseBtnPosition = _pauseBtn.transform.localPosition;
			
		} else if (BaseGame.gameIndex == (int)EGameIndex.SHO_) {			
			_arcMain 		= null;			
			_arcPlayerManager 	= null;
			_arcManager	 	= null;
		}
	}

	// Update is called once per frame
	void Update () {
		// Rewinds at 4 units per second, so a release at 0.6 returns to zero in 0.15 s, and the
		// aiming animation is cleared when it lands.
		if (_reverse) {
			
			_slider.Value -= Time.deltaTime * 4; 
			if(_slider.Value <= 0)
			{
				_slider.Value = 0;
				_reverse = false;			
				 _arcPlayerManager.Clear_AimingAnimation();
			}
			else
				_pauseBtn.transform.localPosition = new Vector3(0, 0, 0);
		}

		
		if(_pauseBtn != null)
		{
			
			// This runs every frame, so the pause button stays at y = -10000 for as long as the
			// slider is held.
			if(!_pressedSlider)
				_pauseBtn.transform.localPosition = _pauseBtnPosition;
			else
				_pauseBtn.transform.localPosition = new Vector3(0, -10000, 0);
			
		}
	}
	
	/// <summary>
	/// Each link depends on the one before it, and a null at any step leaves the later fields
	/// unchanged. Event handlers call this again when their references are still null.
	/// </summary>
	private void LinkedObject () {		
		GameObject _starter = 	GameObject.Find("ArcStarter");
		_arcMain = _starter.GetComponent<ArcMain>();
		
		if(_arcMain != null ){
			_arcManager = _arcMain.getManager();
		}		
		if(_arcManager != null ){			
			_arcPlayerManager  = _arcManager.getPlayerManager();			
		}		
   }

    private void SetFlamethrowerForce()
    {		
			
		// Hysteresis: the string counts as pulled once the value exceeds 65% and plays the sound
		// once, and it is released only after dropping below 30%. Values between the two
		// thresholds keep the current state.
		if ( !_IsPullAString ) 
        {
        	if ( (int)(_slider.Value * 100) > 65 )
            {
            	_IsPullAString = true;
            	BaseGame.sound.Play_Sound(CM_SOUND.SFX_ARC_ARROW,false);
            }            
        }
        else 
        {		
        	if ( (int)(_slider.Value * 100) < 30 ) 
            {
            	_IsPullAString = false;
            }
        }        
    }
	
	public void InitSlider()
	{
		if(_slider == null)
			return;
		
		_IsPullAString = false;
		
		_sliderInfo = new ArrowSliderInfo();
		_sliderInfo.Init();
		
		// Must run before events arrive, because the delegate and GetSliderValue dereference
		// _sliderInfo.
		_slider.AddInputDelegate(SliderInputDelegate);		
		
	}
	
	public void PlaySlider()
	{
		_isStopSlider = false;	
	}
	
	public void StopSlider()
	{
		
		// While stopped, the delegate forces the value back to zero and ignores events until
		// PlaySlider is called.
		_isStopSlider = true;
		_IsPullAString = false;
		
		UIManager.instance.Detarget(_slider);
		UIManager.instance.FocusObject = null;
		
		_slider.Value = 0;		
		_sliderInfo.Init();
			
	}	
	
	
	public void Pause(){
		_slider.Value = 0;		
		UpdateSliderForControl(0);
	}
	


	
	private void SliderInputDelegate(ref POINTER_INFO ptr)
	{		
		if(_isStopSlider){
			_slider.Value = 0;
			return;
		}

		//누름
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			_reverse = false;
			_pressedSlider = true;
		}
		//누름 종료
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{		
			_pressedSlider = false;
		}

		//드래그
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			_sliderInfo.IsDrag = true;
			_reverse = false;
			// Called on every drag event, so the shot state change is pushed back 1 s each time.
			_arcMain.delayStateChange(GGameState.ROUND_SHOT, 1.0f);


			// IsChanged latches, so the calibration reset and guide display happen once per pull.
			// TAP and MOVE_OFF clear it.
			if(_sliderInfo.IsChanged == false && _slider.Value > 0.9)
			{
				_sliderInfo.IsChanged = true;
				
				if (BaseGame.gameIndex == (int)EGameIndex.ARC) {
					
					_arcManager.ResetCalibration();
					_arcManager.ShowHud (true);
					if(GameSaveLoad.instance.Get_Data().istilt)
						_arcManager.showGuideUI("guide_tilt_panel", true);
					
					_arcManager.showGuideUI("guide_shoot_panel", true);
				}
			}
		}
		//날림
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{			
			_pressedSlider = false;
			if(_arcPlayerManager == null){
				LinkedObject();
			}
			_arcPlayerManager.Clear_AimingAnimation();
			
			// The value is captured before UpdateSliderForControl may reset the slider to zero.
			float value = _slider.Value;	
			
			
			_sliderInfo.IsDrag = false;
			_sliderInfo.IsChanged = false;
			
			_arcManager.ShowHud (false);
			// 슬라이더 강제로 날림!
			_reverse = true;			
			
			if(_arcPlayerManager == null){
				LinkedObject();
			}
			UpdateSliderForControl(value);
			
		}
		//Reset
		else if(ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
		{
			_pressedSlider = false;
			if(_arcPlayerManager == null){
				LinkedObject();
			}
			// Move-off handling is the same as a tap, except it also clears the pull state and
			// hides the guide panels.
			_arcPlayerManager.Clear_AimingAnimation();
			float value = _slider.Value;
			_IsPullAString=false;
			
			_sliderInfo.IsDrag = false;
			_sliderInfo.IsChanged = false;
			
			_arcManager.ShowHud (false);
			// 슬라이더 강제로 날림!
			_reverse = true;			
			
			if(_arcPlayerManager == null){
				LinkedObject();
			}
			UpdateSliderForControl(value);
			if(GameSaveLoad.instance.Get_Data().istilt)
				_arcManager.showGuideUI("guide_tilt_panel", false);
			
			_arcManager.showGuideUI("guide_shoot_panel", false);
		}
	}	
	
	/// <summary>
	/// Returns 0 before InitSlider has run. While dragging or rewinding, it also drives the aiming
	/// animation with the value as a percentage, for example 0.45 → 45.
	/// </summary>
	public float GetSliderValue()
	{ 
		if(_sliderInfo == null)
			return 0.0f;
		
		if(_sliderInfo.IsDrag || _reverse)
		{
			Debug.Log("_sliderInfo.IsDrag "+ _sliderInfo.IsDrag);
			Debug.Log("_reverse "+ _reverse);
			
			_arcPlayerManager.SetPos_AimingAnimation(_slider.Value * 100);
		}
				
		return _slider.Value;
	}
	private void UpdateSliderForControl(float _value)
	{
		if(_arcManager == null){
			LinkedObject();
		}
		
		
		// Values below 0.4 switch _isCensorOn off, and 0.4 or more switch it on, whether or not
		// the shot fires.
		if(_value < 0.4f){
			_arcManager._isCensorOn=false;
		}else{
			_arcManager._isCensorOn=true;
		}
		
		// At 0.7 or above, the slider is hidden, the arrow fires and the rewind is cancelled by
		// resetting the value to zero directly.
		if(_value >= valueManjang)
		{			
			HideSlider(true);
			_arcManager.StartFireArrow();
			_slider.GetKnob().SetControlState(UIButton.CONTROL_STATE.NORMAL);
			_slider.Value = 0;
			_reverse = false;
		}else
			HideSlider(false);
	}
	
	
	/// <summary>
	/// Hides by moving the slider to x = 500 and shows it by restoring a fixed local position; the
	/// pause button is hidden or shown with it.
	/// </summary>
	public void HideSlider(bool isHide){
		if(isHide)
			_slider.transform.localPosition = new Vector3(500f, 0f, 0f);
		else
			_slider.transform.localPosition = new Vector3(12.81531f, -0.1191647f, 2f);
		
		_pauseBtn.Hide(isHide);
		
		_IsPullAString = false;
	}
}
