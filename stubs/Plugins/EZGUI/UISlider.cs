// Stands in for EZ GUI's UISlider (value 0..1, its knob) and UIScrollKnob (the knob, a button).
using UnityEngine;

public class UISlider : AutoSpriteControlBase
{
	float m_value;
	UIScrollKnob knob;

	public float Value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }

	public UIScrollKnob GetKnob()
	{
		if (knob == null)
		{
			GameObject go = new GameObject(name + " - Knob");
			go.transform.parent = transform;
			knob = go.AddComponent<UIScrollKnob>();
		}
		return knob;
	}
}

public class UIScrollKnob : UIButton
{
}
