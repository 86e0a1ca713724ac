using UnityEngine;

/// <summary>
/// Mission banner: short text is pinned inside the clip rect, and long text scrolls with two copies
/// chasing each other.
/// </summary>
public class TrayMission : MonoBehaviour {
	private UIButton _bgTrayMission;	//백그라운드
	public SpriteText _text;			//문장
	public SpriteText _text2;		//이동용 문장
	private bool _scroll;				//스크롤 여부
	private float _scrollPos;			//왼쪽 문장 스크롤 위치
	private float _scrollPos2;			//오른족 문장 스크롤 위치
	private float _width;				//텍스트 길이
	private float _maxWidth;			//넘어간 범위
	private string _desc = string.Empty;

	/// <summary>
	/// Clip rect corners in panel-local units. The visible width is _tr.x - _tl.x, which is about
	/// 5.66.
	/// </summary>
	private Vector3 _tl = new Vector3(-3.35f, 50f, 0f);
	private Vector3 _tr = new Vector3(2.3066f, 50f, 0f);
	private Vector3 _bl = new Vector3(-3.35f, -50f, 0f);
	public Rect3D _clippingRect = new Rect3D();

	/// <summary>
	/// 클리핑 사각형을 만들기 위해 왼쪽위 오른쪽위 왼쪽 아래의 좌표 구함
	/// </summary>
	void Awake(){
		_text = transform.Find("gui_pannel/bgTrayMission/Text").GetComponent<SpriteText>();
		_text2 = transform.Find("gui_pannel/bgTrayMission/Text2").GetComponent<SpriteText>();
		_clippingRect.FromPoints(_tl, _tr, _bl);
	}
	/// <summary>
	/// 움직임 스크롤
	/// </summary>
	void FixedUpdate ()
	{
		// Time.deltaTime inside FixedUpdate gives the fixed step, so the text moves 1 unit per
		// second.
		if (!_scroll) return;
		
		_scrollPos -= Time.deltaTime;
		_scrollPos2 -= Time.deltaTime;
		_text.transform.localPosition = new Vector3(_scrollPos, _text.transform.localPosition.y, _text.transform.localPosition.z);
		_text2.transform.localPosition = new Vector3(_scrollPos2, _text.transform.localPosition.y, _text.transform.localPosition.z);
		
		// Once a copy has scrolled past -1.5×width, it wraps to the right edge plus half the
		// width.
		if (_maxWidth > _scrollPos) /// 왼족 문장이 limit 값 보다 작으면
            _scrollPos = _tr.x + (_width / 2);
        if (_maxWidth > _scrollPos2)
            _scrollPos2 = _tr.x + (_width / 2);

        // Rect3D is copied before MultFast, so _clippingRect keeps its local coordinates between
        // frames.
        Rect3D clip = _clippingRect;
        clip.MultFast(_bgTrayMission.transform.localToWorldMatrix);
		
        _text.ClippingRect = clip;
        _text2.ClippingRect = clip;
	}
	//입력된 텍스트에 따라 클리핑 할지 스크롤 할지 판단하기 위해 텍스트 문장 길이 계산
	public void UpdateToScroll(){
		// Scrolling is needed only when the text is wider than the clip rect. The second copy
		// starts 1.1×width past the right edge; for example, a width of 10 starts it at 13.31.
		_width = _text.TotalWidth;
		if (_width > (_tr.x - _tl.x))/// 텍스트가 초기 설정된 사각형의 보다 길면 스크롤 시킴
		{
			_scroll = true;
		}
		else 
		{
			_scroll = false;
			_text.transform.localPosition = new Vector3(0f, 0f, 0f);

			_text.ignoreClipping = false;
			_text.Unclip();
			_text2.Text = string.Empty;

			_text.transform.localPosition = new Vector3(_tl.x, _text.transform.localPosition.y, _text.transform.localPosition.z);
		}
		
		_maxWidth = -_width * 1.5f;
		_scrollPos = _tr.x - 0.1f;
		_scrollPos2 = _tr.x + (_width * 1.1f);
	}
	// Use this for initialization
	void Start () {
		GameObject go = ObjectTools.findChild(gameObject, "bgTrayMission");
		_bgTrayMission = (UIButton)go.GetComponent("UIButton");
	}
	
	void SetPosition_Bg(Vector3 local_position){
		if(_bgTrayMission == null)
			return;
		_bgTrayMission.transform.localPosition = local_position;
	}
	/// <summary>
	/// Each event puts the banner at its own spot; unknown events leave its position unchanged.
	/// </summary>
	void SetPosition(CM_GAMEINDEX mode_){
		Vector3 pos = new Vector3(0f, 0f, 0f);
		switch(mode_){
		case CM_GAMEINDEX.SWIMFREE:
		case CM_GAMEINDEX.SWIMBUTT:
			pos.x = 6.74000f;
			pos.y = 8.860000f;
			pos.z = 5f;
			break;
		case CM_GAMEINDEX.RUN100:
		case CM_GAMEINDEX.RUN110:
			pos.x = 2.602295f;
			pos.y = 8.533340f;
			pos.z = 5f;
			break;
		case CM_GAMEINDEX.RUNTRI:
		case CM_GAMEINDEX.POLE:
			pos.x = 11.0682400f;
			pos.y = 6.546158f;
			pos.z = 5f;
			break;
		case CM_GAMEINDEX.TRAP:
			pos.x = 5.161133f;
			pos.y = 8.696671f;
			pos.z = 5f;
			break;
		case CM_GAMEINDEX.CANOE:
			pos.x = 3.777527f;
			pos.y = 5.660351f;
			pos.z = 5f;
			break;
		case CM_GAMEINDEX.ARCHERY:
			pos.x = 8.795746f;
			pos.y = 8.696671f;
			pos.z = 5f;
			break;
		default:
			return;
		}
		SetPosition_Bg(pos);
	}
	//텍스트 크기 설정 및 해당 게임에 따른 설명 문구 설정
	public void StartMoving(){
		// Skips the reload when the same description is already shown. EndMoving clears _desc so
		// the next start reloads it.
		if(BaseQuest.instance().desc.Length > 0){
			if(_desc == BaseQuest.instance().desc)
				return;

			_desc = BaseQuest.instance().desc;

			Util_Language.instance.Set_spriteText(_text, CM_TEXT.MISSION, BaseQuest.instance().desc);
			Util_Language.instance.Set_spriteText(_text2, CM_TEXT.MISSION, BaseQuest.instance().desc);

		} else {
			_text.Text = string.Empty;
			_text2.Text = string.Empty;
		}
		ObjectTools.panelBringInForward("gui_pannel");
		SetPosition((CM_GAMEINDEX)BaseGame.gameIndex);
		UpdateToScroll();
	}
	//과제 설명 UI 보이지 않게 설정
	public void EndMoving(){
		ObjectTools.panelDismissBack("gui_pannel");
		_scroll = false;
		_desc = string.Empty;
	}
}
