using UnityEngine;
using PelveTor;

public class TrophyTelrevioMgmt : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {

	}
		
	void Update () {
	}
	
	/// <summary>
	/// This calls instance() first so that TelrevioManager exists before the trophy data is read.
	/// </summary>
	public static CNMB_TROPHY GetTrophy()
	{
		TelrevioManager.instance();
		return TelrevioManager.GetTrophy();
	}
}
