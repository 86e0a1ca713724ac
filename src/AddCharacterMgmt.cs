/*
 * Drives a three-step character creation menu: Init finds the FirstView, SecondView and ThirdView
 * panels, NextView and PrevView move between them, and Chr_SaveData writes the finished character
 * and loads the main menu. Entering the second view builds a 3D body for the chosen gender from
 * Resources, then attaches hair and face prefabs under the head bone and sets shirt, pants and
 * shoe materials. Choices are written both to _playerAttrs and to the shared Avatar singleton, and
 * the save reads several of them back from Avatar. While the menu is in one of its three views,
 * Update runs UpdateFrame each frame, which uses PlayAnimation, IsPlaying and the _isWait and
 * _start_ani flags to switch the body between the selected action clip and idle.
 */
using UnityEngine;
using System.Collections;

public class AddCharacterMgmt : MonoBehaviour {

	/// <summary>
	/// Read by GetGameTypeToFirstIndex; InitMaleObjects resets it to EN_RUN each time a body is
	/// built.
	/// </summary>
	private EN_GAMETYPE _gameType = EN_GAMETYPE.EN_RUN;
	
	private ac_FirstView	_firstView;
	private ac_SecondView	_secondView;
	private ac_ThirdView	_thirdView;
	
	private AC_MenuState	_menu_state;
	
	private CharacterAsset	_objectDatabase;
	public	BaseChar		_playerAttrs;
		
	private GameObject		_body				= null;
	private GameObject		_head_root			= null;
	private GameObject 		_selected_head 		= null;
	private GameObject 		_selected_face 		= null;
	private bool 			_isCreate			= false;
	private bool			_isWait				= false;
	
	private AC_AnimationState _ani_state;
	
	private bool			_start_ani = false;
	
	
	/// <summary>
	/// GetAnimationName indexes this array with (int)AC_AnimationState, so the enum values must
	/// match these positions. Index 0 is the idle clip. InitMaleObjects adds every entry to the
	/// body as a clip.
	/// </summary>
	private string[]		_ani_name = {
								"chr_stay_01",
								"chr_menu_01",
								"chr_menu_head",
								"chr_stay_02",		// 이건 리스트기준으로 받아오지 않음
		
								"chr_ath_cer_03",		// 표창
							};
	
	#region Start/Update
	// Use this for initialization
	void Awake () {
		// Calls each singleton's instance() in Awake, ahead of any Start; BaseTrophy is used again
		// at save time.
		TelrevioManager.instance();
		BaseTrophy.instance();
		BaseQuest.instance();
		
		
	}
	
	void Start () {
		// play sound
		if (BaseGame.sound == null)
			BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
		BaseGame.sound.Play_Music(CM_SOUND.BG_CHARACTER_MENU, true);
		
		// Init must run before the panelBringInForward call below, because Init is what assigns
		// _firstView.
		Init();
		
		// member instance
		_playerAttrs 		 = new BaseChar();
		_playerAttrs.BasicWear();
		
		_objectDatabase = new CharacterAsset();
		
		// first_view 
		_firstView.panelBringInForward();
		
		// Avatar data initialize
		Avatar.instance().Clear();
		
		UpdateWear();
	}
	
	private void UpdateWear() {
	}
	
	private void Init() {
		Util.Set_MenuState(CM_MENU.CREATE);
		
		_menu_state  		= AC_MenuState.FIRST_VIEW;
		
		// Each panel is found by its scene object name, so the scene must contain objects with
		// exactly these names.
		_firstView 	= GameObject.Find("FirstView").GetComponent<ac_FirstView>();
		_secondView 	= GameObject.Find("SecondView").GetComponent<ac_SecondView>();
		_thirdView 	= GameObject.Find("ThirdView").GetComponent<ac_ThirdView>();
	}	
	
