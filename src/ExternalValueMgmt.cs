using UnityEngine;

/// <summary>
/// Tunable positions and values of an event scene, on the object "ExternalValueMgmt". Values set
/// on the object are kept; what is left empty gets the defaults below in Awake, five markers per
/// position list (one for each player or clay house), made as children of this object.
/// </summary>
public class ExternalValueMgmt : MonoBehaviour
{
	// Middle point of the clay flight (x and height) and of the arrow's curve (height).
	public Vector3 clay_middle_pos = new Vector3(0.0f, 10.0f, 0.0f);
	// Share of the arrow's flight covered in one second.
	public float fire_speed = 1.0f;

	// Clay houses for the clays thrown from the right.
	public Transform[] pos_clay_start;
	public Transform[] pos_intro_player;
	public Transform[] pos_intro_playerlist;
	public Transform[] pos_start_play;
	public Transform[] pos_result;

	void Awake()
	{
		pos_clay_start			= Markers(pos_clay_start,		"pos_clay_start",		new Vector3(-8.0f, 1.0f, 15.0f),	new Vector3(4.0f, 0.0f, 0.0f));
		pos_intro_player		= Markers(pos_intro_player,		"pos_intro_player",		new Vector3(0.0f, 0.0f, 0.0f),		new Vector3(0.0f, 0.0f, 0.0f));
		pos_intro_playerlist	= Markers(pos_intro_playerlist,	"pos_intro_playerlist",	new Vector3(-4.0f, 0.0f, 0.0f),		new Vector3(2.0f, 0.0f, 0.0f));
		pos_start_play			= Markers(pos_start_play,		"pos_start_play",		new Vector3(-4.0f, 0.0f, 0.0f),		new Vector3(2.0f, 0.0f, 0.0f));
		pos_result				= Markers(pos_result,			"pos_result",			new Vector3(-4.0f, 0.0f, -2.0f),	new Vector3(2.0f, 0.0f, 0.0f));
	}

	private Transform[] Markers(Transform[] markers, string name, Vector3 first, Vector3 step)
	{
		if (markers != null && markers.Length > 0)
			return markers;

		markers = new Transform[5];
		for (int i = 0; i < markers.Length; i++)
		{
			GameObject marker = new GameObject(name + "_" + i);
			marker.transform.parent = transform;
			marker.transform.position = first + step * i;
			markers[i] = marker.transform;
		}
		return markers;
	}
}
