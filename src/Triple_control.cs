/*
 * Finds the scene's process, character, UI and background components by object name and passes
 * Unity callbacks to their Local_ methods. Character setup runs in Awake, before the other
 * components start, and on each physics step the characters update before the process, which
 * updates before the UI.
 */
using UnityEngine;

public class Triple_control : MonoBehaviour
{
	#region Variable
	private Triple_chr m_chr;
	private Triple_process m_process;
	private Triple_ui m_ui;
	private obj_background m_background;
	#endregion

	#region monobehaviour

	void Awake ()
	{
		m_process = GameObject.Find ("Game_Process").GetComponent<Triple_process>();
		m_chr = GameObject.Find ("Game_Chr").GetComponent<Triple_chr>();
		m_ui = GameObject.Find ("Game_Ui").GetComponent<Triple_ui>();
		m_background = GameObject.Find ("Game_BackGround").GetComponent<obj_background>();
		
		// Shared game data is cleared before m_chr.Local_Start builds new player arrays.
		BaseGame.clearGameData();
		BaseGame.gameIndex = 2;
		BaseMenu.menuIndex = CM_MENU.GAME;
		Triple_CameraMgmt.FindSetInstance();
		m_chr.Local_Start();
		m_background.Local_Awake();
	}
	void Start()
	{
		m_process.Local_Start();
		m_ui.Local_Start();
		m_background.Local_Start();
	}
		void FixedUpdate ()
		{
				m_chr.Local_FixedUpdate ();
				m_process.Local_FixedUpdate();
				m_ui.Local_FixedUpdate();
		}

		void Update ()
		{
			m_ui.Local_Update ();
		}
		void LateUpdate ()
		{
		
		}
		void OnApplicationPause ()
		{
		}
		
		#endregion
}
