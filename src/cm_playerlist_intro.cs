/*
 * Shows the pre-race line-up listing every runner. Start binds the help and skip buttons on the
 * object named UI_PlayerList_intro_Prefab and, for gameIndex 6–8, starts a looping crowd sound
 * that depends on the mode. setListData fills one bar per line up to playerMaxCout, highlights the
 * local player, resets rewardStar and refreshes the top point bar. start_moveAni brings the panel
 * and top bar in with transitions. set_skip opens help the first time a game is played, otherwise
 * closes it, and then moves on according to gameIndex.
 */
using UnityEngine;

public class cm_playerlist_intro : MonoBehaviour {

    private void Start()
    {
            if(BaseGame.sound==null){
            BaseGame.sound=(GameObject.Find("Sound_mgmt")).GetComponent<cm_sound>();
        }
        //----
        Set_MethodToInvoke();
        //----
        switch(BaseGame.gameIndex){
            case 6 :
            case 7 :
            case 8 :
            if (BaseGame.gameMode == 1)
            {
                // Mode 1 gets the audience loop and other modes the stadium noise loop.
                BaseGame.sound.Play_Loop(CM_SOUND.SFX_AUDIENCE_2ND);
            }
            else
            {
            BaseGame.sound.Play_Loop (CM_SOUND.SFX_STADIUM_NOISE);
            }
            break;
      }
    }

    //------
    private void Set_MethodToInvoke() {
        // Found by global name rather than through gameObject; if no such object exists, no button
        // is bound.
        GameObject sceneObj=GameObject.Find("UI_PlayerList_intro_Prefab");
        if(sceneObj==null) return;
        //---
        UIButton buttonObj; 
        // Parallel arrays: entry f of btnTargetObj is bound to the method named by entry f of
        // btnMethod.
        string[] btnTargetObj={"06_btn_help","07_btn_skip"};
        string[] btnMethod={"set_help","set_skip"};

        for(int f=0 ;(f< btnTargetObj.Length); f++){
            buttonObj =(ObjectTools.findChild(sceneObj ,btnTargetObj[f])).GetComponent<UIButton>();
            buttonObj.scriptWithMethodToInvoke=this;
            buttonObj.methodToInvoke =btnMethod[f];
        }
    }


