/*
 * Static helpers that find objects and components by name and start or hook EZ GUI transitions.
 * Each transition helper first checks that the chosen transition has animation types. If the check
 * fails, it logs an error and does nothing else.
 */
using UnityEngine;

public class CommonMisc
{
	/*	Component */

	public static GameObject GetGameObject (GameObject target, string findName) {
		// The named child has to exist. If it does not, Transform.Find returns null and the member
		// access that follows throws.
		return target.transform.Find (findName).gameObject;
	}

	public static T GetComponent < T > (string findName) where T : Component {
		return GameObject.Find (findName).GetComponent < T > ();
	}

	public static T GetComponent < T > (GameObject target, string findName) where T : Component {
		return target.transform.Find (findName).GetComponent < T > ();
	}
	
	/*
	 *	@ target		: UIPanel, UIButton (Base 타입으로 받을수 없슴)
	 *	@ showMode		: target이 UIPanel 이면 EZTransition의 showMode
	 *	@ state			: target이 UIButton 이면 UIButton.states[N]의 인덱스
	 *	@ transIndex	: target의 EZTransition Index
	 */

	public static void TransitionStart (UIPanelBase target, UIPanelManager.SHOW_MODE showMode) {
		// The show mode's integer value picks the transition directly from the panel's transition
		// list.
		EZTransition trans = target.Transitions.list[(int)showMode];
		if (trans.animationTypes != null && trans.animationTypes.Length > 0) {
			target.StartTransition (showMode);
		} else {
			Debug.LogError ("======= Error - TransitionStart < target : " + target + " > < showMode : " + showMode + " >");
		}
	}

	public static void TransitionStart (UIButton target, UIButton.CONTROL_STATE state, int transIndex) {
		// The control state picks the transition list, and transIndex is range-checked within it.
		// The error log covers both a bad index and an empty transition.
		EZTransitionList transList = target.transitions[(int)state];
		if (transIndex >= 0 && transIndex < transList.list.Length) {
			EZTransition trans = transList.list[transIndex];
			if (trans.animationTypes != null && trans.animationTypes.Length > 0) {
				// The button is moved into the state before the transition starts, so the state's
				// visuals apply while it plays.
				target.SetState ((int)state);
				trans.Start ();
				return;
			}
		}
		Debug.LogError ("======= Error - TransitionStart < target : " + target + " > < state : " + state + " > < transIndex : " + transIndex + " >");
	}

	/*	TransitionEnd 가 아닌 Delegate 함수 등록 */

	public static void AddTransitionEndDelegate (UIPanelBase target, int transIndex, EZTransition.OnTransitionEndDelegate endFunc) {
		// Adds a delegate to the chosen transition without starting it.
		if (transIndex >= 0 && transIndex < target.Transitions.list.Length) {
			EZTransition trans = target.Transitions.list[transIndex];
			if (trans.animationTypes != null && trans.animationTypes.Length > 0) {
				trans.AddTransitionEndDelegate (endFunc);
				return;
			}
		}
		Debug.LogError ("======= Error - AddTransitionEndDelegate < target : " + target + " > < transIndex : " + transIndex + " >");
	}

	public static void AddTransitionEndDelegate (UIButton target, UIButton.CONTROL_STATE state, int transIndex, EZTransition.OnTransitionEndDelegate endFunc) {
		EZTransitionList transList = target.transitions[(int)state];
		if (transIndex >= 0 && transIndex < transList.list.Length) {
			EZTransition trans = transList.list[transIndex];
			if (trans.animationTypes != null && trans.animationTypes.Length > 0) {
				trans.AddTransitionEndDelegate (endFunc);
				return;
			}
		}
		Debug.LogError ("======= Error - AddTransitionEndDelegate < target : " + target + " > < state : " + state + " > < transIndex : " + transIndex + " >");
	}
	
	public CommonMisc () { }
}
