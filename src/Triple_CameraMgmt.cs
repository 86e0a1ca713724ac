/*
 * Camera manager for the triple scene, built on iTweenCameraMgmt. FindSetInstance stores the
 * Triple_CameraMgmt on "CameraPath_triple" in the shared static slot once, and GetInstance casts
 * that slot back. InitializeVariables sets the camera names and counts. OnCamPathCompleteExtend
 * chains the next path when one finishes.
 */
using UnityEngine;

public class Triple_CameraMgmt : iTweenCameraMgmt
{
    protected int _endGamePathCompleteCnt;

    public static Triple_CameraMgmt GetInstance()
    {
        // The cast returns null when no instance is set, and it throws if the slot holds another
        // manager type.
        return (Triple_CameraMgmt)s_camMgmtInstance;
    }

    public static void FindSetInstance()
    {
        // The lookup runs only while the slot is empty, so a manager set earlier is kept.
        if (s_camMgmtInstance == null)
        {
            s_camMgmtInstance = GameObject.Find("CameraPath_triple").GetComponent<Triple_CameraMgmt>();
        }
    }

    protected override void InitializeVariables()
    {
        _camTypeNames = new string[] { "MainCamera", "GuiCamera" };

        _cameraTypeMax = (int)CAMERA_INDEX.CAM_MAX;
        _gameCamTypeMax = (int)GAME_CAMERA_INDEX.CAM_MAX;
        _guiCameraIndex = (int)CAMERA_INDEX.GUI_CAM;
    }

    //============================================================================================
    // Event
    //============================================================================================
    public override void OnCamPathCompleteExtend(int pathIndex)
    {
        // Some of these links form cycles that repeat until another path is played: GAMEOVER,
        // GAME_RESULT, FINAL_STAGE and back, and RANKING with a reward path. SET_ASCENT returns to
        // BRINGIN, and BRINGIN goes to FLOW_ALL_RESULT only on the last set, otherwise it stops.
        switch (pathIndex)
        {
            case (int)Triple_cam_index.LOGO:
                PlayPath((int)Triple_cam_index.TITLE);
                break;
            case (int)Triple_cam_index.TITLE:
                PlayPath((int)Triple_cam_index.lOOP_TITLE);
                break;
            case (int)Triple_cam_index.SET_START:
                PlayPath((int)Triple_cam_index.BRINGIN);
                break;
            case (int)Triple_cam_index.FLOW_RESULT:
                PlayPath((int)Triple_cam_index.BRINGIN + UnityEngine.Random.Range(0, 3));
                break;
            case (int)Triple_cam_index.BRINGIN:
                if (BaseGame.setNumber >= BaseGame.setNumberMax - 1)
                {
                    PlayPath((int)Triple_cam_index.FLOW_ALL_RESULT);
                }
                break;
            case (int)Triple_cam_index.FLOW_ALL_RESULT:
                PlayPath((int)Triple_cam_index.SET_ASCENT);
                break;
            case (int)Triple_cam_index.SET_ASCENT:
                PlayPath((int)Triple_cam_index.BRINGIN);
                break;
            case (int)Triple_cam_index.GAMEOVER:
                PlayPath((int)Triple_cam_index.GAME_RESULT);
                break;
            case (int)Triple_cam_index.GAME_RESULT:
                PlayPath((int)Triple_cam_index.FINAL_STAGE);
                break;
            case (int)Triple_cam_index.FINAL_STAGE:
                PlayPath((int)Triple_cam_index.GAMEOVER);
                break;
            case (int)Triple_cam_index.RANKING:
                // The player's rank is added to the REWARD_1ST index. For example, rank 0 plays
                // REWARD_1ST.
                PlayPath((int)Triple_cam_index.REWARD_1ST + BaseGame.baseValues[BaseGame.myLineNumber].rank);
                break;
            case (int)Triple_cam_index.REWARD_1ST:
            case (int)Triple_cam_index.REWARD_2ND:
            case (int)Triple_cam_index.REWARD_3RD:
                    PlayPath((int)Triple_cam_index.RANKING);
                break;
        }
    }
	
}
