/*
 * Scene entry component for the archery game. Awake builds the game manager, GUI manager and stat
 * influence, finds the external value object, adds the cm_ui component and calls
 * MenuLoader.GameDtrapLoad, which OnDestroy pairs with the unload call. FixedUpdate feeds the
 * touch check into the game manager's update and then updates the GUI manager. Other public
 * methods let plain classes run delayed actions through coroutines hosted here, and map the four
 * archery stats to their StatInfluence values.
 */
using UnityEngine;
using System.Collections;

public class ArcMain : MonoBehaviour {

    private ArcManager gameManager;
    private ArcGuiManager gameGuiManager;
    private ExternalValueMgmt externalValueMgmt;
    private StatInfluence statInfluence;
    cm_ui cm_uiscprit;

    public ArcManager getManager() {
        return gameManager;
    }

    public ArcGuiManager getGuiManager() {
        return gameGuiManager;
    }

    public ExternalValueMgmt getExternalValueMgmt() {
        return externalValueMgmt;
    }

    public StatInfluence getStatInfluence() {
        return statInfluence;
    }

    public float getStatInfluence( BASE_STATE stat, float basic ) {
        // Maps each archery stat to its StatInfluence getter; any other stat gives 0.
        switch (stat) {
            // BASE_ARCHERY_STR(36)
            // BASE_ARCHERY_BAL(37)
            // BASE_ARCHERY_ACC(38)
            // BASE_ARCHERY_MND(39)
            case BASE_STATE.STR:
                return statInfluence.GetArchery_STR();
            
            case BASE_STATE.BAL:
                return statInfluence.GetArchery_BAL();

            case BASE_STATE.ACC:
                return statInfluence.GetArchery_ACC();

            case BASE_STATE.MND:
                return statInfluence.GetArchery_MND();
            
            default:
                return 0;
        }
    }

    /// <summary>
    /// The camera uses this value as the local z of the zoom-in end point.
    /// </summary>
    public float GetBalStat() {
        float result = getStatInfluence(BASE_STATE.BAL, 0.0f);
        return result;
    }

    public float GetMndStat() {
        float result = getStatInfluence(BASE_STATE.MND, 0.0f);
        return result;
    }

    public float GetStrStat() {
        float result = getStatInfluence(BASE_STATE.STR, 0.0f);
        return result;
    }

    public float GetAccStat() {
        float result = getStatInfluence(BASE_STATE.ACC, 0.0f);
        return result;
    }

    void Awake() {

        // Order matters: ArcGuiManager's constructor reads getManager, so gameManager must exist
        // first.
        gameManager = new ArcManager();
        gameGuiManager = new ArcGuiManager();
        statInfluence = new StatInfluence();

        GameObject ese = GameObject.Find("ExternalValueMgmt");
        externalValueMgmt = ese.GetComponent<ExternalValueMgmt>();

        // Add comp
        gameObject.AddComponent("cm_ui");

        // Get comp
        cm_uiscprit = GetComponent<cm_ui>();

        //#####################
        //
        //   Load Loader
        //
        //####################
        MenuLoader.GameDtrapLoad();
    }

    void OnDestroy() {
        MenuLoader.GameDtrapUnload();
 
        
    }

    // Use this for initialization
    void Start() {
        // The sound component is looked up only when BaseGame.sound is still null, so one set
        // earlier is kept.
        if (BaseGame.sound == null) {
            BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
        }
    }

    void FixedUpdate() {

        // Runs at fixed-step rate; the game manager receives whether any touch happened.
        if (gameManager != null) {
            // 모든 생성 개체는 gameManager에서 관리
            gameManager.Update(cm_uiscprit.Check_AnyTouch());
        }

        if (gameGuiManager != null) {
            gameGuiManager.Update();
        }
    }

    #region Coroutine

    /// <summary>
    /// Each helper below starts a coroutine that waits and then makes one call; most skip the call
    /// when the object they use is null.
    /// </summary>
    public void delayAniStateChange( AniStateType state, float delay) {
        StartCoroutine(delayAniState(state, delay));
    }

    IEnumerator delayAniState(AniStateType state, float delay) {
        yield return new WaitForSeconds(delay);
        if (gameManager != null) {
            gameManager._playerManager.SetAniStateType(state);
        }
    }

