/*
 * Builds up to three menu characters, one for each non-empty save slot, adds their animations and
 * places them beside the 03_chr_bar object. After that it keeps the selected slot's character
 * cycling through idle animations. Local_Start must run before Local_FixedUpdate: it adds the
 * cm_chr component and holds its load-finished flag false while the characters are built, and
 * Local_FixedUpdate does nothing until that flag is true. The per-slot arrays live in BaseGame and
 * Game_Data and are shared with other code.
 */
using UnityEngine;

public class menu_chr : MonoBehaviour
{
	
	public cm_chr cm_chrscprit;
	
	public void Local_Start ()
	{

		this.gameObject.AddComponent("cm_chr");
		cm_chrscprit = this.GetComponent<cm_chr>();
		cm_chrscprit.Set_loadFinish( false );
		Set_Chracter_Init(true);
		cm_chrscprit.Set_loadFinish( true );
		
	}

	/// <summary>
	/// When _isfirst is false, the three slot arrays must already exist, because only the true path
	/// allocates them.
	/// </summary>
	public void Set_Chracter_Init(bool _isfirst)
	{
		cm_chrscprit.Set_RandomAction( false );
		if(_isfirst)
		{
			BaseGame.playerMaxCout = 3;
			Game_Data.player_data = null;
			BaseGame.humanObj = null;
			Game_Data.player_data = new Player[BaseGame.playerMaxCout];
			BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
			BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];

		}
		
		for(int i = 0; i < BaseGame.playerMaxCout; i++){
			// Any body from an earlier build is destroyed and all three entries for the slot are
			// cleared, so an empty slot ends up null in every array.
			if(BaseGame.humanObj[i] != null)
				Destroy(BaseGame.humanObj[i]._body.gameObject);
			
			Game_Data.player_data[i] = null;
			BaseGame.humanObj[i] = null;
			
			BaseGame.baseValues[i] = null;
			
			if(!Util.Check_SlotEmpty(i))
			{
				Game_Data.player_data[i] = new Player();
				BaseGame.humanObj[i] = new playerObject();
				BaseGame.baseValues[i] = new BaseValues();

				BaseGame.humanObj[i].create(Util.Get_SlotName(i) , false , EN_GAMETYPE.EN_RUN);
                cm_chrscprit.Init_Animation(BaseGame.humanObj[i]._body);

                AddEquipAnimation(BaseGame.humanObj[i]._body);

				if(BaseGame.humanObj[i] != null){
					Game_Data.player_data[i].clean();
				   Vector3 _bar = GameObject.Find("03_chr_bar").GetComponent<Transform>().position;
				   if(BaseGame.humanObj[i]._body.active)
					   BaseGame.humanObj[i]._body.transform.position = new Vector3(_bar.x-0.5f,_bar.y+1.5f,_bar.z-2.1f);
					BaseGame.humanObj[i]._body.transform.localScale = new Vector3(6f,6f,1f);
					BaseGame.humanObj[i]._body.transform.localRotation = new Quaternion(0,180,0,0);
					// Random.Range(0, 3) returns 0, 1 or 2, which picks one of the three states
					// starting at READY, with a blend time of 0.2.
					cm_chrscprit.Set_State_AniTime(i,CharaState.READY+UnityEngine.Random.Range(0,3),0.2f);
				}

			}
		}
	}

	
	//=======================FixedUpdate========================
	
	public void Local_FixedUpdate()
	{

		if(!cm_chrscprit.Get_loadFinish())
			return;

		cm_chrscprit.Proces_Random_state();

		int _selecidex = BaseGame.slotIndex;
		//main character
		if(BaseGame.humanObj[_selecidex] != null)
		{
			playerUpdate( BaseGame.humanObj[_selecidex]._body , Game_Data.player_data[_selecidex] , _selecidex);
		}
	}
	
	private void playerUpdate( GameObject _body , Player _player , int _index)
	{
		if(!_body.active)	return;

		if(_player.state == CharaState.READY || _player.state == CharaState.HAPPY || _player.state == CharaState.WIN)
		{
			// A new idle is picked only while no random action is playing, so a running action is
			// not replaced.
			if(!cm_chrscprit.Get_RandomAction())
				cm_chrscprit.Set_State_AniTime(_index,CharaState.READY+UnityEngine.Random.Range(0,3),0.2f);
		}
		return;
	}


    void AddEquipAnimation(GameObject body)
    {
        string[] animationString =  {
            "chr_menu_bow",
            "chr_menu_canoe",
            "chr_menu_gun",
            "chr_menu_paddle",
            "chr_menu_pole",
        };

        // This array is parallel to animationString by index, and every clip loops.
        WrapMode[] sets = { WrapMode.Loop, WrapMode.Loop, WrapMode.Loop, WrapMode.Loop, WrapMode.Loop };
        if (body)
        {
            for (int i = 0; i < animationString.Length; i++)
            {
                ObjectTools.AddAnymationClip(body, "animation/ani_menu/" + animationString[i], sets[i]);
            }
        }
    }
}
