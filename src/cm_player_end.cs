/*
 * Drives the local player's result panel after a race. Start binds the next button and hides the
 * medal toggle. setPlayerData picks the first step: in gameMode 1 the record is sent for ranking,
 * and Update polls the network manager until success or failure moves on to SETDATA. SETDATA fills
 * the bar, awards and saves a medal for ranks 0–2 in mode 1, then start_moveAni shows the panel
 * and arms a one-second timer. When that timer expires, Update calls MedalEffectShow to show or
 * hide the medal planes, and set_next hides everything and hands control on according to
 * gameIndex.
 */
using UnityEngine;

public class cm_player_end : MonoBehaviour {

    ///////////////////
    enum PLAYEREND_STEP
    {
        NULL = 0,
        NET_RECORD_SET,
        SETDATA
    }
    ///////////////////////////////////
    private PLAYEREND_STEP m_stepindex;
    /// <summary>
    /// Seconds left before MedalEffectShow runs; start_moveAni sets it to 1 and Update counts it
    /// down only while medal_show is true.
    /// </summary>
    private float medal_show_time = 0;
    private bool medal_show = false;
    /// <summary>
    /// Medal toggle under 01_bar/05_medal; it is hidden in Start and at the start of each SETDATA
    /// fill, and shown only for a mode 1 rank of 0–2.
    /// </summary>
    private UIStateToggleBtn toggleObjmedal;
    /// <summary>
    /// Cached on first use in setPlayerData_setting from a component on this same object.
    /// </summary>
    private menu_social    m_menu_social;

    private void Start()
    {
        m_stepindex= PLAYEREND_STEP.NULL;

        // The shared sound manager is looked up by scene object name only when no panel has set it
        // yet.
        if(BaseGame.sound==null){
            BaseGame.sound=(GameObject.Find("Sound_mgmt")).GetComponent<cm_sound>();
        }
        //----
        Set_MethodToInvoke();
        //----
       GameObject bar =ObjectTools.findChild(gameObject,"01_bar");
       toggleObjmedal = ( ObjectTools.findChild(bar,"05_medal")).GetComponent<UIStateToggleBtn>();
       toggleObjmedal.gameObject.SetActiveRecursively(false);
      
    }
    //------
    private void Set_MethodToInvoke(){
        GameObject sceneObj=gameObject;
        if(sceneObj==null) return;
        //---
        UIButton buttonObj;
        // Parallel arrays: entry f of btnTargetObj is bound to the method named by entry f of
        // btnMethod, so both must keep the same length and order.
        string[] btnTargetObj={"05_btn_next"};
        string[] btnMethod={"set_next"};

        for(int f=0 ;(f< btnTargetObj.Length); f++){
            buttonObj =(ObjectTools.findChild(sceneObj ,btnTargetObj[f])).GetComponent<UIButton>();
            buttonObj.scriptWithMethodToInvoke=this;
            buttonObj.methodToInvoke =btnMethod[f];
        }

    }


