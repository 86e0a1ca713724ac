// Stands in for EZ GUI's UIStateToggleBtn: a button with several states; a tap (whenToInvoke)
// advances to the next state (wrapping) before methodToInvoke is called. The scene's state names and
// count are not known: a state set by a higher index or an unknown name is added.
using System.Collections.Generic;
using UnityEngine;

public class UIStateToggleBtn : AutoSpriteControlBase
{
	readonly List<string> stateNames = new List<string> { "", "" };
	int curStateIndex;
	EZTransitionList[] m_transitions;


	// One list a state (two) and one for the disabled state.
	public EZTransitionList[] transitions
	{
		get
		{
			if (m_transitions == null)
				m_transitions = new[] {
					new EZTransitionList("From Prev").Own(this, null),
					new EZTransitionList("From Prev").Own(this, null),
					new EZTransitionList("From State").Own(this, null) };
			return m_transitions;
		}
	}

	public int ToggleState()
	{
		SetToggleState((curStateIndex + 1) % stateNames.Count);
		return curStateIndex;
	}

	public void SetToggleState(int s)
	{
		if (s < 0) return;
		while (stateNames.Count <= s) stateNames.Add("");
		curStateIndex = s;
		SetState(s);
	}

	public void SetToggleState(string stateName)
	{
		int i = stateNames.IndexOf(stateName);
		if (i < 0) { stateNames.Add(stateName); i = stateNames.Count - 1; }
		SetToggleState(i);
	}

	protected override void Respond(ref POINTER_INFO ptr)
	{
		if (ptr.evt == whenToInvoke) ToggleState();
	}
}
