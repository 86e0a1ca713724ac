// Stands in for EZ GUI's UIButton: a button with a control state (and its transitions). Pressing makes
// it ACTIVE, releasing or tapping NORMAL again; the tap (whenToInvoke) calls methodToInvoke.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	// The project's copy names the second state SELECTED (where stock EZ GUI has OVER).
	public enum CONTROL_STATE { NORMAL, SELECTED, ACTIVE, DISABLED }

	protected CONTROL_STATE m_ctrlState;
	EZTransitionList[] m_transitions;


	// One list a state, each with the transitions from the other states.
	public EZTransitionList[] transitions
	{
		get
		{
			if (m_transitions == null)
				m_transitions = new[] {
					new EZTransitionList("From Over", "From Active", "From Disabled").Own(this, null),
					new EZTransitionList("From Normal", "From Active").Own(this, null),
					new EZTransitionList("From Normal", "From Over").Own(this, null),
					new EZTransitionList("From Normal", "From Over", "From Active").Own(this, null) };
			return m_transitions;
		}
	}

	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			if (!value) SetControlState(CONTROL_STATE.DISABLED);
			else if (m_ctrlState == CONTROL_STATE.DISABLED) SetControlState(CONTROL_STATE.NORMAL);
		}
	}

	public virtual void SetControlState(CONTROL_STATE s)
	{
		m_ctrlState = s;
		SetState((int)s);
	}

	protected override void Respond(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			case POINTER_INFO.INPUT_EVENT.DRAG:
				SetControlState(CONTROL_STATE.ACTIVE);
				break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
				SetControlState(CONTROL_STATE.NORMAL);
				break;
		}
	}
}
