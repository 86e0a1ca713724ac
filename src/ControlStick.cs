using UnityEngine;

/// <summary>
/// The kayak's on-screen steering stick (object "control_stick"), used when tilt is off. A touch
/// that begins on the stick steers while it lasts: its sideways offset picks the lean band
/// (_stick, from STICK_LEFT_4 to STICK_RIGHT_4), and its height sets the stroke: pushed up gives
/// quicker strokes (_accel, seconds of a stroke times 100, added to the stroke time) and more
/// forward speed (_speed, 0.7 to 1.3). The arrow keys work the same way. Each change is handed to
/// KayakManager.ChangedControlStick. UpdateFireUI(true) hides and centres the stick before the
/// race; UpdateFireUI(false) shows it at the start.
/// </summary>
public class ControlStick : MonoBehaviour
{
	private const float MAX_ACCEL = 70.0f;
	private const float MAX_SPEED_CHANGE = 0.3f;

	public StickState _stick = StickState.STICK_CENTER;
	public float _accel = 0.0f;
	public float _speed = 1.0f;

	private bool _isHide = false;
	private Camera _guiCamera;
	private int _fingerId = -1;

	void Start()
	{
		_guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
	}

	public void UpdateFireUI(bool isHide)
	{
		_isHide = isHide;
		_fingerId = -1;
		SetStick(0.0f, 0.0f);

		foreach (Renderer render in GetComponentsInChildren<Renderer>())
		{
			render.enabled = !isHide;
		}
	}

	void Update()
	{
		if (_isHide || GameSaveLoad.instance.Get_Data().istilt)
			return;

		float side = 0.0f;
		float up = 0.0f;
		bool isHeld = false;

		Vector3 center = _guiCamera.WorldToScreenPoint(transform.position);
		float radius = StickRadius(center);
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
			side = Mathf.Clamp(offset.x / radius, -1.0f, 1.0f);
			up = Mathf.Clamp(offset.y / radius, -1.0f, 1.0f);
			isHeld = true;
		}

		if (!isHeld)
		{
			if (Input.GetKey(KeyCode.LeftArrow))	side = -1.0f;
			if (Input.GetKey(KeyCode.RightArrow))	side = 1.0f;
			if (Input.GetKey(KeyCode.UpArrow))		up = 1.0f;
			if (Input.GetKey(KeyCode.DownArrow))	up = -1.0f;
		}

		SetStick(side, up);
	}

	// side and up run from -1 to 1.
	private void SetStick(float side, float up)
	{
		StickState stick = (StickState)Mathf.RoundToInt(side * (float)StickState.STICK_RIGHT_4);
		float accel = -up * MAX_ACCEL;
		float speed = 1.0f + up * MAX_SPEED_CHANGE;
		if (stick == _stick && accel == _accel && speed == _speed)
			return;

		_stick = stick;
		_accel = accel;
		_speed = speed;

		KayakMain kayakMain = GameObject.Find("KayakStarter").GetComponent<KayakMain>();
		if (kayakMain.getManager() != null)
		{
			kayakMain.getManager().ChangedControlStick();
		}
	}

	// Stick radius in pixels, from the width of its collider (one unit when it has none).
	private float StickRadius(Vector3 center)
	{
		Collider collider = GetComponent<Collider>();
		float extent = (collider != null && collider.bounds.extents.x > 0.0f) ? collider.bounds.extents.x : 1.0f;
		Vector3 edge = _guiCamera.WorldToScreenPoint(transform.position + new Vector3(extent, 0.0f, 0.0f));
		return Mathf.Max(Mathf.Abs(edge.x - center.x), 1.0f);
	}
}
