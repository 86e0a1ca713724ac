using UnityEngine;
using System.Collections.Generic;

// 메시(버텍스로 구성된 물체) 이펙트의 베이스 클래스로 시퀀스 파일들을 텍스쳐로 사용하여 애니메이션 효과를 나타냅니다.
public class MeshEffect
{
	protected			EffectLoadInfo[]					_effectInfoArray = null;	// 이펙트 정보가 담깁니다.
	protected			MeshEffectObj[]						_effectArray = null;		// 이펙트가 담깁니다.
	
	
	protected			List< GameObject >					_particleObjList = null;	

	
	// @ Constructor
	public MeshEffect()
	{
		// For Particle System
		_particleObjList = new List< GameObject >();
	}
	
	// @ Destructor
	~MeshEffect()
	{
		for( int i=0; i<_effectInfoArray.Length; i++ )
		{
			_effectInfoArray[i] = null;
			_effectArray[i] = null;
		}
		
		_effectInfoArray = null;
		_effectArray = null;
		
		_particleObjList.Clear();
		_particleObjList = null;
	}
	
	// @ Method
	public void UpdateEffect( float deltaTime )
	{
		// The effect index is also the effect type passed to the subclass checks.
		for( int i=0; i<_effectInfoArray.Length; i++ )
		{
			MeshEffectObj effect = _effectArray[i];
			if( effect != null )
			{
				effect.UpdateTexture( deltaTime, IsSynchroUpdateEffect( i ) );
			}
		}

		
		// Particle System Update
		for( int i=0; i<_particleObjList.Count; ++i )
		{
			GameObject particle = _particleObjList[ i ];
			
			ParticleSystem[] particleList = particle.GetComponentsInChildren< ParticleSystem >();
			
			foreach( ParticleSystem child in particleList )
			{
				// Stops at the first live particle system of an object; only systems before it
				// that have finished are stopped and cleared.
				if( child.IsAlive() == true )
				{
					break;
				}
				
				child.Stop();
				child.Clear( true );
			}
		}
	}
	
	// @ Method ( Virtual )
	protected virtual bool IsValidEffectType( int effectType )
	{
		return false;
	}
	
	// 이펙트가 에셋에 부착되어 동작되는지 판별해 옵니다.
	protected virtual bool IsAttachEffect( int effectType )
	{
		return false;
	}

	// 이펙트를 텍스쳐 애니메이션 타이머와 동기화 시킬지 못시킬지 판별해 옵니다.
	protected virtual bool IsSynchroUpdateEffect( int effectType )
	{
		return false;
	}
	
	// 자식 클래스에서 재정의하여 구현하십시요.
	public virtual void Install()
	{

	}
	
	// @ Method	
	// For Particle System - position must be existed
	public void InstantiateParticle( GameObject particlePrefab, Transform transform, Vector3 addPos )
	{
		Vector3 position = transform.position;
		position += addPos;
		
		InstantiateParticle( particlePrefab, position );
	}	
	
	// For Particle System
	public void InstantiateParticle( GameObject particlePrefab, Vector3 position )
	{
		// 이미 생성되었다면 오로지 해당 위치로 옮기기만 합니다.
		foreach( GameObject particle in _particleObjList )
		{
			// Particles are pooled by name: an instance whose name contains the prefab name is
			// moved and restarted instead of creating another.
			if( particle.name.Contains( particlePrefab.name ) )
			{
				particle.transform.position = position;
				
				ParticleSystem[] particleList = particle.GetComponentsInChildren< ParticleSystem >( );
				foreach( ParticleSystem child in particleList )
				{
					child.Clear( true );
					child.Play();
				}
				
				return;
			}
		}
		
		GameObject newParticle = (GameObject)GameObject.Instantiate( particlePrefab, position, Quaternion.identity );
		
		_particleObjList.Add( newParticle );
	}
	
	public void SetMeshEffectHide()
	{
		for( int i=0; i<_effectArray.Length; ++i )
		{
			if( _effectArray[ i ] != null )
			{
				_effectArray[ i ].SetMeshEffectHide();
			}
		}
	}
	
	// 이펙트의 시작 및 끝시마다 호출해 줍니다.
	public void ShowEffect( int effectType, bool visible, float speed )
	{
		// Subclasses must accept the type first, since it is used directly as an array index.
		if( IsValidEffectType( effectType ) == false )
		{
			return;
		}
		
		MeshEffectObj effect = _effectArray[ effectType ];
		if( effect != null )
		{
			// Detached effects are placed at the owner's body plus offset each time they are
			// shown.
			if( visible && ( IsAttachEffect( effectType ) == false ) )
			{
				effect.UpdatePosition();
			}
			
			effect.SetSpeed( speed );
			effect.ShowEffect( visible );
		}
	}
	
	public void SetEffectSpeed( int effectType, float speed )
	{
		if( IsValidEffectType( effectType ) == false )
		{
			return;
		}
		
		MeshEffectObj effect = _effectArray[ effectType ];
		if( effect != null )
		{
			effect.SetSpeed( speed );
		}
	}

	public void SetEffectLocalPosition( int effectType, Vector3 position  )
	{
		if( IsValidEffectType( effectType ) == false )
		{
			return;
		}
		
		MeshEffectObj effect = _effectArray[ effectType ];
		if( effect != null )
		{
			effect.SetLocalPosition( position );
		}
	}
}
