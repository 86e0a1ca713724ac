/*
 * Scrolls a single-line text as a marquee: two copies, Text and Text2, slide left at 1.5 units per
 * second, and each jumps back to the right after passing -1.2 times the text width. UpdateToScroll
 * must run after the text changes, and it turns scrolling on only when the width exceeds _tr.x -
 * _tl.x, which is 9.6 with the defaults. Motion starts after a one-second wait that counts down
 * only once the object has become visible. ClipRect clips both copies to the local box, narrowed
 * vertically to the view of the enclosing UIScrollList.
 */
using UnityEngine;

public class TextScroller : MonoBehaviour
{
	private void FineScrollList()
	{
		// Takes the nearest UIScrollList among the ancestors. With none, _scrollList stays null
		// and neither scrolling nor clipping happens.
		for (Transform parent = base.transform.parent; parent != null; parent = parent.parent)
		{
			this._scrollList = parent.GetComponent<UIScrollList>();
			if (this._scrollList != null)
			{
				break;
			}
		}
	}

	private void Awake()
	{
		this._text = base.transform.Find("Text").GetComponent<SpriteText>();
		this._text2 = base.transform.Find("Text2").GetComponent<SpriteText>();
		this._clippingRect.FromPoints(this._tl, this._tr, this._bl);
	}

	private void Start()
	{
		this.FineScrollList();
	}

	public bool ClipRect()
	{
		if (!this._scroll)
		{
			return false;
		}
		if (this._scrollList == null)
		{
			return false;
		}
		Rect3D clippingRect = this._clippingRect;
		clippingRect.MultFast(base.transform.localToWorldMatrix);
		// The viewable area is centred on the list's origin, so a 10 by 6 area gives corners at y
		// = ±3 before the list transform is applied.
		this._scrollClientClippingRect.FromPoints(new Vector3(-this._scrollList.viewableArea.x * 0.5f, this._scrollList.viewableArea.y * 0.5f, 0f), new Vector3(this._scrollList.viewableArea.x * 0.5f, this._scrollList.viewableArea.y * 0.5f, 0f), new Vector3(-this._scrollList.viewableArea.x * 0.5f, -this._scrollList.viewableArea.y * 0.5f, 0f));
		this._scrollClientClippingRect.MultFast(this._scrollList.transform.localToWorldMatrix);
		Vector3 topLeft = clippingRect.topLeft;
		Vector3 topRight = clippingRect.topRight;
		Vector3 bottomLeft = clippingRect.bottomLeft;
		// Keeps the text box's horizontal edges but takes top and bottom from the list view, so
		// text is cut off where the list scrolls it out of sight.
		topLeft.y = this._scrollClientClippingRect.topLeft.y;
		topRight.y = topLeft.y;
		bottomLeft.y = this._scrollClientClippingRect.bottomLeft.y;
		clippingRect.FromPoints(topLeft, topRight, bottomLeft);
		this._text.ClippingRect = clippingRect;
		this._text2.ClippingRect = clippingRect;
		return true;
	}

	private void OnBecameVisible()
	{
		this._wait = true;
	}

	private void FixedUpdate()
	{
		if (!this._scroll)
		{
			return;
		}
		if (this._scrollList == null)
		{
			return;
		}
		if (this._waitTime > 0f)
		{
			if (this._wait)
			{
				this._waitTime -= Time.deltaTime;
			}
			return;
		}
		this._scrollPos -= Time.deltaTime * 1.5f;
		this._scrollPos2 -= Time.deltaTime * 1.5f;
		this._text.transform.localPosition = new Vector3(this._scrollPos, this._text.transform.localPosition.y, this._text.transform.localPosition.z);
		this._text2.transform.localPosition = new Vector3(this._scrollPos2, this._text2.transform.localPosition.y, this._text2.transform.localPosition.z);
		// With a width of 12, _maxWidth is -14.4, so a copy that passes -14.4 jumps to 14.4 and
		// scrolls in again.
		if (this._maxWidth > this._scrollPos)
		{
			this._scrollPos = this._width * 1.2f;
		}
		if (this._maxWidth > this._scrollPos2)
		{
			this._scrollPos2 = this._width * 1.2f;
		}
	}

	public void UpdateToScroll()
	{
		this._width = this._text.TotalWidth;
		this._text.multiline = false;
		this._text2.multiline = false;
		if (this._width > this._tr.x - this._tl.x)
		{
			this._scroll = true;
			this._text2.Hide(false);
		}
		else
		{
			this._scroll = false;
			this._text.transform.localPosition = new Vector3(0f, 0f, 0f);
			this._text.ignoreClipping = false;
			this._text.Unclip();
			this._text2.Text = string.Empty;
			this._text2.Hide(true);
		}
		this._maxWidth = -this._width * 1.2f;
		this._scrollPos = 0.85f;
		// Text2 starts 1.2 widths plus 0.1 to the right of the origin, trailing Text, which starts
		// at 0.85.
		this._scrollPos2 = this._width * 1.2f + 0.1f;
		this._text.transform.localPosition = new Vector3(this._scrollPos, this._text.transform.localPosition.y, this._text.transform.localPosition.z);
		this._text2.transform.localPosition = new Vector3(this._scrollPos2, this._text2.transform.localPosition.y, this._text2.transform.localPosition.z);
		this._waitTime = 1f;
	}

	public UIScrollList _scrollList;

	public SpriteText _text;

	public SpriteText _text2;

	private bool _scroll;

	private bool _wait;

	private float _waitTime;

	public Vector3 _tl = new Vector3(0.8f, -0.02178836f, 0f);

	public Vector3 _tr = new Vector3(10.4f, -0.02178836f, 0f);

	public Vector3 _bl = new Vector3(0.8f, -2.6067204f, 0f);

	public Rect3D _clippingRect = default(Rect3D);

	private Rect3D _scrollClientClippingRect = default(Rect3D);

	private float _scrollPos;

	private float _scrollPos2;

	private float _width;

	private float _maxWidth;
}
