/*
 * Static hub for the archery main screen. create must run first: it finds the UI root, the
 * cameras, the arrow lamps, the speed digits, the record text, the target box and its area corners
 * by name, then resets the wind display. Update refreshes the record text and the arrow lamps and
 * advances a 20-frame counter. setTargetToScreenPoint moves the target box in screen space but
 * keeps it inside the area_lt/area_rb rectangle. SetSpeed and ResetWind drive the wind display
 * from ArcGame._arc_wind.
 */
using UnityEngine;

public class UIArcMainMgmt 
{
	public static UIArcMain uiMain = null;
	
	public static UnityEngine.GameObject root = null;
	public static UnityEngine.GameObject objWorldRecord = null;
	
	/// <summary>
	/// Frame counter that Update wraps through 0 to 19.
	/// </summary>
	public static int frmTarget = 0;
	
	public static UnityEngine.GameObject comboboard = null;
	public static UnityEngine.GameObject scoreboard = null;
	
	/// <summary>
	/// The three arrow lamps, arrow_1 to arrow_3, set to state 1 when an arrow remains and to state
	/// 0 when it is used.
	/// </summary>
	static UIStateToggleBtn[] btnArrow = new UIStateToggleBtn[3];
	static SpriteText _text_record = null;
	
	public static UnityEngine.GameObject objTargetBox = null;
	
	public static UnityEngine.GameObject area_lt = null;
	public static UnityEngine.GameObject area_rb = null;
	public static UnityEngine.GameObject shot_target_box = null;
	
	public static UnityEngine.GameObject _arrow_axis = null;
	public static UnityEngine.GameObject _arrow_shake = null;
	public static UnityEngine.GameObject _arrow_idle = null;
	
	public static ArcMain _arcMain = null;
	public static Camera guiCamera;
	public static Camera mainCamera;
	
	public static UIButton btnTarget1;
	public static UIButton btnTarget2;
	public static UIButton btnTarget3;
	
	public static UIStateToggleBtn btnCount1;
	public static UIStateToggleBtn btnDot;
	public static UIStateToggleBtn btnCount10;
	
	public static ARC_CAMERA_MOVE_AREA camRegion;
	
	public static UnityEngine.Vector3 vecStartToWorld;
	
	public static void create()
	{
		UnityEngine.GameObject arrowMainObj = UnityEngine.GameObject.Find("ArcStarter");
		_arcMain = arrowMainObj.GetComponent<ArcMain>();
		
		if(uiMain == null)
		{
			uiMain = new UIArcMain();
		}
		
		root = UnityEngine.GameObject.Find("UI_Arc_Main_Prefab");
		
		objWorldRecord = ObjectTools.findChild(root, "world_record");

		guiCamera = UnityEngine.GameObject.Find("GUI Camera").GetComponent<Camera>();
		mainCamera = UnityEngine.GameObject.Find("ArcAction Camera").GetComponent<Camera>();
			
		for(int i=0; i<3; ++i)
		{
			UnityEngine.GameObject tObj = ObjectTools.findChild(root, "arrow_"+(i+1));
			btnArrow[i] = (UIStateToggleBtn)tObj.GetComponent("UIStateToggleBtn");
		}
		{
			UnityEngine.GameObject tObj = ObjectTools.findChild(root, "count_1");
			btnCount1 = (UIStateToggleBtn)tObj.GetComponent("UIStateToggleBtn");
		}
		{
			UnityEngine.GameObject tObj = ObjectTools.findChild(root, "count_dot");
			btnDot = (UIStateToggleBtn)tObj.GetComponent("UIStateToggleBtn");
		}
		{
			UnityEngine.GameObject tObj = ObjectTools.findChild(root, "count_10");
			btnCount10 = (UIStateToggleBtn)tObj.GetComponent("UIStateToggleBtn");
		}
		
		_text_record = ObjectTools.findChild(root, "text_record").GetComponent<SpriteText>();
		
		objTargetBox = ObjectTools.findChild(root, "axis");
		
		area_lt = ObjectTools.findChild(root, "area_lt");
		area_rb = ObjectTools.findChild(root, "area_rb");
		
		_arrow_axis = ObjectTools.findChild(root, "arc_arrow_axis");
		_arrow_shake = ObjectTools.findChild(root, "shake");
		_arrow_idle = ObjectTools.findChild(root, "idle_arrow");
		
		// ResetWind comes after the lookups so that _arrow_axis and the speed digits are already
		// assigned.
		ResetWind();
		
		// Translate 애니메이션.
		ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
	}
	
	public static void Introduce_panelBringInForward()
	{
		ObjectTools.panelBringInForward("UI_WMRecord_Prefab");
	}
	public static void Introduce_panelDismissBack()
	{
		ObjectTools.panelDismissBack("UI_WMRecord_Prefab");
	}
	
