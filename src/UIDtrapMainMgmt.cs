/*
 * Static UI layer for the Dtrap mode, whose other methods all read the scene objects, cameras and
 * buttons that create looks up, so create must run first. The target box (the axis object) is
 * moved in screen or local space, and its corner markers define the hit rectangle stored in
 * uiMain.rcTarget. Update blinks the target icon and classifies which horizontal part of the
 * screen holds the target center, for camera movement. Score, combo, fire count and clay count are
 * forwarded to uiMain and written into sprite texts or font UI.
 */
using UnityEngine;


#region
public class UIDtrapMainMgmt
{
	public static GameObject root = null;
	public static UIDtrapMain uiMain = null;
	public static GameObject objWorldRecord;
	/// <summary>
	/// Slots of the _hud array; MAX gives its length.
	/// </summary>
	enum HUD {
		LB,
		LT,
		RB,
		RT,
		MAX,
	};

	/// <summary>
	/// Frame counter cycling from 0 to 19 in Update; it drives the blink of the target icon in
	/// showTarget.
	/// </summary>
	public static  int				frmTarget=0;


	public static GameObject 	comboboard=null;
	public static GameObject    scoreboard=null;
	public static SpriteText       _clay_cnt=null;
	public static Camera		guiCamera;
	public static Camera		mainCamera;
	public static UIButton		btnTarget1=null;
	public static UIButton		btnTarget3=null;

	/// <summary>
	/// Last region computed by calcCam, read back through getTargetRegion.
	/// </summary>
	public static
		DT_CAMERA_MOVE_AREA camRegion=DT_CAMERA_MOVE_AREA.AREA_NONE;

	public static GameObject 	objTargetBox = null;
	public static GameObject 	area_lt=null;
	public static GameObject	area_rb=null;
	public static GameObject	target_lt=null;
	public static GameObject	target_rb=null;

	public static GameObject[] 	_hud = null;
	public static DtrapMain		_dtrapMain=null;
	public static ImageFontMgmt _imageFontMgmt=null;

	/// <summary>
	/// World offset of the shot area: the root position plus the shot_area child's local position,
	/// rebuilt on each create.
	/// </summary>
	public static Vector3		vecStartToWorld= new Vector3(0,0,0);

	/// <summary>
	/// On a repeat call the existing uiMain is kept, and it is reset through Init only when the
	/// game state reports set 0; other sets keep its current values.
	/// </summary>
	public static void create()
	{
		GameObject obj= GameObject.Find("DtrapStarter");
		_dtrapMain=obj.GetComponent<DtrapMain>();

		obj= GameObject.Find("Image_Font_Mgmt");
		_imageFontMgmt=obj.GetComponent<ImageFontMgmt>();

		if(uiMain == null){
			uiMain = new UIDtrapMain();
		}
		else{
			DtrapManager mgm 	= _dtrapMain.getManager();
			DtrapGameState state= mgm.getGameState();
			if(state.nowSet==0){
				uiMain.Init();
			}
		}
		root = GameObject.Find("UI_Dtrap_Main_Prefab");
		objWorldRecord = ObjectTools.findChild(root,"world_record");

		guiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		mainCamera= GameObject.Find("Action Camera").GetComponent<Camera>();

		GameObject objBtn = ObjectTools.findChild(root, "ui_shooting_target1");
		btnTarget1 = (UIButton) objBtn.GetComponent("UIButton");
		
		objBtn = ObjectTools.findChild(root, "ui_shooting_target3");
		btnTarget3 = (UIButton) objBtn.GetComponent("UIButton");
		
		comboboard		=ObjectTools.findChild(root,"digit_combo");
		scoreboard		=ObjectTools.findChild(root,"digit_score");
		_clay_cnt		=(SpriteText) ObjectTools.findChild(root,"clay_num").GetComponent("SpriteText");
		// Needs uiMain set above, because the clay count display is filled from its max_clay.
		SetClayCount(uiMain.max_clay);

		camRegion		=DT_CAMERA_MOVE_AREA.AREA_CENTER_CENTER;
		objTargetBox 	=ObjectTools.findChild(root, "axis");
		target_lt		=ObjectTools.findChild(root,"target_lt");
		target_rb		=ObjectTools.findChild(root,"target_rb");
		area_lt			=ObjectTools.findChild(root,"area_lt");
		area_rb			=ObjectTools.findChild(root,"area_rb");

		// The LT and RB entries are the same objects as target_lt and target_rb, so resizing those
		// markers also moves these HUD corners.
		_hud 			= new GameObject[(int)HUD.MAX];
		_hud[(int)HUD.LB]	=ObjectTools.findChild(root,"target_lb");
		_hud[(int)HUD.LT]	=ObjectTools.findChild(root,"target_lt");
		_hud[(int)HUD.RB]	=ObjectTools.findChild(root,"target_rb");
		_hud[(int)HUD.RT]	=ObjectTools.findChild(root,"target_rt");
		// Must follow the _hud assignments, since it reads the LT and RB corners to place the
		// other two.
		ResetHudPosition();

		vecStartToWorld	= new Vector3(0,0,0);
		vecStartToWorld	+=root.transform.position;
		GameObject shotarea	=ObjectTools.findChild(root,"shot_area");
		vecStartToWorld	+=shotarea.transform.localPosition;

		ObjectTools.panelBringInForward("rank1");
		ObjectTools.panelBringInForward("rank2");
		ObjectTools.panelBringInForward("rank3");
		ObjectTools.panelBringInForward("rank4");
		ObjectTools.panelBringInForward("rank5");

	}

