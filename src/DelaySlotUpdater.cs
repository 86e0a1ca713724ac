/*
 * Defers a refresh of the main menu's slot display. SlotUpdate starts a 0.4-second countdown kept
 * in static fields. When the countdown runs out, Update shows the current slot, first moving to a
 * nearby slot if the current one is empty.
 */
using UnityEngine;

public class DelaySlotUpdater : MonoBehaviour
{
	private static	bool		_update;
	private static	float		_time = 0;
	private		menu_main		_menu_main;
	// Use this for initialization
	void Start ()
	{
		GameObject go = GameObject.Find("Menu_Control");
		
		if(go != null)
		{
			_menu_main = (menu_main)go.GetComponent("menu_main");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_update == true)
		{
			_time-=Time.deltaTime;
			if(_time <= 0)
			{
				_time = 0;
				_update = false;
				
				if(_menu_main != null)
				{
					if(Util.Check_SlotEmpty(BaseGame.slotIndex) == false)
					{
						_menu_main.Set_SlotData(BaseGame.slotIndex);
					}
					else 
					{
						Util.Select_NearSlot(BaseGame.slotIndex,false);
						_menu_main.Set_SlotData(BaseGame.slotIndex);
					}
				}
			}
		}
	}
		
	public static void SlotUpdate() {
		_update = true;
		_time = 0.4f;
		
	}
	
}
