using UnityEngine;

/// <summary>
/// On-screen stick of archery and double trap (object "joystick", pad child "joystick_bg"). A touch
/// that begins on the pad steers while it lasts: the direction is the touch's offset from the pad
/// centre over the pad radius, at most 1 long. The arrow keys steer as well. In tilt mode (the
/// istilt option) the device tilt aims instead, and the stick gives no direction.
/// </summary>
public class Joystick : MonoBehaviour
{
	private Transform _pad;
	private Camera _guiCamera;
	private int _fingerId = -1;
	private Vector3 _direction = Vector3.zero;

	void Start()
	{
		Transform pad = transform.FindChild("joystick_bg");
		_pad = (pad != null) ? pad : transform;
		_guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
	}

	void Update()
	{
		_direction = Vector3.zero;
		if (IsTilt())
		{
			_fingerId = -1;
			return;
		}

		Vector3 center = _guiCamera.WorldToScreenPoint(_pad.position);
		float radius = PadRadius(center);
		foreach (Touch touch in Input.touches)
		{
			Vector2 offset = touch.position - new Vector2(center.x, center.y);
			if (touch.phase == TouchPhase.Began && _fingerId < 0 && offset.magnitude <= radius)
				_fingerId = touch.fingerId;
			if (touch.fingerId != _fingerId)
				continue;

			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				_fingerId = -1;
				continue;
			}
			_direction = Vector3.ClampMagnitude(new Vector3(offset.x / radius, offset.y / radius, 0.0f), 1.0f);
		}

		if (Input.GetKey(KeyCode.LeftArrow))	_direction.x = -1.0f;
		if (Input.GetKey(KeyCode.RightArrow))	_direction.x = 1.0f;
		if (Input.GetKey(KeyCode.UpArrow))		_direction.y = 1.0f;
		if (Input.GetKey(KeyCode.DownArrow))	_direction.y = -1.0f;
	}

	// Pad radius in pixels, from the width of the pad's collider (one unit when it has none).
	private float PadRadius(Vector3 center)
	{
		Collider collider = _pad.GetComponent<Collider>();
		float extent = (collider != null && collider.bounds.extents.x > 0.0f) ? collider.bounds.extents.x : 1.0f;
		Vector3 edge = _guiCamera.WorldToScreenPoint(_pad.position + new Vector3(extent, 0.0f, 0.0f));
		return Mathf.Max(Mathf.Abs(edge.x - center.x), 1.0f);
	}

	public Vector3 GetDirection()
	{
		return _direction;
	}

	public bool IsTilt()
	{
		return GameSaveLoad.instance.Get_Data().istilt;
	}
}
