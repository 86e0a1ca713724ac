// Stands in for iTween (the tweening plug-in, global class iTween). A tween is an iTween component
// on the target that advances by Time.deltaTime in Update: after its delay it starts, moves,
// rotates, scales, fades or runs a value with its easing each frame (onupdate; ValueTo sends the value),
// and at the end of each run sends oncomplete, then ping-pongs or removes itself. Callbacks go
// by SendMessage to the ...target object (default: the tweened one) with the ...params.
// A tween that starts while one of the same kind and method runs on the object replaces it, or is
// dropped when its arguments are the same. Paths are Catmull-Rom splines through the nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	/// <summary>
	/// Only none and pingPong exist here; iTween's LoopType also has loop, which restarts each run
	/// from the beginning.
	/// </summary>
	public enum LoopType { none, pingPong }

	public string type, method;
	public bool isRunning;
	Hashtable args;
	float time, delay, runningTime, lastEased;
	EaseType easeType;
	LoopType loopType;
	bool started, reverse, stopped;
	Vector3 from, to;           // positions, angles, scales, amounts; x alone for alphas and float values
	Color fromColor, toColor;
	Type valueType;
	Vector3[] path;             // control points of a move along a path
	List<Renderer> renderers;

	static GameObject cameraFade;
	static float cameraFadeAlpha;

	// ---- arguments ----
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return null; }
		for (int i = 0; i < args.Length - 1; i += 2) h.Add(args[i], args[i + 1]);
		return h;
	}

	static void Launch(GameObject target, string type, string method, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double || v is long) v = Convert.ToSingle(v);
			clean[e.Key is string k ? k.ToLower() : e.Key] = v;
		}
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = clean;
		// The run length comes only from "time" here: a "speed" argument is ignored, while iTween
		// works the time out from the speed and the distance to cover.
		t.time = clean.Contains("time") ? (float)clean["time"] : 1f;
		t.delay = clean.Contains("delay") ? (float)clean["delay"] : 0f;
		t.easeType = clean["easetype"] is string es ? (EaseType)Enum.Parse(typeof(EaseType), es, true) : clean.Contains("easetype") ? (EaseType)clean["easetype"] : EaseType.easeOutExpo;
		// The looptype must be a LoopType value here, and a name given as a string fails the cast;
		// iTween also accepts the loop type by name.
		t.loopType = clean.Contains("looptype") ? (LoopType)clean["looptype"] : LoopType.none;
	}


	// ---- tweens ----
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "move", "add", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", "by", args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", "to", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotate", "add", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, "scale", "by", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "color", "fade", args); }
	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (!args.Contains("from") || !args.Contains("to")) { Debug.LogError("iTween Error: ValueTo() requires a 'from' and 'to' value."); return; }
		Launch(target, "value", "to", args);
	}

	// ---- camera fade (nothing is drawn: the fade object keeps its alpha) ----
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		// The texture argument is ignored, and a second call hands back the same object, moved to
		// the new depth; iTween builds a screen overlay from the texture and returns null while a
		// fade object already exists.
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFadeAlpha = 0f;
		}
		cameraFade.transform.position = new Vector3(0.5f, 0.5f, depth);
		return cameraFade;
	}
	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade == null) { Debug.LogError("iTween Error: You must first add a camera fade object with CameraFadeAdd() before attempting to use camera fading."); return; }
		Launch(cameraFade, "camerafade", "to", Hash("amount", amount, "time", time));
	}

	// ---- per-frame followers: ease toward the target, about 'time' seconds behind ----
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Transform t = target.transform;
		t.position = Vector3.Lerp(t.position, position, Follow(time));
	}
	public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
	{
		Transform t = target.transform;
		Vector3 dir = looktarget - t.position;
		if (dir == Vector3.zero) return;
		t.rotation = Quaternion.Slerp(t.rotation, Quaternion.LookRotation(dir), Follow(time));
	}
	static float Follow(float time) { return time <= 0f ? 1f : Mathf.Clamp01(Time.deltaTime / time); }

	// ---- paths ----
	public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = Interp(ControlPoints(path), percent); }
	public static void PutOnPath(GameObject target, Transform[] path, float percent) { PutOnPath(target, Positions(path), percent); }
	public static void PutOnPath(Transform target, Vector3[] path, float percent) { target.position = Interp(ControlPoints(path), percent); }
	public static void PutOnPath(Transform target, Transform[] path, float percent) { PutOnPath(target, Positions(path), percent); }
	public static Vector3 PointOnPath(Vector3[] path, float percent) { return Interp(ControlPoints(path), percent); }
	public static Vector3 PointOnPath(Transform[] path, float percent) { return PointOnPath(Positions(path), percent); }

	static Vector3[] Positions(Transform[] path)
	{
		Vector3[] p = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++) p[i] = path[i].position;
		return p;
	}

	// The nodes with one extra point at each end, continuing the first and last legs (or, on a closed
	// path, wrapping round), so the spline passes through every node.
	static Vector3[] ControlPoints(Vector3[] nodes)
	{
		int n = nodes.Length;
		Vector3[] pts = new Vector3[n + 2];
		Array.Copy(nodes, 0, pts, 1, n);
		if (n < 2) { pts[0] = pts[n + 1] = nodes[0]; return pts; }
		pts[0] = nodes[0] + (nodes[0] - nodes[1]);
		pts[n + 1] = nodes[n - 1] + (nodes[n - 1] - nodes[n - 2]);
		if (n > 2 && nodes[0] == nodes[n - 1]) { pts[0] = nodes[n - 2]; pts[n + 1] = nodes[1]; }
		return pts;
	}

	// The point at t (0..1) over the sections between the nodes, each section an equal share of t.
	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		if (sections < 1) return pts[1];
		int cur = Mathf.Max(0, Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1));
		float u = t * sections - cur;
		Vector3 a = pts[cur], b = pts[cur + 1], c = pts[cur + 2], d = pts[cur + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// ---- stopping ----
	public static void Stop(GameObject target)
	{
		foreach (iTween t in Tweens(target)) t.Dispose();
	}

	static List<iTween> Tweens(GameObject go)
	{
		List<iTween> list = new List<iTween>();
		foreach (Component c in go.GetComponents<Component>()) if (c is iTween t && !t.stopped) list.Add(t);
		return list;
	}

	void Dispose()
	{
		stopped = true;
		isRunning = false;
		Destroy(this);
	}

	// ---- running ----
	void Update()
	{
		if (stopped || args == null) return;
		float dt = Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			TweenStart();
			if (stopped) return;
		}
		runningTime += dt;
		float p = time <= 0f ? 1f : Mathf.Clamp01(runningTime / time);
		Apply(Ease(easeType, reverse ? 1f - p : p));
		CallBack("onupdate");
		if (p >= 1f && !stopped) Complete();
	}

	/// <summary>
	/// No onstart callback is sent here when the delay ends, unlike iTween, which sends onstart
	/// with its onstarttarget and onstartparams.
	/// </summary>
	void TweenStart()
	{
		started = true;
		if (type != "value")
			foreach (iTween other in Tweens(gameObject))
			{
				if (other == this || !other.isRunning || other.type != type || other.method != method) continue;
				if (SameArgs(other.args, args)) { Dispose(); return; }
				other.Dispose();
			}
		Targets();
		isRunning = true;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a) if (!b.Contains(e.Key) || !Equals(b[e.Key], e.Value)) return false;
		return true;
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = (float)args["x"];
		if (args.Contains("y")) v.y = (float)args["y"];
		if (args.Contains("z")) v.z = (float)args["z"];
		return v;
	}

	// Start and end values, taken when the tween starts.
	void Targets()
	{
		Transform tr = transform;
		switch (type + "/" + method)
		{
			// Positions are always world positions here: iTween's islocal argument, which moves
			// the object in its parent's space, is ignored.
			case "move/to":
				from = tr.position;
				if (args.Contains("path"))
				{
					Vector3[] nodes = args["path"] is Transform[] ts ? Positions(ts) : (Vector3[])args["path"];
					if (nodes[0] != from)
					{
						Vector3[] withStart = new Vector3[nodes.Length + 1];
						withStart[0] = from;
						Array.Copy(nodes, 0, withStart, 1, nodes.Length);
						nodes = withStart;
					}
					path = ControlPoints(nodes);
					break;
				}
				object pos = args["position"];
				to = Axes(pos is Transform pt ? pt.position : pos is Vector3 pv ? pv : from);
				break;
			case "move/add":
			case "move/by":
			case "rotate/add":
				from = Vector3.zero;
				to = Axes(args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero);
				break;
			case "rotate/to":
				from = tr.eulerAngles;
				object rot = args["rotation"];
				Vector3 end = Axes(rot is Transform rt ? rt.eulerAngles : rot is Vector3 rv ? rv : from);
				to = new Vector3(from.x + Mathf.DeltaAngle(from.x, end.x), from.y + Mathf.DeltaAngle(from.y, end.y), from.z + Mathf.DeltaAngle(from.z, end.z));
				break;
			case "scale/to":
				from = tr.localScale;
				object sc = args["scale"];
				to = Axes(sc is Transform st ? st.localScale : sc is Vector3 sv ? sv : from);
				break;
			case "scale/by":
				from = tr.localScale;
				Vector3 by = args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.one);
				to = Vector3.Scale(from, by);
				break;
			case "color/fade":
				// Only Renderer materials are faded here; iTween's fade also reaches GUITexture,
				// GUIText and Light components.
				renderers = new List<Renderer>();
				foreach (Component c in gameObject.GetComponentsInChildren<Component>(true))
					if (c is Renderer r) renderers.Add(r);
				from.x = renderers.Count > 0 ? renderers[0].material.color.a : 1f;
				to.x = args.Contains("alpha") ? (float)args["alpha"] : args.Contains("amount") ? (float)args["amount"] : 0f;
				break;
			case "camerafade/to":
				from.x = cameraFadeAlpha;
				to.x = (float)args["amount"];
				break;
			// A Rect is refused here and only logged as an error, while iTween's ValueTo also runs
			// Rect values.
			case "value/to":
				object f = args["from"], t = args["to"];
				valueType = f.GetType();
				if (f is float ff) { from.x = ff; to.x = (float)t; }
				else if (f is Vector2 f2) { from = f2; to = (Vector2)t; }
				else if (f is Vector3 f3) { from = f3; to = (Vector3)t; }
				else if (f is Color fc) { fromColor = fc; toColor = (Color)t; }
				else Debug.LogError("iTween Error: ValueTo() only works with float, Vector2, Vector3 and Color values.");
				break;
		}
	}

	// Puts the target at the eased fraction e of the way.
	void Apply(float e)
	{
		Transform tr = transform;
		switch (type + "/" + method)
		{
			case "move/to":
				tr.position = path != null ? Interp(path, e) : Lerp(from, to, e);
				if (path != null && args.Contains("orienttopath") && (bool)args["orienttopath"])
				{
					// The look-ahead is fixed at 0.05 of the path; iTween reads it from a
					// "lookahead" argument and uses 0.05 only as its default.
					Vector3 look = Interp(path, Mathf.Min(1f, e + 0.05f));
					if (look != tr.position) tr.LookAt(look);
				}
				break;
			case "move/add":
			case "move/by":
				tr.position += tr.rotation * (to * (e - lastEased));
				break;
			case "rotate/add":
				tr.Rotate(to * (e - lastEased));
				break;
			case "rotate/to":
				tr.eulerAngles = Lerp(from, to, e);
				break;
			case "scale/to":
			case "scale/by":
				tr.localScale = Lerp(from, to, e);
				break;
			case "color/fade":
				foreach (Renderer r in renderers)
				{
					if (r == null) continue;
					Color c = r.material.color;
					c.a = from.x + (to.x - from.x) * e;
					r.material.color = c;
				}
				break;
			case "camerafade/to":
				cameraFadeAlpha = from.x + (to.x - from.x) * e;
				break;
		}
		lastEased = e;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e) { return a + (b - a) * e; }

	object CurrentValue()
	{
		float e = lastEased;
		if (valueType == typeof(float)) return from.x + (to.x - from.x) * e;
		if (valueType == typeof(Vector2)) return (Vector2)Lerp(from, to, e);
		if (valueType == typeof(Vector3)) return Lerp(from, to, e);
		if (valueType == typeof(Color)) return new Color(fromColor.r + (toColor.r - fromColor.r) * e, fromColor.g + (toColor.g - fromColor.g) * e, fromColor.b + (toColor.b - fromColor.b) * e, fromColor.a + (toColor.a - fromColor.a) * e);
		return null;
	}

	// End of one run: stop, or ping-pong back, then oncomplete.
	void Complete()
	{
		runningTime = 0f;
		if (loopType == LoopType.none) Dispose();
		else reverse = !reverse;
		CallBack("oncomplete");
	}

	void CallBack(string key)
	{
		if (!args.Contains(key)) return;
		GameObject target = args.Contains(key + "target") ? args[key + "target"] as GameObject : gameObject;
		if (target == null || !(args[key] is string name)) return;
		if (key == "onupdate" && type == "value") target.SendMessage(name, CurrentValue(), SendMessageOptions.DontRequireReceiver);
		else if (args.Contains(key + "params")) target.SendMessage(name, args[key + "params"], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	// ---- easing: fraction of the way at fraction t of the time ----
	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return In(2, t);
			case EaseType.easeOutQuad: return Out(2, t);
			case EaseType.easeInOutQuad: return InOut(2, t);
			case EaseType.easeInCubic: return In(3, t);
			case EaseType.easeOutCubic: return Out(3, t);
			case EaseType.easeInOutCubic: return InOut(3, t);
			case EaseType.easeInQuart: return In(4, t);
			case EaseType.easeOutQuart: return Out(4, t);
			case EaseType.easeInOutQuart: return InOut(4, t);
			case EaseType.easeInQuint: return In(5, t);
			case EaseType.easeOutQuint: return Out(5, t);
			case EaseType.easeInOutQuint: return InOut(5, t);
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(Mathf.PI * t)) / 2f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			// This spring curve is a different formula from iTween's spring ease, so the overshoot
			// and settling follow another shape.
			case EaseType.spring: return 1f - Mathf.Pow(1f - t, 2.2f) * Mathf.Cos(t * Mathf.PI * 3f);
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case EaseType.easeInBack: return t * t * (2.70158f * t - 1.70158f);
			case EaseType.easeOutBack: { float u = t - 1f; return 1f + u * u * (2.70158f * u + 1.70158f); }
			case EaseType.easeInOutBack: { const float s = 1.70158f * 1.525f; float u = 2f * t; if (u < 1f) return u * u * ((s + 1f) * u - s) / 2f; u -= 2f; return (u * u * ((s + 1f) * u + s) + 2f) / 2f; }
			case EaseType.easeInElastic: return t <= 0f ? 0f : t >= 1f ? 1f : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * (2f * Mathf.PI / 3f));
			case EaseType.easeOutElastic: return t <= 0f ? 0f : t >= 1f ? 1f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
			case EaseType.easeInOutElastic:
				{
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					float w = Mathf.Sin((20f * t - 11.125f) * (2f * Mathf.PI / 4.5f));
					return t < 0.5f ? -Mathf.Pow(2f, 20f * t - 10f) * w / 2f : Mathf.Pow(2f, -20f * t + 10f) * w / 2f + 1f;
				}
			case EaseType.punch: return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 3f) * (1f - t);
		}
		return t;
	}
	static float In(int n, float t) { return Mathf.Pow(t, n); }
	static float Out(int n, float t) { return 1f - Mathf.Pow(1f - t, n); }
	static float InOut(int n, float t) { return t < 0.5f ? Mathf.Pow(2f, n - 1) * Mathf.Pow(t, n) : 1f - Mathf.Pow(2f - 2f * t, n) / 2f; }
	static float Bounce(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d; return n * t * t + 0.984375f;
	}
}