	/// <summary>
	/// Dismisses the five rank panels in the reverse of the order in which create brought them
	/// forward.
	/// </summary>
	public static void subDismissBack()
	{
		ObjectTools.panelDismissBack("rank5");
		ObjectTools.panelDismissBack("rank4");
		ObjectTools.panelDismissBack("rank3");
		ObjectTools.panelDismissBack("rank2");
		ObjectTools.panelDismissBack("rank1");
	}

	/// <summary>
	/// Uses the target_lt screen point as the rectangle origin; the 118 size is replaced at once by
	/// the absolute screen distance between the lt and rb markers.
	/// </summary>
	public static void initCollision()
	{
		Vector3 v1=guiCamera.WorldToScreenPoint(target_lt.transform.position);

		uiMain.rcTarget.x		=v1.x;
		uiMain.rcTarget.y		=v1.y;
		uiMain.rcTarget.width	=118;
		uiMain.rcTarget.height	=118;
		Debug.Log("rcTarget : "+uiMain.rcTarget);

		Vector3 vecDis	=guiCamera.WorldToScreenPoint(target_lt.transform.position)-guiCamera.WorldToScreenPoint(target_rb.transform.position);
		uiMain.rcTarget.width	=Mathf.Abs(vecDis.x);
		uiMain.rcTarget.height	=Mathf.Abs(vecDis.y);
		Debug.Log("rcTarget : "+uiMain.rcTarget);

	}
	public static GameObject getAxis()
	{
		return objTargetBox;
	}

	/// <summary>
	/// Writes only x and y of the passed rect and leaves its width and height as given; x is the
	/// midpoint, so lt at x 100 and rb at x 200 give 150.
	/// </summary>
	public static void	getTargetCenterRect(ref Rect rcTarget_)
	{
		Vector3 tlScn	=guiCamera.WorldToScreenPoint(target_lt.transform.position);
		Vector3 brScn	=guiCamera.WorldToScreenPoint(target_rb.transform.position);
		rcTarget_.x	= tlScn.x + Mathf.Abs(brScn.x-tlScn.x)/2.0f;
		rcTarget_.y	= tlScn.y + Mathf.Abs(tlScn.y-brScn.y)/2.0f;
	}

	/// <summary>
	/// Builds the rect from its lower edge because screen y grows upward: lt (100,300) and rb
	/// (200,200) give x 100, y 200, width 100, height 100. The result is also kept in
	/// uiMain.rcTarget.
	/// </summary>
	public static Rect getTargetRect()
	{
		Vector3 tlScn	=guiCamera.WorldToScreenPoint(target_lt.transform.position);
		Vector3 brScn	=guiCamera.WorldToScreenPoint(target_rb.transform.position);

		uiMain.rcTarget.x		=tlScn.x;
		uiMain.rcTarget.y		=tlScn.y-Mathf.Abs(tlScn.y-brScn.y);
		uiMain.rcTarget.width	=Mathf.Abs(tlScn.x-brScn.x);
		uiMain.rcTarget.height	=Mathf.Abs(tlScn.y-brScn.y);

		return uiMain.rcTarget;
	}

