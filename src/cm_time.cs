/*
 * Keeps an integer time that, once started, steps by plus_time on a fixed-step delay and is shown
 * in the attached SpriteText through Util.Convert_TimeText. stop_time freezes the value and
 * stop_view freezes the display.
 */
using UnityEngine;

public class cm_time : MonoBehaviour {

	public int plus_time ;
	public int delay_time;
	int time ;
	int delay ;
	
	public bool isUpdate_time;		
	bool isUpdate_view;
	
	SpriteText text ;
	
	// Use this for initialization
	void Start () {
	isUpdate_view = true;
	text = this.GetComponent<SpriteText>();
	}
	
	public void set_time(int _time)
	{
		time = _time ;
		delay = delay_time;
		// Writes the text at once, so a newly set value shows even while the view is stopped.
		text.Text = Util.Convert_TimeText(time);
	}
	
	public int get_time()
	{
		return time ;
	}
	
	
	public void start_time()
	{
		isUpdate_view = true;
		isUpdate_time = true;
		delay = delay_time;
	}
	public void stop_time()
	{
		isUpdate_time = false;
	}
	
	public void stop_view()
	{
		isUpdate_view = false;
	}
	
	/// <summary>
	/// Adds the step to the time; a step of 2 adds 2 and a step of -2 subtracts 2.
	/// </summary>
	int Update_Time(int _time,int _Plus_time)
	{
	
		if(_Plus_time > 0)
		{
			_time += _Plus_time;
		}
		else if(_Plus_time < 0)
		{
			_time += _Plus_time;
		}
		return _time ;
	}
	
	void FixedUpdate () {

		// Pause skips both counting and redrawing.
		if( BaseGame.isPause) return ;
		
		if(isUpdate_time)
		{
			// The step fires only after delay drops below zero. With delay_time 2, the first step
			// lands on the 4th fixed tick after start_time and then on every 3rd tick.
			if(delay < 0 )
			{
				time  = Update_Time(time,plus_time);
				delay = delay_time ;
			} 
			delay--;
		}
		
		if(isUpdate_view)
		{
			text.Text = Util.Convert_TimeText(time);
		}		
	}
}
