/*
 * Scene entry point that finds the character, process, UI and background components by object name
 * and forwards Unity's lifecycle calls to them in a fixed order. Awake resets game data, selects
 * 100 m or 110 m hurdles from the loaded scene name, locates the camera manager and then sets up
 * the characters. FixedUpdate steps the characters, then the process, then the UI, while Update
 * drives only the UI.
 */
using UnityEngine;


public class Athletics_control : MonoBehaviour
{
	Athletics_chr		m_chr;
	Athletics_process	m_process;
	Athletics_ui		m_ui;
	obj_background		m_background;
	void Awake()
	{
		m_process		= GameObject.Find("Game_Process").GetComponent<Athletics_process>();
		m_chr			= GameObject.Find("Game_Chr").GetComponent<Athletics_chr>();
		m_ui			= GameObject.Find("Game_Ui").GetComponent<Athletics_ui>();
		m_background	= GameObject.Find("Game_BackGround").GetComponent<obj_background>();
		BaseGame.clearGameData();
		BaseMenu.menuIndex 						= CM_MENU.GAME;
		BaseGame.gameIndex						= (int)CM_ATH_MODE.EN_100M;
		
		//1,2種類あるならここで判別をつける
		if(Application.loadedLevelName == "Athletics_110") {
			BaseGame.gameIndex					= (int)CM_ATH_MODE.EN_110H;
		}
		//camerapathを使用する場合
		Athletics_CameraMgmt.FindSetInstance();

		m_chr.Local_Start();
		m_background.Local_Awake();
	}

	void Start()
	{
		m_process.Local_Start();
		m_ui.Local_Start();
		m_background.Local_Start();
	}

	void FixedUpdate()
	{
		m_chr.Local_FixedUpdate();
		m_process.Local_FixedUpdate();
		m_ui.Local_FixedUpdate();
	}

	void Update()
	{
		m_ui.Local_Update();
	}

	void LateUpdate()
	{
	}

	void OnApplicationPause()
	{
	}
}
