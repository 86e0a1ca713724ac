/*
 * Turns presses on a left and a right on-screen button into timing results for the player's
 * character, and reports whether both are held. Start builds one PjumpControlItem per side,
 * indexed by the side's enum value cast to int. Each item hooks its button's input directly and
 * tracks a single pointer. On press it fires a particle burst at the touch point; on release it
 * sends the press start time through SendUISpeedControlResult to the player's CharControl.
 * ShowControlUI resets every item and the stored result, then opens or closes the enable gate and
 * fades the panel; IsControlPushState is true only while enabled and every item is pressed.
 */
using UnityEngine;

/// <summary>
/// ハイジャンプ UIコントロール
/// </summary>
public class PjumpUIControl : MonoBehaviour
{
	/// <summary>
	/// Gate read by the owner's input routing and by IsControlPushState; changed only by
	/// SetControlEnable.
	/// </summary>
	protected bool _controlEnabled = false;
	
	protected UIPanel _uiControlPanel;
	
	// ジャストタイミングによる連続成功を知らせるパーティクル
	protected class ControlParticle
	{
		/// <summary>
		/// Size of the ring of particle systems; BeginPosition cycles through indices 0 to
		/// MaxParticle - 1.
		/// </summary>
		public const int MaxParticle = 3;
		
		public ParticleSystem[] PjumpParticles = null;
		public Transform[] TransformParticles = null;
		public int CurrentIndex = 0;
		
		/// <summary>
		/// Expects a scene object named findRootName with children named "1", "2" and "3" (i + 1 as
		/// text), each holding a "particle_button" child with a ParticleSystem. The transforms are
		/// cached so BeginPosition can move them directly.
		/// </summary>
		public void Initialize(string findRootName)
		{
			PjumpParticles = new ParticleSystem[MaxParticle];
			TransformParticles = new Transform[MaxParticle];
			CurrentIndex = 0;
			
			GameObject rootLinkObject = GameObject.Find(findRootName);

			for (int i = 0; i < MaxParticle; ++i)
			{
				string childName = (i + 1).ToString();
				GameObject childObject = CommonMisc.GetGameObject(rootLinkObject.gameObject, childName);
				
				PjumpParticles[i] = ObjectTools.findChild(childObject, "particle_button").GetComponent<ParticleSystem>();
				TransformParticles[i] = PjumpParticles[i].transform;
			}
		}
		public void Destroy()
		{
			for (int i = 0; i < MaxParticle; ++i)
			{
				PjumpParticles[i] = null;
				TransformParticles[i] = null;
			}
			PjumpParticles = null;
			TransformParticles = null;
		}
		public void UpdateParticle(float deltaTime)
		{
		}
		/// <summary>
		/// Clears live particles and stops every system, then rewinds CurrentIndex so the next
		/// BeginPosition uses index 1.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < MaxParticle; ++i)
			{
				PjumpParticles[i].Clear(true);
				PjumpParticles[i].Stop();
			}
			
			CurrentIndex = 0;
		}
		
