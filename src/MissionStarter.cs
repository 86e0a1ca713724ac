using UnityEngine;

public class MissionStarter : MonoBehaviour {

	public MissionStarter()
	{
	}
	void Awake()
	{
		// Set in Awake so the menu state is already MISSION when other scripts' Start runs.
		Util.Set_MenuState(CM_MENU.MISSION);
	}
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
