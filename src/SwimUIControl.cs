/*
 * Drives a two-slider touch control for swimming. Pressing a side's slider starts a particle trail
 * at its knob, and dragging pushes the trail forward. Release reports the slider value and touch
 * start time to the player's CharControl, then snaps the slider back to zero. The outer component
 * owns both items, ticks their particles every frame, routes pointer events by side, and switches
 * the panel on and off through ShowControlUI. Enabling only starts the panel's bring-in
 * transition; the sliders accept input once ShowTransitionCompleted sees that transition end while
 * control is still enabled.
 */
using UnityEngine;

public class SwimUIControl : MonoBehaviour
{
	// Control Particle
	public GameObject ReadyParticle;

	// Control Parameter
	protected bool _controlEnabled = false;
	protected UIPanel _uiControlPanel = null;
	/// <summary>
	/// Holds the left and right items in that order, so indexing by (int)ETouchControlPos relies on
	/// LControl and RControl being the first two values and Max counting them.
	/// </summary>
	protected SwimControlItem[] _uiSwimControlItem = null;
	protected SwimUITurn _swimUITurnObj = null;

	// Debug
	protected bool _isDebugPushKeyL = false;
	protected bool _isDebugPushKeyR = false;

	public bool IsControlEnabled { get { return _controlEnabled; } }

	// Unity define
	void Start()
	{
		// Control
		_uiControlPanel = CommonMisc.GetComponent<UIPanel>("UIControlPanel");
		// Registers the callback that turns slider input on once the panel's show transition ends;
		// SetControlEnable only starts the transition.
		CommonMisc.AddTransitionEndDelegate(_uiControlPanel, 0, ShowTransitionCompleted);

		_uiSwimControlItem =
			new SwimControlItem[]
			{
				new SwimControlItem(this, ETouchControlPos.LControl, "LSlider"),
				new SwimControlItem(this, ETouchControlPos.RControl, "RSlider")
			};

		// Turn
		_swimUITurnObj = CommonMisc.GetComponent<SwimUITurn>("SwimUITurn");
	}

	void OnDestroy()
	{
		_uiControlPanel = null;
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			_uiSwimControlItem[i].Destroy();
			_uiSwimControlItem[i] = null;
		}
		_uiSwimControlItem = null;

