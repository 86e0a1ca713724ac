/*
 * Trigger marker on a stretch of river that reports itself once to KayakControl, together with a
 * time looked up by its path type. Restart makes it ready to fire again.
 */
using UnityEngine;

public class KayakCollisionPath : MonoBehaviour {

	public	KayakControl		_kayakControl;
	public	CollPathType		_type;

	/// <summary>
	/// Indexed by the int value of _type, in the same order as the 16 names in CheckingIndex. Type
	/// 7 needs an object named PS_LR_0 and reports 5 seconds.
	/// </summary>
	float[] CollPathTime = new float[]{2f, 2f, 2f, 2f, 2f, 2f, 2f, 5f, 3f, 8f, 3.5f, 3f, 4f, 3.5f, 7f, 3.5f};
	public	float				time;
	bool						_isOneTime;

	// Use this for initialization
	void Start () {
		GameObject obj = GameObject.Find ("KayakControl");
		_kayakControl = obj.GetComponent<KayakControl>();
		Restart ();
	}

	public void Restart()
	{
		_isOneTime = false;
	}

	void OnTriggerEnter(Collider other)
	{
		// Reports only the first entry after Restart.
		if (this._isOneTime) return;
		if( CheckingIndex(other.name) )	
		{
			_kayakControl.PassedInPath (_type, CollPathTime[(int)_type]);
			_isOneTime = true;
		}
	}

	/// <summary>
	/// Compares this component's own object name with the name listed for its _type, so the marker
	/// fires only if its type matches its name.
	/// </summary>
	bool CheckingIndex (string name)
	{
		string[]		names = new string[]{"PS_NOR_0", "PS_NOR_1", "PS_NOR_2", "PS_NOR_3",
			"PS_NOR_4", "PS_NOR_5", "PS_NOR_6",
			"PS_LR_0", "PS_LR_1", "PS_LR_2", "PS_LR_3", 
			"PS_RL_0", "PS_RL_1", "PS_RL_2", "PS_RL_3", "PS_RL_4"};

		if( (this.name).Equals( names[(int)_type] ) )
		{
			return true;
		}
		return false;
	}
}
