/*
 * Moves a Transform in its local x/y plane by how far the device is tilted from a rest angle, read
 * from iPhoneInput.acceleration, then clamps it to fixed bounds. It is not a component, so its
 * owner calls Init and then Update each frame.
 */
using UnityEngine;

public class TiltController
{
	public void Init()
	{
		this._xRestriction = new Vector2(-13.88337f, 13.81097f);
		this._yRestriction = new Vector2(0.6f, 8.7f);
		this._startForce = iPhoneInput.acceleration;
		if (this._startForce.z == 0f)
		{
			this._startForce.z = 0.0001f;
		}
		this._initUpDown = (float)Mathf.Atan(this._startForce.x / this._startForce.z);
		this._initUpDown = 0.825612f;
		if (this._startForce.z >= 0f)
		{
			this._initUpDown += 3.1415927f;
		}
	}

	public void Restriction()
	{
		this._restrictedPos.x = Mathf.Clamp(this._movingObject.localPosition.x, this._xRestriction.x, this._xRestriction.y);
		this._restrictedPos.y = Mathf.Clamp(this._movingObject.localPosition.y, this._yRestriction.x, this._yRestriction.y);
		this._restrictedPos.z = this._movingObject.localPosition.z;
		this._movingObject.localPosition = this._restrictedPos;
	}

	public void Update()
	{
		if (this._movingObject == null)
		{
			return;
		}
		bool flag = false;
		if (Screen.orientation == UnityEngine.ScreenOrientation.LandscapeRight)
		{
			this._initUpDown = -0.7785017f;
			flag = true;
		}
		else
		{
			this._initUpDown = 0.825612f;
		}
		Vector3 vector = iPhoneInput.acceleration;
		if (vector.z == 0f)
		{
			vector.z = 0.0001f;
		}
		float num = (float)Mathf.Atan(vector.x / vector.z);
		float num2 = (float)Mathf.Atan(vector.y / vector.z);
		if (vector.z >= 0f)
		{
			// Atan only covers half a turn, so adding pi when z is zero or positive separates
			// face-up from face-down readings.
			num += 3.1415927f;
		}
		if (vector.z > 0f)
		{
			num2 *= -1f;
		}
		// The tilt offset from rest becomes vertical motion and the y-axis angle becomes
		// horizontal motion. At speed 1, a 0.1 radian offset moves 0.1 units per second.
		float num3 = this._initUpDown - num;
		float num4 = num2;
		if (flag)
		{
			num3 = -num3;
			num4 = -num4;
		}
		this._newDir.x = num4;
		this._newDir.y = num3;
		this._newDir *= Time.deltaTime;
		this._movingObject.transform.localPosition = this._movingObject.transform.localPosition + this._newDir * this._speed;
		this.Restriction();
	}

	public float _speed = 1f;

	public Vector2 _xRestriction;

	public Vector2 _yRestriction;

	public bool _xInvert;

	public bool _yInvert;

	public Transform _movingObject;

	private Vector3 _startForce;

	private Vector3 _newDir;

	private Vector3 _restrictedPos;

	private float _initUpDown;
}
