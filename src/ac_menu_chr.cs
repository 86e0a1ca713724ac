/*
 * Builds a one-character scene for a menu: it adds a cm_chr component, rebuilds the shared
 * BaseGame and Game_Data player arrays with a single slot, creates the player's body from the
 * current slot, and re-randomizes its running animation each fixed step. Start clears the load
 * flag before setup and sets it after, so FixedUpdate skips work until the arrays exist.
 * PlayerShow toggles visibility by moving the body on or off screen.
 */
using UnityEngine;

public class ac_menu_chr : MonoBehaviour {

	public cm_chr cm_chrscprit;
	
	void Start () {
		
		// Animation component
		gameObject.AddComponent("cm_chr");
		// Readout reference
		cm_chrscprit = GetComponent<cm_chr>();

		cm_chrscprit.Set_loadFinish(false);
		
		Set_Chracter_Init(true);
		cm_chrscprit.Set_loadFinish(true);
		
		// Replaces the 6x scale set during setup with 15x for this menu view.
		BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.localScale = new Vector3(15, 15, 1);
		
		PlayerShow(false);
	}
	
	public void PlayerShow(bool isShow)
	{
		if(isShow) {
			BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.localPosition = new Vector3(-9,-21.5f, 3);
		} else {
			// Hiding moves the body 300 units left instead of deactivating it, so playerUpdate
			// still animates it while it is off screen.
			BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.localPosition = new Vector3(-309,-21.5f, 3);
		}
	}
		
	/// <summary>
	/// 캐릭터 초기화 .
	/// </summary>
	/// <param name="_isfirst">If set to <c>true</c> _isfirst.</param>
	void Set_Chracter_Init(bool _isfirst)
	{
		cm_chrscprit.Set_RandomAction(false);
		
		if(_isfirst) {
			// The old arrays are replaced; with one slot and myLineNumber 0, the loop builds only
			// the player's own body and never takes the training branch.
			BaseGame.playerMaxCout = 1;
			BaseGame.myLineNumber = 0;
			Game_Data.player_data = null;
			BaseGame.humanObj = null;
			
			Game_Data.player_data = new Player[BaseGame.playerMaxCout];
			BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
			BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];
		}		

		for(int i = 0; i<BaseGame.playerMaxCout; i++) {
			if(_isfirst) {
				BaseGame.humanObj[i] = new playerObject();
				BaseGame.baseValues[i] = new BaseValues();
				Game_Data.player_data[i] = new Player();
				if (BaseGame.myLineNumber == i) {
					BaseGame.humanObj[i].create(Util.Get_SlotName(BaseGame.slotIndex), false, EN_GAMETYPE.EN_RUN);
				} else {
					BaseGame.humanObj[i].create(Util.Get_TrainingName(i), true, EN_GAMETYPE.EN_RUN);
				}
				cm_chrscprit.Init_Animation(BaseGame.humanObj[i]._body);
				BaseGame.humanObj[i]._body.AddComponent<cm_TriggerEnter>();

			}			
			cm_chrscprit.Init_collider(BaseGame.humanObj[i]._body, new Vector3(0, 0.8f, 0.1f), new Vector3(0.5f, 1.5f, 0.5f));
			Game_Data.player_data[i].clean();			
			
			if (BaseGame.humanObj[i]._body.active) 
				BaseGame.humanObj[i]._body.transform.position = new Vector3(-9 , -5, 3);
			
			
			BaseGame.humanObj[i]._body.transform.localScale = new Vector3(6, 6, 1);
			BaseGame.humanObj[i]._body.transform.localRotation = new Quaternion(0, 180, 0, 0);
			// Random.Range with int bounds excludes the upper bound, so the state is 0, 1 or 2.
			cm_chrscprit.Set_State_AniTime(i, 0+Random.Range(0, 3),0.2f); // 달리기
		}
		
	}
	
	void FixedUpdate()
	{
		if(!cm_chrscprit.Get_loadFinish()) return;
		
		cm_chrscprit.Proces_Random_state();
		
		for(int i = 0; i<BaseGame.playerMaxCout; i++) {
			playerUpdate(BaseGame.humanObj[i]._body, Game_Data.player_data[i], i);
		}

	}
	
	void playerUpdate(GameObject _body, Player _player,int _index)
	{
		if (_body.active)
		{
		    
			switch(_player.state)
			{
			case 0:
			case 1:
			case 2:
					if(cm_chrscprit.Get_RandomAction() ==false) cm_chrscprit.Set_State_AniTime(_index, 0+Random.Range(0, 3),0.2f);
					break;
			}
			
		}
	}
}
