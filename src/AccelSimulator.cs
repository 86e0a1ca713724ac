/*
 * Feeds game-mode-specific managers with acceleration while simulation is enabled, and replays a
 * fixed table of recorded acceleration samples. Start picks the manager for the current
 * BaseGame.gameMode once, and Update pushes a value to that manager every frame. PopAccel walks
 * the sample table on its own counters and holds each sample for several calls. AccelData holds
 * yaw, pitch and roll values and can truncate them to three decimals.
 */
using UnityEngine;

public class AccelSimulator : MonoBehaviour {
	/// <summary>
	/// Checked every frame by Update; while false, no acceleration is pushed to either manager.
	/// </summary>
	public	bool		_isSimulater=false;
	private	ArcManager	_arcManager=null;
	private	DtrapManager _dtrapManager=null;
	/// <summary>
	/// Resolves only the manager for the mode active at startup; a mode other than 8 or 7 leaves
	/// both fields null, so Update then does nothing.
	/// </summary>
	void Start () {
		if(BaseGame.gameMode	==8)
		{
			ArcMain main=GameObject.Find("ArcStarter").GetComponent<ArcMain>();
			_arcManager = main.getManager();
		}
		else 	if(BaseGame.gameMode	==7)
		{
			DtrapMain main=GameObject.Find("DtrapStarter").GetComponent<DtrapMain>();
			_dtrapManager = main.getManager();
		}
	
	}
	
