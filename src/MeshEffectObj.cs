/*
 * Plays one effect object as a texture-sequence animation, loading each frame's texture from
 * Resources onto its material. The constructor uses the prefab itself when there is no owner
 * asset, otherwise instantiates and hides a copy. UpdateTexture advances frames from the owner's
 * animation play rate or from speed-scaled elapsed time, and SetMaterialTexture builds each
 * frame's file name from the resource list or the path plus a padded index.
 */
using UnityEngine;



public class MeshEffectObj
{
	/// <summary>
	/// Time per frame at 30 frames per second, about 0.0333 seconds.
	/// </summary>
	protected	const		float				DTexUpdateCycleTime = 1.0f / 30.0f;
	
	protected				EffectLoadInfo		_loadInfo = null;
	
	protected				GameObject			_objEffect;
	
	protected				bool				_reserveClose;						// true일 경우 다음 루프시 이펙트가 꺼진다.
	
	protected				float				_accrueTime;
	protected				int					_currentTexIndex = -1;
	protected				float				_speed = 1.0f;
	
	
	public MeshEffectObj( EffectLoadInfo loadInfo, bool isObjAttach )
	{
		_loadInfo = loadInfo;
		
		if( _loadInfo.OwnerCharAsset == null )
		{
			_objEffect = _loadInfo.ObjPrefab;
		}
		else
		{
			_objEffect = (GameObject)GameObject.Instantiate( _loadInfo.ObjPrefab );
		}
		
		if( isObjAttach )
		{
			_objEffect.transform.parent = _loadInfo.OwnerCharAsset.GetPlayerBody().transform;
			_objEffect.transform.localPosition = _loadInfo.LocalPosition;
		}
		
		if( _loadInfo.OwnerCharAsset != null )
		{
			_objEffect.gameObject.SetActiveRecursively( false );
		}
		
		_currentTexIndex = _loadInfo.TexFileBeginIndex;
	}
	
	~MeshEffectObj()
	{
		_loadInfo = null;
		_objEffect = null;
	}
	
	public void SetSpeed( float speed )
	{
		_speed = speed;
	}
	
	public void SetMeshEffectHide()
	{
		_reserveClose = false;
		_objEffect.gameObject.SetActiveRecursively( false );
	}
	
	public void ShowEffect( bool visible )
	{
		if( visible )
		{
			_reserveClose = false;
			
			_accrueTime = 0;
			_currentTexIndex = _loadInfo.TexFileBeginIndex;
			SetMaterialTexture( _currentTexIndex );
		}
		else if( _objEffect.gameObject.active )
		{
			if( _objEffect.transform.parent != null )
			{
				_reserveClose = false;
			}
			else
			{
				// Effects without a parent stay visible; UpdateTexture hides them once the
				// sequence runs past its last frame.
				_reserveClose = true;
				return;
			}
		}
		
		_objEffect.gameObject.SetActiveRecursively( visible );
	}
	
	public void SetLocalPosition( Vector3 position )
	{
		_objEffect.transform.localPosition = position; 	
	}
	
	public void UpdatePosition()
	{
		_objEffect.transform.position = _loadInfo.OwnerCharAsset.GetPlayerBody().transform.position + _loadInfo.LocalPosition;
	}
	
	public void UpdateTexture( float deltaTime, bool isSynchro )
	{
		if( _objEffect.gameObject.active == false )
		{
			return;
		}

		if( isSynchro )
		{
			// With frames 0 to 20 and a play rate of 0.5, 20 * 0.5 gives frame 10; the result is
			// clamped into the range.
			float accrueTexIndexF = ( _loadInfo.TexFileEndIndex - _loadInfo.TexFileBeginIndex )
										* _loadInfo.OwnerCharAsset.AnimationSet.GetCurrentAnimPlayRate();
			
			int accrueTexIndex = (int)accrueTexIndexF + _loadInfo.TexFileBeginIndex;
			accrueTexIndex = Mathf.Clamp( accrueTexIndex, _loadInfo.TexFileBeginIndex, _loadInfo.TexFileEndIndex );
			
			if( _currentTexIndex != accrueTexIndex )
			{
				_currentTexIndex = accrueTexIndex;
				SetMaterialTexture( _currentTexIndex );
			}
		}
		else
		{
			_accrueTime	+= deltaTime * _speed;
		
			// Frame end times count from index 0, so with a begin index of 5 the first advance
			// waits until 6/30 of a second.
			float currentTimeCycle = DTexUpdateCycleTime * ( _currentTexIndex + 1 );
			
			if( _accrueTime >= currentTimeCycle )
			{
				_currentTexIndex++;
				
				if( _currentTexIndex > _loadInfo.TexFileEndIndex )
				{
					if( _reserveClose || _loadInfo.AniLoop == false )
					{
						_reserveClose = false;
						_objEffect.gameObject.SetActiveRecursively( false );
						
						return;
					}
					
					_currentTexIndex = _loadInfo.TexFileBeginIndex;
					// Subtracting the last frame's end time carries leftover time into the next
					// loop.
					_accrueTime -= currentTimeCycle;
				}
				
				SetMaterialTexture( _currentTexIndex );
			}
		}
	}
	
	void SetMaterialTexture( int texIndex )
	{
		// Texture Load
		string texFileFullName = null;

		if( _loadInfo.IsTexResFileList )
		{
			texFileFullName = _loadInfo.GetTexResFileFullName( texIndex );
		}
		else
		{
			// Indices below 10 get a leading zero, so index 7 loads the path plus 07.
			string indexString = texIndex < 10 ? "0" + texIndex : ( string.Empty + texIndex );
			texFileFullName = _loadInfo.TexFileInfo + indexString;
		}

		Texture2D load2d = (Texture2D)Resources.Load( texFileFullName );
			
		if( load2d != null )
		{
			_objEffect.renderer.material.mainTexture = load2d;
		}
	}
}
