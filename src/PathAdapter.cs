/*
 * Inspector data for a path: move and look waypoints, a look target, loop and iTween easing
 * settings, a duration in seconds that defaults to 10, and gizmo colours.
 */
using UnityEngine;

public class PathAdapter : MonoBehaviour {
	public Transform[] _movePath;
	public Transform[] _lookPath;
	public Transform _lookTarget;
	
	public bool _loop;
	public iTween.LoopType _loopType;
	public bool _gizmos;	
		
	public float _sec = 10.0f;	
	public iTween.EaseType _easeType = iTween.EaseType.linear;
	public Color _color = Color.magenta;
	public Color _look_color = Color.cyan;	
	public Color _line_color = Color.black;
}
