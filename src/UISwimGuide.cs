/// <summary>
/// Swimming guides, one child per ESwimGuideType (SwimReady, SwimGo, SwimTurn, Freestyle,
/// Butterfly).
/// </summary>
public class UISwimGuide : UIGuide
{
	void Awake()
	{
		_guideType = typeof(ESwimGuideType);
	}
}
