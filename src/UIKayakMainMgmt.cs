/*
 * Static UI layer for the kayak mode: create caches the starter component, the cameras and three
 * child widgets, brings the rank panels forward, and resets the position marker and record time.
 * Later calls update the gate number, the record text with its time, and a map marker whose local
 * position is derived from the player's world x and z.
 */
using UnityEngine;


public class UIKayakMainMgmt
{
	public static GameObject root		=null;
	public static KayakMain _kayakMain	=null;
	private static UIButton _btnPosition =null;
	private static SpriteText _gate_num	=null;
	private static SpriteText _text_record	=null;

    private static Vector3 _first_position = Vector3.zero;
    private	static float	_time			=0.0f;

	public static Camera		guiCamera;
	public static Camera		mainCamera;

    public static bool _isCreate = false;
	
	public static void create()
	{
		GameObject obj= GameObject.Find("KayakStarter");
		_kayakMain=obj.GetComponent<KayakMain>();
		
		root = GameObject.Find("UI_Kayak_Main_Prefab");
		guiCamera	= GameObject.Find("GUI Camera").GetComponent<Camera>();
		mainCamera	= GameObject.Find("KayakAction Camera").GetComponent<Camera>();

		_btnPosition	= ObjectTools.findChild(root, "position").GetComponent<UIButton>();
		_gate_num		= ObjectTools.findChild(root, "gate_num").GetComponent<SpriteText>();
		_text_record	= ObjectTools.findChild(root, "text_record").GetComponent<SpriteText>();

		ObjectTools.panelBringInForward("rank1");
		ObjectTools.panelBringInForward("rank2");
		ObjectTools.panelBringInForward("rank3");
		ObjectTools.panelBringInForward("rank4");
		ObjectTools.panelBringInForward("rank5");

		UpdateUserPosition(Vector3.zero);
        _isCreate = true;
        _time = 0.0f;
	}

	public static void subDismissBack()
	{
		ObjectTools.panelDismissBack("rank5");
		ObjectTools.panelDismissBack("rank4");
		ObjectTools.panelDismissBack("rank3");
		ObjectTools.panelDismissBack("rank2");
		ObjectTools.panelDismissBack("rank1");
	}

	public static void Introduce_panelBringInForward()
	{
		ObjectTools.panelBringInForward("UI_WMRecord_Prefab");
	}
	
	public static void Introduce_panelDismissBack()
	{
		ObjectTools.panelDismissBack("UI_WMRecord_Prefab");
	}

    public static void Restart()
    {
        UpdateUserPosition(Vector3.zero);
    }

	/// <summary>
	/// Before create has found the record text the call is ignored, so the time is not stored
	/// either.
	/// </summary>
	public static void	SetRecord(string text_,float time)
	{
		if(_text_record==null){
			return;
		}
		_text_record.Text = text_;
		_time = time;
	}
	public static string	GetRecord()
	{
		return _text_record.Text;
	}
	public static float		GetTime()
	{
		return _time;
	}

	/// <summary>
	/// Maps world x and z onto the marker with a fixed scale and offset: pos (100, 0, 200) gives
	/// (0.65 + 1.1, -2.6 + 2.4, 1) = (1.75, -0.2, 1). World y is ignored.
	/// </summary>
	public static void UpdateUserPosition( Vector3 pos_ )
	{
		if(_btnPosition==null){
			return;
		}
        Vector2 v2 = new Vector2(0.011f, 0.012f);


        _btnPosition.transform.localPosition = new Vector3(0.65f+pos_.x*v2.x,
			                                                -2.6f+pos_.z*v2.y, 1);
    }

	public static void SetUserPosition(Vector3 local_pos_ )
	{
		_first_position=local_pos_;
	}

	/// <summary>
	/// Ignored until create has found the gate number text.
	/// </summary>
	public static void SetGateNumber(int num_ )
	{
		if(_gate_num==null){
			return;
		}
		_gate_num.Text = string.Empty+num_;
	}
}