    public void set_help(){
        GameHelp.panelBringInForwardGameHelp( );
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
    }
    /// <summary>
    /// On the first skip for a game, the firstPlay flag is set and saved and help is opened instead
    /// of closed; the switch below runs in both cases.
    /// </summary>
    public void set_skip() {
        if (!GameSaveLoad.instance.Get_Data().firstPlay[BaseGame.gameIndex])
        {
            GameSaveLoad.instance.Get_Data().firstPlay[BaseGame.gameIndex] = true;
            GameSaveLoad.instance.Save();
            set_help();
        }
        else
        {
            GameHelp.Cleose();
        }
        switch (BaseGame.gameIndex)
        {
            case 0 :
            case 1 :
            case 2 :
                // 0–2 stop the panel through the named object and send PLAYERVIEW; 6–8 only stop
                // the panel, so no state change is sent from here.
                ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "stop_moveAni");
                GameObject.Find("Game_Process").SendMessage("Change_state" ,GAME_STATE.PLAYERVIEW);
                break;
            case 3 :
            case 4 :
            case 5 :
                stop_moveAni();
                // For 3–5 the screen GUI camera is switched off before the stage manager moves on.
                iTweenCameraMgmt.GetInstance().SetEnableScreenGuiCamera(false);
                SceneStageManager.GetInstance().IntroPListUINextBtn();
                break;
            case 6 :
            case 7 :
            case 8 :
                ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "stop_moveAni");
                break;
        }
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON ,false);
            menu_modeHelp.Close();
    }

    public void setListData(){
        GameObject sceneObj= gameObject;
        if(sceneObj==null) return;
        //---
        GameObject subObj,findObj;
        SpriteText subSpriteText, subSpriteText2;
        UIStateToggleBtn subToggleBtn;
        UIButton castButton;
        string strdata ;

        if (BaseGame.gameMode == 1)
        {
            // Combines slot and game into one index into the saved best_rank array.
            int index = Util.Get_ArraySlotIndex(BaseGame.slotIndex, BaseGame.gameIndex);
            subSpriteText = (SpriteText)(ObjectTools.findChild(sceneObj, "01_rank_text")).GetComponent("SpriteText");
            subSpriteText.Text = Util.Get_RankRecordStr(NewSaveLoad.instance.Get_Data().best_rank[index]);

        }
        else
        {
            // Outside mode 1 there is no rank to show, so the rank image is hidden.
            subObj = ObjectTools.findChild(sceneObj, "20_rank_img");
            if (subObj != null)
            {
                subObj.SetActiveRecursively(false);
            }
        }
        //--
          Display_Util.Set_TitleToggle(sceneObj ,"00_title01","00_title02");
        //--
        for( int line=0 ;(line< BaseGame.playerMaxCout) ;line++){
            //---object바
            subObj =ObjectTools.findChild(sceneObj ,"0"+(line+1)+"_bar");
            if(subObj==null) continue;
            //---각각option
            subToggleBtn=(UIStateToggleBtn)(subObj.GetComponent("UIStateToggleBtn"));
                    // Bar state 1 marks the local player, every other line gets state 0.
                    if(line==BaseGame.myLineNumber){
                            subToggleBtn.SetState(1);
                    }else{
                        subToggleBtn.SetState(0);
                    }
            //--
            findObj=ObjectTools.findChild(subObj ,"02_nation");
            if(findObj==null) continue;
            subSpriteText=(SpriteText)(findObj.GetComponent("SpriteText"));
            subSpriteText.Text=Util.Get_NationName (BaseGame.humanObj[line]._playerAttrs._nationality) ;
            //---
            findObj=ObjectTools.findChild(subObj ,"03_flags");
            if(findObj==null) continue;
            subToggleBtn=(UIStateToggleBtn)(findObj.GetComponent("UIStateToggleBtn")); 
            subToggleBtn.SetState((int)(BaseGame.humanObj[line]._playerAttrs._nationality));
            //----
            findObj=ObjectTools.findChild(subObj ,"06_record");
            if(findObj==null) continue;
            subSpriteText=(SpriteText)(findObj.GetComponent("SpriteText")); 
            // The local player sees their stored record through Get_MyRecord, while others show
            // viewrecord through Convert_RandomRecord.
            if(line==BaseGame.myLineNumber){
                subSpriteText.Text=Util.Convert_RecordText(BaseGame.gameIndex,Util.Get_MyRecord(BaseGame.myLineNumber,BaseGame.gameIndex),false);
             }else{
               subSpriteText.Text=Util.Convert_RandomRecord (BaseGame.baseValues[line].viewrecord) ;
             }            //----
            findObj=ObjectTools.findChild(subObj ,"04_PlayerName");
            if(findObj==null) continue;
             subSpriteText2=(SpriteText)(findObj.GetComponent("SpriteText")); 
            strdata = BaseGame.humanObj[line]._playerAttrs._playerName;
            strdata = Util.Get_Namelong(strdata,8);
            subSpriteText2.Text = strdata;
            //---- Level text move;
            Vector3 pos = subSpriteText2.transform.localPosition;
            //----
            findObj=ObjectTools.findChild(subObj ,"08_lv_img");
            if(findObj==null) continue;             
            castButton=(UIButton)(findObj.GetComponent("UIButton"));
            findObj=ObjectTools.findChild(subObj ,"09_lv_txt");
            if(findObj==null) continue;                
            subSpriteText=(SpriteText)(findObj.GetComponent("SpriteText"));
            // Mode 1 moves the name to x -0.512 and shows the level image and text from
            // _playerStats[0,0]; other modes move it to x -1.98 and hide both.
            if(BaseGame.gameMode==1){
                    subSpriteText2.transform.localPosition=new Vector3(-0.512f,pos.y,pos.z);
                    castButton.Hide(false);
                    subSpriteText.Hide(false);
                      subSpriteText.Text=BaseGame.humanObj[line]._playerAttrs._playerStats[0,0]+string.Empty;
            }else{
                subSpriteText2.transform.localPosition=new Vector3(-1.98f ,pos.y,pos.z);
                 castButton.Hide(true);
                 subSpriteText.Hide(true);
            }
        }
        // Cleared before the top point bar is refreshed with toppoint_setData.
        BaseGame.rewardStar=0;
        ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab" ,"toppoint_setData");
    }

    public void start_moveAni(){
         BaseGame.sound.Play_Music(CM_SOUND.BG_POPUP_START ,false);
        ObjectTools.panelBringInForward("UI_PlayerList_intro_Prefab");
        ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab"  ,"start_moveAni");

        //---
        GameObject sceneObj=gameObject;
        //---
        ObjectTools.startTransition(0,0,sceneObj,"00_title_bar","UIButton");
        // f runs 1 to 5, giving "01_bar" to "05_bar" whatever playerMaxCout is.
        for(int f=1; f<6 ;f++){
            ObjectTools.startTransition(0,0,sceneObj,"0"+f+"_bar","UIStateToggleBtn");
        }
        ObjectTools.startTransition(0,0,sceneObj,"06_btn_help","UIButton");
        ObjectTools.startTransition(0,0,sceneObj,"07_btn_skip","UIButton");
        // Enables "08_acc_01" to "08_acc_05" from their disabled state.
        for(int f=1 ; f<6 ; f++){
            ObjectTools.startNormalFromDisabledTransition(sceneObj,"08_acc_0"+f,"UIButton");
        }

    }
    public void stop_moveAni(){
        ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab" ,"stop_moveAni");
        ObjectTools.panelDismissBack("UI_PlayerList_intro_Prefab");
      }
}
