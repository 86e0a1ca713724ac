/*
 * Singleton character manager for pole vault. It creates its instance on the first GetInstance,
 * enables the control add log and add trigger after base initialization, and builds each
 * character's components, giving only the user player a PjumpCharControl. It also places
 * characters for a restart, stages the user's award scene by rank, and writes per-set scores and
 * best records into each character's BaseValues and log system.
 */
using UnityEngine;


//
// 棒高跳びキャラクター管理ClassのClass.
//
public class PjumpCharMgmt : CharManager
{

	//============================================================//
	// メソッド.
	//============================================================//
	// コンストラクタ.
	protected PjumpCharMgmt()
	{
	}

	// System初期.
	public static new PjumpCharMgmt GetInstance()
	{
		// Lazily creates the instance in the shared base field. The cast assumes any stored
		// instance is a PjumpCharMgmt.
		if(_charMgmtInstance == null)
		{
			_charMgmtInstance = new PjumpCharMgmt();
		}
		return (PjumpCharMgmt)_charMgmtInstance;
	}

	// 初期化処理.
	public override bool Initialize()
	{
		if(!base.Initialize())
		{
			return false;
		}

		// 加算速度ログ有効.
		EnableControlAddLog = true;

		// 速度加算タイミング有効.
		EnableControlAddTrigger = true;

		return true;
	}

	// キャラクター用の機能を確保.
	protected override void AllocateCharComponent(bool isUserPlayer, ref GameObject playerBody, out CharAsset charAsset, out TempAnimData animData)
	{
		charAsset = playerBody.AddComponent<PjumpCharAsset>();
		animData = TempPjumpAnimData.GetInstance();
		CharPawn pawn = new PjumpCharPawn();
		CharAnimationSet anim = new CharAnimationSet();
		CharControl control = null;
		// Non-user characters get a plain CharControl, so only the user runs the jump timing UI.
		if(isUserPlayer)
		{
			control = new PjumpCharControl();
		}
		else
		{
			control = new CharControl();
		}

		charAsset.LinkComponent(pawn, control, anim);
	}

	// キャラクターID値の位置を再スタート位置に戻す.(引数：再スタート位置).
	public void SetRestartPos(ref Vector3 beginPos)
	{
		int charCount = _charAssetList.Count;

		// The user is placed at beginPos and every other character at the origin. All characters
		// are then hidden, and the user's pawn leaves award mode.
		Vector3[] charPos = new Vector3[charCount];
		for(int charNo = 0; charNo < charCount; ++charNo)
		{
			if(_charAssetList[charNo].IsUserPlayer)
			{
				charPos[charNo] = beginPos;
			}
			else
			{
				charPos[charNo] = Vector3.zero;
			}
		}

		base.SetRestart(ref charPos);
		base.AllCharAssetVisible(false, false);

		// ユーザーキャラのみ報酬を見えなくする.
		PlayerUserAsset.CharPawn.SetAwardVisible(false);
	}
	
	// プレイヤー最上位時のアクティブ処理記録.
	public override void PlayerUserActivePersonRecord()
	{
		base.PlayerUserActivePersonRecord();

		// ユーザーキャラ表示.
		GameObject proceController = SceneStageManager.GetInstance().GetLinkStageObject((uint)SceneStageObject.ProceController);
		PlayerUserAsset.CharPawn.SetPosition(proceController.transform.position);
		PlayerUserAsset.CharPawn.SetRotateAngle(new Vector3(0.0f, 270.0f, 0.0f));
		PlayerUserAsset.CharPawn.SetAwardVisible(true);
		// A rank of 2 or less plays AwardFirst, and any higher rank plays PolejumpLose; for
		// example, rank 3 plays the lose animation.
		if(_playerUserAsset.GetPlayerRecord().rank <= 2)
		{
			_playerUserAsset.AnimationSet.AutoPlayAnimation(EAnimGroupType.AwardFirst);
		}
		else
		{
			_playerUserAsset.AnimationSet.AutoPlayAnimation(EAnimGroupType.PolejumpLose);
		}

		// プレイヤー順位報酬カメラ.
		PjumpCameraMgmt.GetInstance().PlayPath((uint)CameraPathCount.RankAward);
	}

	//------------------------------.

	// 全セット記録.
	public void ClearSetScore()
	{
		// Only the user's log system is checked, yet every character's log is reset and its record
		// and set list are cleared.
		if(PlayerUserAsset.CharControl.CharLogSystem != null)
		{
			foreach(CharAsset chara in _charAssetList)
			{
				BaseValues baseValues = chara.GetPlayerRecord();
				baseValues.record = 0;
				baseValues.set_record.Clear();
				chara.CharControl.CharLogSystem.Set_ReSet();

				if(chara.IsUserPlayer)
				{
					chara.CharControl.CharLogSystem.Log_Record = 0;
				}
			}
		}
	}

	// セット記録を設定する.
	public void UpdateSetScore(int userPlayerScore)
	{
		if(PlayerUserAsset.CharControl.CharLogSystem != null) 
		{
			foreach(CharAsset chara in _charAssetList)
			{
				BaseValues baseValues = chara.GetPlayerRecord();
				int record = 0;
				if(chara.IsUserPlayer) 
				{
					// The user's score is logged as this set's event, while other characters' set
					// scores are read back from their logs.
					chara.CharControl.CharLogSystem.Set_Event(BaseGame.setNumber, (byte)EControlEvent.SetUpScore, (float)userPlayerScore);
					record = userPlayerScore;
				}
				else 
				{
					record = (int)chara.CharControl.CharLogSystem.Get_Value(BaseGame.setNumber);
				}
				
				baseValues.set_record.Add(record);
				
				// The best record is replaced only on a strictly higher score. Sets scoring 3, 5
				// and 4 leave record 5 and set_record [3, 5, 4].
				if(record > baseValues.record)
				{
					// ユーザーキャラであればゲーム記録に設定.
					if(chara.IsUserPlayer) 
					{
						chara.CharControl.CharLogSystem.Log_Record = record;
					}
					
					baseValues.record = record;
				}
			}
			
			// Rank and new-record checks run once, after every character has been updated.
			Util.Check_RankRecord();
			Util.Check_NewGameRocord();
		}
	}
}
