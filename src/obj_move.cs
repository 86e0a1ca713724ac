using UnityEngine;

/// <summary>
/// Flight of one clay target. DtrapManager sets its start, middle point and speed and launches it
/// with goClay. The clay flies a curve from its start through the middle point and lands
/// FLIGHT_LENGTH further downrange, mirrored across the middle point's x. It reports to
/// DtrapManager.destoryIsClay when it is broken (true) or lands (false), then removes itself.
/// </summary>
public class obj_move : MonoBehaviour
{
	// Share of the flight covered in one second before the FLX change, so a clay flies 2.5 s.
	private const float DEFAULT_SPEED = 0.4f;
	private const float FLIGHT_LENGTH = 40.0f;

	// Start of the clays thrown from the left.
	public Transform leftTrsf;
	// x and height of the highest point of the flight.
	public int middle_x;
	public int middle_y;

	private Transform _startTrsf;
	private float _speed = DEFAULT_SPEED;
	private float _percent;
	private bool _isFlying = false;
	private bool _isBroken = false;
	private bool _isDone = false;

	private Vector3 _start;
	private Vector3 _middle;
	private Vector3 _end;

	public bool IsBroken
	{
		set { _isBroken = value; }
	}

	// Start of the clays thrown from the right; index is its slot in pos_clay_start.
	public void SetStartPos(Transform start, int index)
	{
		_startTrsf = start;
	}

	public void SetMiddlePos(int x, int y)
	{
		middle_x = x;
		middle_y = y;
	}

	public void SetSpeed(float speed)
	{
		_speed = speed;
	}

	public float DefaultSpeed()
	{
		return DEFAULT_SPEED;
	}

	// True while the clay is in the air and can be hit.
	public bool Get_state()
	{
		return _isFlying;
	}

	public void Set_state(bool state)
	{
		_isFlying = state;
	}

	public void goClay(bool isLeft)
	{
		Transform from = (isLeft && leftTrsf != null) ? leftTrsf : _startTrsf;
		_start = (from != null) ? from.position : transform.position;
		_end = new Vector3(2 * middle_x - _start.x, _start.y, _start.z + FLIGHT_LENGTH);
		_middle = new Vector3(middle_x, middle_y, (_start.z + _end.z) * 0.5f);

		_percent = 0.0f;
		_isBroken = false;
		_isDone = false;
		_isFlying = true;

		// DtrapManager looks for clays in the air by this tag.
		gameObject.tag = "target";
		transform.position = _start;
	}

	void Update()
	{
		if (_isDone)
			return;

		if (_isBroken)
		{
			Finish(true);
			return;
		}

		if (!_isFlying)
			return;

		_percent += _speed * Time.deltaTime;
		if (_percent >= 1.0f)
		{
			transform.position = _end;
			Finish(false);
			return;
		}

		// Quadratic curve: the middle point pulls the clay up, the top is reached half way.
		float t = _percent;
		float u = 1.0f - t;
		transform.position = (u * u) * _start + (2.0f * u * t) * _middle + (t * t) * _end;
	}

	private void Finish(bool isBroken)
	{
		_isDone = true;
		_isFlying = false;

		DtrapMain dtrapMain = GameObject.Find("DtrapStarter").GetComponent<DtrapMain>();
		dtrapMain.getManager().destoryIsClay(isBroken);

		Destroy(gameObject);
	}
}
