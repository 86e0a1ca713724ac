/*
 * Exponential low-pass filter for accelerometer vectors. lowPassValue holds the state between
 * calls and starts at zero, so early outputs ramp up toward the input. Adaptive weighting applies
 * except when the game index is CAN.
 */
using UnityEngine;

public class LowPassFilter {
	// Low-pass filter
	private const float kUpdateFrequency 		= 60.0f;
	private const float kCutoffFrequency		= 5.0f; //1 ~ 10
	private const float kAccelerometerMinStep	= 0.02f;
    private const float kAccelerometerNoiseAttenuation = 3.0f;    
	
	private double filterConstant;
	private float lastX;
	private float lastY;
	private float lastZ;

    public Vector3 lowPassValue;
    private bool adaptive = true;

    public LowPassFilter()
    {
        float updateFrequency = LowPassFilter.kUpdateFrequency;
        float cutoffFrequency = LowPassFilter.kCutoffFrequency;
        double dt             = 1.0 / (double)(updateFrequency);
        double rc = 1.0 / (double)(cutoffFrequency);
        // 1/60 s against an RC of 0.2 s gives a filterConstant of about 0.0769.
        this.filterConstant   = dt / (dt + rc);
    } 
            
	private float Norm(float x, float y, float z)
	{	
		return Mathf.Sqrt(x * x + y * y + z * z);
	}

    public Vector3 LowPassFilterAccelerometer(Vector3 accel)
	{	
		float alpha = (float)filterConstant;
		
		if(BaseGame.gameIndex != (int)EGameIndex.CAN && adaptive) {		
			// A magnitude change of 0.02 or less uses a third of the constant, and 0.04 or more
			// uses all of it. From a zero state, the sample (0,0,-1) differs by 1, so alpha ≈
			// 0.0769 and z becomes -0.0769.
			float d = Mathf.Clamp(Mathf.Abs(Norm(lowPassValue.x, lowPassValue.y, lowPassValue.z) - Norm(accel.x, accel.y, accel.z)) / kAccelerometerMinStep - 1.0f, 0.0f, 1.0f);
			alpha = (1.0f - d) * (float)filterConstant / kAccelerometerNoiseAttenuation + d * (float)filterConstant;
		}
		
        lowPassValue.x = accel.x * alpha + lowPassValue.x * (1.0f - alpha);
        lowPassValue.y = accel.y * alpha + lowPassValue.y * (1.0f - alpha);
        lowPassValue.z = accel.z * alpha + lowPassValue.z * (1.0f - alpha);
		
		return lowPassValue;
	}
}
