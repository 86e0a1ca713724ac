/*
 * Shows the closing reward screen with menu and retry buttons. Menu leaves for the main menu or
 * the sport menu, chosen by gameIndex. Retry opens a popup through Popup_Util, passing this
 * component. The public Popup methods close the selected popup and, when retry goes ahead, enter
 * RETRY_STAMINA, which charges stamina and restarts the event through go_Retrywait.
 */
using UnityEngine;

public class cm_player_rewarding : MonoBehaviour {
    
      ///////////////////
    enum REWARDING_STEP{
        NULL=0,
        RETRY_STAMINA
    }
    ///////////////////////////////////
    private REWARDING_STEP m_rewardingstep;    

    private void Start()
    {
        m_rewardingstep= REWARDING_STEP.NULL;

        if(BaseGame.sound==null){
            BaseGame.sound=(GameObject.Find("Sound_mgmt")).GetComponent<cm_sound>();
        }
        //----
        Set_MethodToInvoke();
    }

    //------
    private void Set_MethodToInvoke() {
        GameObject sceneObj=gameObject;
        if(sceneObj==null) return;
        //---
        UIButton buttonObj;
        string[] btnTargetObj={"04_btn_menu","05_btn_retry"};
        string[] btnMethod={"set_menu","set_retryPopup"};

        for(int f=0 ;(f< btnTargetObj.Length); f++){
            buttonObj =(ObjectTools.findChild(sceneObj ,btnTargetObj[f])).GetComponent<UIButton>();
            buttonObj.scriptWithMethodToInvoke=this;
            buttonObj.methodToInvoke =btnMethod[f];
        }

    }

    /// <summary>
    /// gameIndex 0–2 and 6–8 load menu_main, 3–5 push a sport-menu scene change with 0, 0.0f and
    /// 0.5f; any other index only plays the sound.
    /// </summary>
    public void set_menu(){
        //---
        switch(BaseGame.gameIndex){
            case 0 :
            case 1 :
            case 2 :
            case 6 :
            case 7 :
            case 8 :
                 stop_RewardingmoveAni();
                Util.Set_LoadLevel("menu_main");
                break;
            case 3 :
            case 4 :
            case 5 :
                    stop_RewardingmoveAni();
                    SceneStageManager.GetInstance().PushOneStageCommand(ESceneCommand.SceneChangeSportMenu, 0, 0.0f, 0.5f);
                 break;
          }
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON ,false);
    }
    public void set_retryPopup(){
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        Popup_Util.View_RetryPopup(BaseGame.myLineNumber,this);
    }

    public void PopupStaminaEnoughOk(){
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
        // Marks the retry as paid with stamina before the step charges it.
        BaseGame.isStaminainGame=true; 
        PopupMgmt.startMoveList(PopupMgmt._slectpopup ,true);
        Set_RewardingStep(REWARDING_STEP.RETRY_STAMINA);
    }
    public void PopupStaminaUseNo(){
        PopupMgmt.startMoveList(PopupMgmt._slectpopup ,true);
    }
    /// <summary>
    /// With stamina empty, mode 1 opens the stamina panel and does not retry, while other modes
    /// retry with isStaminainGame cleared.
    /// </summary>
    public void PopupStaminaEmptyOk(){
        PopupMgmt.startMoveList(PopupMgmt._slectpopup ,true);
        if(BaseGame.gameMode==1){
            ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab"  ,"Active_StaminaPanel");
        }else{
            BaseGame.isStaminainGame=false; 
            Set_RewardingStep(REWARDING_STEP.RETRY_STAMINA);
        }
    }
    //-----
    private void Set_RewardingStep(REWARDING_STEP _index){
        m_rewardingstep=_index;
        switch(m_rewardingstep){
        case REWARDING_STEP.RETRY_STAMINA:
                // Charges popup_pay from the current slot, then restarts at once.
                Util.Use_Stamina(BaseGame.slotIndex ,PopupMgmt.popup_pay,true);
                go_Retrywait();
                break;
        }
       

    }
    public void go_Retrywait(){
        BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON ,false);

        // gameIndex 0–2 and 6–8 send RETRYWAIT to Game_Process, 3–5 push RestartPlay to the stage
        // manager; other indexes only play the sound.
        switch(BaseGame.gameIndex){
            case 0 :
            case 1 :
            case 2 :
                   stop_RewardingmoveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state" ,GAME_STATE.RETRYWAIT);
                break;
            case 3 :
            case 4 :
            case 5 :
                    stop_RewardingmoveAni();
                SceneStageManager.GetInstance().PushOneStageCommand( ESceneCommand.RestartPlay );
                break;
            case 6 :
            case 7 :
            case 8 :
                 stop_RewardingmoveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state" ,GAME_STATE.RETRYWAIT);
                break;
        }
    }

    public void start_RewardingmoveAni(){
        BaseGame.sound.Play_Music(CM_SOUND.BG_OLYMPIC_EVENT ,true);
        ObjectTools.panelBringInForward("UI_Player_rewarding_Prefab");
        //----
        GameObject sceneObj=gameObject;
        // Starts the entry transition on 04_btn_menu.
        ObjectTools.startTransition(0,0,sceneObj,"04_btn_menu","UIButton");
        ObjectTools.startTransition(0,0,sceneObj,"04_btn_menu","UIButton");
    }
     public void stop_RewardingmoveAni(){
          // Stops the event music and hides both the top point bar and this panel.
          BaseGame.sound.Stop_Music();
        ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab" ,"stop_moveAni");
        ObjectTools.panelDismissBack("UI_Player_rewarding_Prefab");
      }
}
