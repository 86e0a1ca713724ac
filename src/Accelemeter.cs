/*
 * Turns raw accelerometer samples into tilt angles in degrees and maps a tilt to a 2D position.
 * Each sample goes through the inherited low-pass filter, and calibration derives yaw, pitch and
 * roll from the filtered vector and stores them in an AccelData. resetCalibration fills both the
 * start and the current data, nowCalibration updates only the current data, and diffentAccel then
 * writes start minus current. Because the filter state is shared and both public calibration
 * methods filter before calling calibration, which filters again, each of those calls advances the
 * filter twice.
 */
using UnityEngine;

public class Accelemeter : LowPassFilter {
		public AccelData _accel_start;
		public AccelData _accel_now;
    private	bool isDebug;

    public Accelemeter()
    {
        this.init();        
    }
    
    private void init()
    {
    }

	// Radian into degrees float
	public static double RadianToDegree(double radians)
	{
		// Mathf.PI is a float, so the factor is computed in single precision before it is widened
		// to double.
		return radians * (180f / Mathf.PI);
	}
	
	/// <summary>
	/// Pitch is atan(x / sqrt(y²+z²)), giving -90..90 degrees; for example (0, 0, -1) gives atan(0)
	/// = 0, and (1, 0, -1) gives 45.
	/// </summary>
	public static double Pitch(Vector3 accel_)
	{
		return RadianToDegree(Mathf.Atan (accel_.x   / Mathf.Sqrt(Mathf.Pow(accel_.y  , 2) + Mathf.Pow(accel_.z, 2) )  ) );		
	}
	
	/// <summary>
	/// Roll has the same form as Pitch with x and y swapped: atan(y / sqrt(x²+z²)).
	/// </summary>
	public static double Roll(Vector3 accel_)
	{
		return RadianToDegree(Mathf.Atan (accel_.y   / Mathf.Sqrt(Mathf.Pow(accel_.x  , 2) + Mathf.Pow(accel_.z, 2) )  ) );		
	}
	
	/// <summary>
	/// Yaw divides by z. With z = 0 and a non-zero x or y, float division gives infinity and atan
	/// returns 90 degrees; an all-zero vector gives 0/0, which is NaN.
	/// </summary>
	public static double Yaw(Vector3 accel_)
	{
		return RadianToDegree(Mathf.Atan (Mathf.Sqrt(Mathf.Pow(accel_.x  , 2) + Mathf.Pow(accel_.y, 2) )   /accel_.z   ) );		
	}

	/// <summary>
	/// The NaN checks below turn undefined angles, such as those from an all-zero sample, into 0
	/// before they are stored.
	/// </summary>
	private AccelData calibration(AccelData _data, Vector3 origin_accel_)
	{
        Vector3 accel_ = LowPassFilterAccelerometer(origin_accel_);		
		float yaw = (float)Yaw(accel_);
		float pitch = (float)Pitch(accel_);
		float roll = (float)Roll(accel_);
		if (float.IsNaN(yaw)) {
			yaw = 0.0f;
		}
		if (float.IsNaN(pitch)) {
			pitch = 0.0f;
		}
		if (float.IsNaN(roll)) {
				roll = 0.0f;
		}
		_data.setYaw(yaw);
		_data.setPitch(pitch);
		_data.setRoll(roll);
       
		return _data;						

	}
	
	public void resetCalibration (Vector3 origin_accel_ )
	{
        Vector3 accel_ = LowPassFilterAccelerometer(origin_accel_);		
        _accel_start = calibration(_accel_start, accel_);
		_accel_now = _accel_start;
		Debug.Log ("****************************************************************");
		Debug.Log ("[RESET Calibration] " 
                   + "origin_accel_=" 	+ origin_accel_
				   + "_accel_start(Pitch)=" + _accel_start.getPitch()
                   + "accel_=" + accel_
		          );		
		
	}
			
