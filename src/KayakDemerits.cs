using UnityEngine;

/// <summary>
/// Holds one gate's success, skip and crash flags. Calc returns 0 until the gate is skipped, then 0
/// for a clean success, 2 for a success with a crash and 5 otherwise, and stores the result in
/// _demerit.
/// </summary>
public class KayakDemerits
{
	public bool _isSucc;
	public bool _isSkip;
	public bool _isCrash;
	public int  _demerit;

	public KayakDemerits(){ 
		_isSucc = false; 
		_isSkip = false;
		_isCrash = false;
		_demerit = 0;
	}

	public int Calc()
	{
		if( !_isSkip ) 		return 0;
		if( _isSucc && !_isCrash)	_demerit = 0;
		else if( _isSucc && _isCrash)	_demerit = 2;
		else						_demerit = 5;
		
		return _demerit;
	}
}