		/// <summary>
		/// Advances the ring before use: with MaxParticle 3 the index goes 0 to 1, 1 to 2, and 2
		/// back to 0 because 2 + 1 &gt;= 3. A new press therefore restarts the system used longest
		/// ago while the other two keep playing.
		/// </summary>
		public void BeginPosition(Vector3 touchPosition)
		{
			if (CurrentIndex + 1 >= MaxParticle)
			{
				CurrentIndex = 0;
			}
			else
			{
				CurrentIndex += 1;
			}

			// ScreenToWorldPoint takes the z of touchPosition as the distance from the GUI camera,
			// which is why the caller sets z before passing it in.
			Vector3 localPosition = iTweenCameraMgmt.GetInstance().GetGuiCamera().ScreenToWorldPoint(touchPosition);
			TransformParticles[CurrentIndex].position = localPosition;
			
			// Clearing before Play restarts the burst even if this system is still emitting from
			// an earlier press.
			PjumpParticles[CurrentIndex].Clear(true);
			PjumpParticles[CurrentIndex].Play();
		}
	}
	
	// 各操作ボタン
	protected class PjumpControlItem
	{
		protected PjumpUIControl _owner;
		protected ETouchControlPos _controlPosType;
	
		public UIButton ControlButton;
		public ControlParticle ControlParticle = null;

		/// <summary>
		/// TouchID -1 means no pointer is tracked; otherwise it holds the id of the first pointer
		/// that pressed. TouchActiveTime holds Time.time at that press.
		/// </summary>
		public bool IsTouchPushState = false;
		public int TouchID = -1;
		public float TouchActiveTime = 0.0f;
	
		/// <summary>
		/// controlName names both the UIButton and the root object of its particles. The button's
		/// Start runs before InputDelegate is registered, so this item receives button input
		/// directly, not through the owner's enable gate.
		/// </summary>
		public PjumpControlItem(PjumpUIControl owner, ETouchControlPos controlPosType, string controlName)
		{
			_owner = owner;
			_controlPosType = controlPosType;
			
			ControlButton = CommonMisc.GetComponent<UIButton>(controlName);
			ControlButton.Start();
			ControlButton.AddInputDelegate(InputDelegate);
			
			this.ControlParticle = new ControlParticle();
			this.ControlParticle.Initialize(controlName);
		}
		public void Destroy()
		{
			_owner = null;
			ControlButton = null;
			
			this.ControlParticle.Destroy();
			this.ControlParticle = null;
		}
		public void UpdateControlItem(float deltaTime)
		{
			this.ControlParticle.UpdateParticle(deltaTime);
		}
		public void Reset()
		{
			this.ControlParticle.Reset();
			
			this.IsTouchPushState = false;
			this.TouchID = -1;
			this.TouchActiveTime = 0.0f;
		}
		
		/// <summary>
		/// A TAP runs down and then up in one call, so a quick tap still reports a result. PRESS
		/// and DRAG only start tracking, and both release kinds end it.
		/// </summary>
		public void InputDelegate(ref POINTER_INFO ptr)
		{
			switch (ptr.evt)
			{
				case POINTER_INFO.INPUT_EVENT.PRESS:
				case POINTER_INFO.INPUT_EVENT.DRAG:
				{
					this.InputTouchDown(ref ptr);
					
					break;
				}
				case POINTER_INFO.INPUT_EVENT.TAP:
				{
					this.InputTouchDown(ref ptr);
					this.InputTouchUp(ref ptr);
					
					break;
				}
				
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
				{
					this.InputTouchUp(ref ptr);
					
					break;
				}
			}
		}
		
		/// <summary>
		/// Only the first pointer is taken: while TouchID is set, later PRESS or DRAG events change
		/// nothing, including repeated drags of the same finger.
		/// </summary>
		protected void InputTouchDown(ref POINTER_INFO ptr)
		{
			if (this.TouchID == -1)
			{
				this.TouchID = ptr.id;
				this.TouchActiveTime = Time.time;
				
				Vector3 pos = ptr.origPos;
				// Places the particle at a fixed depth of 12 units in front of the GUI camera.
				pos.z = 12.0f;
				this.ControlParticle.BeginPosition(pos);
				
				this.IsTouchPushState = true;
			}
		}
		/// <summary>
		/// Ends tracking without comparing ptr.id to TouchID, so any release that reaches this item
		/// ends its press. Nothing is sent if no press was tracked.
		/// </summary>
		protected void InputTouchUp(ref POINTER_INFO ptr)
		{
			if (this.TouchID != -1)
			{
				// Sends the time the press began, not the release time or a duration.
				_owner.SendUISpeedControlResult(_controlPosType, this.TouchActiveTime);
				this.TouchID = -1;
				this.TouchActiveTime = 0.0f;
				
				this.IsTouchPushState = false;
			}
		}
	}
	
	// 各操作
	protected PjumpControlItem[] _uiPjumpControlItem;
	
	// AutoTestでデバッグ時の左右キー
	protected bool _isDebugPushKeyL;
	/// <summary>
	/// Both debug flags are cleared by ResetControl.
	/// </summary>
	protected bool _isDebugPushKeyR;
	
	public PjumpUIControl()
	{
	}
//*************************************************************************
//	Property
//*************************************************************************

	public bool IsControlEnabled
	{ 
		get { return _controlEnabled; }
	}
	
