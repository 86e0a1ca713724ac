// Stands in for EZ GUI's UIListItem: a button that is an item of a UIScrollList.
using UnityEngine;

public class UIListItem : UIButton, IUIListObject
{
	public void SetList(UIScrollList c) { list = c; }
}