	public void nowCalibration (Vector3 origin_accel_)
	{			
        Vector3 accel_ = LowPassFilterAccelerometer(origin_accel_);
		_accel_now = calibration(_accel_now, accel_);
	}
	
    /// <summary>
    /// Each angle is start minus current, so tilting away from the calibrated pose gives a non-zero
    /// difference in degrees.
    /// </summary>
    public void diffentAccel(ref AccelData data_)
	{
		
		data_.setYaw  (_accel_start.getYaw() - _accel_now.getYaw() );
		data_.setPitch(_accel_start.getPitch() - _accel_now.getPitch());
		data_.setRoll (_accel_start.getRoll()  - _accel_now.getRoll());		
	}
    /// <summary>
    /// Maps roll to X and pitch to Y inside a rectangle chosen by BaseGame.gameIndex. Any other
    /// index leaves both corners at zero.
    /// </summary>
    public Vector2 GetPosition(float yaw_, float pitch_, float roll_)
    {
		float width_ = 0;
		float height_ = 0;
		Vector2 startPos_ = new Vector2(0,0);
		Vector2 endPos_ = new Vector2(0,0);

		if (BaseGame.gameIndex == 7) {
			startPos_.x = -7.4f;
			startPos_.y = -0.15f;

			endPos_.x = 12.0f;
			endPos_.y = 8.0f;
		}else if (BaseGame.gameIndex == 8) {			
			startPos_.x = -1.703732f;
			startPos_.y = 0.3136832f;

			endPos_.x = 1.759418f;
			endPos_.y = 3.004871f;
		}else if (BaseGame.gameIndex == 6) {
			startPos_.x = -7.4f;
			startPos_.y = -0.15f;

			endPos_.x = 12.0f;
			endPos_.y = 8.0f;
		}
	
		// Width adds the absolute values of both X corners, and height is the span between the Y
		// corners. For index 7 that gives 7.4 + 12 = 19.4 and 8 - (-0.15) = 8.15.
		width_  = Mathf.Abs (startPos_.x)+Mathf.Abs(endPos_.x);
		height_ = Mathf.Abs (endPos_.y - startPos_.y);
			
		
		if(isDebug){
			Debug.Log ("yaw_ = " + yaw_ + "pitch_ = " + pitch_+ "roll_ = " + roll_);
		}
		
        Vector2 newPos_ = new Vector2(0f,0f);
		
		//X는 Roll이 담당
		float posXAngle =  Mathf.Clamp(roll_ * (-1f), width_ * (-1f), width_ ) + width_;
		posXAngle *= 100f / (width_ * 2f);
		
		float posYAngle =  Mathf.Clamp(pitch_, height_ * (-1f), height_ ) + height_;
		posYAngle *= 100 / (height_    * 2);
		
		Vector2 posAngle_ = new Vector2(posXAngle, posYAngle);
		
		if(isDebug){
			Debug.Log ("posAngle_ = " + posAngle_ + "%");
		}
		
		width_  = Mathf.Abs (startPos_.x)+Mathf.Abs(endPos_.x);
		height_ = Mathf.Abs (endPos_.y - startPos_.y);
		if(isDebug){
			Debug.Log ("width   = " + width_  +"height = " +height_ );
		}
		
		// The percentage becomes a world offset, and the smaller corner on each axis is added
		// below. In the example, 0.75 × 19.4 = 14.55, plus -7.4, gives x = 7.15.
		newPos_.x = (posAngle_.x / 100) * width_;
		newPos_.y = (posAngle_.y / 100) * height_;

		if (startPos_.x < endPos_.x) {
						newPos_.x += startPos_.x;
				} else {
						newPos_.x += endPos_.x;
				}
	
		
		if (startPos_.y < endPos_.y) {
						newPos_.y += startPos_.y;
				} else {
						newPos_.y += endPos_.y;
				}
		
		
		if(isDebug){
			Debug.Log("posAngle_.x*width  = " + (posAngle_.x*width_) + "posAngle_.y*height = " + (posAngle_.y*height_) );		
		}

		return newPos_;
    }
}