	private void BodyPanelTransitionDelegate(UIPanelBase panel, EZTransition transition) {
		if (transition.name == "Bring In Forward") {
			// The "Bring In Forward" transition puts the panel at x 301.0005; any other transition
			// name puts it at 284.5.
			panel.transform.localPosition = new Vector3(301.0005f, 0, 6);
		} else {			
			panel.transform.localPosition = new Vector3(284.5f, 0, 6);
		}
	}
	
	/// <summary>
	/// Tweens the BodyPanel's position and scale over 0.5 seconds to frame the body for the chosen
	/// second-view tab. It does nothing if there is no BodyPanel object.
	/// </summary>
	public void SetBodyTransform(AC_SecondState secondState) {
		GameObject body = GameObject.Find("BodyPanel");
		if (body == null)
			return;
		UIPanel BodyPanel = body.GetComponent<UIPanel>();
		
		switch (secondState) {
			case AC_SecondState.FACE_VIEW:
				// The move is skipped while the panel is still transitioning, but the scale tween
				// still runs.
				if (!BodyPanel.IsTransitioning) {
					iTween.MoveTo(body, new Vector3(-10.5f, -30.0f, 14), 0.5f);
				}
				iTween.ScaleTo(body, new Vector3(19, 19, 19), 0.5f);
				break;
			case AC_SecondState.HAIR_VIEW:
				iTween.MoveTo(body, new Vector3(-10.5f, -27.5f, 14), 0.5f);
				iTween.ScaleTo(body, new Vector3(17f, 17f, 17), 0.5f);
				break;
			case AC_SecondState.COUNTRY_VIEW:
				iTween.MoveTo(body, new Vector3(-10.5f, -22, 14), 0.5f);
				iTween.ScaleTo(body, new Vector3(15f, 15f, 15), 0.5f);
				break;
			case AC_SecondState.STAT_VIEW:	// iTween이 의미가 없게 만들어오셨군요.
				iTween.MoveTo(body, new Vector3(-10.5f, -22, 14), 0.5f);
				// A duration of 0.0 makes the scale jump to 15 at once, while the move still eases
				// over 0.5 seconds.
				iTween.ScaleTo(body, new Vector3(15f, 15f, 15), 0.0f);
				break;					
		}
	}
	