	public static void createIntroduce()
	{
	}
	public static void Introduce_panelBringInForward()
	{
		ObjectTools.panelBringInForward("UI_Dtrap_Introduce");
	}

	public static void Introduce_panelDismissBack()
	{
		ObjectTools.panelDismissBack("UI_Dtrap_Introduce");
	}
	
	public static void setData()
	{
		Debug.Log("UIDtrapMainMgmt::setData");
		updateTotalScore(uiMain.getTotalScore());
	}

	/// <summary>
	/// Child buttons are named by counting down from 9, so i 0 maps to ui_shooting_shot19 and i 1
	/// to ui_shooting_shot18. The first fireCnt of them are shown and the rest hidden, and missing
	/// button components are skipped.
	/// </summary>
	public static void  showFireCnt( int fireCnt )
	{
		uiMain.setFireCnt(fireCnt);

		if ( root != null ) {
			GameObject obj;
			UIButton btn;
			for(int i=0;i<uiMain.getMaxFireCnt();i++){
				obj =ObjectTools.findChild(root, "ui_shooting_shot1"+(9-i));
				btn = (UIButton)obj.GetComponent("UIButton");
				if ( btn == null ) continue;
				if ( i<fireCnt ) {
					btn.Hide(false);
				}
				else {
					btn.Hide(true);
				}
			}
		}
	}

	public static void	SetClayCount(int cnt_)
	{
		_clay_cnt.Text=string.Empty+cnt_;
	}

	public static void ResetPosition()
	{
		showAnimationEaseInOut(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO);
		showAnimationEaseInOut(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE);
	}

	public static void	setTotalScore(int total)
	{
		if(uiMain!=null){
			uiMain.setTotalScore(total);
		}
	}

	/// <summary>
	/// Does nothing until create has found root, or when no world_record child exists; only then is
	/// the total stored and shown.
	/// </summary>
	public static void	updateTotalScore(int total)
	{
		if ( root == null ) return;
		if ( objWorldRecord != null ) {
			uiMain.setTotalScore(total);
			GameObject objText = ObjectTools.findChild(objWorldRecord, "text_world_score");
			if ( objText != null ) {
				SpriteText worldRecord = (SpriteText) objText.GetComponent("SpriteText");
				worldRecord.Text = string.Empty + uiMain.getTotalScore();
			}
		}
	}

	/// <summary>
	/// Puts the target box back at a fixed local position, then rebuilds the derived HUD corners.
	/// </summary>
	public static void  ResetHudPosition()
	{
		objTargetBox.transform.localPosition=new Vector3(0,4.1f,6f);
		RepositionHud();
	}

	public static Vector3 getTargetPosition()
	{
		if(objTargetBox!=null){
			return objTargetBox.transform.position;
		}
		return Vector3.zero;
	}

	public static Vector3 getTargetLocalPosition()
	{
		if(objTargetBox!=null){
			return objTargetBox.transform.localPosition;
		}
		return Vector3.zero;
	}

	public static Vector3 getTargetToScreenPoint()
	{
		return guiCamera.WorldToScreenPoint(objTargetBox.transform.position);
	}

	/// <summary>
	/// Clamps x between the area_lt and area_rb screen x, and y between area_rb below and area_lt
	/// above, since screen y grows upward. z is set to 1 so the point is unprojected at distance 1
	/// from the GUI camera.
	/// </summary>
	public static void	setTargetToScreenPoint(Vector3 scn_pos)
	{
		Vector3 v2=guiCamera.WorldToScreenPoint(area_lt.transform.position);
		Vector3 v3=guiCamera.WorldToScreenPoint(area_rb.transform.position);
		
		if(scn_pos.x < v2.x){
			scn_pos.x=v2.x;
		}
		else if(scn_pos.x > v3.x){
			scn_pos.x=v3.x;
		}
		
		if(scn_pos.y > v2.y){
			scn_pos.y=v2.y;
		}
		else if(scn_pos.y < v3.y){
			scn_pos.y=v3.y;
		}
		scn_pos.z=1;
		
		Vector3 vWorld	=guiCamera.ScreenToWorldPoint(scn_pos);
		
		objTargetBox.transform.position=vWorld;
	}
	/// <summary>
	/// Unlike the Vector3 overload, no clamping is applied, and the result is written as a viewport
	/// point into localPosition.
	/// </summary>
	public static void	setTargetToScreenPoint(Vector2 scn_pos)
	{
		Vector3 pos;
		pos.x=scn_pos.x;
		pos.y=scn_pos.y;
		pos.z=1;
		Vector3 vWorld	=guiCamera.ScreenToWorldPoint(pos);
		objTargetBox.transform.localPosition= guiCamera.WorldToViewportPoint(vWorld);
	}

