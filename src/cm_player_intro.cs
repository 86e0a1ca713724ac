/*
 * Shows the pre-race intro card for the local player. Awake loads and OnDestroy unloads the
 * game-process UI through MenuLoader, so this panel's lifetime bounds that UI. Start binds the
 * help and next buttons. setPlayerData fills the bar from humanObj at myLineNumber, and
 * start_moveAni plays the start sound and brings the panel in. set_next closes help, hides the
 * panel and advances according to gameIndex.
 */
using UnityEngine;

public class cm_player_intro : MonoBehaviour
{
    //--------------------------------

      private void Awake()
      {
        MenuLoader.GameProcessUILoad();
      }
       private void OnDestroy( )
        {
            MenuLoader.GameProcessUIUnload();
        }

    private void Start()
    {
            if(BaseGame.sound==null){
            BaseGame.sound=(GameObject.Find("Sound_mgmt")).GetComponent<cm_sound>();
        }
        //----
        Set_MethodToInvoke();
    }

    //------
    private void Set_MethodToInvoke()
    {
        GameObject sceneObj = gameObject;
        if (sceneObj == null) return;
        //---
        UIButton buttonObj;
        // Parallel arrays: entry f of btnTargetObj is bound to the method named by entry f of
        // btnMethod, so both must keep the same length and order.
        string[] btnTargetObj={"04_btn_help","05_btn_next"};
        string[] btnMethod={"set_help","set_next"};

        for(int f=0 ;(f< btnTargetObj.Length); f++){
            buttonObj =(ObjectTools.findChild(sceneObj ,btnTargetObj[f])).GetComponent<UIButton>();
            buttonObj.scriptWithMethodToInvoke=this;
            buttonObj.methodToInvoke =btnMethod[f];
        }
    }

    /// <summary>
    /// Opens the help panel over the intro without hiding the intro.
    /// </summary>
    public void set_help() {
        GameHelp.panelBringInForwardGameHelp( );
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_BASIC_BUTTON);
    }
    /// <summary>
    /// Help is closed first so it does not stay over the next state; 0–2 and 6–8 send ONYOURMARK to
    /// Game_Process, 3–5 use the stage manager, and other indexes only play the sound and close the
    /// mode help.
    /// </summary>
    public void set_next() {
        GameHelp.Cleose();
        switch (BaseGame.gameIndex)
        {
            case 0 :
            case 1 :
            case 2 :
                 stop_moveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.ONYOURMARK);
                break;
            case 3 :
            case 4 :
            case 5 :
                  stop_moveAni();
                SceneStageManager.GetInstance().IntroPlayerUINextBtn();
                break;
            case 6 :
            case 7 :
            case 8 :
                 stop_moveAni();
                GameObject.Find("Game_Process").SendMessage("Change_state", GAME_STATE.ONYOURMARK);
                break;
        }
            BaseGame.sound.Play_Sound(CM_SOUND.SFX_PLAY_BUTTON, false);
            menu_modeHelp.Close();
    }
    /// <summary>
    /// Returns early without the bar; the number and flag children are optional, while the name and
    /// nation text are looked up without a check.
    /// </summary>
    public void setPlayerData()
    {
        GameObject sceneObj = gameObject;
        GameObject subObj = ObjectTools.findChild(sceneObj, "01_bar");
        if (subObj == null)
            return;
        //---
        string strdata;
        GameObject findObj = ObjectTools.findChild(subObj, "00_No");
        SpriteText subSpriteText;
        UIStateToggleBtn subToggleBtn;
        if (findObj != null)
        {
            subToggleBtn = (UIStateToggleBtn)(findObj.GetComponent("UIStateToggleBtn"));                
            // The line number itself is used as the state of the number image.
            subToggleBtn.SetState(BaseGame.myLineNumber);
        }
        subSpriteText = (SpriteText)(ObjectTools.findChild(subObj, "01_Name")).GetComponent("SpriteText");
        strdata = BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName;
        // The name is passed through Get_Namelong with 8 before it is shown.
        strdata = Util.Get_Namelong(strdata,8);
        subSpriteText.Text = strdata;
        findObj = ObjectTools.findChild(subObj, "02_flags");
        if (findObj != null)
        {
            subToggleBtn = (UIStateToggleBtn)(findObj.GetComponent("UIStateToggleBtn"));
            subToggleBtn.SetState((int)BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality);
        }
        subSpriteText = (SpriteText)(ObjectTools.findChild(subObj, "04_NationName")).GetComponent("SpriteText");
        subSpriteText.Text=Util.Get_NationName (BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._nationality) ;
    }
    public void start_moveAni(){
     // Only gameIndex 0–5 play the start-line music; 6–8 and any other index bring the panel in
     // silently.
     switch(BaseGame.gameIndex){
            case 0 :
            case 1 :
            case 2 :
            case 3 :
            case 4 :
            case 5 :
                  BaseGame.sound.Play_Music(CM_SOUND.SFX_START_LINE01 ,false);
                    break;
      }
        ObjectTools.panelBringInForward("UI_Player_intro_Prefab");

    }
    public void stop_moveAni() {
        ObjectTools.panelDismissBack("UI_Player_intro_Prefab");
    }
}
