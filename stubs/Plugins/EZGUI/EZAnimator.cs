// Stands in for EZ GUI's EZAnimator: the one object that advances running transitions each frame
// (kept across scene loads); a transition whose subject is destroyed is dropped without ending.
using System.Collections.Generic;
using UnityEngine;

public class EZAnimator : MonoBehaviour
{
	static EZAnimator instance;
	readonly List<EZTransition> running = new List<EZTransition>();

	internal static void Run(EZTransition t)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("EZAnimator");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<EZAnimator>();
		}
		if (!instance.running.Contains(t)) instance.running.Add(t);
	}

	void Update()
	{
		foreach (EZTransition t in running.ToArray())
		{
			if (!t.IsRunning()) { running.Remove(t); continue; }
			if (t.owner == null) { t.Drop(); running.Remove(t); continue; }
			t.elapsed += Time.deltaTime;
			if (t.elapsed >= t.duration) { running.Remove(t); t.End(); }
		}
	}
}
