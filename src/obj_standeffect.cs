/*
 * Animates the crowd by cycling 31 textures on this object's renderer. obj_background attaches
 * this component and sends the crowd type to Set_standType, which loads the frames. Update then
 * swaps frames based on time since its first active frame.
 */
using UnityEngine;

//최근에 생긴(2014-07-30) 플랫폼별 크라우드 이펙트 (드라이 관중석 캐릭터 이펙트)

public class obj_standeffect : MonoBehaviour {

	private float startTime;
	private STARDIUM_STAND			m_standType; // 관중석 플래그 종류
	private bool isupdate;
	
	private int _textureMaxcount;
	private Texture2D[] _texture;

	/// <summary>
	/// NULL hides the renderer and stops updates without loading anything. SMALL and LARGE load
	/// frames with suffixes 01 to 31 into slots 0 to 30. LARGE on the Google market build loads
	/// from the shared asset bundle, and everything else loads from Resources.
	/// </summary>
	public void Set_standType(STARDIUM_STAND _standTytpe)
	{
		bool _isgoogleandroid64 = false;
		string m_textName = string.Empty;
		
		m_standType = _standTytpe;
		
		switch(m_standType)
		{
		case STARDIUM_STAND.NULL : // none
			isupdate = false;
			m_textName = string.Empty;
			renderer.enabled = false;
			break;
		case STARDIUM_STAND.SMALL : // small
			isupdate = true;
			m_textName = "Effect/stadium/ex_people01_0";
			renderer.enabled = true;
			break;
		case STARDIUM_STAND.LARGE : // large
			isupdate = true;			
			
			if(Util_Setting.Is_Google_Maket()){//구글 마켓
				_isgoogleandroid64 = true;
				m_textName = "chr_opex2_0";
			}else{
				m_textName = "Effect/doubletrap/chr_opex2_0";
			}
			renderer.enabled = true;
			break;
		}
		
		_textureMaxcount = 31;
		if(m_standType != STARDIUM_STAND.NULL)
		{
			_texture = new Texture2D[_textureMaxcount];
			for( int _stex = 1; _stex < _textureMaxcount + 1; _stex ++){
				string _texsub;
				if(_stex < 10){
					_texsub = "0" + _stex;
				}else{
					_texsub = "" + _stex;
				}
				if(Util_Setting.Is_Google_Maket()){
					if(_isgoogleandroid64){
						_texture[_stex-1] = AssetBundleManager._assetBundle.Load( m_textName + _texsub , typeof(Texture2D) ) as Texture2D;
					}else{
						_texture[_stex-1] = (Texture2D)Resources.Load( m_textName + _texsub );
					}
				}else{
					_texture[_stex-1] = (Texture2D)Resources.Load( m_textName + _texsub );
				}
			}
		}
	}

	/// <summary>
	/// Advances 31 frames per second from the first active frame. For example, 1.5 s gives index
	/// 46, which is slot 15, the frame with suffix 16. When the slot is 0, the texture already
	/// shown stays in place.
	/// </summary>
	void Update () {
		if(!isupdate || renderer.enabled == false) return;
		if (startTime == 0) {
			startTime = Time.time;
		}
		int index = (int)((Time.time - startTime) * _textureMaxcount);
		int texCount = index % _textureMaxcount;

		if( texCount > 0 && texCount < _textureMaxcount ){
			renderer.material.mainTexture = _texture[texCount];
		}
		
	}
}
