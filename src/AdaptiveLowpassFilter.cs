/*
 * Each sample is blended into x, y and z with a weight that grows with the change in vector
 * magnitude, so small jitter is smoothed more than real movement.
 */
using UnityEngine;

/// <summary>
/// Standalone adaptive low-pass filter. Its x, y and z hold the filtered vector; calcPosition
/// moves a separate position.
/// </summary>
public class AdaptiveLowpassFilter {
	public float x,y,z;
	private float filterConstant;
	
	private float kUpdateFrequency = 60.0f;
	private float kAccelerometerMinStep	= 0.02f;
	private float kAccelerometerNoiseAttenuation = 3.0f;
	
	private Vector2 ballVelocity;
	private Vector2 currPosition;
	private Rect rcBounds;

	public AdaptiveLowpassFilter () {
		float updateFrequency = kUpdateFrequency;
		float cutoffFrequency = 5.0f;
		float dt = 1.0f / updateFrequency;
		float rc = 1.0f / cutoffFrequency;
		// With 60 Hz and a 5 Hz cutoff: dt = 0.01667, rc = 0.2, so filterConstant = 0.01667 /
		// 0.21667 ≈ 0.0769.
		filterConstant = dt / (dt + rc);
		
		ballVelocity = new Vector2(0f, 0f);
		currPosition = new Vector2(0f, 0f);
		
		// calcPosition reads width and height as the maximum x and y coordinates, not as extents,
		// so the allowed range is x in [-6.3, 6.2] and y in [-3.6, 3.9].
		rcBounds= new Rect(-6.3f, -3.6f, 6.2f, 3.9f);
	}
	
	private float Norm(float x, float y, float z)
	{
		return Mathf.Sqrt(x * x + y * y + z * z);
	}
	
	private float Clamp(float v, float min, float max)
	{
		if(v > max)
			return max;
		else if(v < min)
			return min;
		else
			return v;
	}
	
	private void addAcceleration(Vector3 accel)
	{		
		float alpha = filterConstant;
		
		// A magnitude change of 0.02 or less gives d = 0, which divides the constant by 3
		// (≈0.0256), and 0.04 or more gives d = 1 (≈0.0769). A change of 0.03 gives d = 0.5 and
		// alpha ≈ 0.0513.
		float d = Clamp(Mathf.Abs(Norm(x,y,z) - Norm(accel.x, accel.y, accel.z)) / kAccelerometerMinStep - 1.0f, 0.0f, 1.0f);
		alpha = (1.0f - d) * filterConstant / kAccelerometerNoiseAttenuation + d * filterConstant;

		x = accel.x * alpha + x * (1.0f - alpha);
		y = accel.y * alpha + y * (1.0f - alpha);
		z = accel.z * alpha + z * (1.0f - alpha);
	}
	
	public Vector3 change(Vector3 accel) {
		addAcceleration (accel);
		Vector3 val = new Vector3 (x, y, z);
		return val;
	}

	/// <summary>
	/// Clamps the previous position first, zeroing the velocity on any axis that hit a bound, then
	/// moves by the negated acceleration scaled by frame time. The velocity is only ever set to
	/// zero here.
	/// </summary>
	public void calcPosition(Vector3 accel) {
		if(currPosition.x < rcBounds.x) {
			currPosition.x = rcBounds.x;
			ballVelocity.x = 0f;
		} else if(currPosition.x > rcBounds.width) {
			currPosition.x = rcBounds.width;
			ballVelocity.x = 0f;
		}
		
		if(currPosition.y < rcBounds.y) {
			currPosition.y = rcBounds.y;
			ballVelocity.y = 0f;
		} else if(currPosition.y > rcBounds.height) {
			currPosition.y = rcBounds.height;
			ballVelocity.y = 0f;
		}
		
		// This moves currPosition, which the clamp above keeps within bounds on the next call.
		currPosition.y += ballVelocity.y + (-accel.y * Time.deltaTime);
		currPosition.x += ballVelocity.x + (-accel.x * Time.deltaTime);
		Debug.Log ("x:" + currPosition.x + "y:" + currPosition.y);
	}
}
