/*
 * Creates the game's manager objects in Start and passes them each Update and FixedUpdate call,
 * and it runs timed actions through coroutines that call back into those managers. Awake runs the
 * MenuLoader load step and caches the joystick background collider, and OnDestroy runs the
 * matching unload. Each frame, a touch is tested against the pause button and joystick bounds to
 * work out the flag that DtrapManager.Update receives. The managers stay null until Start runs, so
 * the per-frame methods check for null first.
 */
using System.Collections;
using UnityEngine;

public class DtrapMain : MonoBehaviour
{
	private DtrapManager gameManager;

	private DtrapGuiManager gameGuiManager;

	private ExternalValueMgmt externalValueMgmt;

	private StatInfluence statInfluence;

	private cm_ui cm_uiscprit;

	private Camera guiCamera;

	private Collider pauseBtnCollider;

	private Collider joystickCollider;

	private void Awake()
	{
		MenuLoader.GameDtrapLoad();
		// The joystick is optional; if it or its child is missing, joystickCollider stays null and
		// only the pause button is tested.
		GameObject gameObject = GameObject.Find("joystick");
		if (gameObject != null)
		{
			Transform transform = gameObject.transform.FindChild("joystick_bg");
			if (transform != null)
			{
				joystickCollider = transform.gameObject.GetComponent<Collider>();
			}
		}
	}

	private void OnDestroy()
	{
		MenuLoader.GameDtrapUnload();
	}

	public DtrapManager getManager()
	{
		return gameManager;
	}

	public DtrapGuiManager getGuiManager()
	{
		return gameGuiManager;
	}

	public ExternalValueMgmt getExternalValueMgmt()
	{
		return externalValueMgmt;
	}

	public StatInfluence getStatInfluence()
	{
		return statInfluence;
	}

	/// <summary>
	/// Only FLX uses basic, and the other listed stats ignore it; any stat not listed returns 0.
	/// </summary>
	public float getStatInfluence(BASE_STATE stat, float basic)
	{
		switch (stat)
		{
		case BASE_STATE.FLX:
			return statInfluence.GetDoubleTrap_FLX(basic);
		case BASE_STATE.BAL:
			return statInfluence.GetDoubleTrap_BAL();
		case BASE_STATE.ACC:
			return statInfluence.GetDoubleTrap_ACC();
		case BASE_STATE.MND:
			return statInfluence.GetDoubleTrap_MND();
		default:
			return 0f;
		}
	}

	private void Start()
	{
		gameManager = new DtrapManager();
		gameGuiManager = new DtrapGuiManager();
		statInfluence = new StatInfluence();
		GameObject gameObject = GameObject.Find("ExternalValueMgmt");
		externalValueMgmt = gameObject.GetComponent<ExternalValueMgmt>();
		base.gameObject.AddComponent("cm_ui");
		cm_uiscprit = base.GetComponent<cm_ui>();
	}

	private void Update()
	{
		if (gameManager != null)
		{
			// The flag ends up true only when a touch lands outside the pause button and also
			// outside the joystick; with no touch it stays false.
			bool isPaused = false;
			Vector2 vector = Vector2.zero;
			if (cm_uiscprit.Check_AnyTouch(ref vector))
			{
				// Both objects are looked up on the first touch and cached, so later frames skip
				// GameObject.Find.
				if (guiCamera == null)
				{
					guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
				}
				if (pauseBtnCollider == null)
				{
					pauseBtnCollider = GameObject.Find("button_pause").GetComponent<Collider>();
				}
				Vector3 point = guiCamera.ScreenToWorldPoint(new Vector3(vector.x, vector.y, 0f));
				// The touch point takes the collider's centre depth so that Bounds.Contains tests
				// only x and y, whatever depth the camera conversion gave.
				point.z = pauseBtnCollider.bounds.center.z;
				isPaused = !pauseBtnCollider.bounds.Contains(point);
				if (isPaused && joystickCollider != null)
				{
					point.z = joystickCollider.bounds.center.z;
					isPaused = !joystickCollider.bounds.Contains(point);
				}
			}
			gameManager.Update(isPaused);
		}
		if (gameGuiManager != null)
		{
			gameGuiManager.Update();
		}
	}

