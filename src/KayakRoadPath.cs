using UnityEngine;


/// <summary>
/// 코스에 대한 정보를 가지고 있다.
/// uint State 형식.( 목적지를 결정하는 변수임. 제일마지막 PATH가 MAX )
/// 좌표를 가지는 GameObject 를 가지고 있다.
/// </summary>
public class KayakRoadPath : MonoBehaviour
{
 	public enum State
    {
              /// <summary>
              /// EMPTY is -1 so that PATH_1 is 0 and MAX equals the path count, 6.
              /// </summary>
              EMPTY = -1,
              PATH_1 = 0,
              PATH_2,
              PATH_3,
              PATH_4,
              PATH_5,
              PATH_6,
            

 	    MAX
    };

	// 오브젝트 Path의 파라미터들.
    public PathAdapter[] _paths;
    public Transform[] _path_all;
}