	/// <summary>
	/// Re-reads BaseGame.gameMode each frame, but only the manager cached in Start for that mode is
	/// used; the null check covers a mode that differs from the one seen in Start.
	/// </summary>
	void Update () {
		if(BaseGame.gameMode	==8){
			if(_isSimulater && _arcManager!=null){
				_arcManager.Update_Acceleration(Vector3.zero);
			}
		}
		else if(BaseGame.gameMode	==7){
			if(_isSimulater && _dtrapManager!=null){
				_dtrapManager.Update_Acceleration(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// Flat list of samples stored as consecutive x, y, z triples; _frame indexes the x of the
	/// current triple.
	/// </summary>
	private float[] accel_row_data_ ={ -0.004786f,-0.019031f,-1.005504f,       0.000797f,-0.018477f,-1.013021f,      0.010022f,-0.018256f,-1.008174f,      0.015032f,-0.025144f,-0.990882f,      0.029242f,-0.039259f,-0.985165f,      0.039314f,-0.03884f,-0.980828f,       0.068333f,-0.037623f,-0.98232f,       0.081081f,-0.040143f,-1.015231f,      0.043736f,-0.057503f,-0.983938f,       -0.02522f,-0.047488f,-0.984045f,      -0.084124f,-0.043548f,-0.984618f,     -0.187304f,-0.064629f,-0.970744f,    -0.336049f,-0.074956f,-0.924554f,    -0.495148f,-0.068217f,-0.837735f,    -0.621954f,-0.064176f,-0.749796f,    -0.719462f,-0.068068f,-0.661205f,    -0.798269f,-0.06586f,-0.580794f,    -0.855392f,-0.062293f,-0.492f,    -0.886581f,-0.063784f,-0.429884f,    -0.876044f,-0.064808f,-0.475593f,    -0.803409f,-0.071742f,-0.576391f,    -0.657172f,-0.089024f,-0.7257f,    -0.460731f,-0.11216f,-0.826637f,    -0.200551f,-0.121016f,-0.928281f,    0.06605f,-0.099537f,-0.940855f,    0.297442f,-0.072223f,-0.89646f,    0.480228f,-0.051445f,-0.818689f,    0.645159f,-0.039474f,-0.705801f,    0.77865f,-0.031353f,-0.56043f,    0.864024f,-0.028685f,-0.416434f,    0.89524f,-0.026535f,-0.358403f,    0.852245f,-0.013697f,-0.48597f,    0.692245f,-0.002343f,-0.652762f,    0.455917f,-0.018521f,-0.825975f,    0.213404f,-0.0349f,-0.90895f,        0.083435f,-0.040092f,-0.953662f,    0.055593f,-0.074399f,-0.982704f,    0.060213f,-0.192953f,-0.961974f,    0.049445f,-0.363653f,-0.91052f,    0.031527f,-0.550701f,-0.81215f,    0.017002f,-0.721902f,-0.651658f,    0.019302f,-0.828325f,-0.49978f,    0.029566f,-0.902912f,-0.3857f,    0.037053f,-0.936496f,-0.284299f,    0.041024f,-0.964429f,-0.203896f,    0.05138f,-0.957212f,-0.220787f,    0.03111f,-0.884052f,-0.398339f,    0.031538f,-0.731403f,-0.62287f,    0.032403f,-0.507466f,-0.801569f,    0.043371f,-0.304374f,-0.898321f,    0.071069f,-0.144707f,-0.949891f,    0.088681f,0.053838f,-0.962694f,    0.110763f,0.298282f,-0.884309f,    0.109228f,0.546592f,-0.747985f,    0.097017f,0.741154f,-0.560694f,    0.0834f,0.857571f,-0.39139f,    0.071063f,0.919861f,-0.293087f,    0.067485f,0.92579f,-0.299674f,    0.052201f,0.885342f,-0.402036f,    0.056234f,0.76055f,-0.591017f,    0.055448f,0.52902f,-0.78043f,    0.033041f,0.285023f,-0.877374f,    -0.002101f,0.039038f,-0.93253f,    -0.020255f,-0.083718f,-0.958164f,    0.004008f,-0.070619f,-0.982477f,    0.016137f,-0.060396f,-1.002751f,    0.026703f,-0.071636f,-1.003094f,    0.037883f,-0.090792f,-0.995106f,    0.049861f,-0.101364f,-0.99678f,    0.07331f,-0.109712f, -0.976166f,    0.077398f,-0.113838f,-0.981745f,    0.080147f,-0.113966f,-0.981524f,    0.086631f,-0.109195f,-0.986869f,    0.083871f,-0.111282f,-0.9844f,    0.085785f,-0.111204f,-0.986532f,    0.081135f,-0.112601f,-0.9856f,    0.080524f,-0.115379f,-0.988725f,    0.078546f,-0.116476f,-0.984918f,    0.081977f,-0.11526f,-0.981552f,    0.081011f,-0.115773f,-0.992095f,    0.081316f,-0.116998f,-0.985539f,    0.081762f,-0.117652f,-0.986265f,    0.086113f,-0.115909f,-0.984341f,    0.088975f,-0.114499f,-0.981935f
	};
	/// <summary>
	/// Index of the current triple's first value; it only ever moves in steps of 3 from 0.
	/// </summary>
	private	int		_frame=0;
	/// <summary>
	/// Counts the PopAccel calls made on the current triple.
	/// </summary>
	private	int		_delay=0;
	
	/// <summary>
	/// Moves to the next triple, and wraps to the first once the next start index would reach or
	/// pass the end of the table.
	/// </summary>
	private void UpdateFrame()
	{
		_frame+=3;
		if(accel_row_data_.Length <= _frame){
			_frame=0;
		}
	}
	
	/// <summary>
	/// Returns the current triple and advances only when the counter already exceeds 10. The
	/// counter climbs from 0 to 11 over twelve calls, so each triple is returned twelve times
	/// before UpdateFrame moves on.
	/// </summary>
	public Vector3 PopAccel()
	{
		Vector3	vret=new Vector3(accel_row_data_[_frame],accel_row_data_[_frame+1],accel_row_data_[_frame+2]);
		
		if(_delay > 10){
			_delay=0;
			UpdateFrame();
		}
		else{
			_delay++;
		}
		
		return vret;
	}
};

public	struct  AccelData {
	private float	_yaw;
	private float	_pitch;
	private float	_roll;
	
	public	float getYaw()
	{
		return _yaw;
	}
	public	void  setYaw(float _val)
	{
		_yaw = _val;
	}
	
	public	float getPitch()
	{
		return _pitch;
	}
	public	void  setPitch(float _val)
	{
		_pitch = _val;
	}
	
	public	float getRoll()
	{
		return _roll;
	}
	public	void  setRoll(float _val)
	{
		_roll = _val;
	}
	
	/// <summary>
	/// Truncates each angle toward zero to three decimals: 1.23456 becomes 1234.56, then 1234, then
	/// 1.234, and -0.0019 becomes -0.001.
	/// </summary>
	public	void Nomallize()
	{
		_yaw	= (int)( _yaw * 1000.0f) / 1000.0f;
		_pitch	= (int)( _pitch * 1000.0f) / 1000.0f;
		_roll	= (int)( _roll * 1000.0f) / 1000.0f;
	}
};
