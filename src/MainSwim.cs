using UnityEngine;

/// <summary>
/// Swim scene entry point. Owns the stage manager's lifetime from Start to OnDestroy.
/// </summary>
public class MainSwim : MonoBehaviour
{
	public enum ESwimGameType
	{
		/// <summary>
		/// Values are explicit, so reordering the members does not change them.
		/// </summary>
		Freestyle	= 4,
		Butterfly	= 5,
	}
	
	public ESwimGameType SwimGameType = ESwimGameType.Freestyle;
	
	public ESceneGameMode SwimGameMode;
	
	public bool IsLogSaveBtn;

	public GameObject	WinMeshEffect;
	public GameObject	LazyMeshEffect;
	public GameObject	EnterMeshEffect;
	public GameObject	TurnMeshEffect;
	public GameObject	FreestyleMeshEffect;
	public GameObject	ButterflyMeshEffect;
	public GameObject	TurnParticle;
	public GameObject	GoalMeshEffect;
	
	void	Awake ( )
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Camera object find
		SwimCameraMgmt.FindSetInstance();
		
		// Set active log btn
		SwimCharMgmt.GetInstance().EnableControlLogSaveBtn = IsLogSaveBtn;

		//------------------------------------------------------
		// Initialize Swim process
		SwimSceneStageMgmt.GetInstance().Initialize(SwimGameType, SwimGameMode);
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// The stage runs on the fixed physics step, so its timers follow fixedDeltaTime, not the
		// frame rate.
		SwimSceneStageMgmt.GetInstance().UpdateStage(Time.fixedDeltaTime);
	}
	
	void LateUpdate ()
	{
	}

	void OnDestroy()
	{
		// Release process
		SceneStageManager.ReleaseInstance();
	}

	/// <summary>
	/// Release runs on quit as well as on destroy, so it may run twice.
	/// </summary>
	void OnApplicationQuit()
	{
		// Release process
		SceneStageManager.ReleaseInstance();
	}
}
