// Stands in for EZ GUI's UISlider (value 0..1, its knob "NAME - Knob" moved along the width as the value
// changes) and UIScrollKnob (the knob, a button).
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
			GameObject go = transform.Find(name + " - Knob").gameObject;
			knob = go.GetComponent<UIScrollKnob>() ?? go.AddComponent<UIScrollKnob>();
		}
		return knob;
	}

	// The finger on the knob drags it to the value: the value and knob move, then the DRAG goes out as
	// EZ GUI sends it (the input delegates first).
	internal void DragTo(float value, ref POINTER_INFO ptr)
	{
		Value = value;
		Transform k = GetKnob().transform;
		k.localPosition = new Vector3(m_value * width, k.localPosition.y, k.localPosition.z);
		OnInput(ref ptr);
	}
}

public class UIScrollKnob : UIButton
{
}
