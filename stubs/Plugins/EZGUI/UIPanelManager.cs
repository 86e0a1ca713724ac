// Stands in for EZ GUI's UIPanelManager: shows one of the panels below it at a time. SHOW_MODE holds
// the project's own eSHOW_DISPLAY and eSHOW_FADE_OUT after the stock modes.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack, eSHOW_DISPLAY, eSHOW_FADE_OUT }

	UIPanelBase curPanel;


	// Dismisses the current panel and brings in the panel of that index.
	public void BringIn(int panelIndex)
	{
		foreach (UIPanelBase p in GetComponentsInChildren<UIPanelBase>(true))
		{
			if (p.index != panelIndex || p == curPanel) continue;
			if (curPanel != null) curPanel.StartTransition(SHOW_MODE.DismissForward);
			curPanel = p;
			p.StartTransition(SHOW_MODE.BringInForward);
			return;
		}
	}
}