	private void FixedUpdate()
	{
		if (gameManager != null)
		{
			gameManager.FixedUpdate();
		}
	}

	/// <summary>
	/// The side flips after each launch; for example, isLeft true and count 3 gives left, right,
	/// left, each after its own delay[i]. delay needs at least isClayCount entries.
	/// </summary>
	public void fireClay(bool isLeft, int isClayCount, float[] delay)
	{
		for (int i = 0; i < isClayCount; i++)
		{
			StartCoroutine(delayCreateCray(delay[i], isLeft));
			isLeft = !isLeft;
		}
	}

	private IEnumerator delayCreateCray(float waitTime, bool isLeft)
	{
		yield return new WaitForSeconds(waitTime);
		gameManager.createClay(isLeft);
	}

	public void nextGuiStep()
	{
		StartCoroutine(nextStep());
	}

	private IEnumerator nextStep()
	{
		yield return new WaitForSeconds(2f);
		if (gameGuiManager != null)
		{
			gameGuiManager.nextStep();
		}
	}

	public void updateResultStat()
	{
		StartCoroutine(nextResultStat());
	}

	private IEnumerator nextResultStat()
	{
		// This uses the same GUI step as nextStep, after 0.1 seconds instead of 2.
		yield return new WaitForSeconds(0.1f);
		if (gameGuiManager != null)
		{
			gameGuiManager.nextStep();
		}
	}

	public void delayStateChange(GGameState state, float delay)
	{
		StartCoroutine(delayState(state, delay));
	}

	private IEnumerator delayState(GGameState state, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (gameManager != null)
		{
			gameManager.setState(state);
		}
	}

	public void delayAniStateChange(AniStateType state, float delay)
	{
		StartCoroutine(delayAniState(state, delay));
	}

	private IEnumerator delayAniState(AniStateType state, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (gameManager != null)
		{
			gameManager._playerManager.SetAniStateType(state);
		}
	}

	public void showMainUI()
	{
		StartCoroutine(delayShowMainUI());
	}

	private IEnumerator delayShowMainUI()
	{
		yield return new WaitForSeconds(1f);
		gameManager.showMainUI();
	}

	public void runCommonCoroutine(DT_ITWEEN_CALLBACK_TYPE type)
	{
		StartCoroutine(delayCommon(type));
	}

	private IEnumerator delayCommon(DT_ITWEEN_CALLBACK_TYPE type)
	{
		switch (type)
		{
		case DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_SCORE:
			yield return new WaitForSeconds(0.5f);
			callback_HideScore();
			break;
		case DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_COMBO:
			yield return new WaitForSeconds(0.5f);
			callback_HideCombo();
			break;
		// Other callback types only wait one second and trigger nothing.
		default:
			yield return new WaitForSeconds(1f);
			break;
		}
	}

	public void callback_HideScore()
	{
		UIDtrapMainMgmt.showAnimationEaseInOut(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE);
	}

	public void callback_HideCombo()
	{
		UIDtrapMainMgmt.showAnimationEaseInOut(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO);
	}

	public void addCallbackiTween(string transation, GameObject obj, Vector3 pos, DT_ITWEEN_CALLBACK_TYPE type)
	{
		switch (type)
		{
		case DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_SCORE:
			// iTween calls the oncomplete method by name on the tweened object unless a different
			// target is given. Other callback types start no tween here.
			iTween.MoveBy(obj.gameObject, iTween.Hash("y", 2, "time", 2, "easetype", "easeinoutexpo", "oncomplete", "callback_HideScore"));
			break;
		}
	}
}
