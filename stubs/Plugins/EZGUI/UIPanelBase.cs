// Stands in for EZ GUI's UIPanelBase: a panel with its show/hide transitions, one per
// UIPanelManager.SHOW_MODE (the index is the mode's value). Bringing in shows it, dismissing hides
// it; the transition runs over game time and its end delegates are called when it ends. The transitions
// move the panel as the project's do: a dismissed panel stands 1000 up from where it stood, off screen,
// and one brought in stands there again (unless the code has placed it elsewhere meanwhile).
using UnityEngine;

public abstract class UIPanelBase : MonoBehaviour
{
	public int index;
	EZTransitionList m_transitions;
	EZTransition prevTransition;
	bool shown, dismissed, away;
	Vector3 laidOut;	// where the panel stood before it went away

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
		Place(mode);
		t.Start();
	}

	void Place(UIPanelManager.SHOW_MODE mode)
	{
		Vector3 up = new Vector3(0, 1000, 0);
		if ((mode == UIPanelManager.SHOW_MODE.DismissForward || mode == UIPanelManager.SHOW_MODE.DismissBack) && !away)
		{
			laidOut = transform.localPosition;
			transform.localPosition = laidOut + up;
			away = true;
		}
		else if (shown && away)
		{
			if (transform.localPosition == laidOut + up) transform.localPosition = laidOut;
			away = false;
		}
	}

	public virtual void StartTransition(string transName)
	{
		for (int i = 0; i < transitions.list.Length; i++)
			if (string.Equals(transitions.list[i].name, transName, System.StringComparison.OrdinalIgnoreCase)) { StartTransition((UIPanelManager.SHOW_MODE)i); return; }
	}

}
