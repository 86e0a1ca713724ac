/*
 * Runs the kayak game scene from one Unity object. Awake builds the game manager, the GUI manager
 * and the stat source, adds a cm_ui component for touch input and loads the kayak UI, which
 * OnDestroy unloads. Each frame, Update passes the touch result to the game manager and then ticks
 * the GUI manager. Other code calls the public delay methods to queue a state change, GUI step or
 * UI change, which coroutines on this object carry out later.
 */
using UnityEngine;
using System.Collections;

public class KayakMain : MonoBehaviour
{
	private KayakManager gameManager;
	private KayakGuiManager gameGuiManager;
	private ExternalValueMgmt externalValueMgmt;
	private StatInfluence statInfluence;

	private cm_ui cm_uiscprit;
	
	public KayakManager getManager()
	{
		return gameManager;
	}
	public KayakGuiManager getGuiManager()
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
	/// Maps each BASE_STATE value to the matching StatInfluence getter. Any other value returns 0.
	/// </summary>
	public float getStatInfluence(BASE_STATE stat, float basic)
	{
		switch (stat) {
		case BASE_STATE.AGI:    return statInfluence.GetKayakhery_AGI();
		case BASE_STATE.BAL:    return statInfluence.GetKayakhery_BAL();
		case BASE_STATE.ACC:    return statInfluence.GetKayakhery_ACC();
		case BASE_STATE.MND:    return statInfluence.GetKayakhery_MND();
		}
		return 0;
	}

	public float GetAgiStat()
	{
		float basic = getStatInfluence(BASE_STATE.AGI, 0f);
		return basic;
	}
	
	public float GetBalStat()
	{
		float basic = getStatInfluence(BASE_STATE.BAL, 0f);
		basic = 1f;
		return basic;	}
	
	public float GetAccStat()
	{
		float basic = getStatInfluence(BASE_STATE.ACC, 0f);
		basic = 1f;

		return basic;	
	}
	
	public float GetMndStat()
	{
		float basic = getStatInfluence(BASE_STATE.MND, 0f);

		basic = 1f;

		return basic;
	}

	void Awake()
	{
		gameManager		        = new KayakManager();
		gameGuiManager	        = new KayakGuiManager();
		statInfluence						        = new StatInfluence();
		

		// GameObject.Find returns null when no active object has this name, so the scene must
		// already hold an ExternalValueMgmt object with that component when Awake runs.
		GameObject ExternalValueMgmtPrefeb   = GameObject.Find("ExternalValueMgmt");
		externalValueMgmt					= ExternalValueMgmtPrefeb.GetComponent<ExternalValueMgmt>();

		// Adds cm_ui by its type name, then keeps the reference so Update can poll it for touches
		// each frame.
		gameObject.AddComponent("cm_ui");
		cm_uiscprit = GetComponent<cm_ui>();
		
		MenuLoader.GameKayakUILoad();
	}

	void OnDestroy()
	{
		MenuLoader.GameKayakUIUnload();
	}

	void Update () 
	{
	
		if (gameManager != null)
		{
			// The game manager gets this frame's any-touch flag as its only input.
			gameManager.Update(cm_uiscprit.Check_AnyTouch());
		}

		if (gameGuiManager !=null)
		{
			gameGuiManager.Update();
		}
	}

	/// <summary>
	/// Each call starts its own coroutine, so two calls within the wait produce two GUI steps.
	/// </summary>
	public void nextGuiStep(float time)
	{
		StartCoroutine(nextStep(time));
	}
	
	IEnumerator nextStep(float time)
	{
		yield return new WaitForSeconds(time);
		
		if (gameGuiManager !=null)
		{
			gameGuiManager.nextStep();
		}
	}
	
	public void updateResultStat()
	{
		StartCoroutine(nextResultStat());
	}
	
	IEnumerator nextResultStat()
	{
		yield return new WaitForSeconds(0.1f);
		
		if (gameGuiManager !=null)
		{
			gameGuiManager.nextStep();
		}
	}

	public void delayHideRankersUI()
	{
		float delay = 1.5f;
		StartCoroutine(delayHideRankers(delay));
	}
	IEnumerator delayHideRankers(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if (gameManager !=null)
		{
			gameManager.ShowRankersUI(false);
		}
	}
	/// <summary>
	/// Unity stops a behaviour's coroutines when it is destroyed, so a state queued just before
	/// that never reaches the game manager.
	/// </summary>
	public void delayStateChange(GGameState state, float delay)
	{
		StartCoroutine(delayState(state, delay));
	}
	
	IEnumerator delayState(GGameState state, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if (gameManager !=null)
		{
			gameManager.setState(state);
		}
	}

	public void changedToDelay()
	{
		StartCoroutine(changedIntoroduceAllPlayer());
	}
	
	IEnumerator changedIntoroduceAllPlayer()
	{
		// The game manager switches to introducing all players two seconds after changedToDelay.
		yield return new WaitForSeconds(2f);
		
		if (gameManager !=null)
		{
			gameManager.ChangedIntoroduceAllPlayer();
		}
	}

	public void showMainUI()
	{
		StartCoroutine(delayShowMainUI());
	}
	
	IEnumerator delayShowMainUI()
	{
		yield return new WaitForSeconds(1f);
		
		gameManager.showMainUI();
	}
}
