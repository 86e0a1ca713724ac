/*
 * Places 14 gates on 14 of 20 numbered points under _gate_position. Restart removes the old gates,
 * picks points with SelectGate, and MakeGate then clones a left or right gate prefab at each point
 * in ascending point order. Before each clone, the prefab's collision children get the gate's
 * order number. The _gates list index, that collision _idx and the number passed to
 * StartAni_GatePassed therefore all name the same gate.
 */
using UnityEngine;
using System.Collections.Generic;


public class KayakMakeGate : MonoBehaviour {

	const int		max_pools		=		20;
	const int		used_gates		=		14;


	public GameObject			_gate_lt;
	public GameObject			_gate_rt;
	public GameObject			_gate_position;
	
	private int[]				_pools;
	private int[]				_select;
	private List<GameObject>	_gates;

	void Awake()
	{
		Init();
	}

	/// <summary>
	/// Awake calls this so that the buffers exist before Start runs Restart.
	/// </summary>
	public void Init()
	{
		_gates = new List<GameObject>();
		_select = new int[used_gates];
		_pools = new int[max_pools];
	}

	void Start () {
		Restart();
	}

	public void Restart()
	{
		DestoryGate();

		InitGate();
		MakeGate();
	}

	void DestoryGate()
	{
		if(_gates.Count <= 0)
			return ;
		
		foreach(GameObject obj in _gates)
		{
			Destroy(obj);
		}
		
		_gates.Clear();
	}

	void Shuffle()
	{
		int   rand0, rand1;
		int   swap;
		
		for( int i = 0; i < 100; i++)
		{
			rand0 = Random.Range(0, max_pools);
				rand1 = Random.Range(0, max_pools - 1);
				if(rand1 >= rand0 ) ++rand1;
			
			swap			= _pools[rand0];
			_pools[rand0]	= _pools[rand1];
			_pools[rand1]	= swap;
		}
	}

	/// <summary>
	/// MakeGate passes 1 to 20. The name is padded to three digits: 7 gives can_gate_point_007 and
	/// 12 gives can_gate_point_012.
	/// </summary>
	GameObject 	GetPosition(int idx_)
	{
		if(idx_ < 10)
			return ObjectTools.findChild(_gate_position, "can_gate_point_00" + idx_);
		else
			return ObjectTools.findChild(_gate_position, "can_gate_point_0" + idx_);
	}

	void InitGate()
	{
		for(int i = 0; i < max_pools; ++i)
		{
			_pools[i] = i;
		}

		for(int i = 0; i < used_gates; ++i)
		{
			_select[i] = 999;
		}
		
		Shuffle();
		SelectGate();
	}

	void DisplaySelect()
	{
		Debug.Log("-----------------------------------");
		for(int i = 0; i < used_gates; ++i)
		{
			Debug.Log("[" + i + "] = " + _select[i]);
		}
		Debug.Log("-----------------------------------");
	}

	int GetFindIndex(int find)
	{
		for(int i = 0; i < used_gates; ++i)
		{
			if(_select[i] == find)
				return i;
		}
		return 0;
	}

	/// <summary>
	/// Removes used_gates - 8 = 6 of the 20 points at random. A pick is rolled again when it is
	/// already removed or sits next to a removed point. Because of this, no point is removed twice
	/// and no two removed points are adjacent. The remaining points fill _select in ascending
	/// order. For example, removing 2, 5, 9, 12, 15 and 18 gives 0, 1, 3, 4, 6, 7, 8, 10, 11, 13,
	/// 14, 16, 17 and 19.
	/// </summary>
	void SelectGate()
	{
		Debug.Log("[SelectGate_new]");
		bool[] flags = new bool[max_pools];
		for(int i = 0; i < max_pools; ++i)
		{
			flags[i] = true;
		}
		int randomValue;

		int cnt = 0;
		while(cnt < used_gates - 8)
		{
			randomValue = Random.Range(0, max_pools);
			if(flags[randomValue] == false)
				continue;
			
			// The first point has only a right neighbour and the last point only a left one, so
			// each end checks just one side.
			if(randomValue == 0)
			{
				if(flags[randomValue + 1] == false)
					continue;
			}
			else if(randomValue == max_pools - 1 )
			{
				if(flags[randomValue - 1] == false)
					continue;
			}
			else if(flags[randomValue - 1] == false || flags[randomValue + 1] == false)
			{
				continue;
			}

			flags[randomValue] = false;
			++cnt;
		}

		// 20 points minus 6 removed leaves exactly 14 true flags, which fills all used_gates slots
		// of _select.
		int pos = 0;
		for(int i = 0; i < max_pools; ++i)
		{
			if(flags[i] == false)
				continue;
			_select[pos] = i;
			++pos;
		}
	}


