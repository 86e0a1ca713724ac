using UnityEngine;

/// <summary>
/// One zone of the water flow on the kayak course, on the objects "FS_0" to "FS_5". The number in
/// the name is the zone's eFlowSpeed (FS_A to FS_F). The zone begins at a share of the course (0 at
/// the start, 1 at the finish; by default the zones split the course evenly, so FS_F begins at the
/// finish). When the local kayak reaches it, the zone reports its flow to KayakControl, once per
/// Restart; reaching FS_F ends the race.
/// </summary>
public class FlowSpeed : MonoBehaviour
{
	public eFlowSpeed _type;
	// Share of the course where the zone begins; below 0 it is taken from the zone number.
	public float _begin = -1.0f;

	private KayakControl _kayakControl;
	private bool _isPassed;

	void Start()
	{
		_type = (eFlowSpeed)int.Parse(name.Substring("FS_".Length));
		if (_begin < 0.0f)
		{
			_begin = (float)_type / (float)eFlowSpeed.FS_F;
		}

		GameObject obj = GameObject.Find("KayakControl");
		_kayakControl = obj.GetComponent<KayakControl>();
	}

	public void Restart()
	{
		_isPassed = false;
	}

	void FixedUpdate()
	{
		if (_isPassed || _kayakControl == null)
			return;

		if (_kayakControl.Percent >= _begin)
		{
			_isPassed = true;
			_kayakControl.SetFlowSpeed(_type);
		}
	}
}
