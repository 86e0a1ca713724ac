/*
 * Offers static access to the current mission by calling TelrevioManager.instance() before
 * TelrevioManager.GetMission().
 */
using UnityEngine;

public class MissionTelrevioMgmt : MonoBehaviour {

	public MissionTelrevioMgmt()
	{
	}
	
	void Awake () {

	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public static PelveTor.CNMB_MISSION GetMission()
	{
		TelrevioManager.instance();
		return TelrevioManager.GetMission();
	}
}
