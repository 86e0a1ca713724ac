using UnityEngine;

/// <summary>
/// Flight of one arrow from the bow to the point where it meets the target. ArcManager gives the
/// impact point on the target face (goal, in the board coordinates of IsTenTarget and
/// IsTargetBoarder) and starts the flight with goArrow. When the arrow arrives it scores the shot
/// from where it landed: ArcGame takes the score, ArcManager.UpdateScore records it, and a hit on
/// the board shows the score and moves the camera to the target, whose end starts the next turn.
/// </summary>
public class obj_arrow_move : MonoBehaviour
{
	// Centre and radius of the ten ring (ArcManager.IsTenTarget). The inner half of the ten ring
	// is the X ten.
	private static readonly Vector2 TEN_CENTER = new Vector2(0.0027f, 1.695f);
	private const float TEN_RADIUS = 0.1746f;
	// The nine outer rings share the rest of the face up to half the board width
	// (ArcManager.IsTargetBoarder), so each ring is (0.995 - 0.1746) / 9 wide.
	private const float FACE_RADIUS = 0.995f;

	private TARGET_TYPE _targetType;
	private Vector2 _goal;

	private Transform _startTrsf;
	private Transform _endTrsf;

	// Rise of the arrow's curve above the straight line, in tenths of a unit.
	private int _middle_y;

	// Share of the flight covered in one second.
	private float _speed = 1.0f;
	private float _percent;
	private bool _isFlying = false;

	private Vector3 _start;
	private Vector3 _middle;
	private Vector3 _end;

	public void CreatPath(TARGET_TYPE type, Vector2 goal)
	{
		_targetType = type;
		_goal = goal;
	}

	// The end transform marks the foot of the target: board coordinates count from it.
	public void SetPosition(Transform start, Transform hudAxis, Transform end)
	{
		_startTrsf = start;
		_endTrsf = end;
	}

	// Only the height counts: the arrow keeps its line from the bow to the impact point in x.
	public void SetMiddlePos(int x, int y)
	{
		_middle_y = y;
	}

	public void SetSpeed(float speed)
	{
		_speed = speed;
	}

	public void goArrow()
	{
		_start = _startTrsf.position;
		_end = _endTrsf.position + new Vector3(_goal.x, _goal.y, 0.0f);
		_middle = (_start + _end) * 0.5f + new Vector3(0.0f, _middle_y * 0.1f, 0.0f);

		_percent = 0.0f;
		_isFlying = true;
		transform.position = _start;
	}

	void Update()
	{
		if (!_isFlying)
			return;

		_percent += _speed * Time.deltaTime;
		if (_percent >= 1.0f)
		{
			_isFlying = false;
			transform.position = _end;
			Hit();
			return;
		}

		float t = _percent;
		float u = 1.0f - t;
		transform.position = (u * u) * _start + (2.0f * u * t) * _middle + (t * t) * _end;
	}

	private bool IsOnBoard()
	{
		return _targetType != TARGET_TYPE.TARGET_OUTSIDE_LEFT && _targetType != TARGET_TYPE.TARGET_OUTSIDE_RIGHT;
	}

	/// <summary>
	/// 10 inside the ten ring, then one point less for each ring outward down to 1; 0 beyond the
	/// last ring. For example 0.3 from the centre is in the second ring out, worth 8.
	/// </summary>
	private int GetScore(float distance)
	{
		if (distance <= TEN_RADIUS)
			return 10;

		float ring = (FACE_RADIUS - TEN_RADIUS) / 9.0f;
		int score = 9 - (int)((distance - TEN_RADIUS) / ring);
		return Mathf.Max(score, 0);
	}

	private void Hit()
	{
		int score = 0;
		bool isXten = false;
		if (IsOnBoard())
		{
			float distance = Vector2.Distance(_goal, TEN_CENTER);
			score = GetScore(distance);
			isXten = distance <= TEN_RADIUS * 0.5f;
		}

		ArcGame.setScore(score);
		ArcMain arcMain = GameObject.Find("ArcStarter").GetComponent<ArcMain>();
		arcMain.getManager().UpdateScore();

		// A miss has its own display and camera, started by ArcManager when it was fired.
		if (!IsOnBoard())
			return;

		GameObject.Find("Game_BackGround").GetComponent<BgControl>().setScore(score, isXten);

		ArcCameraState view = ArcCameraState.CS_VIEW_TARGET_4;
		if (score >= 10) view = ArcCameraState.CS_VIEW_TARGET_1;
		else if (score >= 8) view = ArcCameraState.CS_VIEW_TARGET_2;
		else if (score >= 5) view = ArcCameraState.CS_VIEW_TARGET_3;
		GameObject.Find("ArcAction Camera").GetComponent<ArcActionCamera>().StartMoving(view);
	}
}
