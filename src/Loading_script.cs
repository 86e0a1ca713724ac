/*
 * Frees memory from the previous scene, shows a random loading tip and background, and starts the
 * asynchronous load of the scene named in BaseGame.loadState when BaseGame.isLoadActive is raised.
 * If BaseGame.isOlympic is set on entry, an extra olympic banner is shown and moved in a circle
 * each frame. That flag is then cleared, so the next load hides the banner unless it is set again.
 */
using UnityEngine;

public class Loading_script : MonoBehaviour {

	public GameObject			_tipLabel;
	public UIStateToggleBtn		_mascot;
    public GameObject _olympic;
    float angle = 0.0f;
    UnityEngine.Material _bgMtrl;
    Vector3 _position = Vector3.zero;

	// Use this for initialization
	 void Start () 
	{
        System.GC.Collect();
        UnityEngine.Resources.UnloadUnusedAssets();

		// The int overload of Random.Range excludes the upper bound, so idx is 7001 to 7064. 7061
		// is remapped to 7062, so 7062 comes up twice as often as any other tip.
		int idx = Random.Range (7001 , 7065);
		if(idx == 7061){
			idx = 7062;
		}
		Util_Language.instance.Set_spriteText( _tipLabel , CM_TEXT.TIP,idx.ToString());

        _bgMtrl = GameObject.Find("00_BackGround").GetComponent<Renderer>().sharedMaterial;
        if (Util_Setting.Is_Google_Maket())
        {
            _bgMtrl.mainTexture = AssetBundleManager._assetBundle.Load("SceneLoading", typeof(Texture2D)) as Texture2D;
        }
        else
        {
            
            _bgMtrl.mainTexture = Resources.Load("Sprite Atlases/Loading/SceneLoading", typeof(Texture2D)) as Texture2D;
        }

        if (BaseGame.isOlympic == false)
        {       
            GameObject.Find("olympic_01").GetComponent<Renderer>().enabled = false;
            GameObject.Find("olympic_02").GetComponent<Renderer>().enabled = false;
        }
        else
        {
            _olympic = GameObject.Find("olympic");
            _position = _olympic.transform.localPosition;
            SpriteText label = GameObject.Find("olympic_02").GetComponent<SpriteText>();
            Util_Language.instance.Set_spriteText(label, CM_TEXT.TIP, "7073");
            BaseGame.isOlympic = false;
        }

	}

    void OnDestroy()
    {
        if (_bgMtrl != null)
        {
            // The material is shared, so the texture assigned in Start stays on it for every
            // renderer that uses it unless it is cleared here.
            _bgMtrl.mainTexture = null;
        }
    }
	

	// Update is called once per frame
	void Update () 
	{
        if (_olympic != null)
        {
            // The banner moves at 5 radians per second on a circle of radius 0.2 around its stored
            // start position, so one loop takes about 1.26 seconds.
            angle += Time.deltaTime * 5;
            float x = Mathf.Sin(angle) * 0.2f;
            float y = Mathf.Cos(angle) * 0.2f;
            _olympic.transform.localPosition = _position + new Vector3(x, y, 0);
        }
        if (BaseGame.isLoadActive)
        {
            // The flag is cleared before loading, so each raised flag starts only one load.
            BaseGame.isLoadActive = false;
            if (BaseGame.loadState.Equals(Util.Get_GameSceneName(BaseGame.gameIndex)))
            {
                BaseTrophy.instance().UpdateAchievement_First_Play();
            }
            Application.LoadLevelAsync(BaseGame.loadState);
        }
    }
}
