using UnityEngine;

// 스테이지 오브젝트의 텍스쳐를 이미지 시퀀스에 의해 애니메이션 시키는 기능이다.
// 이펙트 애니메이션은 사용자의 행동을 가리지 않으므로 사용자 입력 처리는 하지 않는다.
public class SceneTextureAnim : MeshEffect
{
	/// <summary>
	/// Takes a copy of the info array so later changes to the caller's array do not affect this
	/// effect.
	/// </summary>
	public SceneTextureAnim( EffectLoadInfo[] effectLoadInfoArray )
	{
		_effectInfoArray = (EffectLoadInfo[])effectLoadInfoArray.Clone();
		_effectArray = new MeshEffectObj[ _effectInfoArray.Length ];
	}
	
	~SceneTextureAnim()
	{
	}
	
	// @ Method
	public override void Install()
	{
		
		// Scene effects are never attached to a character, so each object animates the prefab in
		// place.
		for( int i=0; i<_effectInfoArray.Length; ++i )
		{
			_effectArray[ i ] = new MeshEffectObj( _effectInfoArray[i], false );
		}
	}
}
