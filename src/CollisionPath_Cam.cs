using UnityEngine;

/// <summary>
/// Checks the local kayak against the walls of the course (object "CollisionPath_Cam"). The boat's
/// side mover is kept within WALL_X of the course line (kayakAniControl), so reaching that edge
/// means touching the wall: the wall camera and the crash are played through
/// KayakControl.CollisionToWall, once per touch; the boat must leave the wall before it can hit it
/// again.
/// </summary>
public class CollisionPath_Cam : MonoBehaviour
{
	private const float WALL_X = 6.0f;

	private KayakControl _kayakControl;
	private bool _isOnWall;

	void Start()
	{
		GameObject obj = GameObject.Find("KayakControl");
		_kayakControl = obj.GetComponent<KayakControl>();
		Restart();
	}

	public void Restart()
	{
		_isOnWall = false;
	}

	void FixedUpdate()
	{
		if (_kayakControl == null || _kayakControl._KAvatar == null)
			return;

		kayakAniControl control = _kayakControl.GetAniControl(BaseGame.myLineNumber);
		if (control == null || control._mover_lr == null)
			return;

		float x = control._mover_lr.transform.localPosition.x;
		if (Mathf.Abs(x) < WALL_X)
		{
			_isOnWall = false;
			return;
		}

		if (_isOnWall)
			return;

		_isOnWall = true;
		_kayakControl.CollisionToWall(x < 0.0f);
	}
}
