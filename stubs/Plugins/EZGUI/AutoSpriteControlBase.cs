// Stands in for EZ GUI's AutoSpriteControlBase: base of the sprite controls. Keeps text, enabled flag,
// data and the delegates, and takes input through OnInput as EZ GUI does: the input delegates first,
// then the control's own response, then (on whenToInvoke) scriptWithMethodToInvoke's methodToInvoke
// and the value-changed delegates. A list item also reports the input to its scroll list.
using System;
using System.Reflection;
using UnityEngine;

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	public string text = "";
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;

	protected bool m_controlIsEnabled = true;
	protected EZInputDelegate inputDelegate;
	protected EZValueChangedDelegate changeDelegate;
	protected UIScrollList list;	// set on list items by SetList
	object data;

	public virtual string Text { get { return text; } set { text = value; } }
	public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public virtual object Data { get { return data; } set { data = value; } }

	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
	public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }


	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled || IsHidden()) return;
		if (ptr.targetObj == null) ptr.targetObj = this;
		if (inputDelegate != null) inputDelegate(ref ptr);
		if (!m_controlIsEnabled) return;
		Respond(ref ptr);
		if (list != null && this is IUIListObject item) list.ItemInput(item, ref ptr);
		if (ptr.evt == whenToInvoke)
		{
			InvokeMethod();
			if (changeDelegate != null) changeDelegate(this);
		}
	}

	// The control's own response to the input (state changes), before the method is invoked.
	protected virtual void Respond(ref POINTER_INFO ptr) { }

	// Calls methodToInvoke on scriptWithMethodToInvoke by name (after delay seconds when one is set).
	protected void InvokeMethod()
	{
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke)) return;
		if (delay > 0f) { scriptWithMethodToInvoke.Invoke(methodToInvoke, delay); return; }
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try { m.Invoke(scriptWithMethodToInvoke, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return;
		}
		Debug.LogError("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
	}
}
