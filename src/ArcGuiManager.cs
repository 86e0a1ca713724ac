/*
 * Runs the Ready and Go banners before a round as a small state machine that works with ArcMain.
 * setRoundReady or setRoundGo sets a start state. The next Update shows the banner once, marks the
 * detail state as running so later Updates return early, and asks ArcMain for a delayed nextStep.
 * nextStep clears that mark and advances: Ready moves the manager to ROUND_GO, while Go moves it
 * to ROUND_SHOT, starts the time count and ends in the run state.
 */
using UnityEngine;


public class ArcGuiManager {
    
    public enum GuiState {
        GUI_S_EMPTY,
        GUI_S_READY_S,
        GUI_S_READY_E,
        GUI_S_GO_S,
        GUI_S_GO_E,
        GUI_S_RUN_S,
        GUI_S_BUSY,
        GUI_S_MAX,
    }

    /// <summary>
    /// Guards Update: GUI_SD_RUN means the one-time action of the current state has already run.
    /// </summary>
    public enum GuiStateDetale {
        GUI_SD_READY,
        GUI_SD_RUN,
        GUI_SD_MAX,
    }

    private ArcMain _arcMain;
    private ArcManager _arcManager;

    private GuiState guiState;
    private GuiStateDetale guiStateDetale;

    public ArcGuiManager() {

        GameObject arcMain;

        // Reads ArcStarter's manager once, so it must already be assigned; ArcMain.Awake creates
        // its manager before building this object.
        arcMain = GameObject.Find("ArcStarter");
        _arcMain = arcMain.GetComponent<ArcMain>();
        _arcManager = arcMain.GetComponent<ArcMain>().getManager();
    }

    public void nextStep() {
        
        // Cleared first so that Update can act on whatever state this step leaves.
        guiStateDetale = GuiStateDetale.GUI_SD_READY;
        
        switch (getGuiState()) {

            case GuiState.GUI_S_READY_S:
                setGuiState(GuiState.GUI_S_READY_E);
                Debug.Log("nextStep : " + getGuiState());
                _arcManager.setState(GGameState.ROUND_GO);
                break;
            case GuiState.GUI_S_READY_E:
                break;
            case GuiState.GUI_S_GO_S:
                setGuiState(GuiState.GUI_S_GO_E);
                _arcManager.setState(GGameState.ROUND_SHOT);
                _arcManager.StartTimeCount();

                // GO_E holds only briefly; RUN_S has no case in Update, so nothing happens until
                // setRoundReady or setRoundGo is called again.
                setGuiState(GuiState.GUI_S_RUN_S);
                break;
            case GuiState.GUI_S_GO_E:
                break;
            case GuiState.GUI_S_RUN_S:
                break;
        }
    }

    private ArcGuiManager.GuiState getGuiState() {
        return guiState;
    }

    public void Update() {

        if (guiStateDetale == GuiStateDetale.GUI_SD_RUN) {
            return;
        }

        switch (getGuiState()) {

            case GuiState.GUI_S_READY_S:
                guiStateDetale = GuiStateDetale.GUI_SD_RUN;
                startRoundReady();
                break;
            case GuiState.GUI_S_READY_E:
                guiStateDetale = GuiStateDetale.GUI_SD_RUN;
                break;
            case GuiState.GUI_S_GO_S:
                guiStateDetale = GuiStateDetale.GUI_SD_RUN;
                startRoundGo();
                break;
            case GuiState.GUI_S_GO_E:
                guiStateDetale = GuiStateDetale.GUI_SD_RUN;
                break;
        }
    }

    public void setRoundReady() {
        setGuiState(GuiState.GUI_S_READY_S);
        guiStateDetale = GuiStateDetale.GUI_SD_READY;
    }

    public void setRoundGo() {
        setGuiState(GuiState.GUI_S_GO_S);
        guiStateDetale = GuiStateDetale.GUI_SD_READY;
    }

    private void startRoundReady() {
        Debug.Log("Ready - start");

        Display_Util.Show_FontUI("font_ready");
        _arcMain.nextGuiStep();
    }

    /// <summary>
    /// Reactivates the ready button found by name, then schedules the next step through ArcMain.
    /// </summary>
    private void finishRoundReady() {
        GameObject ready;
        UIButton button;

        ready = GameObject.Find("ready");
        button = ready.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        _arcMain.nextGuiStep();
    }

    public void startRoundGo() {
        Debug.Log("Go - start");
        
        Display_Util.Show_FontUI("font_go");
        _arcMain.nextGuiStep();
    }

    private void finishRoundGo() {
        GameObject go;
        UIButton button;

        go = GameObject.Find("go");
        button = (UIButton)go.GetComponent(typeof(UIButton));
        button.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
        _arcMain.nextGuiStep();
    }

    private void setGuiState(GuiState _state) {
        guiState = _state;

    }

}
