using UnityEngine;

/// <summary>
/// The swimming turn button (object "SwimUITurn", button child "TurnButton"). While it is enabled a
/// timing cursor runs once across the gauge in GAUGE_TIME seconds; a tap judges how near the
/// centre it was (Awesome within AWESOME_RANGE of it, Good within GOOD_RANGE, else Miss) and hands
/// the result to the player's SwimCharControl. A turn without a tap counts as a Miss when the
/// cursor reaches the end. One result per enable.
/// </summary>
public class SwimUITurn : MonoBehaviour
{
	private const float GAUGE_TIME = 1.0f;
	private const float AWESOME_RANGE = 0.1f;
	private const float GOOD_RANGE = 0.25f;

	protected bool _controlEnabled = false;
	protected float _gauge = 0.0f;
	protected UIButton _turnButton = null;

	void Start()
	{
		_turnButton = CommonMisc.GetComponent<UIButton>(gameObject, "TurnButton");
		_turnButton.scriptWithMethodToInvoke = this;
		_turnButton.methodToInvoke = "TurnClick";
		_turnButton.Hide(!_controlEnabled);
	}

	public void SetControlEnable(bool enable)
	{
		_controlEnabled = enable;
		_gauge = 0.0f;
		if (_turnButton != null)
		{
			_turnButton.Hide(!enable);
		}
	}

	void Update()
	{
		if (!_controlEnabled)
			return;

		_gauge += Time.deltaTime / GAUGE_TIME;
		if (_gauge >= 1.0f)
		{
			SendResult(EClickTiming.Miss);
		}
	}

	public void TurnClick()
	{
		if (!_controlEnabled)
			return;

		float distance = Mathf.Abs(_gauge - 0.5f);
		if (distance <= AWESOME_RANGE) SendResult(EClickTiming.Awesome);
		else if (distance <= GOOD_RANGE) SendResult(EClickTiming.Good);
		else SendResult(EClickTiming.Miss);
	}

	protected void SendResult(EClickTiming clickTiming)
	{
		SetControlEnable(false);
		SwimCharControl swimControl = (SwimCharControl)CharManager.GetInstance().PlayerUserAsset.CharControl;
		swimControl.SetUiTurnClickResult(clickTiming);
	}
}
