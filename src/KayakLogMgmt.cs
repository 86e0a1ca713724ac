/*
 * Per-avatar component that writes the local player's race record into the player manager's log
 * system, or reads an opponent's record from it, for one line.
 */
using UnityEngine;

public class KayakLogMgmt : MonoBehaviour 
{
	public int _lineNumber;
	private KayakManager _kayakManager;
	private KayakPlayerManager _playerManager;
	private int _log_Index = -1;
	
	// Use this for initialization
	void Start () 
	{
		GameObject kayak1 = GameObject.Find("KayakStarter");
		_kayakManager = kayak1.GetComponent<KayakMain>().getManager();
		_playerManager = _kayakManager.getPlayerManager();

		_log_Index = -1;
	}
	
	public void FixedUpdate () 
	{
		if (Game_Data.isPlayerPause)
		{
			return;
		}
		
	}
	
	public void Restart()
	{
		_log_Index = -1;
	}
	
	public void SetLineNumber(int line)
	{
		_lineNumber = line;
	}
	
	public void UpdateLogSystem_ForLine(int _i, int my_demerits)
	{
		if (_playerManager._logSystem[_i] == null)
		{
			return;
		}
		
		// Nothing is logged until the main UI has been created.
		if (UIKayakMainMgmt._isCreate == false)
		{
			return;
		}
		
		_log_Index = _playerManager._log_count;
				
		if (_i == BaseGame.myLineNumber)
		{
			//my record
			float my_record = UIKayakMainMgmt.GetTime() + _playerManager._kayakControl.GetDemerits();
			// The record is time plus demerits in hundredths: 52.34 seconds with 4 demerits gives
			// 5634.
			int my_record_big = (int)(my_record * 100);
			_playerManager._logSystem[_i].Set_Event(_log_Index, (byte)5, (float)my_record_big);
			if (_playerManager._logSystem[_i] != null)
			{
				_playerManager._logSystem[_i].Log_Record = my_record_big;
			}
			BaseGame.baseValues[_i].record = my_record_big;
		}
		else
		{
			//opponent record
			int my_record = 0;
			
			if (_playerManager._logSystem[_i] != null)
			{
				// An opponent's record is read from the entry at the current log count.
				int index = _playerManager._log_count;
				if (index < 0)
				{
					return;
				}
				
				my_record = (int)_playerManager._logSystem[_i].Get_Value(index);
				
			}
			BaseGame.baseValues[_i].record = my_record;
		}
	}
}