	// button event
	public void NextView(){
		// From the first view this builds the body and shows the second view, and from the second
		// view it moves to the third. From the third view it does nothing. Each step queues two
		// slide sounds, at 0.05 and 0.5 seconds.
		if (_menu_state == AC_MenuState.FIRST_VIEW) {
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.5f);
			if (Avatar.instance()._isMan) {
				// InitMaleObjects builds the body for whichever gender value it is given, here the
				// one taken from Avatar._isMan.
				InitMaleObjects(BaseChar.EN_GENDER.DEF_MALE);
			} else {
				InitMaleObjects(BaseChar.EN_GENDER.DEF_FEMALE);
			}
			// Snaps the panel to its starting spot. SetBodyTransform later tweens it from here.
			GameObject body = GameObject.Find("BodyPanel");
			if (body != null)
				body.transform.localPosition = new Vector3(-40, -30.0f, 14);

			_menu_state = AC_MenuState.SECOND_VIEW;
			_firstView.panelpanelDismissBack();
			_secondView.panelBringInForward();
			_secondView.ResetChoice();
			
			PlayerShow(true);
		} else if (_menu_state == AC_MenuState.SECOND_VIEW) {
			_menu_state = AC_MenuState.THIRD_VIEW;
			_secondView.panelpanelDismissBack();
			_thirdView.panelBringInForward();
			PlayerShow(false);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.5f);
		}
		
		return;
	}
	
	public void PrevView() {
		// The first view has no previous view, so a back press there changes nothing.
		if (_menu_state == AC_MenuState.FIRST_VIEW) {
			
		} else if (_menu_state == AC_MenuState.SECOND_VIEW) {
			_menu_state = AC_MenuState.FIRST_VIEW;
			_firstView.panelBringInForward();
			_secondView.panelpanelDismissBack();
			PlayerShow(false);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.5f);
		} else if (_menu_state == AC_MenuState.THIRD_VIEW) {
			_menu_state = AC_MenuState.SECOND_VIEW;
			_secondView.panelBringInForward();
			_thirdView.panelpanelDismissBack();
			PlayerShow(true);
			// Restores the face framing, because the body panel was last positioned for whatever
			// tab the second view showed.
			SetBodyTransform(AC_SecondState.FACE_VIEW);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.05f);
			DelaySoundPlayer.Add(CM_SOUND.SFX_SLOT_MOVE, 0.5f);
		}
	}
	
	public void Chr_SaveData(){
		// insert character data
		
		int slot_index = (int)BaseGame.slotIndex;
		
		// Only slots 0, 1 and 2 are accepted. For example, slotIndex 3 logs an error and returns
		// before anything is written.
		if(slot_index < 0 || slot_index >= 3)
		{
			Debug.LogError("slotindex: " + slot_index);
			return;
		}
		
		// The next statements reset the bust index list and give it ethnicity/3. Ethnicity was set
		// from the face index in change_face, so face 7 gives bust 2. The main stat index is
		// Avatar._stat + 1.
		_playerAttrs.BasicWear();
				
		// initialize
		_playerAttrs._bustIndex.Clear();
		
		// avatar class setting~!!
		_playerAttrs._bustIndex.Add((short)((int)_playerAttrs._ethnicity/3));
		
		// 국적 : 한국이 0이 되도록 한다.
		_playerAttrs._nationality = (byte)Util.Get_NationIndex(Avatar.instance()._country_name);
		
		// 주 스텟 : 초기에는 250 으로 세팅한다.
		_playerAttrs._mainstet = (byte)((byte)Avatar.instance()._stat + 1);
		// Row _mainstet of _playerStats is seeded: column 0 with this starting value, column 2
		// with what Util.Check_MaxStetLv returns for it, and column 3 with 500.
		int init_mainstet_val = 250;
		_playerAttrs._playerStats[_playerAttrs._mainstet, 0] = (int)init_mainstet_val;
		_playerAttrs._playerStats[_playerAttrs._mainstet, 2] = Util.Check_MaxStetLv(_playerAttrs._mainstet, init_mainstet_val);
		_playerAttrs._playerStats[_playerAttrs._mainstet, 3] = 500;
		
		// 이 캐릭터 이름 : 이계정에 최초로 추가되는 케릭터는 처음에 이 이름으로 한다.
		_playerAttrs._playerName = (string)Avatar.instance()._name;
		
		// 캐릭터 국적(해외 진출 가능 여부) : 국적을 수정 한다.
		_playerAttrs._nationality = (byte)Util.Get_NationIndex(Avatar.instance()._country_name);
		
		// 캐릭터 얼굴 : 이것은 bust 인덱스에 저장하도록 한다.
		// 캐릭터 마스크 : 이것은 mask 인덱스에 저장하도록 한다.
		// 캐릭터 머리카락 : 기본 캐릭터 1 vs 3; 처음에는 1:아직 1가지 뿐이겟군요.. 추후다른 건들은 얻어 올수 있도록 한다.
		_playerAttrs._faceIndex = (short)Avatar.instance()._faceindex;
		// _face_name must hold a number within short range. Otherwise short.Parse throws and the
		// save stops before any data is stored.
		_playerAttrs._maskIndex.Add(short.Parse(Avatar.instance()._face_name));
		_playerAttrs._character_id = 0;
		
		_playerAttrs._hairIndex = Avatar.instance()._hair_index;
		// The hair colour is recomputed with the two-argument GetHairColor from the gender and the
		// stored hair index.
		_playerAttrs._hair_color = Avatar.instance().GetHairColor(_playerAttrs._gender, (int)_playerAttrs._hairIndex);
		
		_playerAttrs._shoesIndex = 0;
		
		TimeStampConvert con = new TimeStampConvert();
		// The current time is converted by TimeStampConvert and saved as a string for the
		// registration date.
		long playDatetime 	= con.ConvertJavaTimeStamp(System.DateTime.Now); 
		
		string strReg_dt	= playDatetime.ToString();

		int hairItemKeyID	= 0;
		int faceItemKeyID 	= 0;
		int makeUpItemKeyID = 0;
		// Fills the face and hair item keys from the face and hair indices set above.
		GetItemInfo(ref hairItemKeyID, ref faceItemKeyID, ref makeUpItemKeyID);
		
		#region " INFO_MEMBER_ITEM : 계정"
		// The item keys for this slot are pushed first, and then the player record is created with
		// the timestamp string.
		ShopItemMgmt.Instance.PushMemberItem_AddCharacter((int)slot_index, hairItemKeyID, faceItemKeyID, makeUpItemKeyID, _playerAttrs);
		#endregion
		
		Util.Create_PlayerData(strReg_dt, slot_index, _playerAttrs);
		
		// Starts this slot's stamina timer from the moment of creation.
		GameSaveLoad.instance.Get_Data().last_stamina_upd_dt[slot_index]	= System.DateTime.Now;
		
		
		BaseTrophy.instance().CheckingAchievement_Characters();
		
		
		// The main menu scene loads only after every save step above has run.
		Util.Set_LoadLevel("menu_main");
	}
	
	/// <summary>
	/// Picks the item keys by gender from nine-entry tables. _faceIndex and _hairIndex must both be
	/// 0 to 8, or the array lookup throws.
	/// </summary>
	private void GetItemInfo(ref int hairItemKeyID, ref int faceItemKeyID, ref int makeUpItemKeyID)
	{
		int[] male_face_item_key = {
			1243, 1259, 1251, 1245, 1249, 1255, 1247, 1253, 1257		// 남성 얼굴 아이템 0 ~ 8 (ink : skin1 ~ skin9)
		};
		
		int[] female_face_item_key = {
			1244, 1260, 1252, 1246, 1250, 1256, 1248, 1254, 1258		// 여성 얼굴 아이템 0 ~ 8 (ink : skin1 ~ skin9)
		};
		
		int[] male_make_up_key = {
			1181, 1182, 1183, 1187, 1188, 1189, 1193, 1194, 1195		// 남성 헤어 아이템 0 ~ 8 (ink : skin1 ~ skin9)		3단계
		};
		
		int[] female_make_up_key = {
			1184, 1185, 1186, 1190, 1191, 1192, 1196, 1197, 1198		// 여성 헤어 아이템 0 ~ 8 (ink : skin1 ~ skin9)		3단계
		};
		
		
		// Uses the same Avatar._isMan flag that NextView used to build the body.
		if (Avatar.instance()._isMan) {
			faceItemKeyID 	= male_face_item_key[(int)_playerAttrs._faceIndex];
			hairItemKeyID 	= male_make_up_key[(int)_playerAttrs._hairIndex];
		}
		else {
			faceItemKeyID 	= female_face_item_key[(int)_playerAttrs._faceIndex];
			hairItemKeyID 	= female_make_up_key[(int)_playerAttrs._hairIndex];
		}
		
		// 메이크업 아이템은 우선 없는 상태.
		makeUpItemKeyID = 0;
	}	
	#endregion
	
	#region Character control
	/**
	 * 몸을 초기화 하여 불러온다.
	 */
	private void InitMaleObjects(BaseChar.EN_GENDER gender_) {
		_gameType = EN_GAMETYPE.EN_RUN;
		_playerAttrs._gender = gender_;
		// On a later visit to the second view, the earlier body is destroyed and the asset
		// database is re-initialised before the new gender's resources load.
		if(_isCreate) {
			_objectDatabase.init();
			GameObject.Destroy(_body);
			_body = null;
		}
		_objectDatabase.loadResource("_"+_playerAttrs.gender);
		// Loads the prefab from "prefabs/<gender>/<gender>_body" in Resources and places it at the
		// origin.
		_body = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/" + _playerAttrs.gender+"/"+_playerAttrs.gender+"_body", typeof(GameObject)), new Vector3(0,0,0), Quaternion.identity);
		
		// The head root has to be found first, because change_hair and change_face attach their
		// prefabs under it.
		findHeadRoot();
		change_hair((int)_playerAttrs._hairIndex);
		change_face(_playerAttrs._faceIndex);
		basic_bust();
		basic_pants();
		change_shoes();

		// Parents the body to BodyPanel, so SetBodyTransform's tweens move and scale it. The scene
		// needs a BodyPanel object here.
		GameObject parent = GameObject.Find("BodyPanel");
		_body.transform.parent = parent.transform;
			
		_body.transform.rotation = new Quaternion(0, 180, 0, 0);
		_body.transform.localScale = new Vector3(1, 1, 1);
		_body.transform.localPosition = new Vector3(0, 0, 0);

		#region animations
		for (int i = 0; i < _ani_name.Length; i++)
		{
			// With ClampForever, a clip holds its last frame and its time keeps growing past its
			// length. IsPlaying relies on that to see that the clip has ended.
			ObjectTools.AddAnymationClip(_body, "animation/motion/" + _ani_name[i], WrapMode.ClampForever);
		}
		#endregion

		// The wait flag is cleared before the first clip starts. _isCreate tells the next build
		// that a body exists to be destroyed.
		_isWait = false;
		PlayAnimation(AC_AnimationState.FIRST_SCENE);
		_isCreate = true;
	}
	
	/// <summary>
	/// Gets the name of the animation.
	/// </summary>
	/// <returns>The animation name.</returns>
	/// <param name="state_">State_.</param>
	private string GetAnimationName(AC_AnimationState state_) {
		// The state's integer value must be a valid index into _ani_name.
		return _ani_name[(int)state_];
	}	

	/// <summary>
	/// Gets the name of the animation.
	/// </summary>
	/// <returns>The animation name.</returns>
	/// <param name="idx">Index.</param>
	private string GetAnimationIdx(int idx) {
		// Indices past the end are clamped to the last name. For example, index 7 returns
		// "chr_ath_cer_03".
		if (_ani_name.Length <= idx)
			return _ani_name[_ani_name.Length - 1];
		return _ani_name[idx];
	}	
	
	/// <summary>
	/// AC_AnimationState에 따른 모션 실행.
	/// </summary>
	private void UpdateFrame() {
		// For the idle state, idle is restarted only once it has stopped. For any other state,
		// while _isWait is set idle may take over once the action clip ends. After the wait, the
		// state's clip is replayed only when clips 1 to 3 are all stopped.
		string ani_name = GetAnimationName(_ani_state);
		if (_body == null)
			return;
				
		if (ani_name.Equals(_ani_name[0])) {
			if (IsPlaying(ani_name))
				return;
			PlayIdleAnimation();
		} else {
			// 액션이 끝나면 idle 상태로 진행.
			if (_isWait) {
				PlayIdleAnimation();
				return;
			}
			
			for (int i = 1; i < 4; i++) {	// 4는 _ani_name의 기본야ㅁ 
				if (IsPlaying(GetAnimationIdx(i))) {
					return;
				}
			}
			PlayAnimation(_ani_state);
		}
	}
		
	/// <summary>
	/// Judges playback from AnimationState.time instead of Animation.IsPlaying. Just after a
	/// crossfade (_start_ani set), a time of zero or less counts as not playing and leaves the flag
	/// set. The first positive time clears the flag. The flag is shared by all clip names.
	/// Otherwise the clip counts as playing only while 0 &lt; time &lt; length. For example, with
	/// length 2, time 2.5 returns false.
	/// </summary>
	public bool IsPlaying(string ani_name) {
		AnimationState animState = _body.animation[ani_name];
		if (_start_ani) {
			if (0 >= animState.time)
				return false;
			_start_ani = false;
			return true;
		}
		if (0 == animState.time) {
			return false;
		}
		if (animState.time < animState.length) {
			return true;
		}
		return false;
	}
	
	void Update() {
		if (_menu_state == AC_MenuState.FIRST_VIEW
			|| _menu_state == AC_MenuState.SECOND_VIEW
			|| _menu_state == AC_MenuState.THIRD_VIEW) {
			UpdateFrame();
		}
	}
	
	private bool isWearId(long wear_id) {
		// Returns true only for ids in the inclusive ranges 504–524, 442–459 and 368–385. For
		// example, 450 gives true and 460 gives false.
		if ((wear_id >= 504 && wear_id <= 524)
			|| (wear_id >= 442 && wear_id <= 459)
			|| (wear_id >= 368 && wear_id <= 385)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only stores the state. UpdateFrame plays it on a later frame, once clips 1 to 3 have stopped
	/// and no wait is pending.
	/// </summary>
	public void SetAnimation(AC_AnimationState state_) {
		_ani_state = state_;
	}
	
	private void PlayIdleAnimation() {
		if(_body == null) {
			return;
		}
		string ani_name = GetAnimationName(_ani_state);
		// Idle never cuts off the current state's clip or restarts an idle that is already
		// running.
		if (IsPlaying(ani_name)) {
			return;
		}
		if (IsPlaying(_ani_name[0]))
			return;
		
		// Set before the crossfade so that IsPlaying does not treat the clip's initial zero time
		// as finished.
		_start_ani = true;
		_body.animation.CrossFade(_ani_name[0]);		
	}
	/**
	 * 몸에 대한 Animation 처리.
	 * _ani: 몸에 대한 animation 모음.
	 */
	public void PlayAnimation(AC_AnimationState state_) {
		if(_body == null) {
			return;
		}
		// The state is stored only when a body exists, because the method returns before this line
		// otherwise.
		_ani_state = state_;
		string ani_name = GetAnimationName(state_);
		if (IsPlaying(ani_name)) {
			return;
		}
		_isWait = true;
		_start_ani = true;
		
		_body.animation.CrossFade(ani_name);
		AnimationState animState = _body.animation[ani_name];
		// The clip's time right after CrossFade is the lower bound for the random wait that clears
		// _isWait.
		RetryAnimation(animState.time);
		
	}
	
	public void RetryAnimation(float sec) {

		float min_ = sec;
		float max_ = sec + 0.3f;
		// Random.Range with floats can return either end. For example, sec 0 gives a wait from 0
		// to 0.3 seconds.
		float time_ = Random.Range (min_, max_);
		
		
		UnityEngine.Debug.Log("time_=" + time_);
		this.StartCoroutine(RetryPlay(time_));
	}
	
	IEnumerator RetryPlay(float time_) {
		yield return new WaitForSeconds(time_);
		// Once cleared, UpdateFrame may replay the current state's clip when clips 1 to 3 have
		// stopped.
		_isWait = false;
	}
	
	private void PlayerShow(bool isShow) {
	}
	#endregion
	
	#region character rebuild
	/*
	 * 몸 속성 변경 관리 
	 * 머리, 
	 */
	private void findHeadRoot(){
		string bigheadpath = "Bip_om Head";
		UnityEngine.Debug.Log("findHeadRoot = " + bigheadpath);
		// Hair and face prefabs are attached under this bone, so it must be found on each newly
		// built body.
		_head_root = ObjectTools.findChild(_body, bigheadpath);
	}
	
	public void change_hair(string name_) {
	}
		
	/**
	 * 본인 캐릭터에 한해 이름을 불러와 변경 처리 한다.
	 */
	public void change_hair(int index) {
		if(_selected_head != null) {
			// Destroys the old hair at once, so that only one hair object is under the head root.
			GameObject.DestroyImmediate(_selected_head);
		}
		Avatar.instance().SetHair(index);
		
		// The index packs style and colour together: index/3 picks the hair list entry and index%3
		// picks the colour. For example, index 5 gives list entry 1 and colour 2.
		string obj_name = "prefabs/" + _playerAttrs.gender+"/"
			+ "hair/" + _objectDatabase.getObjectName("hairobjs", Avatar.instance().GetHairListIdxToIdx(index/3));
		_selected_head = ObjectTools.addChildObject(_head_root, obj_name);
		_selected_head.transform.localScale = new Vector3(1, 1, 1);
		Avatar.instance()._hair_name = Avatar.instance().GetHairPrefabListIdxToIdx(index/3);
		Avatar.instance()._hair_color = Avatar.instance().GetHairColor(_playerAttrs._gender, Avatar.instance()._hair_name, index % 3);
		_selected_head.renderer.material.color = Avatar.instance()._hair_color;
	}
	
	public void change_face(int faceIndex) {
		if(_selected_face != null) {
			GameObject.DestroyImmediate(_selected_face);
		} 
		
		string obj_name = "prefabs/" + _playerAttrs.gender+"/"
			+ "face/" + _objectDatabase.getObjectName("faceobjs", faceIndex);
		Avatar.instance()._faceindex = faceIndex;
		// The face index also becomes the ethnicity. Chr_SaveData later derives the bust index
		// from it.
		_playerAttrs._ethnicity = (BaseChar.EN_ETHNICITY)faceIndex;
		
		_selected_face = ObjectTools.addChildObject(_head_root, obj_name);
		_selected_face.transform.localScale = new Vector3(1, 1, 1);
		_selected_face.renderer.material = _objectDatabase.getMaskMaterial(_playerAttrs);
		
		// The bust and pants materials are fetched using _playerAttrs, so they are refreshed after
		// the ethnicity changes.
		basic_bust();
		basic_pants();
		
	}

	public void basic_pants() {
		GameObject femalepants = ObjectTools.findChild(_body, "om_leg");
		// The pants material is always taken for EN_RUN, not for the current game type.
		femalepants.renderer.material = _objectDatabase.GetWearPantsMaterial(EN_GAMETYPE.EN_RUN, _playerAttrs);
	}
		
	public void basic_bust() {
		
		GameObject femalebust = ObjectTools.findChild(_body, "om_bust");
		femalebust.renderer.material = _objectDatabase.GetWearShirtMaterial(EN_GAMETYPE.EN_RUN, _playerAttrs);
		}
		
	/** 리더에 대한 복장을 변경한다. */
	public void change_shoes() {
		GameObject newshoes = ObjectTools.findChild(_body, "om_shose");
			
		// The shoes use BaseGame.gameType, unlike the bust and pants, which use EN_RUN.
		newshoes.renderer.material = _objectDatabase.GetWearShoesMaterial((EN_GAMETYPE)BaseGame.gameType, _playerAttrs);
		SkinnedMeshRenderer smr = newshoes.GetComponent<SkinnedMeshRenderer>();
		// Makes the skinned mesh keep updating even when it is off screen.
		smr.updateWhenOffscreen = true;
	}
	
	private int GetGameTypeToFirstIndex(string type_) {
		// Gives the same index for "shirt" and "pants": swim 0, run and pole jump 1, shoot 2,
		// kayak 3, archery 4. Any other type string or game type returns 0.
		switch (_gameType) {
			case EN_GAMETYPE.EN_SWIM:
				if (type_.Equals("shirt"))
					return 0;
				if (type_.Equals("pants"))
					return 0;
				break;
			case EN_GAMETYPE.EN_RUN:
			case EN_GAMETYPE.EN_POLEJUMP:
				if (type_.Equals("shirt"))
					return 1;
				if (type_.Equals("pants"))
					return 1;
				break;
			case EN_GAMETYPE.EN_SHOOT:
				if (type_.Equals("shirt"))
					return 2;
				if (type_.Equals("pants"))
					return 2;
				break;
			case EN_GAMETYPE.EN_KAYAK:
				if (type_.Equals("shirt"))
					return 3;
				if (type_.Equals("pants"))
					return 3;
				break;
			case EN_GAMETYPE.EN_ARCHERY:
				if (type_.Equals("shirt"))
					return 4;
				if (type_.Equals("pants"))
					return 4;
				break;
		default:
			break;
		}
		return 0;
	}	
	#endregion
}