    //-----
    public void nextGuiStep() {
        StartCoroutine(nextStep());
    }

    IEnumerator nextStep() {
        // Two-second pause between a banner and the GUI manager's next step.
        yield return new WaitForSeconds(2.0f);
        if (gameGuiManager != null) {
            gameGuiManager.nextStep();
        }
    }

    //-----
    public void updateResultStat() {
        StartCoroutine(nextResultStat());
    }

    IEnumerator nextResultStat() {
        // Same follow-up as nextStep but after only 0.1 seconds.
        yield return new WaitForSeconds(0.1f);
        if (gameGuiManager != null) {
            gameGuiManager.nextStep();
        }
    }

    public void delayStartTimeCount(float delay) {
        StartCoroutine(StartTimeCount(delay));
    }

    IEnumerator StartTimeCount(float delay) {
        yield return new WaitForSeconds(delay);
        gameManager.StartTimeCount();
    }

    public void delayStateChange( GGameState state, float delay) {
        StartCoroutine(delayState(state, delay));
    }

    IEnumerator delayState(GGameState state, float delay) {
        yield return new WaitForSeconds(delay);
        if (gameManager != null) {
            gameManager.setState(state);
        }
    }
    
    //--------
    public void changedToDelay() {
        StartCoroutine(changedIntoroduceAllPlayer());
    }

    IEnumerator changedIntoroduceAllPlayer() {
        yield return new WaitForSeconds(2.0f);
        if (gameManager != null) {
            gameManager.ChangedIntoroduceAllPlayer();
        }
    }

    public void showMainUI() {
        StartCoroutine(delayShowMainUI());
    }

    IEnumerator delayShowMainUI() {
        yield return new WaitForSeconds(1.0f);
        gameManager.showMainUI();
    }

    // Common delay coroutine
    public void runCommonCoroutine(ARC_ITWEEN_CALLBACK_TYPE type) {
        StartCoroutine(delayCommon(type));
    }

    IEnumerator delayCommon(ARC_ITWEEN_CALLBACK_TYPE type) {

        // The middle-of-target and combo types wait half a second before hiding their display; any
        // other type waits one second and calls nothing.
        switch (type) {
            case ARC_ITWEEN_CALLBACK_TYPE.TYPE_IN_TARGET_MIDDLE:
                yield return new WaitForSeconds(0.5f);
                callback_HideScore();
                break;
            case ARC_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_COMBO:
                yield return new WaitForSeconds(0.5f);
                callback_HideCombo();
                break;
            default:
                yield return new WaitForSeconds(1.0f);
                break;
        }
    }


    // Miss
    public void Corutine_ShowMiss() {
        StartCoroutine(DelayShowMiss());
    }

    IEnumerator DelayShowMiss() {
        // After one second shows the miss text and plays the miss sound.
        yield return new WaitForSeconds(1.0f);

        Display_Util.Show_FontUI("font_miss_arc");
        BaseGame.sound.Play_Sound_Second(CM_SOUND.SFX_ARC_TARGETX, false);
    }

    //
    /*************************
     * yield delay //
     *************************/

    public void callback_HideScore() {
        UIArcMainMgmt.showAnimationEaseInOut(ARC_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE);
    }


    public void callback_HideCombo() {
        UIArcMainMgmt.showAnimationEaseInOut(ARC_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO);
    }

    public void addCallbackiTween( string transation, GameObject obj, Vector3 pos, ARC_ITWEEN_CALLBACK_TYPE type) {
        
        // Only the middle-of-target type does anything: obj rises by 2 over 2 seconds, then iTween
        // calls callback_HideScore on this object.
        switch (type) {
            case ARC_ITWEEN_CALLBACK_TYPE.TYPE_IN_TARGET_MIDDLE:
                iTween.MoveBy(obj.gameObject, iTween.Hash("y", 2, "time", 2, "easetype", "easeinoutexpo", "oncomplete", "callback_HideScore", "oncompletetarget", gameObject));
                break;
        }
    
    }

    public void DestoryArrowAll() {

        // Returns early when the manager has no arrow list; otherwise destroys each arrow object
        // in it.
        if (gameManager._arrowlist == null) { return; }
        foreach (GameObject item in gameManager._arrowlist) {
            Destroy(item);
        }
    }
#endregion

}
