using UnityEngine;


///////////////////////////////////////////////////////////////////////
//메인 - 폴점프
public class MainPolejump : MonoBehaviour
{
	public ESceneGameMode PolejumpGameMode;
	public bool IsLogSaveBtn = false;

	//게임로그 - 점프성공구간연출
	public bool IsJumpSucceedLine = false;
	public EDebugJumpResultType JumpResultType;
	public float JumpResultVisibleSpeed = 1.0f;
	
	protected obj_background _objPeople = null; //임시 : 배경인물들 애니맨
	
	
	///////////////////////////////////////////////////////////////////
	//unity
	
	///////////////////////////////////////////////////////////////////
	//unity : awake
	protected void Awake()
	{
		// Awake runs before any Start, so the background crowd is set up before the managers touch
		// the scene; this throws if no object named BGObject with obj_background exists.
		_objPeople = GameObject.Find("BGObject").GetComponent<obj_background>();
		_objPeople.Local_Awake();
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : start
	protected void Start()
	{
		// The camera singleton must be found before the character and stage managers start, since
		// stage commands can drive camera paths.
		PjumpCameraMgmt.FindSetInstance();

		PjumpCharMgmt _fbf_tsen_cb_char_inst = PjumpCharMgmt.GetInstance();
		_fbf_tsen_cb_char_inst.EnableControlLogSaveBtn = IsLogSaveBtn;

		PjumpSceneStageMgmt _jbf_tsen_cb_stage_inst = PjumpSceneStageMgmt.GetInstance();
		// The game mode is fixed once here; changing PolejumpGameMode later has no effect on the
		// stage.
		_jbf_tsen_cb_stage_inst.Initialize(PolejumpGameMode);
		
		_objPeople.Local_Start();
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : update : 고정프레임
	protected void FixedUpdate()
	{
		//스테이지 업데이트
		PjumpSceneStageMgmt.GetInstance().UpdateStage(Time.fixedDeltaTime);
	} //func end
	
	///////////////////////////////////////////////////////////////////
	//unity : update : 최종화면렌더
	protected void LateUpdate()
	{
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : OnDestroy
	protected void OnDestroy()
	{
		// Released here and again on quit, so a second call must tolerate an already released
		// instance.
		SceneStageManager.ReleaseInstance();
	} //func end
	
	
	///////////////////////////////////////////////////////////////////
	//unity : OnApplicationQuit
	protected void OnApplicationQuit()
	{
		SceneStageManager.ReleaseInstance();
	} //func end
	
	
} //class end
