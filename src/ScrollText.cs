/*
 * Each LateUpdate has the parent TextScroller recompute clipping, and ignoreClipping is set to
 * whether that clip rect was applied.
 */
using UnityEngine;

public class ScrollText : MonoBehaviour
{
	private void Awake()
	{
		this._textScroller = base.transform.parent.GetComponent<TextScroller>();
		this._text = base.GetComponent<SpriteText>();
	}

	private void LateUpdate()
	{
		this._text.ignoreClipping = false;
		this._text.ignoreClipping = this._textScroller.ClipRect();
	}

	private TextScroller _textScroller;

	private SpriteText _text;
}
