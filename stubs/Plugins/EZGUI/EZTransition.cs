// Stands in for EZ GUI's EZTransition and EZTransitionList: named transitions of a control or panel.
// Nothing is drawn: a started transition runs for its duration of game time (EZAnimator advances it),
// then ends and calls its end delegates.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation
{
	public enum ANIM_TYPE { Translate }
}

public class EZTransition
{
	public delegate void OnTransitionEndDelegate(EZTransition transition);

	public string name;
	// The scenes set up each transition's animations; the stand-in gives every transition one.
	public EZAnimation.ANIM_TYPE[] animationTypes = { EZAnimation.ANIM_TYPE.Translate };
	public float duration = 0.3f;	// stand-in: game seconds a transition takes
	internal Component owner;
	internal System.Action<EZTransition> onEnd;	// the owner's own bookkeeping
	internal float elapsed;
	bool running;
	OnTransitionEndDelegate endDelegates;

	public EZTransition(string name) { this.name = name; }

	public GameObject MainSubject { get { return owner != null ? owner.gameObject : null; } }
	public bool IsRunning() { return running; }

	public void AddTransitionEndDelegate(OnTransitionEndDelegate del) { endDelegates += del; }

	public void Start()
	{
		if (running) End();
		running = true;
		elapsed = 0f;
		EZAnimator.Run(this);
	}

	public void End()
	{
		if (!running) return;
		running = false;
		if (onEnd != null) onEnd(this);
		if (endDelegates != null) endDelegates(this);
	}

	internal void Drop() { running = false; }
}

public class EZTransitionList
{
	public EZTransition[] list;

	public EZTransitionList(params string[] names)
	{
		list = new EZTransition[names.Length];
		for (int i = 0; i < names.Length; i++) list[i] = new EZTransition(names[i]);
	}

	internal EZTransitionList Own(Component owner, System.Action<EZTransition> onEnd)
	{
		foreach (EZTransition t in list) { t.owner = owner; t.onEnd = onEnd; }
		return this;
	}
}
