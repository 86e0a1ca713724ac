// Stands in for EZ GUI's UIScrollList: keeps its items (made children of the list), the selected
// item and its slider. An item's input reaches the list's input delegates; a tap on an item (its
// whenToInvoke) selects it and calls the list's value-changed delegates. Nothing scrolls or is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour, IUIObject
{
	public Vector2 viewableArea;
	public UISlider slider;

	readonly List<IUIListObject> items = new List<IUIListObject>();
	IUIListObject selectedItem;
	EZInputDelegate inputDelegate;
	EZValueChangedDelegate changeDelegate;
	bool m_controlIsEnabled = true;
	object data;

	public int Count { get { return items.Count; } }
	public IUIListObject SelectedItem { get { return selectedItem; } set { selectedItem = value; } }
	public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public object Data { get { return data; } set { data = value; } }

	public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

	// The list lays its items out in its own space: an item keeps its local place under the list wherever the list stands.
	public void AddItem(IUIListObject item)
	{
		Vector3 local = item.transform.localPosition;
		item.transform.parent = transform;
		item.transform.localPosition = local;
		item.SetList(this);
		items.Add(item);
	}

	// The object's list item component; an object without one (a blank placeholder) gets a container.
	public void AddItem(GameObject itemGO)
	{
		IUIListObject item = null;
		foreach (Component c in itemGO.GetComponents<Component>())
			if (c is IUIListObject o) { item = o; break; }
		if (item == null) item = itemGO.GetComponent<UIListItemContainer>();
		if (item == null) { Debug.LogError("UIScrollList: " + itemGO.name + " has no list item component"); return; }
		AddItem(item);
	}

	public IUIListObject CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		AddItem(go);
		return GetItem(items.Count - 1);
	}

	public void RemoveItem(int index, bool destroy, bool doEasing)
	{
		if (index < 0 || index >= items.Count) return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (item == selectedItem) selectedItem = null;
		if (destroy) Destroy(item.gameObject);
	}
	public void RemoveItem(int index, bool destroy) { RemoveItem(index, destroy, false); }

	public void ClearList(bool destroy)
	{
		while (items.Count > 0) RemoveItem(items.Count - 1, destroy);
	}

	public void UpdateCamera() { }

	internal void ItemInput(IUIListObject item, ref POINTER_INFO ptr)
	{
		if (inputDelegate != null) inputDelegate(ref ptr);
		if (ptr.evt == ((AutoSpriteControlBase)item).whenToInvoke) DidClick(item);
	}

	void DidClick(IUIListObject item)
	{
		selectedItem = item;
		if (changeDelegate != null) changeDelegate(this);
	}

	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled) return;
		if (ptr.targetObj == null) ptr.targetObj = this;
		if (inputDelegate != null) inputDelegate(ref ptr);
	}

	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
	public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
}