    /// <summary>
    /// gameIndex 0–2 and 6–8 send PROCESS_CHECK to Game_Process, 3–5 go through the stage manager;
    /// any other index hides nothing and only plays the two sounds.
    /// </summary>
    public void set_next(){
            BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
           switch(BaseGame.gameIndex){
            case 0 :
            case 1 :
            case 2 :
                 stop_moveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state" ,GAME_STATE.PROCESS_CHECK);
                break;
                
            case 3 :
            case 4 :
            case 5 :
                   stop_moveAni();
                SceneStageManager.GetInstance().PersonRecordUINextBtn();
                   break;
            case 6 :
            case 7 :
            case 8 :
                 stop_moveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state" ,GAME_STATE.PROCESS_CHECK);
                break;
          }  
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON ,false);
    }

    /// <summary>
    /// Entry point after a race: mode 1 starts with the network record step, every other mode goes
    /// straight to filling the panel.
    /// </summary>
    public void setPlayerData(){
          if(BaseGame.gameMode==1){
            Set_step(PLAYEREND_STEP.NET_RECORD_SET);
        }else{
           Set_step(PLAYEREND_STEP.SETDATA);
           }
    }
    /// <summary>
    /// Sets the step and does its work at once; net_process is reset to NULL first so Update does
    /// not act on a SUCCESS or FAIL left over from an earlier request.
    /// </summary>
    private void Set_step(PLAYEREND_STEP _index){
        m_stepindex=_index;
        if( Data_NetWork.instance.netmgmt!=null){
            Data_NetWork.instance.netmgmt.set_netprocess(NET_PROCESS.NULL);
       }
        switch(m_stepindex){
        case PLAYEREND_STEP.NET_RECORD_SET:
            // Clears earlier network results; current_rank is what 02_rank_text shows in SETDATA,
            // so it reads as 0 when the request is skipped or fails.
            Data_NetWork.instance.bestresult=string.Empty;
            Data_NetWork.instance.rocord_rank=0;
            Data_NetWork.instance.current_rank=0;
            // Only a positive record is submitted; a record of 0 or less goes straight to SETDATA.
            if(BaseGame.baseValues[BaseGame.myLineNumber].record>0){
                if( Data_NetWork.instance.netmgmt!=null){
                    // If this check is false no request is sent and the step stays NET_RECORD_SET;
                    // Update then waits for AUTO_SUCCESS to re-enter this step or AUTO_FAIL to
                    // fall through to SETDATA.
                    if( Data_NetWork.instance.netmgmt.Check_AutoLogin( )){
                      //-----
                      Data_NetWork.instance.netmgmt.Request_CharacterRank_SET(
                          GameSaveLoad.instance.Get_Data().slotname[BaseGame.slotIndex],
                          BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName,
                          BaseGame.baseValues[BaseGame.myLineNumber].record,
                          Util.Get_NationName(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality),
                          BaseGame.gameIndex
                        );
                    }
                }else{
                    // Without a network manager there is nothing for Update to poll, so the panel
                    // is filled directly.
                    Set_step(PLAYEREND_STEP.SETDATA);
                }
            }else{
                 Set_step(PLAYEREND_STEP.SETDATA);
            }
            break;
        case PLAYEREND_STEP.SETDATA:
            setPlayerData_setting();
            break;
        }
    }

    private void Update()
    {
        // One-shot timer: it fires MedalEffectShow on the first frame the time drops below zero,
        // then stays off until start_moveAni restarts it.
        if (medal_show)
        {
            medal_show_time -= Time.deltaTime;
            if (medal_show_time < 0)
            {
                medal_show = false;
                MedalEffectShow();
            }
        }
            switch(m_stepindex){
            case PLAYEREND_STEP.NET_RECORD_SET:
                if( Data_NetWork.instance.netmgmt!=null){
                    if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_SUCCESS){                  
                        // Re-entering the same step resets net_process and, now that login
                        // succeeded, sends the rank request.
                        Set_step(m_stepindex);
                    }else if( Data_NetWork.instance.netmgmt.netstate == NET_STATE.AUTO_FAIL){                       
                        Set_step(PLAYEREND_STEP.SETDATA);
                    }else if( Data_NetWork.instance.netmgmt.netstate==NET_STATE.CHARACTER_RANK_SET){
                        if(Data_NetWork.instance.netmgmt.net_process==NET_PROCESS.SUCCESS){                            
                            // NET_RECORD_SET is 1, so 1+1 gives SETDATA; entering it resets
                            // net_process to NULL, which stops this branch firing again.
                            Set_step((PLAYEREND_STEP)((int)m_stepindex+1));
                        }else if(Data_NetWork.instance.netmgmt.net_process==NET_PROCESS.FAIL){
                            Set_step(PLAYEREND_STEP.SETDATA);
                        }
                    }
                }
                break;
            }
    }

    /// <summary>
    /// Fills the result bar for the player at myLineNumber; the medal branch writes to save data,
    /// so every call for the same race adds another medal.
    /// </summary>
    public void setPlayerData_setting() {
        GameObject sceneObj=gameObject;
        GameObject subObj;
        SpriteText subSpriteText;
        UIStateToggleBtn subToggleBtn;
        UIStateToggleBtn medalToggleBtn; UIStateToggleBtn TmToggleBtn;
        BaseChar plyerData=BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs;

        if(m_menu_social==null){
            // Looked up once by type name; later calls reuse the cached reference.
            m_menu_social=(menu_social)(sceneObj.GetComponent("menu_social"));
        }
        //--------
        if (BaseGame.gameMode == 1)
        {
            // Combines slot and game into one index into the saved best_rank array.
            int index = Util.Get_ArraySlotIndex(BaseGame.slotIndex, BaseGame.gameIndex);
            subSpriteText = (SpriteText)(ObjectTools.findChild(sceneObj, "01_rank_text")).GetComponent("SpriteText");
            subSpriteText.Text = Util.Get_RankRecordStr(NewSaveLoad.instance.Get_Data().best_rank[index]);
            subSpriteText = (SpriteText)(ObjectTools.findChild(sceneObj, "02_rank_text")).GetComponent("SpriteText");
            subSpriteText.Text = Util.Get_RankRecordStr((int)Data_NetWork.instance.current_rank);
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
        //---
        subObj = ObjectTools.findChild(sceneObj, "01_bar");
        subToggleBtn = (UIStateToggleBtn)(subObj.GetComponent("UIStateToggleBtn"));
        // Ranks 0–2 give the bar state 3 and higher ranks state 1; for example rank 0 gives 3 and
        // rank 4 gives 1.
        if (BaseGame.baseValues[BaseGame.myLineNumber].rank > 2)
        {
            subToggleBtn.SetState(1);
        }
        else
        {
            subToggleBtn.SetState(3);
        }
        subToggleBtn = (UIStateToggleBtn)(ObjectTools.findChild(subObj, "01_no")).GetComponent("UIStateToggleBtn");
        // The rank value is used directly as the state index of the position number image.
        subToggleBtn.SetState(BaseGame.baseValues[BaseGame.myLineNumber].rank);

        subSpriteText = (SpriteText)(ObjectTools.findChild(subObj, "02_nation")).GetComponent("SpriteText");
        subSpriteText.Text = Util.Get_NationName(plyerData._nationality);
        subToggleBtn = (UIStateToggleBtn)(ObjectTools.findChild(subObj, "03_flags")).GetComponent("UIStateToggleBtn");
        subToggleBtn.SetState((int)plyerData._nationality);
        subSpriteText = (SpriteText)(ObjectTools.findChild(subObj, "04_PlayerName")).GetComponent("SpriteText");
        subSpriteText.Text = Util.Get_Namelong(plyerData._playerName,8);

        subSpriteText = (SpriteText)(ObjectTools.findChild(subObj, "06_record")).GetComponent("SpriteText");
        subSpriteText.Text=Util.Convert_RecordText(BaseGame.gameIndex,BaseGame.baseValues[BaseGame.myLineNumber].record ,true);

        medalToggleBtn = (UIStateToggleBtn)(ObjectTools.findChild(subObj, "07_OmReward")).GetComponent("UIStateToggleBtn");
        TmToggleBtn = (UIStateToggleBtn)(ObjectTools.findChild(subObj, "07_TmReward")).GetComponent("UIStateToggleBtn");
        // Both reward toggles and the medal toggle start hidden, so only the branches below decide
        // what is visible.
        medalToggleBtn.Hide(true);
        TmToggleBtn.Hide(true);

        toggleObjmedal.gameObject.SetActiveRecursively(false);
        
        if (BaseGame.gameMode == 1)
        {
            medalToggleBtn.Hide(false);
            // Slots 0, 1 and 2 of isGameReward each hold a line number; the first match picks
            // "wr", "or" or "pb1", so a player holding several sees only the earliest, and no
            // match shows "medal".
            if (BaseGame.isGameReward[0] == BaseGame.myLineNumber)
            {
                medalToggleBtn.SetToggleState("wr");
            }
            else if (BaseGame.isGameReward[1] == BaseGame.myLineNumber)
            {
                medalToggleBtn.SetToggleState("or");
            }
            else if (BaseGame.isGameReward[2] == BaseGame.myLineNumber)
            {
                medalToggleBtn.SetToggleState("pb1");
            }
            else
            {
                medalToggleBtn.SetToggleState("medal");
            }


            // A medal rank shows the toggle, turns on the small medal particles, increments
            // totalmedal and the player's own counter at index rank, updates the achievement, and
            // saves both records.
            if (BaseGame.baseValues[BaseGame.myLineNumber].rank < 3)
            {
                toggleObjmedal.gameObject.SetActiveRecursively(true);
                toggleObjmedal.SetState(BaseGame.baseValues[BaseGame.myLineNumber].rank);
                // subObj now points at the effect child; the bar reference is not needed after
                // this.
                subObj = ObjectTools.findChild(subObj, "ef_medal_small");
                if (subObj != null)
                {
                    subObj.GetComponent <ParticleSystem>().enableEmission=true;
                }

                GameSaveLoad.instance.Get_Data().totalmedal[BaseGame.baseValues[BaseGame.myLineNumber].rank]++;
                plyerData._playerMedal[BaseGame.baseValues[BaseGame.myLineNumber].rank]++;

                BaseTrophy.instance().UpdateAchievement_Medal();
                GameSaveLoad.instance.Save();
                Util.Save_playerData(Util.Get_SlotName(BaseGame.slotIndex), plyerData);
                m_menu_social.View_SocialButton(true);
            }
            else
            {
                // Ranks 3 and up hide the reward toggle again even though its state was set above;
                // the social button then depends only on isGameReward[2].
                medalToggleBtn.Hide(true);
                if (BaseGame.isGameReward[2] == BaseGame.myLineNumber)
                {
                    m_menu_social.View_SocialButton(true);
                }
                else
                {
                    m_menu_social.View_SocialButton(false);
                }
            }
        }
        else
        {
            // Outside mode 1 only the third reward slot is checked, and it shows the TmReward
            // toggle instead.
            if (BaseGame.isGameReward[2] == BaseGame.myLineNumber)
            {
                TmToggleBtn.Hide(false);
                m_menu_social.View_SocialButton(true);
            }
            else
            {
                m_menu_social.View_SocialButton(false);
            }
            // Rank 0 in these modes counts as a first-place training record for the achievement.
            if (BaseGame.baseValues[BaseGame.myLineNumber].rank == 0)
            {
                BaseTrophy.instance().UpdateAchievement_Training_FirstRecord();
            }
        }
        start_moveAni();
    }
    /// <summary>
    /// Plays the result jingle, brings the panel in and starts the one-second wait before
    /// MedalEffectShow.
    /// </summary>
    public void start_moveAni(){
          BaseGame.sound.Play_Music(CM_SOUND.SFX_POPUP_RESULTIND,false);
         ObjectTools.panelBringInForward("UI_Player_end_Prefab");

         medal_show = true;
         medal_show_time = 1;
    }
    /// <summary>
    /// In mode 1 with rank 0–2, each medal object found by global name is set to the rank state
    /// with its collider off, and the four planes are brought forward; otherwise the planes are
    /// dismissed.
    /// </summary>
    private void MedalEffectShow()
    {
        if (BaseGame.gameMode == 1 && BaseGame.baseValues[BaseGame.myLineNumber].rank < 3)
        {
            int rank = BaseGame.baseValues[BaseGame.myLineNumber].rank;
            GameObject findObj;
            findObj = GameObject.Find("medal_bar");
            if (findObj != null)
            {
                findObj.GetComponent<UIStateToggleBtn>().SetState(rank);
                findObj.GetComponent<Collider>().enabled = false;
            }
            findObj = GameObject.Find("medal_leaf");
            if (findObj != null)
            {
                findObj.GetComponent<UIStateToggleBtn>().SetState(rank);
                findObj.GetComponent<Collider>().enabled = false;
            }
            findObj = GameObject.Find("medal_medal1");
            if (findObj != null)
            {
                findObj.GetComponent<UIStateToggleBtn>().SetState(rank);
                findObj.GetComponent<Collider>().enabled = false;
            }
            findObj = GameObject.Find("medal_medal2");
            if (findObj != null)
            {
                findObj.GetComponent<UIStateToggleBtn>().SetState(rank);
                findObj.GetComponent<Collider>().enabled = false;
            }

            ObjectTools.panelBringInForward("medal_plane1");
            ObjectTools.panelBringInForward("medal_plane2");
            ObjectTools.panelBringInForward("medal_bar_plane");
            ObjectTools.panelBringInForward("medal_leaf_plane");
        }
        else
        {
            ObjectTools.panelDismissBack("medal_plane1");
            ObjectTools.panelDismissBack("medal_plane2");
            ObjectTools.panelDismissBack("medal_bar_plane");
            ObjectTools.panelDismissBack("medal_leaf_plane");
        }
    }
    /// <summary>
    /// Medal planes are dismissed only in mode 1, since in other modes MedalEffectShow never brings
    /// them forward.
    /// </summary>
    public void stop_moveAni(){
         ObjectTools.panelDismissBack("UI_Player_end_Prefab");
        if (BaseGame.gameMode == 1)
        {
        ObjectTools.panelDismissBack("medal_plane1");
        ObjectTools.panelDismissBack("medal_plane2");
        ObjectTools.panelDismissBack("medal_bar_plane");
        ObjectTools.panelDismissBack("medal_leaf_plane");
        }
    }

}
