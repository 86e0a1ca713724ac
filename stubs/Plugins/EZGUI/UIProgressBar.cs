// Stands in for EZ GUI's UIProgressBar: keeps its value (0..1) and text.
using UnityEngine;

public class UIProgressBar : AutoSpriteControlBase
{
	float m_value;

	public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
}
