// Stands in for EZ GUI's UIManager: the input manager (focus, targeting, blocking). There is no input
// device: the host delivers pointer events with the static Tap, SendInput and TypeText helpers.
using System;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	static UIManager s_Instance;

	public bool blockInput;
	IKeyFocusable focusObj;

	public static UIManager instance
	{
		get
		{
			if (s_Instance == null) s_Instance = (UIManager)FindObjectOfType(typeof(UIManager));
			return s_Instance;
		}
	}

	void Awake() { if (s_Instance == null) s_Instance = this; }

	public IKeyFocusable FocusObject { get { return focusObj; } set { focusObj = value; } }

	// Stops sending pointer events to the object (none are being sent between host events).
	public void Detarget(IUIObject obj) { }

	// ---- host side ----

	// Whether a screen shows the object: it and its parents active, no control of it hidden, no panel
	// on it or above it dismissed, its place in the GUI camera's view, and no collider of a shown object of
	// its hierarchy lying wholly nearer the GUI camera (which looks down +z) over its x, y: the ray of a touch
	// there hits that collider first.
	public static bool IsShown(GameObject go)
	{
		return Visible(go) && Seen(go.transform.position) && !Covered(go, go.transform.root, go.transform.position);
	}

	// Whether the scene's GUI camera ("GUI Camera", or "GuiCamera" in the scenes whose code names it so) has the point
	// in its view; with no GUI camera live, the view is not checked.
	static bool Seen(Vector3 p)
	{
		foreach (string name in new[] { "GUI Camera", "GuiCamera" })
			foreach (GameObject cam in EngineHost.FindAll(name))
				foreach (Component c in cam.GetComponents<Component>())
				{
					if (!(c is Camera camera)) continue;
					Vector3 v = camera.WorldToViewportPoint(p);
					return v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f && v.z >= 0f && v.z <= camera.far;
				}
		return true;
	}

	static bool Visible(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (Component c in go.GetComponents<Component>()) if (c is AutoSpriteBase s && s.IsHidden()) return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			foreach (Component c in t.gameObject.GetComponents<Component>()) if (c is UIPanelBase p && p.IsDismissed) return false;
		return true;
	}

	// Whether an enabled collider of a shown object under t, other than go's own, lies wholly in front of p and over it.
	static bool Covered(GameObject go, Transform t, Vector3 p)
	{
		if (!t.gameObject.activeInHierarchy) return false;
		if (t.gameObject != go)
			foreach (Component c in t.gameObject.GetComponents<Component>())
			{
				if (!(c is Collider box) || !box.enabled || !Visible(t.gameObject)) continue;
				Bounds b = box.bounds;
				if (b.max.z < p.z && p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y) return true;
			}
		foreach (Transform child in t) if (Covered(go, child, p)) return true;
		return false;
	}

	// A tap on the EZ GUI controls of the object: PRESS, then TAP. False when the object is not shown,
	// has no control, or input is blocked.
	public static bool Tap(GameObject go)
	{
		return SendInput(go, POINTER_INFO.INPUT_EVENT.PRESS) && SendInput(go, POINTER_INFO.INPUT_EVENT.TAP);
	}

	// One pointer event (e.g. RELEASE, DRAG) to each EZ GUI control of the object (a blank placeholder
	// may have been given more than one), as the manager sends it.
	public static bool SendInput(GameObject go, POINTER_INFO.INPUT_EVENT evt)
	{
		if (!IsShown(go) || (s_Instance != null && s_Instance.blockInput)) return false;
		bool found = false;
		foreach (Component c in go.GetComponents<Component>())
		{
			if (!(c is IUIObject control)) continue;
			found = true;
			if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.TAP) dragged.Remove(control as UISlider);
			POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = control, origPos = go.transform.position };
			try { control.OnInput(ref ptr); }
			catch (Exception e) { Log(e, go); }
		}
		return found;
	}

	// The finger drags the UISlider of the object to the value (0 to 1): PRESS first when the finger is not
	// on it yet, then the value and knob move and DRAG goes out. A later RELEASE or TAP lets go.
	public static bool Slide(GameObject go, float value)
	{
		if (!IsShown(go) || (s_Instance != null && s_Instance.blockInput)) return false;
		UISlider slider = null;
		foreach (Component c in go.GetComponents<Component>()) if (c is UISlider u) { slider = u; break; }
		if (slider == null) return false;
		if (!dragged.Contains(slider) && !SendInput(go, POINTER_INFO.INPUT_EVENT.PRESS)) return false;
		dragged.Add(slider);
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, targetObj = slider, origPos = go.transform.position };
		try { slider.DragTo(value, ref ptr); }
		catch (Exception e) { Log(e, go); }
		return true;
	}
	static readonly System.Collections.Generic.HashSet<UISlider> dragged = new System.Collections.Generic.HashSet<UISlider>();

	// Focuses the UITextField of the object and types the text into it (validated, then committed).
	public static bool TypeText(GameObject go, string text)
	{
		if (!IsShown(go)) return false;
		UITextField field = null;
		foreach (Component c in go.GetComponents<Component>()) if (c is UITextField f) { field = f; break; }
		if (field == null) return false;
		if (instance != null) instance.FocusObject = field;
		try { field.Type(text); }
		catch (Exception e) { Log(e, go); }
		return true;
	}

	// An exception in a handler is logged, as Unity logs it, and the host goes on.
	static void Log(Exception e, GameObject go)
	{
		string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
		Debug.LogError(e.GetType().Name + ": " + e.Message + " (input to '" + go.name + "')" + at);
	}
}
