using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the textures of atlas materials only while a screen needs them. A material and its
/// texture share one Resources path (as in TextureLoader); unloading clears the texture again.
/// The delays count real time, so they also run out while the game is paused (timeScale 0).
/// The waits run on a hidden object "MaterialLoader" that lives across scenes.
/// </summary>
public class MaterialLoader : MonoBehaviour
{
	static MaterialLoader s_runner = null;
	static Dictionary<string, Material> s_loaded = new Dictionary<string, Material>();

	/// <summary>
	/// After the delay, loads the materials' textures and then sends callbackMethod to
	/// notifyTarget (no message when the target is null or the method empty). keep: the materials
	/// live across scene loads.
	/// </summary>
	public static void Load(string[] materialPaths, GameObject notifyTarget, string callbackMethod, float delay, bool keep)
	{
		Runner().StartCoroutine(LoadAfter(materialPaths, notifyTarget, callbackMethod, delay, keep));
	}

	/// <summary>
	/// After the delay, clears the textures of the materials.
	/// </summary>
	public static void Unload(string[] materialPaths, float delay)
	{
		Runner().StartCoroutine(UnloadAfter(materialPaths, delay));
	}

	public static void DontDestroyOnLoadMaterial(string[] materialPaths)
	{
		foreach (string path in materialPaths)
		{
			Material material = (Material)Resources.Load(path, typeof(Material));
			if (material != null)
				DontDestroyOnLoad(material);
		}
	}

	static MaterialLoader Runner()
	{
		if (s_runner == null)
		{
			GameObject obj = new GameObject("MaterialLoader");
			DontDestroyOnLoad(obj);
			s_runner = obj.AddComponent<MaterialLoader>();
		}
		return s_runner;
	}

	static IEnumerator Wait(float delay)
	{
		float end = Time.realtimeSinceStartup + delay;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}

	static IEnumerator LoadAfter(string[] materialPaths, GameObject notifyTarget, string callbackMethod, float delay, bool keep)
	{
		if (delay > 0f)
			yield return Runner().StartCoroutine(Wait(delay));

		foreach (string path in materialPaths)
		{
			Material material = (Material)Resources.Load(path, typeof(Material));
			if (material == null)
			{
				Debug.LogError("MaterialLoader - no material " + path);
				continue;
			}
			material.mainTexture = (Texture2D)Resources.Load(path, typeof(Texture2D));
			if (keep)
				DontDestroyOnLoad(material);
			s_loaded[path] = material;
		}

		if (notifyTarget != null && !string.IsNullOrEmpty(callbackMethod))
			notifyTarget.SendMessage(callbackMethod);
	}

	static IEnumerator UnloadAfter(string[] materialPaths, float delay)
	{
		if (delay > 0f)
			yield return Runner().StartCoroutine(Wait(delay));

		foreach (string path in materialPaths)
		{
			Material material;
			if (s_loaded.TryGetValue(path, out material))
			{
				material.mainTexture = null;
				s_loaded.Remove(path);
			}
		}
	}
}
