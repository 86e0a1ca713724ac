/*
 * Loads a Material and a Texture2D from Resources under _path plus each name and attaches the
 * texture to the material, tracking progress in a State value. Unload only schedules the work:
 * three seconds later Update starts UnloadImpl, which clears each material's mainTexture.
 */
using System.Collections;
using UnityEngine;

public class TextureLoader : MonoBehaviour
{
	private void Awake()
	{
		this._materails = new Material[this._materailNames.Length];
	}

	public TextureLoader.State GetState()
	{
		return this._state;
	}

	private void Update()
	{
		if (this._state == TextureLoader.State.Unloading)
		{
			this._deltaTime += Time.deltaTime;
			if (this._deltaTime > 3f)
			{
				// UnloadImpl sets StartUnloading before its first yield, so this starts only once.
				base.StartCoroutine("UnloadImpl");
			}
		}
	}

	private IEnumerator LoadImpl()
	{
		this._state = TextureLoader.State.Loading;
		int i = 0;
		while (i < this._materailNames.Length)
		{
			string text = this._path + this._materailNames[i];
			this._materails[i] = (Material)Resources.Load(text, typeof(Material));
			this._materails[i].mainTexture = (Texture2D)Resources.Load(text, typeof(Texture2D));
			i++;
		}
		// Loaded is reported one frame after all loads finish.
		yield return null;
		this._state = TextureLoader.State.Loaded;
		yield break;
	}

	private IEnumerator UnloadImpl()
	{
		this._state = TextureLoader.State.StartUnloading;
		int j = 0;
		while (j < this._materails.Length)
		{
			if (this._materails[j] != null)
			{
				this._materails[j].mainTexture = null;
			}
			j++;
		}
		this._state = TextureLoader.State.Unloaded;
		yield return null;
		yield break;
	}

	public void Load()
	{
		base.StartCoroutine("LoadImpl");
	}

	public void Unload()
	{
		if (this._state == TextureLoader.State.StartUnloading)
		{
			return;
		}
		// Each call restarts the three-second delay, so repeated calls push the unload back.
		this._deltaTime = 0f;
		this._state = TextureLoader.State.Unloading;
	}

	public string _path = string.Empty;

	public string[] _materailNames;

	public Material[] _materails;

	private TextureLoader.State _state = TextureLoader.State.Unloaded;

	private float _deltaTime;

	public enum State
	{
		None,
		Loading,
		Loaded,
		Unloading,
		StartUnloading,
		Unloaded
	}
}