	public static void SetRecord()
	{
		_text_record.Text = ""+ArcGame.getTotalScore();
	}
	
	public static void setData()
	{
		updateTotalScore(uiMain.Total_score);
	}
	
	public static void showCombo()
	{	
	}
	
	public static void SetArrowCnt(int _cnt)
	{
		uiMain.ArrowCnt = _cnt;		
		ShowArrowCnt();
	}
	
	public static void ShowArrowCnt()
	{
		// Before create sets root, this does nothing; for example, with arrowCnt 2 the first two
		// lamps get state 1 and the third gets state 0.
		if (root == null)
			return;
		
		int arrowCnt = uiMain.ArrowCnt;
		
		for(int i=0; i<3;++i)
		{
			if(i<arrowCnt)
			{
				btnArrow[i].SetState(1);
			}
			else
			{
				btnArrow[i].SetState(0);
			}
		}
	}
	
	public static void ResetPosition()
	{
      UIArcMainMgmt.showAnimationEaseInOut(ARC_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO);
      UIArcMainMgmt.showAnimationEaseInOut(ARC_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE);
	}
	
	public static void updateTotalScore(int total)
	{
	}
	
	public static void Update()
	{
		SetRecord();
		UIArcMainMgmt.ShowArrowCnt();
		showTarget();
		calcCam();

		frmTarget = (frmTarget + 1) % 20;
	}
	
	public static void showTarget()
	{
	}
	public static Vector3 getTargetToScreenPoint()
	{
		return guiCamera.WorldToScreenPoint( objTargetBox.transform.position );
	}
	
	public static void setTargetToScreenPoint( Vector3 scn_pos )
	{		
		// Screen y grows upward, so area_lt holds the top bound (larger y) and area_rb the bottom
		// bound; x and y are clamped separately.
		Vector3 scn_lt = guiCamera.WorldToScreenPoint( area_lt.transform.position );
		Vector3 scn_rb = guiCamera.WorldToScreenPoint( area_rb.transform.position );
		
		if (scn_pos.x < scn_lt.x) {
			scn_pos.x = scn_lt.x;
		}
		else if (scn_pos.x > scn_rb.x) {
			scn_pos.x = scn_rb.x;
		}
		
		if (scn_pos.y > scn_lt.y) {
			scn_pos.y = scn_lt.y;
		}
		else if (scn_pos.y < scn_rb.y) {
			scn_pos.y = scn_rb.y;
		}
		
		// Depth 1 places the converted point one unit in front of the GUI camera.
		scn_pos.z = 1.0f;
		
		Vector3 new_pos = guiCamera.ScreenToWorldPoint( scn_pos );
		
		objTargetBox.transform.position = new_pos;
	}
	
	
	public static void SetSpeed(int speed_)
	{
		// The ones digit comes from speed_ % 10; for 57 that gives 7, and 57 / 10 gives 5 for
		// btnCount10. For 123, btnCount1 gets 3, speed_ becomes 12, and btnCount10 gets 1.
		btnCount1.SetState((int)speed_ % 10);
		
		if (speed_ >= 100) {
			speed_ = (int)speed_/10;
		}
		btnCount10.SetState((int)speed_ / 10);
	}
	
	public static void calcCam()
	{
	}
	
	public static void showAnimationEaseInOut(ARC_ITWEEN_CALLBACK_TYPE type)
	{
	}
	
	public static UnityEngine.Rect getTargetRect()
	{
		Rect tRect = new Rect(0,0,10,10);
		return tRect;
	}
	
	
	public static void ResetWind()
	{
		                    
		// Without the wind arrow, only the speed digits are set to 0 and no tween starts.
		if (_arrow_axis == null) {
			SetSpeed(0);		
			return;
		}
		//임시. 보기좋게 하기 위해서.
		float range = 5;
		float ani_time = 0.7f;
		
		// The arrow turns to 360 minus the wind direction, offset by -range. The later +2*range
		// ping-pong then swings it between -5 and +5 around that heading.
		Vector3 vec = new Vector3(0, 0, (360.0f-ArcGame._arc_wind.GetDirectionAngle())-range);
		iTween.RotateTo(_arrow_axis, vec, ani_time);
		
		// The wind is shown with one decimal scaled to an integer; for example, 3.4 becomes 34, so
		// btnCount10 shows 3 and btnCount1 shows 4.
		SetSpeed( (int)(ArcGame._arc_wind._wind * 10) );

		vec = new Vector3(0, 0, range*2);
		// The shake starts only after the 0.7 s turn, because its delay is ani_time.
		iTween.RotateAdd(_arrow_shake, iTween.Hash(
		"z", vec.z, "time", 0.4f, "delay", ani_time, "easetype", iTween.EaseType.easeInBounce, 
		"looptype", iTween.LoopType.pingPong));
	}
}