	public static void	setTargetToWorldPosition(Vector3 worldPosition)
	{
		objTargetBox.transform.localPosition= guiCamera.WorldToViewportPoint(worldPosition);
	}

	public static void	setTargetToLocalPosition(Vector3 localPosition)
	{
		objTargetBox.transform.localPosition = localPosition;
	}

	/// <summary>
	/// Both the blink and the region test use frmTarget and target positions left by earlier calls.
	/// </summary>
	public static void Update()
	{

		showTarget();
		calcCam();
		
		frmTarget=(frmTarget+1) % 20;
	}

	/// <summary>
	/// When on target the steady icon shows. Otherwise the other icon is visible for frames 0 to 9
	/// of each 20-frame cycle, and hidden with its scale reset for frames 10 to 19.
	/// </summary>
	public static void  showTarget()
	{
		if(uiMain.getIsOnTarget()){
			btnTarget3.Hide(false);
			btnTarget1.Hide(true);
		}
		else{
			btnTarget3.Hide(true);
			if(frmTarget<10){
				btnTarget1.Hide(false);
			}
			else{
				btnTarget1.Hide(true);
				btnTarget1.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Tests only the horizontal position against the middle half of the screen. With a 1920-pixel
	/// width, w is 480, so a target center x below 480 is left, above 1440 is right, and anything
	/// else is center; the vertical extent of rcScene is never compared.
	/// </summary>
	public static void  calcCam()
	{
		int w	=Screen.width  / 4;
		int h	=Screen.height / 4;
		
		Rect rcScene;
		rcScene	= new Rect (Screen.width /2-w , Screen.height/2+h , w*2 , h*2);
		
		Rect rcTarget = new Rect(0,0,0,0);
		getTargetCenterRect(ref rcTarget);
		
		if(rcTarget.x < rcScene.x){
			camRegion=DT_CAMERA_MOVE_AREA.AREA_LEFT_CENTER;
		}
		else if(rcTarget.x > rcScene.x+rcScene.width){
			camRegion=DT_CAMERA_MOVE_AREA.AREA_RIGHT_CENTER;
		}
		else{
			camRegion=DT_CAMERA_MOVE_AREA.AREA_CENTER_CENTER;
		}
	}

	public static	DT_CAMERA_MOVE_AREA  getTargetRegion()
	{
		return camRegion;
	}

	public static void  showCombo(Vector3 local_pos_)
	{
		if ( root == null ) return;
		string text	= string.Empty+uiMain.getCombo();
		Display_Util.Show_FontUI("font_combo","combo_num",text);
	}

	/// <summary>
	/// The total is updated before the check, so zero or negative scores still change it; only
	/// positive scores are shown, as "+" followed by the value.
	/// </summary>
	public static void  showScore(int score,Vector3 local_pos)
	{
		uiMain.setTotalScore(uiMain.getTotalScore()+score);
		if(score<=0){
			return;
		}

		string text="+"+score;
		Display_Util.Show_FontUI("font_score","score_num",text);
	}

	/// <summary>
	/// Stores the combo first so that showCombo reads the new count; a count of zero or less shows
	/// the score alone.
	/// </summary>
	public static void  showScoreCombo(int score_,int cnt_combo)
	{
		Vector3 score_pos = new Vector3(0,0,1);
		Vector3	combo_pos = new Vector3(0,1.15f,0);

		uiMain.setCombo(cnt_combo);

		if(cnt_combo<=0){
			showScore(score_,score_pos);
			return;
		}

		score_pos=new Vector3(0,-1.05f,1);
		showScore(score_,score_pos);
		showCombo(combo_pos);
	}

	/// <summary>
	/// Places the scoreboard 1.5 units right of the target box, or the combo board 2 units below
	/// it, in world space before the coroutine for that type starts.
	/// </summary>
	public static void showAnimationEaseInOut(DT_ITWEEN_CALLBACK_TYPE type)
	{
		if(type==DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_SCORE){
			scoreboard.transform.position = new Vector3(
				objTargetBox.transform.position.x+1.5f, objTargetBox.transform.position.y, objTargetBox.transform.position.z);
			_dtrapMain.runCommonCoroutine(type);
		}
		else if(type==DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_SHOW_COMBO){
			comboboard.transform.position = new Vector3(
				objTargetBox.transform.position.x, objTargetBox.transform.position.y-2, objTargetBox.transform.position.z);
			_dtrapMain.runCommonCoroutine(type);
		}
		else if(type==DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE){

		}
		else if(type==DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO){

		}
	}

	/// <summary>
	/// Scales both markers by 1 plus basic percent: basic 50 gives 1.5, so target_lt goes to (-1.5,
	/// 1.5, 1) and target_rb to (1.5, -1.5, 1). The HUD and then the hit rectangle are rebuilt from
	/// the new marker positions, in that order.
	/// </summary>
	public static void HudResizeToBal(float basic)
	{
		Vector2 DEFAULT_TARGET_SIZE		=new Vector2(0.0f, 0.0f);
		Vector2	DEFAULT_TARGET_OFFSET	=new Vector2(1.0f, 1.0f);

		Vector2	v2=new Vector2(1.0f+(basic/100.0f), 1.0f+(basic/100.0f));

		target_lt.transform.localPosition = new Vector3(
			-1 * v2.x,
			DEFAULT_TARGET_SIZE.y + v2.y,
			DEFAULT_TARGET_OFFSET.x );
		
		target_rb.transform.localPosition = new Vector3(
			1 * v2.x,
			DEFAULT_TARGET_SIZE.y - v2.y, 
			DEFAULT_TARGET_OFFSET.y );
		RepositionHud();

		initCollision();
	}

	/// <summary>
	/// Derives the two remaining corners from LT and RB: LB takes LT x with RB y, RT takes RB x
	/// with LT y, and both take LT z.
	/// </summary>
	private static void RepositionHud()
	{
		Vector3 vecLT = Vector3.zero;
		Vector3 vecRB = Vector3.zero;

		vecLT.x=_hud[(int)HUD.LT].transform.localPosition.x;
		vecLT.y=_hud[(int)HUD.LT].transform.localPosition.y;
		vecLT.z=_hud[(int)HUD.LT].transform.localPosition.z;

		vecRB.x=_hud[(int)HUD.RB].transform.localPosition.x;
		vecRB.y=_hud[(int)HUD.RB].transform.localPosition.y;
		vecRB.z=_hud[(int)HUD.RB].transform.localPosition.z;

		_hud[(int)HUD.LB].transform.localPosition = new Vector3(vecLT.x,vecRB.y,vecLT.z);
		_hud[(int)HUD.RT].transform.localPosition = new Vector3(vecRB.x,vecLT.y,vecLT.z);
	}
    /// <summary>
    /// Moves the first object tagged target_x10 by a random offset of up to 70 percent of basic on
    /// each axis. A horizontal offset pointing away from zero on the side where the object already
    /// sits is mirrored, so with basic 10, x at 5 and an offset of 3, the new x is 5 - 3 = 2. Both
    /// axes are then clamped to fixed ranges before the HUD corners are rebuilt.
    /// </summary>
    public static void Reaction(float basic)
    {
        basic *= 0.7f;
        float x = Random.Range(-basic, basic);
        float y = Random.Range(-basic, basic);

        GameObject[] elem = GameObject.FindGameObjectsWithTag("target_x10");
        Vector3 vec = elem[0].transform.localPosition;
        float sign = Mathf.Sign(x);
        if ((vec.x < 0 && sign < 0) || (vec.x > 0 && sign > 0)) x = -x;

        x = Mathf.Clamp(vec.x + x, -13.8833656f, 13.8109665f);
        y = Mathf.Clamp(vec.y + y, 0.6f, 8.7f);
        elem[0].transform.localPosition = new Vector3(x, y, vec.z);
        RepositionHud();
    }
}
#endregion
