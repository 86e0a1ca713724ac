// Stands in for EZ GUI's control interfaces: IEZDragDrop, IUIObject, IUIListObject, IKeyFocusable.
using UnityEngine;

public interface IEZDragDrop
{
	object Data { get; set; }
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IUIObject : IEZDragDrop
{
	string name { get; set; }
	bool controlIsEnabled { get; set; }
	void OnInput(ref POINTER_INFO ptr);
	void AddInputDelegate(EZInputDelegate del);
	void RemoveInputDelegate(EZInputDelegate del);
	void AddValueChangedDelegate(EZValueChangedDelegate del);
}

public interface IUIListObject : IUIObject
{
	void SetList(UIScrollList c);
}

public interface IKeyFocusable
{
	string Content { get; }
}