		_swimUITurnObj = null;
	}

	void Update()
	{
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			// Advances each side's particle trail every frame, whether or not control is enabled.
			_uiSwimControlItem[i].UpdateControlItem(Time.deltaTime);
		}
	}

	// Input Delegate
	public void LInputDelegate(ref POINTER_INFO ptr)
	{
		InputDelegate(ref ptr, ETouchControlPos.LControl);
	}
	
	public void RInputDelegate(ref POINTER_INFO ptr)
	{
		InputDelegate(ref ptr, ETouchControlPos.RControl);
	}
	
	protected void InputDelegate(ref POINTER_INFO ptr, ETouchControlPos controlPosType)
	{
		// While disabled, every pointer event is dropped here before reaching either item.
		if (_controlEnabled == false)
		{
			return;
		}
		
		switch (ptr.evt)
		{
		case POINTER_INFO.INPUT_EVENT.PRESS:
		case POINTER_INFO.INPUT_EVENT.RELEASE:
		case POINTER_INFO.INPUT_EVENT.TAP:
		case POINTER_INFO.INPUT_EVENT.DRAG:
			// Press, release, tap and drag go only to the item of the side whose delegate fired.
			_uiSwimControlItem[(int)controlPosType].InputDelegate(ref ptr);
			break;
			
		case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
			{
				_uiSwimControlItem[i].InputDelegate(ref ptr);
			}
			break;
		}
	}
	
	// Interface
	public void ShowControlUI(int type)
	{
		// The int is cast to ETouchControlState; values outside the four handled cases change
		// nothing. Reset and ShowTurnClick also switch the separate turn control off or on, while
		// EnableTrue and EnableFalse leave it as it is.
		switch((ETouchControlState)type)
		{
		case ETouchControlState.Reset:
			SetControlEnable(false);
			_swimUITurnObj.SetControlEnable(false);
			break;
		case ETouchControlState.EnableTrue:
			SetControlEnable(true);
			break;
		case ETouchControlState.EnableFalse:
			SetControlEnable(false);
			break;
		case ETouchControlState.ShowTurnClick:
			SetControlEnable(false);
			_swimUITurnObj.SetControlEnable(true);
			break;
		}
	}
	
	public bool IsControlReadyPushState()
	{
		if (IsControlEnabled == false)
		{
			return false;
		}
		
		// Passing Max checks both sliders, so this is true only while each slider's Value is at
		// least 0.5; with one side at 0.7 and the other at 0.4 it returns false.
		bool pushing = IsValidTouchDrag(ETouchControlPos.Max, 0.5f);

		return pushing;
	}
	
	// Function
	public void SendUISpeedControlResult(ETouchControlPos controlType, float validValue, float touchActiveTime)
	{
		// Raises any value below 0.1 to 0.1, so a release with the slider at 0 still reports 0.1.
		if (validValue < 0.1f)
		{
			validValue = 0.1f;
		}
		
		CharControl charControlInst = CharManager.GetInstance().PlayerUserAsset.CharControl;
		charControlInst.WriteUISpeedControlResult(controlType, validValue, touchActiveTime);
	}
	
	protected void ResetControl()
	{
		// Reset
		CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			_uiSwimControlItem[i].Reset();
		}

		// Debug
		_isDebugPushKeyL = false;
		_isDebugPushKeyR = false;
	}
	
	protected void SetControlEnable(bool enable)
	{
		// Runs before the equality check, so even a call that leaves the flag unchanged still
		// resets both items and the stored results.
		ResetControl();
		{
			if (IsControlEnabled == enable)
			{
				return;
			}
			_controlEnabled = enable;

			// Reset
			CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();
			if (enable)
			{
				CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.BringInForward);
			}
			else
			{
				for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
				{
					// Disabling turns slider input off at once, before the dismiss transition
					// starts, while enabling waits for ShowTransitionCompleted.
					_uiSwimControlItem[i].ControlEnable(false);
				}

				CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.DismissBack);
			}
		}
	}
	
	protected void ShowTransitionCompleted(EZTransition transition)
	{
		// Acts only when the finished transition belongs to the control panel and control is still
		// enabled, so a panel disabled mid-transition keeps its sliders off.
		if (transition.MainSubject.name == "UIControlPanel" && transition.IsRunning() == false &&
		    IsControlEnabled == true)
		{
			for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
			{
				_uiSwimControlItem[i].ControlEnable(true);
				ResetControl();
			}
		}
	}
	
	protected bool IsValidTouchDrag(ETouchControlPos touchPos, float sliderValue)
	{
		// Rejects positions outside LControl..Max; Max itself is accepted and means every side.
		if (touchPos < ETouchControlPos.LControl || touchPos > ETouchControlPos.Max)
		{
			return false;
		}

		if (touchPos == ETouchControlPos.Max)
		{
			for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
			{
				// A slider below the threshold fails the check; a Value equal to the threshold
				// passes.
				if (sliderValue > _uiSwimControlItem[i].Slider.Value)
				{
					return false;
				}
			}
		}
		else
		{
			if (sliderValue > _uiSwimControlItem[(int)touchPos].Slider.Value)
			{
				return false;
			}
		}

		return true;
	}

	// Control Item
	protected class ControlParticle
	{
		/// <summary>
		/// Each side keeps a ring of three effects, so a new touch can start one while earlier
		/// trails still finish; they are the children named 1, 2 and 3 under the object named after
		/// the slider.
		/// </summary>
		public const int MaxParticle = 3;

		public GameObject[] ParticleObjs = null;
		public ParticleSystem[] SwimParticles = null;
		public Transform[] TransformParticles = null;
		/// <summary>
		/// True while a trail still follows the touch; EndPosition sets it false so UpdateParticle
		/// recycles the effect after it reaches its target and stops playing.
		/// </summary>
		public bool[] IsParticleMoves = null;
		public float[] ParticleTargets = null;
		/// <summary>
		/// Index of the effect used by the latest touch; BeginPosition advances it before use, so
		/// the first touch after a reset uses index 1.
		/// </summary>
		public int CurrentIndex = 0;

		public void Initialize(string findRootName)
		{
			// Object 생성 
			ParticleObjs = new GameObject[MaxParticle];
			SwimParticles = new ParticleSystem[MaxParticle];
			TransformParticles = new Transform[MaxParticle];
			ParticleTargets = new float[MaxParticle];
			IsParticleMoves = new bool[]{true, true, true};
			CurrentIndex = 0;

			GameObject rootObj = GameObject.Find(findRootName);
			for (int i = 0; i < MaxParticle; ++i)
			{
				string pName = (i + 1).ToString();
				ParticleObjs[i] = CommonMisc.GetGameObject(rootObj.gameObject, pName);
				SwimParticles[i] = ObjectTools.findChild(ParticleObjs[i], "sw_con_point_01").GetComponent<ParticleSystem>();
				TransformParticles[i] = ParticleObjs[i].transform;
			}
		}

		public void Destroy()
		{
			for (int i = 0; i < MaxParticle; ++i)
			{
				ParticleObjs[i] = null;
				SwimParticles[i] = null;
				TransformParticles[i] = null;
			}
			ParticleObjs = null;
			SwimParticles = null;
			TransformParticles = null;
			ParticleTargets = null;
			IsParticleMoves = null;
		}

		public void UpdateParticle(float deltaTime)
		{
			for (int i = 0; i < MaxParticle; ++i)
			{
				Transform trans = TransformParticles[i];
				if (trans.localPosition.x != ParticleTargets[i])
				{
					float diff = ParticleTargets[i] - trans.localPosition.x;
					// Moves at most 32 local units per second, and the last step covers exactly
					// the remaining gap: with deltaTime 0.05 a distance of 5 moves 1.6, a distance
					// of 1 moves 1.
					float v = 32f * deltaTime;
					float gap = Mathf.Abs(diff) > v ? v : diff;

					SetPosition(i, trans.localPosition.x + gap);
				}
				else
				{
					if (IsParticleMoves[i] == false)
					{
						// A released trail returns to x 0 only after its particle system is no
						// longer alive, so emitted particles play out first.
						if (SwimParticles[i].IsAlive() == false)
						{
							ParticleTargets[i] = 0f;
							IsParticleMoves[i] = true;
							SetPosition(i, 0f);

							// Clear & Stop
							SwimParticles[i].Clear(true);
							SwimParticles[i].Stop();
						}
					}
				}
			}
		}

		public void Reset()
		{
			for (int i = 0; i < MaxParticle; ++i)
			{
				ParticleTargets[i] = 0.0f;
				IsParticleMoves[i] = true;
				SetPosition(i, 0f);

				// Clear & Stop
				SwimParticles[i].Clear(true);
				SwimParticles[i].Stop();
			}
			CurrentIndex = 0;
		}

		public void BeginPosition(Vector3 localPosition)
		{
			// CurrentIndex 업데이트
			if (CurrentIndex + 1 >= MaxParticle)
			{
				CurrentIndex = 0;
			}
			else
			{
				++CurrentIndex;
			}

			// Clear & Play 
			SwimParticles[CurrentIndex].Clear(true);
			SwimParticles[CurrentIndex].Play();

			// 위치 설정 및 Target 설정 
			SetPosition(CurrentIndex, localPosition.x);
			ParticleTargets[CurrentIndex] = localPosition.x;
			IsParticleMoves[CurrentIndex] = true;
		}
		
		public void MovePosition(Vector3 localPosition)
		{
			// x의 감소는 이동시키지 않는다.(항상 증가만)
			if (localPosition.x <= ParticleTargets[CurrentIndex])
			{
				return;
			}
			ParticleTargets[CurrentIndex] = localPosition.x;
		}
		
		public void EndPosition(Vector3 localPosition)
		{
			MovePosition(localPosition);

			// Marks the trail as released; it keeps sliding to its final target before
			// UpdateParticle clears it.
			IsParticleMoves[CurrentIndex] = false;
		}
		
		protected void SetPosition(int index, float xPos)
		{
			Transform trans = TransformParticles[index];
			Vector3 localPosition = trans.localPosition;
			localPosition.x = xPos;
			trans.localPosition = localPosition;
		}
	}
	
	/// <summary>
	/// Wraps one side's UISlider and knob with its particle ring, tracking a single touch from
	/// press to release.
	/// </summary>
	protected class SwimControlItem
	{
		protected SwimUIControl _owner = null;
		protected ETouchControlPos _controlPosType = ETouchControlPos.LControl; 

		// Control
		public UISlider Slider = null;
		public GameObject SliderKnob = null;
		public Transform SliderKnobTransform = null;
		public ControlParticle ControlParticle = null;

		// Logic
		public int TouchID = -1;
		/// <summary>
		/// Time.time when the tracked touch began; it is passed on at release as a start time, not
		/// a duration.
		/// </summary>
		public float TouchActiveTime = 0.0f;

		// Function
		public SwimControlItem(SwimUIControl owner, ETouchControlPos controlPosType, string sliderName)
		{
			_owner = owner;
			_controlPosType = controlPosType;

			Slider = CommonMisc.GetComponent<UISlider>(sliderName);
			Slider.Start();
			// The item also receives input straight from the slider, besides whatever the owner
			// forwards.
			Slider.AddInputDelegate(InputDelegate);

			string knobName = sliderName + " - Knob";
			SliderKnob = CommonMisc.GetGameObject(Slider.gameObject, knobName);
			SliderKnobTransform = SliderKnob.transform;

			ControlParticle = new ControlParticle();
			ControlParticle.Initialize(sliderName);
		}
		
		public void Destroy()
		{
			_owner = null;
			Slider = null;
			SliderKnob = null;
			ControlParticle.Destroy();
			ControlParticle = null;
		}
		
		public void UpdateControlItem(float deltaTime)
		{
			ControlParticle.UpdateParticle(deltaTime);
		}
		
		public void Reset()
		{
			// Value
			TouchID = -1;
			TouchActiveTime = 0.0f;
			Slider.Value = 0.0f;
			SliderKnobTransform.localPosition = Vector3.zero;
			ControlParticle.Reset();
		}

		public void ControlEnable(bool enable)
		{
			Slider.controlIsEnabled = enable;
		}

		public bool IsSliderMax()
		{
			if (Slider.Value >= 1f)
			{
				return true;
			}
			return false;
		}		
		
		// Input Delegate
		public void InputDelegate(ref POINTER_INFO ptr)
		{
			switch (ptr.evt)
			{
			case POINTER_INFO.INPUT_EVENT.PRESS:
				InputTouchDown(ref ptr);
				break;

			case POINTER_INFO.INPUT_EVENT.DRAG:
				// Drag and release call InputTouchDown first, so a gesture whose press was missed
				// still starts tracking; a tap only ends an existing touch.
				InputTouchDown(ref ptr);
				InputTouchMove(ref ptr);
				break;

			case POINTER_INFO.INPUT_EVENT.RELEASE:
				InputTouchDown(ref ptr);
				InputTouchUp(ref ptr);
				break;

			case POINTER_INFO.INPUT_EVENT.TAP:
				InputTouchUp(ref ptr);
				break;
			}
		}
		
		protected void InputTouchDown(ref POINTER_INFO ptr)
		{
			// Only the first touch is latched; later presses or drags while one is tracked change
			// nothing.
			if (TouchID == -1)
			{
				TouchID = ptr.id;
				TouchActiveTime = Time.time;
				ControlParticle.BeginPosition(SliderKnobTransform.localPosition);				
			}
		}
		
		protected void InputTouchMove(ref POINTER_INFO ptr)
		{
			if (TouchID != -1)
			{
				ControlParticle.MovePosition(SliderKnobTransform.localPosition);
			}
		}
		
		protected void InputTouchUp(ref POINTER_INFO ptr)
		{
			if (TouchID != -1)
			{
				ControlParticle.EndPosition(SliderKnobTransform.localPosition);

				// Control 계산을 위한 정보 전달 
				_owner.SendUISpeedControlResult(_controlPosType, Slider.Value, TouchActiveTime);

				// Reset slider
				Slider.Value = 0f;
				SliderKnobTransform.localPosition = Vector3.zero;
				
				// Reset
				TouchID = -1;
				TouchActiveTime = 0.0f;
			}
		}		
	}
}
