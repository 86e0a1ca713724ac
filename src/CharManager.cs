/*
 * Keeps the single manager for every racer in a match and drives them all. Each racer is a
 * CharAsset held in one list. A subclass builds each asset through AllocateCharComponent when
 * LinkPlayerObject is called. The list is then updated every frame, placed on restart, and queried
 * for the leading racer in a direction. It also runs group actions: award poses, animation
 * commands and the per-asset log systems. The protected static instance has to be assigned before
 * GetInstance returns anything, since GetInstance never creates one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class CharManager
{
	/// <summary>
	/// Finish counter shared by all assets. SetRestart sets it back to zero, and
	/// SetCharAssetGameFinish raises it before handing it out.
	/// </summary>
	protected int _localRankingStep;
	protected List<CharAsset>	_charAssetList;
	protected CharAsset			_playerUserAsset;

	//	log, 저장, 명령 참여 관련

	protected BitArray _controlAddComponents;

	/// <summary>
	/// Assigned outside the code shown here. GetInstance returns null until that happens.
	/// </summary>
	protected static CharManager _charMgmtInstance = null;

	//
	//	Static

	public static CharManager GetInstance () {
		return _charMgmtInstance;
	}

	/// <summary>
	/// Calls Release before dropping the reference, so the asset list is cleared even if other code
	/// still holds the old manager.
	/// </summary>
	public static void ReleaseInstance () {
		if (_charMgmtInstance != null) {
			_charMgmtInstance.Release ();
		}
		_charMgmtInstance = null;
	}

	//
	//	Public Prop

	public CharAsset	PlayerUserAsset			{ get { return _playerUserAsset; } }

	/// <summary>
	/// Layout of _controlAddComponents: bit 0 is log, bit 1 is the log save button and bit 2 is
	/// trigger. The whole array is passed to every asset in Install, so each bit has to be set
	/// before the players are linked.
	/// </summary>
	protected bool		EnableControlAddLog		{ set { _controlAddComponents[0] = value; } }
	protected bool		EnableControlAddTrigger	{ set { _controlAddComponents[2] = value; } }
	public bool			EnableControlLogSaveBtn	{ set { _controlAddComponents[1] = value; } }

	//
	//	Public

	protected CharManager () {
		// A new BitArray starts with all eight bits false, so every optional component is off
		// until one of the setters turns it on.
		_controlAddComponents = new BitArray (8);
	}

	~CharManager () {
		_controlAddComponents = null;
	}

	/// <summary>
	/// Returns false and keeps the existing assets when called a second time. A fresh list needs
	/// Release to run first.
	/// </summary>
	public virtual bool Initialize () {

		if (_charAssetList != null)
			return false;

		_charAssetList = new List<CharAsset> ();
		_playerUserAsset = null;

		return true;
	}

	public virtual void Release () {
		if (_charAssetList != null) {
			_charAssetList.Clear ();
			_charAssetList = null;
		}

		_playerUserAsset = null;
	}

	/// <summary>
	/// The list exists only between Initialize and Release. Calling this outside that window fails
	/// on a null list.
	/// </summary>
	public virtual void UpdateCharManager (float deltaTime) {
		foreach (CharAsset asset in _charAssetList) {
			asset.UpdateAsset (deltaTime);
		}
	}

	//
	//	Char 정보 전달

	public void LinkPlayerObject (playerObject playerObj, BaseValues playerRecord, int playerLine, bool isUserPlayer) {
		CharAsset		newAsset;
		TempAnimData	animData;

		// The subclass creates both the asset and its animation data, and may replace the player's
		// body object through the ref parameter.
		AllocateCharComponent (isUserPlayer, ref playerObj._body, out newAsset, out animData);

		newAsset.LinkPlayerObject (isUserPlayer, playerLine, playerObj, playerRecord);
		newAsset.Install (_controlAddComponents, animData);

		// If more than one user player is linked, the last one becomes PlayerUserAsset.
		if (isUserPlayer)
			_playerUserAsset = newAsset;

		_charAssetList.Add (newAsset);
	}

	/// <summary>
	/// positions[i] goes to the i-th asset in list order. Any length mismatch logs an error and
	/// changes nothing.
	/// </summary>
	public bool SetRestart (ref Vector3[] positions) {
		int charCount = _charAssetList.Count;
		if (positions.Length != charCount) {
			Debug.LogError ("======= Error - Player Set Positions (Max)");
			return false;
		}

		for (int i = 0; i < charCount; i++) {
			_charAssetList[i].ResetParameter ();
			_charAssetList[i].CharPawn.SetPosition (positions[i]);
		}

		// Finish numbering starts again at 1 for the next race.
		_localRankingStep = 0;
		return true;
	}

	public virtual void PlayerUserActivePersonRecord () {

	}
	
	//
	//	종목별 기능

	public void AssetActiveAward (ref Vector3[] awardPositions, ref Vector3 awardAngle) {
		// Stages at most as many racers as there are award positions. With 5 racers and 3
		// positions, only the top 3 are placed.
		int personCount = _charAssetList.Count;
		personCount = Mathf.Min (personCount, awardPositions.Length);

		GameObject honorPlatformObj = SceneStageManager.GetInstance ().HonorPlatformObj;
		string[] flagName = { "flag_1st", "flag_2nd", "flag_3rd" };

		for (int i = 0; i < personCount; i++) {
			// BaseGame.ranking[i] holds the list index of the racer in place i. The racer in place
			// 0 stands at awardPositions[0] and gets the first flag.
			CharAsset playerAsset = _charAssetList[BaseGame.ranking[i]];

			playerAsset.CharPawn.SetAwardVisible (true);
			playerAsset.CharPawn.SetPosition (awardPositions[i]);
			playerAsset.CharPawn.SetRotateAngle (awardAngle);

			GameObject flagObj = ObjectTools.findChild (honorPlatformObj, flagName[i]);
			string flagtexName = Util.Get_FlagName (playerAsset.GetPlayerInfo ()._nationality);
			Texture2D tex = (Texture2D)Resources.Load ("texture/flags/" + flagtexName);
			flagObj.renderer.material.mainTexture = tex;

			// Only the winner gets the AwardFirst animation. Every other staged racer gets
			// AwardOther.
			if (i == 0)	playerAsset.AnimationSet.AutoPlayAnimation (EAnimGroupType.AwardFirst);
			else		playerAsset.AnimationSet.AutoPlayAnimation (EAnimGroupType.AwardOther);
		}
	}

	/// <summary>
	/// Each call gives the next place. The first finisher after a restart gets 1, the second gets
	/// 2.
	/// </summary>
	public void SetCharAssetGameFinish (CharAsset charAsset) {
		++_localRankingStep;
		charAsset.LocalPlayerRanking = _localRankingStep;
	}

	public CharAsset GetFrontCharAsset (EDirectionType direction, bool isMoveDirectionCheck) {
		if (direction == EDirectionType.None)
			return null;

		// Assets whose MoveDirection is -1 are gathered first. If any exist, only they are
		// searched.
		List<CharAsset> mDirCharAssetList = new List<CharAsset> ();

		foreach (CharAsset asset in _charAssetList) {
			if (asset.MoveDirection == -1.0f) {
				mDirCharAssetList.Add (asset);
			}
		}

		List<CharAsset> dirCharAssetList = null;
		EDirectionType findDir = EDirectionType.None;

		// When reversed movers exist, the search uses the opposite axis end. Asking for Forward
		// then returns the reversed mover with the smallest z.
		if (mDirCharAssetList.Count > 0) {
			dirCharAssetList = mDirCharAssetList;
			switch (direction) {
			case EDirectionType.Forward:	findDir = EDirectionType.Back;		break;
			case EDirectionType.Back:		findDir = EDirectionType.Forward;	break;
			case EDirectionType.Up:			findDir = EDirectionType.Down;		break;
			case EDirectionType.Down:		findDir = EDirectionType.Up;		break;
			case EDirectionType.Left:		findDir = EDirectionType.Right;		break;
			case EDirectionType.Right:		findDir = EDirectionType.Left;		break;
			}
		} else {
			dirCharAssetList = _charAssetList;
			findDir = direction;
		}

		CharAsset findPlayer = FindFrontCharAsset (ref dirCharAssetList, findDir);
		mDirCharAssetList.Clear ();
		mDirCharAssetList = null;

		return findPlayer;
	}

	public CharAsset GetFrontCharAsset (EDirectionType direction) {
		return FindFrontCharAsset (ref _charAssetList, direction);
	}

	/// <summary>
	/// Scans the list in order and keeps the extreme position on the axis that direction names.
	/// Positions come from each asset's transform. An empty list or None returns null.
	/// </summary>
	protected CharAsset FindFrontCharAsset (ref List<CharAsset> checkAssetList, EDirectionType direction) {
		if (direction == EDirectionType.None)
			return null;

		CharAsset findPlayer = null;

		foreach (CharAsset asset in checkAssetList) {
			// The first asset seeds the search. Comparisons are strict, so on a tie the earlier
			// asset in the list is kept.
			if (findPlayer == null) {
				findPlayer = asset;
			} else {
				Vector3 findPos = findPlayer.transform.position;
				Vector3 checkPos = asset.transform.position;

				switch (direction) {
				case EDirectionType.Forward:
					if (checkPos.z > findPos.z) findPlayer = asset;
					break;
				case EDirectionType.Back:
					if (checkPos.z < findPos.z) findPlayer = asset;
					break;
				case EDirectionType.Up:
					if (checkPos.y > findPos.y) findPlayer = asset;
					break;
				case EDirectionType.Down:
					if (checkPos.y < findPos.y) findPlayer = asset;
					break;
				case EDirectionType.Left:
					if (checkPos.x < findPos.x) findPlayer = asset;
					break;
				case EDirectionType.Right:
					if (checkPos.x > findPos.x) findPlayer = asset;
					break;
				}
			}
		}

		return findPlayer;
	}

	public bool CharAssetIsGameFinish () {
		// Returns true as soon as any one asset has MoveDirection equal to EDirectionType.None.
		foreach (CharAsset asset in _charAssetList) {
			if (asset.MoveDirection == (int)EDirectionType.None) {
				return true;
			}
		}
		return false;
	}

	public bool AllCharAssetIsGameFinish () {
		// Returns true only when every asset has MoveDirection equal to None. An empty list also
		// returns true.
		foreach (CharAsset asset in _charAssetList) {
			if (asset.MoveDirection != (int)EDirectionType.None) {
				return false;
			}
		}
		return true;
	}

	public void AllCharAssetVisible (bool isUserPlayer, bool visible) {
		// When isUserPlayer is false the user's own racer is skipped. When it is true every racer
		// is included. The same filter is used by the other methods that take isUserPlayer.
		foreach (CharAsset asset in _charAssetList) {
			if (asset.IsUserPlayer && !isUserPlayer)
				continue;
			asset.CharPawn.SetVisible (visible);
		}
	}

	//	true == 정지, fasle == 재생중

	public bool AllCharAssetIsTargetAnimStop (bool isUserPlayer, EAnimGroupType animType, int index) {
		// The first asset whose target animation is still playing ends the check with false.
		foreach (CharAsset asset in _charAssetList) {
			if (asset.IsUserPlayer && !isUserPlayer)
				continue;
			if (!asset.AnimationSet.IsTargetAnimationStop (animType, index))
				return false;
		}
		return true;
	}

	public void AllCharAssetPlayAnimation (EAnimGroupType animType, int index = 0, float speed = 0.0f) {
		foreach (CharAsset asset in _charAssetList) {
			asset.PlayAnimation (animType, index, speed);
		}
	}

	public void AllCharAssetAddMovePosition (float x, float y, float z) {
		foreach (CharAsset asset in _charAssetList) {
			asset.CharPawn.AddPosition (x, y, z);
		}
	}

	public void AllCharAssetRestartLogSystem () {
		// The load count and the shared per-line log indexes are reset before any asset reloads
		// its log system. Assets without a log system are left alone.
		Data_NetWork.instance.LogLoadCount = 0;
		JoinGameInfoMgmt.GetInstance ().LogDataIndexExtract ();

		foreach (CharAsset asset in _charAssetList) {
			if (asset.CharControl.CharLogSystem != null) {
				asset.CharControl.ReLoadLogSystem ();
			}
		}
	}

	public void AllCharAssetStartLogSystem () {
		// Starting updates and setting the enable flag happen together, so the flag matches the
		// log system's state.
		foreach (CharAsset asset in _charAssetList) {
			if (asset.CharControl.CharLogSystem != null) {
				asset.CharControl.CharLogSystem.Start_Update ();
				asset.CharControl.EnableUpdateCharLogSystem = true;
			}
		}
	}

	public void AllCharAssetStopLogSystem () {
		foreach (CharAsset asset in _charAssetList) {
			if (asset.CharControl.CharLogSystem != null) {
				asset.CharControl.CharLogSystem.Stop_Update ();
				asset.CharControl.EnableUpdateCharLogSystem = false;
			}
		}
	}

	public void AllCharAssetPushCommand (ECharAssetCommand mainType, int subType, float parameter, float delayTime) {
		foreach (CharAsset asset in _charAssetList) {
			asset.PushOneCommand (mainType, subType, parameter, delayTime);
		}
	}

	/// <summary>
	/// Queues a cross-fade for every asset at once, with no delay.
	/// </summary>
	public void AllCharAssetPushCommand (EAnimGroupType animGroupType, int clipIndex) {
		foreach (CharAsset asset in _charAssetList) {
			asset.PushOneCommand (ECharAssetCommand.PlayAnimCrossFade, (int)animGroupType, clipIndex, 0.0f);
		}
	}

	public void AllCharAssetPushCommand (float delayMin, float delayMax, EAnimGroupType animGroupType, int clipIndex = 0) {
		foreach (CharAsset asset in _charAssetList) {
			// A new delay is drawn for each asset. Float Random.Range includes both ends, so with
			// 0.1 and 0.5 each racer starts somewhere between 0.1 and 0.5 seconds.
			float useDelayTime = Random.Range (delayMin, delayMax);
			asset.PushOneCommand (ECharAssetCommand.PlayAnimCrossFade, (int)animGroupType, clipIndex, useDelayTime);
		}
	}

	public void AllCharAssetPushCommand (bool isUserPlayer, float delayMin, float delayMax, EAnimGroupType animGroupType, int clipIndex) {
		foreach (CharAsset asset in _charAssetList) {
			if (asset.IsUserPlayer && !isUserPlayer)
				continue;
			float useDelayTime = Random.Range (delayMin, delayMax);
			asset.PushOneCommand (ECharAssetCommand.PlayAnimCrossFade, (int)animGroupType, clipIndex, useDelayTime);
		}
	}

	//
	//	Protected

	protected abstract void AllocateCharComponent (bool isUserPlayer, ref GameObject playerBody, out CharAsset charAsset, out TempAnimData animData);
}
