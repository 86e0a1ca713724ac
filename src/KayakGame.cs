/*
 * Holds the static score state for a game of four sets, plus a randomly drawn wind. Init allocates
 * the set array on first use, then resets each set and the wind. The other static methods read or
 * update the set selected by BaseGame.setNumber, so that index must stay between 0 and 3.
 */
using System;

public struct KayakWind
{
	public const float MAX_WIND = 5.4f;
	public const float MIN_WIND = 0f;
	public float _wind;
	public KAYAK_WIND_DIR _direction;
	
	public void Init()
	{
		_wind = 0;
		_direction = KAYAK_WIND_DIR.NULL;
	}
	
	public void ResetWind()
	{
		// Strength is drawn between 0 and 5.4, and the direction from the nine values 0 to 8,
		// because the int overload of Range excludes its maximum.
		_wind = UnityEngine.Random.Range(MIN_WIND, MAX_WIND);
		_direction = (KAYAK_WIND_DIR)UnityEngine.Random.Range(0, 9);
	}
	
	public float GetDirectionAngle()
	{
		float angle = 0f;
		
		// Compass directions map clockwise from north in 45 degree steps; any other value, such as
		// NULL, gives 0.
		switch (_direction)
		{
		case KAYAK_WIND_DIR.AWD_N: angle = 0; break;
		case KAYAK_WIND_DIR.AWD_NE: angle = 45; break;
		case KAYAK_WIND_DIR.AWD_E: angle = 90; break;
		case KAYAK_WIND_DIR.AWD_SE: angle = 135; break;
		case KAYAK_WIND_DIR.AWD_S: angle = 180; break;
		case KAYAK_WIND_DIR.AWD_SW: angle = 225; break;
		case KAYAK_WIND_DIR.AWD_W: angle = 270; break;
		case KAYAK_WIND_DIR.AWD_NW: angle = 315; break;
		default: angle = 0; break;
		}

		return angle;
	}
}

public class KayakGame : BaseGame
{
	const int MAX_SET = 4;
	public static KayakWind _arc_wind;
	
	private KayakGame()
	{
		Init();
	}
	public static SetScore[] _sets = null; 
	
	public static void Init()
	{
		// The array is allocated only once, so later calls reset the existing slots in place.
		if (_sets == null)
		{
			_sets = new SetScore[MAX_SET];
		}
		
		for (int i = 0; i < _sets.Length; i++)
		{
			_sets[i].Init();
		}
		
		_arc_wind.Init();
	}

   	public static int getTryCount()
   	{
		return _sets[setNumber].getRemainedArrow();
	}
	
	public static int getSetRemainedArrow()
	{
		return _sets[setNumber].getRemainedArrow();
	}
	
	public static int getGameRemainedArrow()
	{
		int num = 0;
		
		for (int i = 0; i < _sets.Length; i++)
		{
			num += _sets[i].getRemainedArrow();
		}
		
		return num;
	}
	
	public static bool isEndSet()
	{
		// True from the last set, index 3, onward.
		if (setNumber < (MAX_SET - 1))
		{
			return false;
		}
		
		return true;
	}
	
	public static SetScore getSet(int setNum)
	{
		return _sets[setNum];
	}
	
	public static int getTotalScore()
	{
		int total = 0;
		
		for (int i = 0; i < MAX_SET; i++)
		{
			total += _sets[i].Total();
		}
		
		return total;
	}
	
	public static int getSetScore(int no)
	{
		return _sets[no].Total();
	}
	
	public static void setScore(int _score)
	{
		_sets[setNumber].setScore(_score);
	}
	
	public static void Fire()
	{		
		_sets[setNumber].setUsed();
	}
}
