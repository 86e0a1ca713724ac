/*
 * Survives scene loads and pumps PushNotiManager each frame, but only while the main menu or one
 * of nine game scenes is loaded.
 */
using UnityEngine;

public class LookupPushNoti : MonoBehaviour {
	
	void Start() {
		DontDestroyOnLoad(this);		
	}

	void Update () {
		if (IsSceneActive()==false) return;
		
		PushNotiManager.instance().Update();
	}
	
	bool IsSceneActive()
	{
		if (Application.loadedLevelName=="menu_main") return true;
		
		for (int i=0;i<9;i++) {
			string sceneName = Util.Get_GameSceneName(i);
			if (sceneName.Equals(Application.loadedLevelName)) return true;
		}
		
		return false;
	}
}
