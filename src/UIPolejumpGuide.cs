/// <summary>
/// Pole vault guides, one child per EGuideState.
/// </summary>
public class UIPolejumpGuide : UIGuide
{
	void Awake()
	{
		_guideType = typeof(EGuideState);
	}
}
