/*
 * Hides the guide when the saved isguide flag is false. For game index 3, 4 or 5 and for the
 * Polejump or Swimming scenes, only its renderer and its direct children's renderers are turned
 * off. In every other case the whole object is deactivated.
 */
using UnityEngine;

public class GameGuide : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		
		if(GameSaveLoad.instance.Get_Data().isguide == false) {
            if(BaseGame.gameIndex == 3 || Application.loadedLevelName == "Polejump" || BaseGame.gameIndex == 5 || 
			   BaseGame.gameIndex == 4 || Application.loadedLevelName == "Swimming")
			{
				this.gameObject.renderer.enabled = false;
                for (int childCount = this.gameObject.transform.GetChildCount(), i = 0; i < childCount; ++i)
                {
					Renderer r = (Renderer)this.gameObject.transform.GetChild(i).GetComponent<Renderer>();
					if (r != null)
					{
						r.enabled = false;
						
					}
				}
			}
			else {
				this.gameObject.SetActiveRecursively(false);
			}
		}
	}
	
}
