// Stands in for EZ GUI's UIPanelBase: a panel with its show/hide transitions, one per
// UIPanelManager.SHOW_MODE (the index is the mode's value). Bringing in shows it, dismissing hides
// it; the transition runs over game time and its end delegates are called when it ends.
using UnityEngine;

public abstract class UIPanelBase : MonoBehaviour
{
	public int index;
	EZTransitionList m_transitions;
	EZTransition prevTransition;
	bool shown, dismissed;

	public EZTransitionList transitions
	{
		get
		{
			if (m_transitions == null)
				m_transitions = new EZTransitionList("Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back", "Display", "Fade Out").Own(this, null);
			return m_transitions;
		}
	}
	public EZTransitionList Transitions { get { return transitions; } }

	public bool IsTransitioning { get { return prevTransition != null && prevTransition.IsRunning(); } }
	// Stand-in: whether the last transition started brought the panel in.
	public bool IsShown { get { return shown; } }
	// Stand-in: whether the last transition started took the panel away (one never moved shows as laid out).
	public bool IsDismissed { get { return dismissed; } }

	public virtual void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		EZTransition t = transitions.list[(int)mode];
		if (prevTransition != null && prevTransition != t) prevTransition.End();
		prevTransition = t;
		shown = mode == UIPanelManager.SHOW_MODE.BringInForward || mode == UIPanelManager.SHOW_MODE.BringInBack || mode == UIPanelManager.SHOW_MODE.eSHOW_DISPLAY;
		dismissed = !shown;
		t.Start();
	}

	public virtual void StartTransition(string transName)
	{
		for (int i = 0; i < transitions.list.Length; i++)
			if (string.Equals(transitions.list[i].name, transName, System.StringComparison.OrdinalIgnoreCase)) { StartTransition((UIPanelManager.SHOW_MODE)i); return; }
	}

	public void BringIn() { StartTransition(UIPanelManager.SHOW_MODE.BringInForward); }
	public void Dismiss() { StartTransition(UIPanelManager.SHOW_MODE.DismissForward); }
}
