/*
 * Wraps a racer's body GameObject and gives its owner asset simple control over it. Initialize
 * finds the named child objects under the body. The other methods then set or offset its
 * transform, switch its visibility, or pass effect calls to a mesh effect. Every effect call does
 * nothing while no mesh effect is set.
 */
using UnityEngine;

public class CharPawn
{
	protected CharAsset		_owner;
	protected CharControl	_charControl;
	protected MeshEffect	_meshEffect;

	protected GameObject	_charBody;
	protected GameObject	_charBipPivot;		//	charBody의 Bip_om
	protected GameObject	_shadowObj;
	protected GameObject	_shoseObj;
	
	public GameObject	CharBody			{ get { return _charBody; } }
	public GameObject	ShadowObj			{ get { return _shadowObj; } }
	public GameObject	ShoseObj			{ get { return _shoseObj; } }
	public GameObject	CharBipPivot		{ get { return _charBipPivot; } }

	public CharPawn () {

	}

	public virtual void Initialize (CharAsset owner, CharControl charControl) {
		_owner = owner;
		_charControl = charControl;

		// The owner has to supply its body before this runs. The child objects are looked up by
		// name under that body.
		_charBody = _owner.GetPlayerBody ();
		_shadowObj = ObjectTools.findChild (_charBody, "chr_shadow");
		_shoseObj = ObjectTools.findChild (_charBody, "om_shose");
		_charBipPivot = ObjectTools.findChild (_charBody, "Bip_om");
	}

	public virtual void Release () {
		_owner = null;
		_charControl = null;
		_meshEffect = null;

		_charBody = null;
		_shadowObj = null;
		_shoseObj = null;
		_charBipPivot = null;
	}

	/// <summary>
	/// Only a true argument does anything here. Subclasses can override this to handle the end of
	/// the award.
	/// </summary>
	public virtual void SetAwardVisible (bool isBegin) {
		if (isBegin) {
			SetVisible (true);
		}
	}

	public void SetVisible (bool visible) {
		// Switches the body and all of its children together, shadow and shoes included.
		_charBody.gameObject.SetActiveRecursively (visible);
	}

	public Vector3 GetPosition () {
		return _charBody.transform.position;
	}

	public void SetPosition (float x, float y, float z) {
		Vector3 position = new Vector3 (x, y, z);
		SetPosition (position);
	}

	public void SetPosition (Vector3 position) {
		_charBody.transform.position = position;
	}

	/// <summary>
	/// Adds the offset to the current world position instead of replacing it.
	/// AllCharAssetAddMovePosition uses this to shift every racer by the same amount.
	/// </summary>
	public void AddPosition (float x, float y, float z) {
		Vector3 position = _charBody.transform.position;
		position.x += x;
		position.y += y;
		position.z += z;
		_charBody.transform.position = position;
	}

	public void SetRotateAngle (float xAngle, float yAngle, float zAngle) {
		// Replaces the whole rotation with these Euler angles in degrees. It does not add to the
		// current rotation.
		_charBody.transform.rotation = Quaternion.Euler (xAngle, yAngle, zAngle);
	}

	public void SetRotateAngle (Vector3 angle) {
		_charBody.transform.rotation = Quaternion.Euler (angle.x, angle.y, angle.z);
	}

	//
	//	Effect

	public void ShowMeshEffect (int type, bool visible) {
		ShowMeshEffect (type, visible, 1.0f);
	}

	public void ShowMeshEffect (int type, bool visible, float speed) {
		// Every effect method checks for null first, so a pawn without a mesh effect ignores
		// effect calls.
		if (_meshEffect != null) {
			_meshEffect.ShowEffect (type, visible, speed);
		}
	}

	public void SetMeshEffectSpeed (int type, float speed) {
		if (_meshEffect != null) {
			_meshEffect.SetEffectSpeed (type, speed);
		}
	}

	public void SetMeshEffectLocalPosition (int type, Vector3 position) {
		if (_meshEffect != null) {
			_meshEffect.SetEffectLocalPosition (type, position);
		}
	}

	public void InstantiateParticle (GameObject particlePrefab, Transform transform, Vector3 addPos) {
		if (_meshEffect != null) {
			_meshEffect.InstantiateParticle (particlePrefab, transform, addPos);
		}
	}

	public void InstantiateParticle (GameObject particlePrefab, Vector3 position) {
		if (_meshEffect != null) {
			_meshEffect.InstantiateParticle (particlePrefab, position);
		}
	}

	//
	//	Update

	public virtual void UpdatePawn (float deltaTime) {
		if (_meshEffect != null) {
			_meshEffect.UpdateEffect (deltaTime);
		}
	}
}
