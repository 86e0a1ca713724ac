using UnityEngine;
using System.IO;
using System.Collections.Generic;


/// <summary>
/// Load data for one effect: a frame path plus either a numbered index range or, when both indices
/// are 0, a list file of frame names.
/// </summary>
public class EffectLoadInfo
{
	public			CharAsset			OwnerCharAsset = null;				// 이펙트가 에셋이 없거나 에셋에서 재생시키는 경우 이 변수는 null이다.
	public			GameObject			ObjPrefab = null;					// 이펙트 단위의 최상위에 있는 게임 오브젝트.
	public			Vector3				LocalPosition;						// 이펙트의 부모코드부터 구한 로컬 위치.
	public			bool				AniLoop = true;						// Loop 재생 여부.
	public			int					LinkTexInfo = -1;					// 다른 텍스쳐 정보 배열 인덱스와 연동.
	public			string				TexFileInfo;						// 텍스쳐 파일의 경로와 이름( 확장자를 제외한 제일 하위 폴더까지의 경로와 이름 )
	public			int					TexFileBeginIndex;
	public			int					TexFileEndIndex;
	
	// 리스트로부터 텍스쳐 리소스 파일 이름들을 불러와서 저장합니다.
	// 이때 index 값들은 의미없어 집니다.
	protected		List< string >		_texResFileList = null;


	/// <summary>
	/// True only after a list file with at least two lines was loaded; the list then replaces
	/// index-based frame naming.
	/// </summary>
	public			bool				IsTexResFileList { get { return _texResFileList != null; } }
	
	
	public EffectLoadInfo( CharAsset ownerCharAsset, GameObject objPrefab, Vector3 localPos,
		bool aniLoop, int linkTexInfo, string texFileInfo, int texFileBeginIndex = 0, int texFileEndIndex = 0 )
	{
		OwnerCharAsset = ownerCharAsset;
		ObjPrefab = objPrefab;
		LocalPosition = localPos;
		AniLoop = aniLoop;
		LinkTexInfo = linkTexInfo;
		TexFileInfo = texFileInfo;
		TexFileBeginIndex = texFileBeginIndex;
		TexFileEndIndex = texFileEndIndex;
		
		LoadTexFileInfo();
	}
	
	~EffectLoadInfo()
	{
		OwnerCharAsset = null;
		ObjPrefab = null;

		if( _texResFileList != null )
		{
			_texResFileList.Clear();  
			_texResFileList = null;
		}

	}
	
	
	/// <summary>
	/// Copies the frame source of another effect; LinkTexInfo is reset so the copy is not treated
	/// as linked again. The name list is copied, not shared.
	/// </summary>
	public void CopyLinkTexInfo( ref EffectLoadInfo srcLoadInfo )
	{
		LinkTexInfo	= -1;

		TexFileInfo	= srcLoadInfo.TexFileInfo;
		TexFileBeginIndex = srcLoadInfo.TexFileBeginIndex;
		TexFileEndIndex = srcLoadInfo.TexFileEndIndex;
		
		
		if( srcLoadInfo._texResFileList != null )
		{
			_texResFileList = new List< string >( srcLoadInfo._texResFileList );
		}
	}
	
	
	// 리스트로부터 텍스쳐 리소스 파일 이름들을 불러와서 저장합니다.
	// 이때 index 값들은 의미없어 집니다.

	// 리소스 리스트 파일은 매우 단순한 형식이며, 
	// 확장자를 포함하지 않은 이름으로 만들어져야 합니다.

	// 예를 들어 frame_001.png에 대한 리스트 파일은 frame_001로 줘야합니다.
	void LoadTexFileInfo()
	{
		// An empty path means no frames; indices are left as given.
		if( TexFileInfo == null || TexFileInfo.Length <= 0 )
			return;

		// 기존 nGUI방식 처럼 begin과 end 인덱스가 없는 경우는 리스트 파일이 존재할 경우
		// 그것으로 부터 텍스쳐 리소스 이름들을 불러오겠습니다.
		if(TexFileBeginIndex == 0
		&& TexFileEndIndex == 0)
		{
			// The list file is loaded from Resources by the path as given, without extension.
			TextAsset texFileList = (TextAsset)Resources.Load(TexFileInfo, typeof(TextAsset));
			if( texFileList == null )
			{
				Debug.LogError( "MeshEffect - EffectLoadInfo() ERROR - TexFileInfo : " + TexFileInfo);
				return;
			}

			StringReader reader = new StringReader( texFileList.text );

			// 우리가 파일에서 읽은 한줄을 아래의 string에 저장하게 된다.
			_texResFileList = new List< string >();

			while ( true ) 
			{

				string line = reader.ReadLine();

				// Reading stops at the first empty line, so lines after a blank one are ignored.
				if( line == null || line.Length <= 0 )
				{
					break;
				}

				_texResFileList.Add( line );
			}

			// A list with fewer than two names is treated as an error and the object falls back to
			// index-based naming.
			if( _texResFileList.Count <= 1 )
			{
				Debug.LogError( "MeshEffect - EffectLoadInfo() ERROR - TexFileInfo : " + TexFileInfo);				
				
				_texResFileList = null;
			}
			else
			{
				// The range is rewritten to cover the list, e.g. 12 names give indices 0 to 11.
				TexFileBeginIndex = 0;
				TexFileEndIndex = _texResFileList.Count - 1;
				
				// The list file name is cut off so TexFileInfo becomes its folder plus '/', and
				// each listed name is appended to it.
				int lastSlashIndex = TexFileInfo.LastIndexOf( '/' );
				if( lastSlashIndex >= 0 )
				{
					// '/'를 포함하지 않은 경로로 바꿔버립니다.
					TexFileInfo = TexFileInfo.Substring( 0, lastSlashIndex );

					TexFileInfo += '/';
				}
				else
				{
					Debug.LogError( "MeshEffect - EffectLoadInfo() - TexFileInfo PATH ERROR" );				
				}
			}
		}
	}
	
		
	// 텍스쳐 리소스 타입이 리소스 리스트 파일일 경우 파일 전체 이름을 받아옵니다.
	public string GetTexResFileFullName( int texIndex )
	{
		// Both checks must pass: the index must be inside the range and inside the list.
		if( TexFileInfo.Length <= 0 ||
			texIndex < TexFileBeginIndex ||
			texIndex > TexFileEndIndex )
		{
			Debug.LogError( "MeshEffect - EffectLoadInfo() ERROR - GetTexResFileFullName 1) texIndex : " + texIndex);
			
			return null;
		}
		
		if( _texResFileList == null ||
			texIndex >= _texResFileList.Count )
		{
			Debug.LogError( "MeshEffect - EffectLoadInfo() ERROR - GetTexResFileFullName 2) texIndex : " + texIndex);
			
			return null;
		}
		
		return TexFileInfo + _texResFileList[ texIndex ];
	}
}