	void SelectGate_older()
	{
		List<int>		temps;
		int				count;
		int				pool;
		
		temps = new List<int>();
		for(int i = 0; i < max_pools; ++i)
		{
			temps.Add(i);
		}
		
		count = 0;
		while(count < used_gates)
		{
			int indexRandom = 0;
			
			indexRandom = Random.Range(0, temps.Count);
			if(indexRandom >= temps.Count)
				continue;
			
			if(temps[indexRandom] < 0)
			{
				continue;
			}
			pool = temps[indexRandom];
			
			_select[count] = temps[indexRandom];
			Sort(ref _select, used_gates);
			
			bool retry = false;
			if(count >  2)
			{
				for(int i = 2; i < count; ++i)
				{
					if(_select[i - 1] == _select[i] - 1 && _select[i - 2] == _select[i - 1] - 1)
					{
						if(pool != _select[i])
						{
							DeleteList(ref temps,pool);
							temps.Add(_select[i]);
						}

						_select[i] = 999;
						Sort(ref _select, used_gates);
						retry = true;
						break;
					}
				}
			}
			if(retry)
				continue;
			
			DeleteList(ref temps,pool);
			count++;
		}
	}
	
	
	void DeleteList(ref List<int> temps , int val)
	{
		for(int i = 0; i < temps.Count; ++i)
		{
			if(val != temps[i])
				continue;
			temps.RemoveAt(i);
			break;
		}
	}

	void Sort(ref int[] buff , int max)
	{
		int temp = 0;
		for(int i = 0; i < max - 1; ++i)
		{
			for(int j = i + 1; j < max; ++j)
			{
				if(buff[i] > buff[j])
				{
					temp = buff[i];
					buff[i] = buff[j];
					buff[j] = temp;
				}
			}
		}
	}

	void MakeGate()
	{
		int   _idx;
		int   _position;
		
		GameObject		goParent;
		GameObject		goCreated;
		
		// Without both prefabs nothing is built and _gates stays empty, so StartAni_GatePassed
		// then ignores every number.
		if( _gate_lt == null || _gate_rt == null) return ;
		DestoryGate();
		
		for(int i = 0; i < used_gates; ++i)
		{
			_idx = _select[i];
			// The integer form of Random.Range excludes its upper bound, so this is 0 (left
			// prefab) or 1 (right prefab).
			_position = Random.Range(0, 2);
			// _select holds 0-based points, while the child names start at 001.
			goParent = GetPosition(_idx + 1);
			
			if(_position == 0)
			{
				// The order number i is set on the prefab's children first, so the clone made on
				// the next line copies that index.
				InitFindChildGate(i, _gate_lt);
				goCreated = Instantiate( _gate_lt, Vector3.zero, Quaternion.identity ) as GameObject;
			}
			else
			{
				InitFindChildGate(i, _gate_rt);
				goCreated = Instantiate( _gate_rt, Vector3.zero, Quaternion.identity ) as GameObject;
			}
			
			ObjectTools.addChildObject( goParent, goCreated);
			_gates.Add(goCreated);
		}
	}

	public void StartAni_GatePassed(int num)
	{
		// num is a gate's order in _gates. A number out of range, a destroyed gate or a gate
		// without a can_gate_ppan child is ignored.
		if(_gates.Count <= num)
			return ;
		GameObject		targetObj = _gates[num];
		if(targetObj == null)
			return ;
		
		GameObject aniObj = ObjectTools.findChild(targetObj, "can_gate_ppan");
		if(aniObj == null)
			return ;
		aniObj.animation.Play("can_gate_ppan");
	}

	void InitFindChildGate( int idx_, GameObject parent_ )
	{
		string[] find_child_name = 
		{
			"succ_area_lt",
			"succ_area_rt",
			"skip_area",
			"can_gate_lt_01",
			"can_gate_lt_02",
			"can_gate_rt_01",
			"can_gate_rt_02"
		};
		
		GameObject obj = null;
		// Children that are missing from the prefab are skipped. Each found child is expected to
		// carry a KayakCollisionGate, which is reset with Init before its _idx is set.
		for(int i = 0 ; i < find_child_name.Length; ++ i)
		{
			obj = ObjectTools.findChild(parent_, find_child_name[i]);
			if(obj == null)
				continue;
			KayakCollisionGate kcg = obj.GetComponent<KayakCollisionGate>();
			kcg.Init();
			kcg._idx =  idx_;
		}
	}
	
}  
