/*
 * Holds an acceleration vector, clamped on each axis to [-3, 3], and two Atan2 angles in radians
 * that SetAccel recomputes from the clamped values on every call.
 */
using UnityEngine;

public class AccInfo
{
	public Vector3 accel;
	public float xyAngle;
	public float xzAngle;
	
	public AccInfo () {
		accel.x = 0;
		accel.y = 0;
		accel.z = 0;
	}

	public void SetAccel (Vector3 vec) {
		accel = vec;
		
        // The clamp overwrites the copy made just above, so angles are always computed from values
        // within ±3.
        accel.x = Mathf.Clamp(vec.x, -3f, 3f);
        accel.y = Mathf.Clamp(vec.y, -3f, 3f);
        accel.z = Mathf.Clamp(vec.z, -3f, 3f);
		
		xyAngle = Mathf.Atan2(accel.y, -accel.x);
		xzAngle   = Mathf.Atan2(accel.z, -accel.x);
	}
}
