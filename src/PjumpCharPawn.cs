/*
 * Pole-vault pawn that finds the pole under the character body on Initialize and re-parents body
 * and pole between three arrangements: pole under body, body under the pole's link child, or both
 * detached. LinkInitializeZero detaches both and returns them to the origin, and SetAwardVisible
 * toggles the pole for the award scene.
 */
using UnityEngine;


//
// 棒高跳びキャラクター情報.
//
public class PjumpCharPawn : CharPawn
{

	//============================================================//
	// フィールド.
	//============================================================//
	// ポールオブジェクト.
	protected GameObject _poleObj;
	// ポールのリンクオブジェクト.
	protected GameObject _poleLink;



	//============================================================//
	// プロパティー.
	//============================================================//
	public GameObject PoleObj
	{
		get { return _poleObj; }
	}

	public GameObject PoleLinkObj
	{
		get { return _poleLink; }
	}



	//============================================================//
	// メソッド.
	//============================================================//
	public override void Initialize(CharAsset owner, CharControl charControl)
	{
		base.Initialize(owner, charControl);
	
		// ポールオブジェクト.
		_poleObj = CommonMisc.GetGameObject(_charBody, "pole(Clone)");
		// The link child named "objlink" is the attach point that CharPoleLink parents the body
		// to.
		_poleLink = ObjectTools.findChild(_poleObj, "objlink");
	}

	public override void Release()
	{
		_poleObj = null;
		_poleLink = null;
	}

	//------------------------------.
	// キャラとポールリンク.
	public void PoleCharLink()
	{
		// The body is detached first, so the pole becomes the body's child and follows it.
		_charBody.transform.parent = null;
		_poleObj.transform.parent = _charBody.transform;
	}
	
	// キャラとポールリンク.
	public void CharPoleLink()
	{
		_poleObj.transform.parent = null;
		// Reverse arrangement: the body rides on the pole's link child and follows the pole's
		// motion.
		_charBody.transform.parent = _poleLink.transform;
	}
	
	// キャラとポールリンクの解除.
	public void CharPoleLinkCut()
	{
		_charBody.transform.parent = null;
		_poleObj.transform.parent = null;
	}
	
	// キャラとポールリンク データリセット.
	public void LinkInitializeZero()
	{
		_charBody.transform.parent = null;
		_poleObj.transform.parent = null;
		// Both objects are unparented first, so the world and local resets place each one at the
		// origin with identity rotation.
		_charBody.transform.position = Vector3.zero;
		_charBody.transform.rotation = Quaternion.identity;
		_charBody.transform.localPosition = Vector3.zero;
		_charBody.transform.localRotation = Quaternion.identity;
		_poleObj.transform.position = Vector3.zero;
		_poleObj.transform.rotation = Quaternion.identity;
		_poleObj.transform.localPosition = Vector3.zero;
		_poleObj.transform.localRotation = Quaternion.identity;
	}

	//------------------------------.

	// 報酬ステージの表示.
	public override void SetAwardVisible(bool isBegin)
	{
		// true shows the body and hides the pole, including their children; false shows both.
		if(isBegin)
		{
			// 開始時はポールを非表示.
			_charBody.gameObject.SetActiveRecursively(true);
			_poleObj.gameObject.SetActiveRecursively(false);
		}
		else
		{
			// 初期化時は全て表示.
			_charBody.gameObject.SetActiveRecursively(true);
			_poleObj.gameObject.SetActiveRecursively(true);
		}
	}

}