//*************************************************************************
//	MonoBehaviourDerived
//*************************************************************************

	void Start()
	{
		// Items are listed as LControl then RControl, and later loops index this array by the enum
		// value cast to int, so this order must match that enum.
		_uiControlPanel = CommonMisc.GetComponent<UIPanel>("UIControlPanel");
		
		_uiPjumpControlItem = new PjumpControlItem[]
		{
			new PjumpControlItem(this, ETouchControlPos.LControl, "LButton"),
			new PjumpControlItem(this, ETouchControlPos.RControl, "RButton"),
		};
	}
	
	
	/// <summary>
	/// Relies on Start having built the item array. Each item drops its button and particle
	/// references.
	/// </summary>
	void OnDestroy()
	{
		_uiControlPanel = null;
		
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			_uiPjumpControlItem[i].Destroy();
			_uiPjumpControlItem[i] = null;
		}
		_uiPjumpControlItem = null;
	}

	/// <summary>
	/// Passes the frame time to each item, which forwards it to its particle ring.
	/// </summary>
	void Update()
	{
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			_uiPjumpControlItem[i].UpdateControlItem(Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Entry points for the left and right buttons that pass through the enable gate in
	/// InputDelegate.
	/// </summary>
	public void LInputDelegate(ref POINTER_INFO ptr)
	{
		InputDelegate(ref ptr, ETouchControlPos.LControl);
	}
	public void RInputDelegate(ref POINTER_INFO ptr)
	{
		InputDelegate(ref ptr, ETouchControlPos.RControl);
	}
	/// <summary>
	/// Drops all input while disabled. Press, release, tap and drag go only to the item for the
	/// given side. RELEASE_OFF, a release away from the button, goes to every item so the one
	/// tracking the pointer ends its press; idle items ignore it.
	/// </summary>
	protected void InputDelegate(ref POINTER_INFO ptr, ETouchControlPos controlPosType)
	{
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
			{
				_uiPjumpControlItem[(int)controlPosType].InputDelegate(ref ptr);
				
				break;
			}
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			{
				for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
				{
					_uiPjumpControlItem[i].InputDelegate(ref ptr);
				}
				
				break;
			}
		}
	}

//*************************************************************************
//	Public
//*************************************************************************

	public void ShowControlUI(int type)
	{
		// Reset and EnableFalse do the same thing, and any other value is ignored. Every handled
		// value resets the items and the stored result before the gate changes.
		switch ((ETouchControlState)type)
		{
			case ETouchControlState.Reset:
			{
				ResetControl();
				SetControlEnable(false);
				break;
			}
			
			case ETouchControlState.EnableTrue:
			{
				ResetControl();
				SetControlEnable(true);
				break;
			}
			
			case ETouchControlState.EnableFalse:
			{
				ResetControl();
				SetControlEnable(false);
				break;
			}
		}
	}
	
	
	public bool IsControlPushState()
	{
		if (IsControlEnabled == false)
		{
			return false;
		}
		
		// Passing Max asks IsValidTouchPush whether every item is pressed, not just one.
		bool isPushState = IsValidTouchPush(ETouchControlPos.Max);
		
		return isPushState;
	}

	public void SendUISpeedControlResult(ETouchControlPos controlType, float touchActiveTime)
	{
		CharControl charControl = CharManager.GetInstance().PlayerUserAsset.CharControl;
		// The second argument is always 1.0f here; only touchActiveTime varies.
		charControl.WriteUISpeedControlResult(controlType, 1.0f, touchActiveTime);
	}

//*************************************************************************
//	Protected
//*************************************************************************
	
	protected void ResetControl()
	{
		// Clears the result stored in the player's CharControl, then every item's touch state and
		// particles, and finally the debug key flags.
		CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();
		
		for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
		{
			_uiPjumpControlItem[i].Reset();
		}
		
		_isDebugPushKeyL = false;
		_isDebugPushKeyR = false;
	}
	
	protected void SetControlEnable(bool enable)
	{
		// Returns before touching the result or the panel when the state is unchanged. Repeated
		// ShowControlUI calls with the same enable value therefore do not replay the panel
		// transition.
		if (IsControlEnabled == enable)
		{
			return;
		}
		
		_controlEnabled = enable;
		CharManager.GetInstance().PlayerUserAsset.CharControl.ClearUISpeedControlResult();
		
		if (enable == true)
		{
			CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.eSHOW_DISPLAY);
		}
		else
		{
			CommonMisc.TransitionStart(_uiControlPanel, UIPanelManager.SHOW_MODE.eSHOW_FADE_OUT);
		}
	}
	
	/// <summary>
	/// Values at or below None, or above Max, give false. Max means all items and fails as soon as
	/// one is not pressed. Any other value checks the single item at that index.
	/// </summary>
	protected bool IsValidTouchPush(ETouchControlPos touchPos)
	{
		if (touchPos <= ETouchControlPos.None || touchPos > ETouchControlPos.Max)
		{
			return false;
		}
		
		if (touchPos == ETouchControlPos.Max)
		{
			for (int i = 0; i < (int)ETouchControlPos.Max; ++i)
			{
				if (_uiPjumpControlItem[i].IsTouchPushState == false)
				{
					return false;
				}
			}
		}
		else
		{
			if (_uiPjumpControlItem[(int)touchPos].IsTouchPushState == false)
			{
				return false;
			}
		}
		
		return true;
	}
}
