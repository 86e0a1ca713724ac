// Stands in for EZ GUI's UIListItemContainer: an item of a UIScrollList that holds other controls.
using UnityEngine;

public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
	public void SetList(UIScrollList c) { list = c; }
}
