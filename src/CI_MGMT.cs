/*
 * Runs a short start-up splash. Awake keeps the app running in the background, locks the screen to
 * landscape, and loads one Resources texture into the shared materials of the two assigned
 * objects. Start fades in _pp_ci through ObjectTools. A coroutine then waits 1.5 seconds and,
 * depending on Util_Setting.Is_Google_Maket(), either starts the Download component on "UI
 * Manager" or loads the "Title" scene. OnDestroy clears the texture references and unloads unused
 * assets.
 */
using UnityEngine;
using System.Collections;

public class Ci_Mgmt : MonoBehaviour {
	
	public UnityEngine.GameObject _nwm_ci;
	public UnityEngine.GameObject _pp_ci;

	Material _nwm_ci_mtrl;
	Material _pp_ci_mtrl;

	public Ci_Mgmt()
	{
	}
	void SetTexture(Material material, string path)
	{
		// Resources.Load returns null when nothing is at the path, and the as-cast gives null for
		// an asset that is not a Texture2D; in either case the material ends up with no main
		// texture.
		material.mainTexture = Resources.Load(path) as Texture2D;
	}

	void OnDestroy ()
	{
		// Clearing the texture reference first lets UnloadUnusedAssets release the loaded texture.
		// Because these are shared materials, every renderer using them loses the texture too.
		if (_nwm_ci_mtrl != null)
			_nwm_ci_mtrl.mainTexture = null;
		if (_pp_ci_mtrl != null)
			_pp_ci_mtrl.mainTexture = null;

		_nwm_ci_mtrl = null;
		_pp_ci_mtrl = null;
		Resources.UnloadUnusedAssets();
	}

	void Awake()
	{
		Application.runInBackground = true;
		
		// set orientation
		// we currently don't want support for reverse-portrait mode
		if ((Screen.orientation != UnityEngine.ScreenOrientation.Landscape) && (Screen.orientation != UnityEngine.ScreenOrientation.LandscapeRight))
			Screen.orientation = UnityEngine.ScreenOrientation.Landscape;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToLandscapeLeft = true;
		if(_nwm_ci!=null)
		{
			// sharedMaterial is the asset every renderer with this material uses, so the texture
			// change is not per-object.
			_nwm_ci_mtrl = _nwm_ci.GetComponent<Renderer>().sharedMaterial;
			SetTexture(_nwm_ci_mtrl, "Sprite Atlases/CI/ci 0");
		}

		if(_pp_ci!=null)
		{
			_pp_ci_mtrl = _pp_ci.GetComponent<Renderer>().sharedMaterial;
			SetTexture(_pp_ci_mtrl, "Sprite Atlases/CI/ci 0");
		}
		
	}
	void Start()
	{
		StartShowCI();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void StartShowCI()
	{
		ShowPpCi();
	}

	void ShowPpCi()
	{
		ObjectTools.startTransition(1,0,_pp_ci,"pp_ci_text","UIButton");
		// After 1.5 s the coroutine runs the CI_NEXT branch, which leaves the splash.
		delayButtonUI(CI_TYPE.CI_NEXT, 1.5f);
	}
	public void delayButtonUI( CI_TYPE type, float delay)
	{
		StartCoroutine(endButtonUI(type , delay));
	}
	IEnumerator endButtonUI(CI_TYPE type, float delay)
	{
		
		yield return new WaitForSeconds(delay);

		switch(type)
		{

			case CI_TYPE.CI_PP_SHOW:
			{
				Debug.Log("CI_TYPE.CI_PP_HIDE");
				ShowPpCi();
			}
			break;

			case CI_TYPE.CI_NEXT:
				{
					if(Util_Setting.Is_Google_Maket())
					{
						GameObject.Find("UI Manager").GetComponent<Download>().StartDownload();
					}
					else
						Application.LoadLevel("Title");
				}
				break;
		}

	}
}
