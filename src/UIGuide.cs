using UnityEngine;

/// <summary>
/// Guide overlay of the pole vault and swimming stages (SceneStageManager). Each guide is a child
/// of this object named after its sub type; ShowGuideUI shows one and hides the one shown before.
/// Guides stay hidden when the guide option (isguide) is off.
/// </summary>
public class UIGuide : MonoBehaviour
{
	// Enum whose names are the guide children, indexed by sub type.
	protected System.Type _guideType = null;
	protected GameObject _currentGuide = null;

	public void Reset()
	{
		SetVisibleCurrentGuide(false);
		_currentGuide = null;
	}

	public void SetVisibleCurrentGuide(bool visible)
	{
		if (_currentGuide != null)
		{
			_currentGuide.SetActiveRecursively(visible);
		}
	}

	public void ShowGuideUI(int subType, bool show)
	{
		string name = (_guideType != null) ? System.Enum.GetName(_guideType, subType) : null;
		if (name == null)
			return;

		Transform guide = transform.Find(name);
		if (guide == null)
			return;

		if (show)
		{
			SetVisibleCurrentGuide(false);
			_currentGuide = guide.gameObject;
			SetVisibleCurrentGuide(GameSaveLoad.instance.Get_Data().isguide);
		}
		else
		{
			guide.gameObject.SetActiveRecursively(false);
		}
	}
}
