/*
 * Chains camera paths for the athletics game: whenever a path finishes, the override picks the
 * next path, producing looping boot, demo, goal and ranking sequences. The shared static instance
 * is found once by a scene object name chosen from the current event, so FindSetInstance must run
 * before GetInstance returns anything but null. Goal paths advance only on every second completion
 * report, counted in a field that is reset whenever the next goal path starts.
 */
using UnityEngine;

public class Athletics_CameraMgmt : iTweenCameraMgmt
{
	protected int		_endGamePathCompleteCnt;	//ゴール時のアニメーションカメラカウント

	//キャッシュ変数用メソッド（ゲームごとに作成する）
	public static new Athletics_CameraMgmt GetInstance()
	{
		return (Athletics_CameraMgmt)s_camMgmtInstance;
	}

	public static new void FindSetInstance()
	{
		if(s_camMgmtInstance == null)
		{
			// Only the 100 m event selects "CameraPath_100"; 110 m hurdles and any other index
			// fall through to "CameraPath_110".
			string str = (BaseGame.gameIndex == (int)CM_ATH_MODE.EN_100M)? "CameraPath_100":
						 (BaseGame.gameIndex == (int)CM_ATH_MODE.EN_110H)? "CameraPath_110":
																		   "CameraPath_110";
			s_camMgmtInstance = (Athletics_CameraMgmt)GameObject.Find(str).GetComponent<Athletics_CameraMgmt>();
		}
	}

	//初期化
	protected override void InitializeVariables()
	{
		//カメラの最大数を先に指定しておく
		_camTypeNames = new string[]{"MainCamera", "GuiCamera"};//camera_index_script.csに記述しているカメラ名と同じものを指定

		_cameraTypeMax = _camTypeNames.Length;	//カメラの数を指定（リプレイルームで使用する	
		// With the two camera names, the total is 2 and the in-game count is 1, because the last
		// entry is the GUI camera.
		_gameCamTypeMax = _cameraTypeMax -1;		//ゲーム中に使用するカメラは、GUIカメラ以外なので、GuiCameraの前ののカメラ番号を設定しておく。
		_guiCameraIndex = 1;						//GuiCameraのインデックスを設定する（終了時に使用する）
	}
	
	//カメラ終了時（補間終了後）
	public override void OnCamPathCompleteExtend(int pathIndex)
    {
		switch((CameraPath_index)pathIndex){

		case CameraPath_index.CAMPATH_BOOT_01: 	//ブートからタイトルへ遷移
			PlayPath((int)CameraPath_index.CAMPATH_BOOT_02);
			break;
		
		case CameraPath_index.CAMPATH_BOOT_02:	//スタートダッシュループへ遷移
			PlayPath((int)CameraPath_index.CAMPATH_TITLE_01);
			break;
		
		case CameraPath_index.CAMPATH_GOAL1_01:	//ゴール後の動きが終わったので、次のカメラワーク開始
		case CameraPath_index.CAMPATH_GOAL2_01:
		case CameraPath_index.CAMPATH_GOAL3_01:
		case CameraPath_index.CAMPATH_GOAL4_01:
			// The first completion raises the count to 1 and nothing plays; the second raises it
			// to 2, resets it to 0 and starts the next goal path.
			_endGamePathCompleteCnt ++;
			if(_endGamePathCompleteCnt >= 2){
				int next = 0;

				_endGamePathCompleteCnt = 0;
				if(pathIndex == (int)CameraPath_index.CAMPATH_GOAL4_01){
					// Random.Range with integers excludes the upper bound, so the offset is 0, 1
					// or 2 and one of the three indices starting at GOAL1_01 is chosen.
					next = (int)CameraPath_index.CAMPATH_GOAL1_01 + Random.Range(0, 3);	//3種類からランダムに取得
				}else if((int)CameraPath_index.CAMPATH_GOAL1_01 == pathIndex){
					next = (int)CameraPath_index.CAMPATH_GOAL2_01;
				}else if((int)CameraPath_index.CAMPATH_GOAL2_01 == pathIndex){
					next = (int)CameraPath_index.CAMPATH_GOAL3_01;
				}else if((int)CameraPath_index.CAMPATH_GOAL3_01 == pathIndex){
					next = (int)CameraPath_index.CAMPATH_GOAL1_01;
				}
				PlayPath(next);
			}
			break;
			
		case CameraPath_index.CAMPATH_DEMO_02:	//デモ２からデモ３へ
			PlayPath((int)CameraPath_index.CAMPATH_DEMO_03);
			break;
		
		case CameraPath_index.CAMPATH_DEMO_03:	//デモ３からデモ４へ
			PlayPath((int)CameraPath_index.CAMPATH_DEMO_04);
			break;
		
		case CameraPath_index.CAMPATH_DEMO_04:	//デモ４からデモ２へ
			PlayPath((int)CameraPath_index.CAMPATH_DEMO_02);
			break;
		
		case CameraPath_index.CAMPATH_SHOW_RANKING_01: //ランキングカメラ(1位)で再生の終了
		case CameraPath_index.CAMPATH_SHOW_RANKING_02: //ランキングカメラ(2, 3位)で再生の終了
		case CameraPath_index.CAMPATH_SHOW_RANKING_03: //ランキングカメラ(4, 5位)で再生の終了
     		// Every ranking shot hands over to GOAL1_RANKING, whose completion picks a ranking
     		// shot again, so the two alternate in a loop.
     		PlayPath((int)CameraPath_index.CAMPATH_GOAL1_RANKING);
			break;
     
		case CameraPath_index.CAMPATH_GOAL1_RANKING:  //ゴール後の動きが終わったので、次のカメラワーク開始
			// Ranks from set_plyer_rank start at 0. Rank 0 gives (0+1)/2 = 0 for RANKING_01. Ranks
			// 1 and 2 give 1. Ranks 3 and 4 give 2, and Min caps any higher rank at 2.
			PlayPath((int)CameraPath_index.CAMPATH_SHOW_RANKING_01 + Mathf.Min((BaseGame.baseValues[BaseGame.myLineNumber].rank + 1) / 2, 2));
			break;
		}
    }
}
