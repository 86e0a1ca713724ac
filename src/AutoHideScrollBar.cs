/*
 * Fades the knob of a scroll list's slider in while the list or its items are pressed, and out on
 * release, release-off or tap. The input delegate only sets _state. Update moves _alpha toward 1
 * or 0 and returns to NONE at the limit, and LateUpdate applies the alpha to the knob colour.
 * Items are hooked when the slider is first found and again every second while idle, so items
 * added later also report input.
 */
using UnityEngine;

public class AutoHideScrollBar : MonoBehaviour
{
    public enum STATE
    {
        NONE,
        SHOW,
        HIDE
    }
    private UIScrollList _parent = null;
    private UISlider _scrollBar = null;
    private float _alpha = 0f;
    private STATE _state = STATE.HIDE;
    private float _addDelegateTime = 0f;
    private void InputDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
        {
            _state = STATE.SHOW;
        }
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            _state = STATE.HIDE;
        }
    }
    void Awake()
    {
        _parent = this.gameObject.GetComponent<UIScrollList>();

        if (_parent != null)
        {
            _scrollBar = _parent.slider;

            if (_scrollBar != null)
            {
                _parent.AddInputDelegate(new EZInputDelegate(InputDelegate));
            }
        }
    }
	// Use this for initialization
	void Start ()
    {
	}
    void SetInputDelegate()
    {
        for (int i = 0; i < _parent.Count; ++i)
        {
            IUIListObject obj = _parent.GetItem(i);
            // The delegate is removed first, so repeated calls do not stack a second copy on items
            // that are already hooked.
            obj.RemoveInputDelegate(new EZInputDelegate(InputDelegate));
            obj.AddInputDelegate(new EZInputDelegate(InputDelegate));
        }
    }

    void OnEnable()
    {
        if (_parent == null) return;
        // The slider may still be missing at Awake; the first time it is found, the current items
        // are hooked.
        if (_scrollBar == null)
        {
            _scrollBar = _parent.slider;

            if (_scrollBar == null) return;
            SetInputDelegate();
        }
    }

    // Update is called once per frame
	void Update ()
    {
        if (_parent == null) return;
        if (_scrollBar == null)
        {
            _scrollBar = _parent.slider;

            if (_scrollBar == null) return;
            SetInputDelegate();
        }

        if (_state == STATE.NONE)
        {
            // The one-second re-hook timer runs only while no fade is in progress.
            _addDelegateTime += Time.deltaTime;

            if (_addDelegateTime > 1f)
            {
                _addDelegateTime = 0f;
                SetInputDelegate();
            }
        }

        switch (_state)
        {
            case STATE.SHOW:
                // At 4 per second a full fade takes a quarter second; at 60 fps, for example,
                // alpha changes by about 0.067 per frame.
                _alpha += Time.deltaTime * 4.0f;
                _alpha = Mathf.Min(_alpha, 1.0f);

                if (_alpha >= 1.0f)
                {
                    _state = STATE.NONE;
                }
                break;

            case STATE.HIDE:
                _alpha -= Time.deltaTime * 4.0f;
                _alpha = Mathf.Max(_alpha, 0.0f);

                if (_alpha <= 0.0f)
                {
                    _state = STATE.NONE;
                }
                break;
        }
	}

    void LateUpdate()
    {
        if (_scrollBar == null) return;
        _scrollBar.GetKnob().SetColor(new Color(1, 1, 1, _alpha));
    }
}
