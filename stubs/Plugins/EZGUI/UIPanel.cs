// Stands in for EZ GUI's UIPanel: the plain panel (see UIPanelBase).
using UnityEngine;

public class UIPanel : UIPanelBase
{
}
