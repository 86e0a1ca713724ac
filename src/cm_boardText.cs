/*
 * Sets a TextMesh's text on Start according to boardType. WR_RECORD shows "WR " followed by the
 * formatted world record for the current game index. GAME_NAME shows the game's display name.
 * Set_WrRecord rewrites only the record text and fetches the TextMesh itself, so it can be called
 * later to refresh it.
 */
using UnityEngine;

public class cm_boardText : MonoBehaviour {
    
    public BOARD_TYPE boardType;
    
    TextMesh _textMesh;
    
    void Start() {
        Set_BoardData();
    }
    
    void Set_BoardData() {
        _textMesh = this.GetComponent<TextMesh>();
        // The size is reset to 0.2 before branching, so any board type other than these two only
        // gets this size and keeps its text.
        this._textMesh.characterSize = 0.2f;
        if ((boardType == BOARD_TYPE.WR_RECORD)) {
            this._textMesh.text = ("WR " + Util.Convert_RecordText(BaseGame.gameIndex, GameSaveLoad.instance.Get_Data().world_record[BaseGame.gameIndex], false));
            return;
        }
        if ((boardType == BOARD_TYPE.GAME_NAME)) {
            this._textMesh.text = Util.Get_GameViewName(BaseGame.gameIndex);
            // A name of 11 or more characters shrinks from 0.2 to 0.15.
            if ((this._textMesh.text.Length > 10)) {
                this._textMesh.characterSize = 0.15f;
            }
        }
    }
    
    public void Set_WrRecord() {
        this._textMesh = this.GetComponent<TextMesh>();
        this._textMesh.text = ("WR " + Util.Convert_RecordText(BaseGame.gameIndex, GameSaveLoad.instance.Get_Data().world_record[BaseGame.gameIndex], false));
    }
}
