using UnityEngine;

/// <summary>
/// 애니메이션 이름과 컴포넌트와 오브젝트의 이름을 저장하는 자료형.
/// </summary>
public struct KayakAniInfo
{
    public string _chr;        // 컴포넌트의 이름.
    public string _obj;        // 오브젝트 이름.

    /// <summary>
    /// Sets both names to empty strings, since the default struct leaves them null.
    /// </summary>
    public void Init()
    {
        this._chr = string.Empty;
        this._obj = string.Empty;
    }

    public void Set( string chr, string obj)
    {
        this._chr = chr;
        this._obj = obj;
    }
};
