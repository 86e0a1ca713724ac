/*
 * Registers ChangedDelegate for value changes on the scroll list assigned in the inspector. Start
 * throws if _scrollList is unassigned.
 */
using UnityEngine;

public class ListControls : MonoBehaviour {

	public UIScrollList _scrollList;


	public GameObject itemObj1;
	public GameObject itemObj2;
	public GameObject itemObj3;

	public ListControls()
	{
	}
	void Start () {

		_scrollList.AddValueChangedDelegate(new EZValueChangedDelegate(ChangedDelegate));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void ChangedDelegate( IUIObject obj )
	{
	}
}
