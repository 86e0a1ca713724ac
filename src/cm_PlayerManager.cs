/*
 * Sets up the player characters and their equipment for three sport modes, chosen by
 * BaseGame.gameIndex (DTRAP, ARC and KAYAK), and drives their animation. AttachedObject must run
 * first: it finds the mode's equipment template in the scene and clears the per-player clip table.
 * loadPlayers then builds the shared BaseGame arrays and calls createPlayer for each line;
 * createPlayer spawns a body, clones or attaches the equipment, registers clips and applies
 * materials. The game passes its state to UpdateAnimation, which routes to mode-specific
 * UpdateAni_* methods. In the PROCESSING state, UpdateAni dispatches on _ani_type, which other
 * code changes through SetAniStateType or through delayed changes scheduled on DtrapMain or
 * ArcMain.
 */
using System;
using UnityEngine;

public class cm_PlayerManager {
    /// <summary>
    /// Mode main objects used by DelayAniStateChange to schedule a state change after a delay;
    /// KAYAK has no counterpart, so delayed changes do nothing there.
    /// </summary>
    public DtrapMain _dtrapMain;
    public ArcMain _arcMain;
    public KayakMain _kayakMain;
    /// <summary>
    /// One log component per player line, filled by loadPlayers from the cm_logSystem component
    /// added to each body; Init_LogSystem needs it filled.
    /// </summary>
    public cm_logSystem[] _logSystem;
    /// <summary>
    /// Passed unchanged by Init_LogSystem into Init_cmdLogLoadSave.
    /// </summary>
    public bool save_log;
    /// <summary>
    /// Equipment template found in the scene by AttachedObject; createPlayer clones it per player,
    /// and ARC writes each player's bow material onto this template before cloning.
    /// </summary>
    private GameObject _equip;
    /// <summary>
    /// Bullet template, set only in DTRAP mode by AttachedObject and cloned by InstantiateToBullet.
    /// </summary>
    private GameObject _bullet;
    private int _ani_idx;
    /// <summary>
    /// One-shot flag read by IsPlaying(AnimationState): set just before a new clip starts so the
    /// next check reports playing as soon as that state's time is positive, after which the flag
    /// clears itself.
    /// </summary>
    private bool _start_ani;
    /// <summary>
    /// Per-player data, used here to start the local player's aim and reload clips at a set point.
    /// </summary>
    public cm_PlayerData[] playersData;
    /// <summary>
    /// Current animation state that UpdateAni dispatches on; EMPTY and NOT_THING make UpdateAni do
    /// nothing until something sets another value.
    /// </summary>
    private AniStateType _ani_type;
    public int _log_count;
    /// <summary>
    /// Only AttachedObject resets this to ACTION_EMPTY in this class; while it holds any other
    /// value, IsPlaying(int, string) returns false.
    /// </summary>
    public ACTIONSTATUS _action_status = ACTIONSTATUS.ACTION_EMPTY;
    /// <summary>
    /// Remembered clips, one row per player line: column 0 is the body clip, column 1 the equipment
    /// clip. An empty string means nothing chosen yet, and GetNowAniname then picks one.
    /// AttachedObject sizes it for 5 lines, matching the player count set in loadPlayers.
    /// </summary>
    private string[,] _ani_name;

    public cm_PlayerManager() {
    }

    /// <summary>
    /// Plays a random matched pair from chr_ani and equip_ani on the local player, unless some
    /// player's body already reads as playing one of the chr_ani clips. The two arrays are indexed
    /// together, so they must be the same length. Every player is checked, but only the local
    /// player is animated.
    /// </summary>
    private void ChangeAnimation(string[] chr_ani, string[] equip_ani) {
        bool flag = false;
        // The inner break leaves only the clip loop; the outer loop keeps scanning, but the flag
        // stays true once set.
        for (int i = 0; i < BaseGame.humanObj.Length; i = i + 1) {
            for (int j = 0; j < chr_ani.Length; j = j + 1) {
                AnimationState animation_State = BaseGame.humanObj[i]._body.animation[chr_ani[j]];
                if (this.IsPlaying(animation_State)) {
                    flag = true;
                    break;
                }
            }
        }
        if (!flag) {
            // The integer Range excludes its maximum, so with two clips the index is 0 or 1.
            int i2 = UnityEngine.Random.Range(0, chr_ani.Length);
            // The float Range includes both ends, giving a cross-fade of 0.2 to 0.6 seconds.
            float num = UnityEngine.Random.Range(0.2f, 0.6f);
            // A fade longer than the clip is dropped to an instant switch: a 0.5 s fade on a 0.4 s
            // body clip becomes 0. The equipment clip length is checked only when the body clip
            // passes.
            if (num > BaseGame.humanObj[BaseGame.myLineNumber]._body.animation[chr_ani[i2]].length) {
                num = 0f;
            }
            else if (num > BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation[equip_ani[i2]].length) {
                num = 0f;
            }
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFade(chr_ani[i2], num);
            // The shotgun rotate clip is made the default clip with Once wrap. If it is already
            // the default clip, the method returns after the body cross-fade, so the equipment is
            // not cross-faded again on that call.
            if (equip_ani[i2] == "obj_sho_shotgun_rotate") {
                if (BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.clip != null && BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.clip.name == "obj_sho_shotgun_rotate") {
                    return;
                }
                BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.clip = BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.GetClip("obj_sho_shotgun_rotate");
                BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.wrapMode = WrapMode.Once;
            }
            else {
                // Any other equipment clip clears the default clip and the wrap mode that a
                // previous rotate pass set.
                BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.clip = null;
                BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.wrapMode = WrapMode.Default;
            }
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFade(equip_ani[i2], num);
        }
    }

    /// <summary>
    /// Runs once per call in the PROCESSING game state and turns _ani_type into animation calls.
    /// IDLE_EACH is ignored in KAYAK. RESULT and ABILITY fall back to the all-player idle. WIN and
    /// WINER share the win handler.
    /// </summary>
    public void UpdateAni() {
        switch (this._ani_type) {
            case AniStateType.IDLE_ALL: {
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            }
            case AniStateType.IDLE_EACH: {
                if (BaseGame.gameIndex == MyConstants.KAYAK) {
                    break;
                }
                this.UpdateAni_Idle(AniStateType.IDLE_EACH);
                break;
            }
            case AniStateType.PLAY_FIRE: {
                this.UpdateAni_PlayFire();
                break;
            }
            case AniStateType.PLAY_IDLE: {
                this.UpdateAni_PlayIdle();
                break;
            }
            case AniStateType.RELOADED: {
                this.UpdateAni_Reloaded();
                break;
            }
            case AniStateType.PLAY_EMPTY: {
                this.UpdateAni_PlayEmpty();
                break;
            }
            case AniStateType.PLAYAIMING: {
                this.UpdateAni_Playaiming();
                break;
            }
            case AniStateType.PLAY_STAY: {
                this.UpdateAni_PlayStay();
                break;
            }
            case AniStateType.MISTAKE: {
                this.UpdateAni_Mistake();
                break;
            }
            case AniStateType.WIN:
            case AniStateType.WINER: {
                this.UpdateAni_Win();
                break;
            }
            case AniStateType.LOSE: {
                this.UpdateAni_Lose();
                break;
            }
            case AniStateType.AWARD: {
                this.UpdateAni_Award();
                break;
            }
            // UpdateAni_PersonRecord only picks WIN or LOSE, so the matching animation starts on
            // the next call.
            case AniStateType.PERSON_RECORD: {
                this.UpdateAni_PersonRecord();
                break;
            }
            case AniStateType.RESULT: {
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            }
            case AniStateType.ABILITY: {
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            }
            case AniStateType.NOT_THING: {
                return;
            }
            default: {
                return;
            }
        }
    }

    /// <summary>
    /// Must run before createPlayer, which clones _equip. It resets the action status and the clip
    /// table, and picks the mode's equipment template from a named scene object; only DTRAP also
    /// gets a bullet template.
    /// </summary>
    public void AttachedObject() {
        GameObject grandChidGameObject = null;
        _action_status = ACTIONSTATUS.ACTION_EMPTY;
        _ani_name = new string[5, 2];
        for (int i = 0; i < 5; ++i) {
            for (int j = 0; j < 2; ++j) {
                // Every entry starts as an empty string rather than null, because GetNowAniname
                // reads its Length.
                _ani_name[i, j] = string.Empty;
            }
        }
        switch (BaseGame.gameIndex) {
            case MyConstants.DTRAP:
                grandChidGameObject = GameObject.Find("External_Dtrap_Object_Prefab");
                _equip = ObjectTools.findChild(grandChidGameObject, "obj_sho_shotgun_ani");
                _bullet = ObjectTools.findChild(grandChidGameObject, "obj_sho_bullet");
                break;
            case MyConstants.ARC:
                grandChidGameObject = GameObject.Find("External_Arc_Object_Prefab");
                _equip = ObjectTools.findChild(grandChidGameObject, "obj_arc_bow_01_prefab");
                break;
            case MyConstants.KAYAK:
                grandChidGameObject = GameObject.Find("External_Kayak_Object_Prefab");
                _equip = ObjectTools.findChild(grandChidGameObject, "canoe2_prefab");
                break;
            // For an unknown mode there is no template, so createPlayer would have nothing to
            // clone.
            default:
                _equip = null;
                break;
        }
    }

    public ACTIONSTATUS GetActionStatus() {
        return _action_status;
    }

    /// <summary>
    /// Forces the gun body and its head child to fixed local rotations and positions. Callers run
    /// it after spawning the gun and again in RunAnimation, so these values override any offset an
    /// equipment clip left behind. FindChild returns null when the child is missing, and the next
    /// line would then throw.
    /// </summary>
    private void SyncTrapGunTransform(Transform bodyTransform) {
        bodyTransform.localRotation = Quaternion.identity;
        bodyTransform.localPosition = new Vector3(-0.08849247f, 0.04985338f, -0.0108905f);
        Transform headTransform = bodyTransform.FindChild("sho_shotgun_head");
        headTransform.localRotation = Quaternion.Euler(0f, 12f, 270f);
        headTransform.localPosition = new Vector3(-0.2302332f, 0.01423859f, 0.1338563f);
    }

    /// <summary>
    /// Builds one player line in three passes over the mode: create the body, place the equipment,
    /// then register clips and set materials. DTRAP parents a cloned gun under the right hand, and
    /// KAYAK clones the canoe at the root bone. ARC clones the bow last, after writing this
    /// player's material onto the template. For a mode outside the three, no body is created and
    /// the later steps have nothing to work on.
    /// </summary>
    public virtual void createPlayer(string playerDataName, int nIndex, bool bRand) {
        BaseGame.humanObj[nIndex] = new playerObject();
        switch (BaseGame.gameIndex) {
            case MyConstants.DTRAP:
                BaseGame.humanObj[nIndex].create(playerDataName, bRand, EN_GAMETYPE.EN_SHOOT);
                break;
            case MyConstants.ARC:
                BaseGame.humanObj[nIndex].create(playerDataName, bRand, EN_GAMETYPE.EN_ARCHERY);
                break;
            case MyConstants.KAYAK:
                BaseGame.humanObj[nIndex].create(playerDataName, bRand, EN_GAMETYPE.EN_KAYAK);
                break;
        }

        GameObject handObject;
        switch (BaseGame.gameIndex) {
            case MyConstants.DTRAP: {
                handObject = findHandFinger1(nIndex);
                // The clone spawns at the hand's world position; its gun transform is then reset
                // before it is attached as a child of the hand.
                GameObject equip = UnityEngine.Object.Instantiate(_equip, handObject.transform.position, Quaternion.identity) as GameObject;
                SyncTrapGunTransform(equip.transform.FindChild("sho_shotgun_body"));
                BaseGame.humanObj[nIndex]._equip = ObjectTools.addChildObject(handObject, equip);
            }
            break;
            case MyConstants.KAYAK: {
                handObject = findBipomOfBody(nIndex);
                // The template's own transform is zeroed before cloning. The clone's position is
                // then overwritten with the root bone's local position, and the clone has no
                // parent.
                _equip.transform.position = Vector3.zero;
                _equip.transform.rotation = Quaternion.identity;
                BaseGame.humanObj[nIndex]._equip = UnityEngine.Object.Instantiate(_equip, handObject.transform.position, Quaternion.identity) as GameObject;
                BaseGame.humanObj[nIndex]._equip.transform.localPosition = handObject.transform.localPosition;
            }
            break;
        }

        switch (BaseGame.gameIndex) {
            case MyConstants.DTRAP:
                this.addDtrapAnimations(BaseGame.humanObj[nIndex]._body);
                break;
            case MyConstants.ARC:
                this.addArcAnimations(BaseGame.humanObj[nIndex]._body);
                break;
            case MyConstants.KAYAK:
                this.addCanAnimations(BaseGame.humanObj[nIndex]._body);
                break;
            default:
                break;
        }

        if (BaseGame.gameIndex == MyConstants.ARC) {
            CharacterAsset char_asset = new CharacterAsset();
            // The material is set on the template's bow mesh, not on the clone. Each clone copies
            // the template at that moment, so every player's attributes must be applied in turn
            // just before that player is cloned.
            GameObject equip_mash_object = ObjectTools.findChild(_equip, "obj_arc_bow");
            equip_mash_object.renderer.material = char_asset.GetWearBowMaterial(EN_GAMETYPE.EN_ARCHERY, BaseGame.humanObj[nIndex]._playerAttrs);
            // The ARC bow is a separate root object placed at the body's position and rotation, so
            // code that moves the body (HideAllPlayer, ShowOtherPlayer, singlePlayer) moves the
            // bow after it.
            BaseGame.humanObj[nIndex]._equip = UnityEngine.Object.Instantiate(_equip, BaseGame.humanObj[nIndex]._body.transform.position, Quaternion.identity) as GameObject;
            Debug.Log(" nIndex = " + nIndex);
            BaseGame.humanObj[nIndex]._equip.transform.rotation = BaseGame.humanObj[nIndex]._body.transform.rotation;
            this.addArcAnimationsEquip(BaseGame.humanObj[nIndex]._equip);
        }
        else if (BaseGame.gameIndex == MyConstants.DTRAP) {
            CharacterAsset char_asset = new CharacterAsset();
            // DTRAP and KAYAK look for the mesh inside the player's own clone, so only that
            // player's equipment is recoloured.
            GameObject equip_mash_object = ObjectTools.findChild(BaseGame.humanObj[nIndex]._equip, "sho_shotgun_body");
            equip_mash_object.renderer.material = char_asset.GetWearGunMaterial(EN_GAMETYPE.EN_SHOOT, BaseGame.humanObj[nIndex]._playerAttrs);
        }
        else if (BaseGame.gameIndex == MyConstants.KAYAK) {
            CharacterAsset char_asset = new CharacterAsset();
            GameObject equip_mash_object = ObjectTools.findChild(BaseGame.humanObj[nIndex]._equip, "obj_can_padle");
            equip_mash_object.renderer.material = char_asset.GetWearRowMaterial(EN_GAMETYPE.EN_KAYAK, BaseGame.humanObj[nIndex]._playerAttrs);

            // The kayak clone holds both a paddle mesh and a canoe mesh, each with its own
            // material lookup.
            GameObject equip_mash_Canoe_object = ObjectTools.findChild(BaseGame.humanObj[nIndex]._equip, "obj_canoe");
            equip_mash_Canoe_object.renderer.material = char_asset.GetWearCanoeMaterial(EN_GAMETYPE.EN_KAYAK, BaseGame.humanObj[nIndex]._playerAttrs);
        }
    }

    /// <summary>
    /// Uses the shake clip that addArrowAnimationsEquip registers on the arrow; both methods always
    /// return true.
    /// </summary>
    public bool StartArrowAnimation(GameObject tempObj) {
        tempObj.animation.Play("obj_arc_arrow_shake3");
        return true;
    }

    public bool StopArrowAnimation(GameObject tempObj) {
        tempObj.animation.Stop("obj_arc_arrow_shake3");
        return true;
    }

    /// <summary>
    /// Hides every body by lifting it to height 2000 while keeping its x and z. Only ARC moves the
    /// equipment as well, since its bow is not a child of the body.
    /// </summary>
    public void HideAllPlayer() {
        float xx;
		float zz;
		
        for (int i = 0; i < BaseGame.humanObj.Length; ++i) {
			xx = BaseGame.humanObj[i]._body.transform.position.x;
			zz = BaseGame.humanObj[i]._body.transform.position.z;
            BaseGame.humanObj[i]._body.transform.position = new Vector3( xx, 2000, zz );
            if (BaseGame.gameIndex == MyConstants.ARC) {
                if (BaseGame.humanObj[i]._equip != null)
                BaseGame.humanObj[i]._equip.transform.position = BaseGame.humanObj[i]._body.transform.position;
            }
        }
    }

    /// <summary>
    /// Only the upper bound is checked; a negative idx throws.
    /// </summary>
    public void ShowPlayerChar(int idx, bool isShow) {
        if (idx >= BaseGame.humanObj.Length) return;
        if (BaseGame.humanObj[idx]._body != null) BaseGame.humanObj[idx]._body.SetActiveRecursively(isShow);
    }

    public void ShowOtherPlayer(bool isShow) {
        ShowOtherPlayer(isShow, isShow);
    }

    /// <summary>
    /// KAYAK toggles every player's body and equipment, the local player included, through
    /// SetActiveRecursively. The other modes skip the local line and move bodies instead: hiding
    /// sets y to 2000 and showing sets y to 0. For example, showing puts a body that was at y 2000
    /// at y 0, not at its earlier height. isEquipShow is read only in KAYAK.
    /// </summary>
    public void ShowOtherPlayer(bool isPlayerShow, bool isEquipShow) {
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
            for (int i = 0; i < BaseGame.humanObj.Length; ++i) {
                BaseGame.humanObj[i]._body.SetActiveRecursively(isPlayerShow); // 카약
                if(BaseGame.humanObj[i]._equip != null) BaseGame.humanObj[i]._equip.SetActiveRecursively(isEquipShow); // 카약
            }
        }
        else {
            float xx, zz;
            int y = 0;
            if (!isPlayerShow) y = 2000; // Hide
            for (int i = 0; i < BaseGame.humanObj.Length; ++i) {
                if (i == BaseGame.myLineNumber) continue;
                xx = BaseGame.humanObj[i]._body.transform.position.x;
                zz = BaseGame.humanObj[i]._body.transform.position.z;
                BaseGame.humanObj[i]._body.transform.position = new Vector3(xx, y, zz);
                if (BaseGame.gameIndex == MyConstants.ARC && BaseGame.humanObj[i]._equip != null) BaseGame.humanObj[i]._equip.transform.position = BaseGame.humanObj[i]._body.transform.position;
            }
        }
    }

    /// <summary>
    /// Looks up the right-hand bone of the body, where DTRAP attaches the gun.
    /// </summary>
    public GameObject findHandFinger1(int nIndex) {
        return ObjectTools.findChild(BaseGame.humanObj[nIndex]._body, "Bip_om R Hand");
    }

    /// <summary>
    /// Looks up the root bone, used as the KAYAK spawn point.
    /// </summary>
    public GameObject findBipomOfBody(int nIndex) {
        return ObjectTools.findChild(BaseGame.humanObj[nIndex]._body, "Bip_om");
    }

    /// <summary>
    /// With isSingle true, every non-local body is lifted to y 2000. With false, every body keeps
    /// its current position, so a body that is already hidden stays hidden. ARC bows follow their
    /// bodies either way.
    /// </summary>
    public void singlePlayer(bool isSingle) {
        float xx, yy, zz;
        Debug.Log("BaseGame.humanObj.Length=" + BaseGame.humanObj.Length + "BaseGame.myLineNumber=" + BaseGame.myLineNumber);
        for (int i = 0; i < BaseGame.humanObj.Length; i++) {
            xx = BaseGame.humanObj[i]._body.transform.position.x;
            yy = BaseGame.humanObj[i]._body.transform.position.y;
            zz = BaseGame.humanObj[i]._body.transform.position.z;
            if (isSingle) {
                if (i == BaseGame.myLineNumber) BaseGame.humanObj[i]._body.transform.position = new Vector3(xx, yy, zz);
                else BaseGame.humanObj[i]._body.transform.position = new Vector3(xx, 2000, zz);
            }
            else {
                if (i == BaseGame.myLineNumber) BaseGame.humanObj[i]._body.transform.position = new Vector3(xx, yy, zz);
                else BaseGame.humanObj[i]._body.transform.position = new Vector3(xx, yy, zz);
            }
            if (BaseGame.gameIndex == MyConstants.ARC && BaseGame.humanObj[i]._equip != null) BaseGame.humanObj[i]._equip.transform.position = BaseGame.humanObj[i]._body.transform.position;
        }
    }

    /// <summary>
    /// Zeroes each player's record; baseValues must already hold playerMaxCout entries, as
    /// loadPlayers sets up.
    /// </summary>
    public void Start_LogSystem() {
        _log_count = 0;
        for (int i = 0; i < BaseGame.playerMaxCout; i++) BaseGame.baseValues[i].record = 0;
    }

    /// <summary>
    /// Resets each player's log and loads its data. Util.Select_LogData supplies one number per
    /// line, used to pick each opponent's data set. Both branches below run the same steps.
    /// </summary>
    public void Init_LogSystem() {
        _log_count = 0;
        Data_NetWork.instance.LogLoadCount = 0;
        int[] _selectArray = Util.Select_LogData();

        if (BaseGame.gameIndex == MyConstants.ARC || BaseGame.gameIndex == MyConstants.DTRAP) {
            for (int i = 0; i < BaseGame.playerMaxCout; i++) {
                _logSystem[i].Set_ReSet();
                this.Init_cmdLogLoadSave(i, _selectArray, save_log);
            }
        } else {
            for (int i = 0; i < BaseGame.playerMaxCout; i++) {
                _logSystem[i].Set_ReSet();
                this.Init_cmdLogLoadSave(i, _selectArray, save_log);
            }
        }
    }

    /// <summary>
    /// The local line loads the set ending in "00" and starts in the first Set_Start mode. Every
    /// other line loads the set chosen by its number in _selectArray. That number is appended as
    /// plain text, so 3 gives a name ending in "3", not "03". Opponents show their logged record as
    /// viewrecord; only KAYAK also copies it into record.
    /// </summary>
    public void Init_cmdLogLoadSave(int _index, int[] _selectArray, bool _save_log) {
        string _gamekind;
        if (BaseGame.myLineNumber == _index) {
            _gamekind = Util.Get_LogGameName(BaseGame.gameIndex) + "00";
            _logSystem[_index].Set_Start(true, false);
            _logSystem[_index].Init_LoadSaveData(_gamekind, true);
        } else {
            _gamekind = Util.Get_LogGameName(BaseGame.gameIndex) + _selectArray[_index];
            _logSystem[_index].Set_Start(false, true);
            _logSystem[_index].Init_LoadSaveData(_gamekind, true);
            if (BaseGame.gameIndex == MyConstants.KAYAK)
                BaseGame.baseValues[_index].record = _logSystem[_index].Log_Record;

            Debug.Log(" _logSystem[_index].Log_Record " + _logSystem[_index].Log_Record);
            BaseGame.baseValues[_index].viewrecord = _logSystem[_index].Log_Record;
        }
    }

    /// <summary>
    /// A first call with setNumber 0 allocates all per-player arrays for 5 lines. Every call then
    /// rebuilds each line: new data, zeroed values, a new body, and a log component.
    /// </summary>
    public void loadPlayers(bool _isfirst) {
        if (_isfirst && BaseGame.setNumber == 0) {
            BaseGame.playerMaxCout = 5;
            // The integer Range excludes its maximum, so the local line is 0 to 3 even though 5
            // lines are created.
            BaseGame.myLineNumber = UnityEngine.Random.Range(0, BaseGame.playerMaxCout - 1);
            BaseGame.humanObj = null;
            playersData = new cm_PlayerData[BaseGame.playerMaxCout];
            BaseGame.humanObj = new playerObject[BaseGame.playerMaxCout];
            BaseGame.baseValues = new BaseValues[BaseGame.playerMaxCout];
            _logSystem = new cm_logSystem[5];
            _log_count = 0;
        }
        for (int i = 0; i < BaseGame.humanObj.Length; i++) {
            playersData[i] = new cm_PlayerData();
            BaseGame.baseValues[i] = new BaseValues();
            BaseGame.baseValues[i].record = 0;
            if (BaseGame.myLineNumber == i) {
                // The local player is built from the selected save slot without randomisation; the
                // others use training names with random looks.
                this.createPlayer(Util.Get_SlotName(BaseGame.slotIndex), i, false);
            }
            else {
                this.createPlayer(Util.Get_TrainingName(i), i, true);
            }
            // The first instance is replaced two lines later by the component fetched from the
            // body, and that component is what the log calls use.
            _logSystem[i] = new cm_logSystem();
            BaseGame.humanObj[i]._body.AddComponent("cm_logSystem");
            _logSystem[i] = BaseGame.humanObj[i]._body.GetComponent<cm_logSystem>();
        }
    }

    /// <summary>
    /// Registers DTRAP body clips: general motions from the motion folder, and shooting clips from
    /// the shot folder with the wrap mode at the same index. wrap_mode has one more entry than the
    /// shooting list, so every index is in range.
    /// </summary>
    private void addDtrapAnimations(GameObject tempObj) {
        string[] ani_array_chr = { "idle", "chr_basic_win", "chr_basic_lose", "chr_ath_cer_01", "chr_ath_cer_02", "chr_ath_cer_03", "chr_ath_cer_04", "chr_stay_01", "chr_stay_02" };
        string[] ani_array_equip = { "chr_sho_wait_01", "chr_sho_wait_02", "chr_sho_wait_03", "chr_sho_13_idle", "chr_sho_02", "chr_sho_03", "chr_sho_shot_01", "chr_sho_shot_02", "chr_sho_shot_03", "chr_sho_left_14",
			"chr_sho_right_14", "chr_sho_front_14", "chr_sho_win", "chr_sho_win2", "chr_sho_lose", "chr_sho_lose2"};
        WrapMode[] wrap_mode = { WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once,
			WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once };
        int i;
        for (i = 0; i < ani_array_chr.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/motion/" + ani_array_chr[i], WrapMode.Once);
        for (i = 0; i < ani_array_equip.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/shot/" + ani_array_equip[i], wrap_mode[i]);
    }

    /// <summary>
    /// Registers ARC body clips. wrap_mode_arc has 9 entries, one for each of the 9 motion clips
    /// and enough for the 8 archery clips.
    /// </summary>
    public void addArcAnimations(GameObject tempObj) {
        string[] ani_array_chr = { "idle", "chr_stay_01", "chr_stay_02", "chr_basic_win", "chr_ath_cer_01", "chr_ath_cer_02", "chr_ath_cer_03", "chr_ath_cer_04", "chr_stay_02" };
        string[] ani_array_equip = { "chr_arc_01", "chr_arc_02", "chr_arc_03", "chr_arc_win3", "chr_arc_lose3", "chr_arc_win2",
			"chr_arc_lose2", "chr_arc_miss"};
        WrapMode[] wrap_mode_arc = { WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once };
        int i;
        for (i = 0; i < ani_array_chr.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/motion/" + ani_array_chr[i], wrap_mode_arc[i]);
        for (i = 0; i < ani_array_equip.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/arc/" + ani_array_equip[i], wrap_mode_arc[i]);
    }

    /// <summary>
    /// Registers the bow's clips, index-matched with the body clips added by addArcAnimations, so a
    /// body clip and its bow clip can be cross-faded together.
    /// </summary>
    public void addArcAnimationsEquip(GameObject tempObj) {
        string[] ani_array_equip = { "obj_arc_bow_01", "obj_arc_bow_02", "obj_arc_bow_03", "obj_arc_bow_win3", "obj_arc_bow_lose3", "obj_arc_bow_win2",
			"obj_arc_bow_lose2", "obj_arc_bow_miss"};
        WrapMode[] wrap_mode_arc = { WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once, WrapMode.Once };
        int i;
        for (i = 0; i < ani_array_equip.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/arc/" + ani_array_equip[i], wrap_mode_arc[i]);
    }

    public void addArrowAnimationsEquip(GameObject tempObj) {
        string[] ani_array_equip = { "obj_arc_arrow_shake3" };
        for (int i = 0; i < ani_array_equip.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/arc/" + ani_array_equip[i], WrapMode.Once);
    }

    /// <summary>
    /// KAYAK bodies get their paddling clips plus the general standing, menu and ceremony motions;
    /// GetIdleNextAnimation draws from the standing and menu clips in the all-player idle.
    /// </summary>
    public void addCanAnimations(GameObject tempObj) {
        string[] ani_array_chr = { "chr_can_01", "chr_can_02", "chr_can_03", "chr_can_04", "chr_can_05", "chr_can_06", "chr_can_07", "chr_can_08", "chr_can_09", "chr_can_er01", "chr_can_er02", "chr_can_lose", "chr_can_lose2", "chr_can_win", "chr_can_win2", "chr_can_ready_02", "chr_can_start" };
        for (int i = 0; i < ani_array_chr.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/kayak/chr/" + ani_array_chr[i], WrapMode.Once);

        string[] default_array_chr = { "chr_stay_01", "chr_stay_02", "chr_menu_01", "chr_menu_02", "chr_menu_top", "chr_menu_shoes", "chr_basic_win", "chr_basic_lose", "chr_ath_cer_01", "chr_ath_cer_02", "chr_ath_cer_03", "chr_ath_cer_04" };
        for (int i = 0; i < default_array_chr.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/motion/" + default_array_chr[i], WrapMode.Once);
    }

    public void addCanAnimationsEquip(GameObject tempObj) {
        string[] ani_array_equip = { "obj_can_01", "obj_can_02", "obj_can_03", "obj_can_04", "obj_can_05", "obj_can_06", "obj_can_07", "obj_can_08", "obj_can_09", "obj_can_er01", "obj_can_er02", "obj_can_lose", "obj_can_win", "obj_can_ready_02", "obj_can_start", "obj_can_lose2", "obj_can_win2" };
        for (int i = 0; i < ani_array_equip.Length; i++)
            ObjectTools.AddAnymationClip(tempObj, "animation/kayak/obj/" + ani_array_equip[i], WrapMode.Once);
    }

    /// <summary>
    /// DTRAP: starts the shot on the body and the default gun clip, queues the aiming idle behind
    /// both, then hands over to PLAY_STAY, which waits for that idle to end. CompleteOthers makes a
    /// queued clip wait until the clips before it finish. ARC: an instant switch to the release
    /// clip, with the aim-idle queued, and PLAY_IDLE scheduled 0.2 s before the release clip ends;
    /// for example, a 1.5 s clip schedules it at 1.3 s.
    /// </summary>
    private void UpdateAni_PlayFire() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFade("chr_sho_shot_01", 0.1f);
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFade("obj_sho_shotgun_default", 0.1f);
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFadeQueued("chr_sho_13_idle", 0.3f, QueueMode.CompleteOthers);
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFadeQueued("obj_sho_shotgun_default", 0.3f, QueueMode.CompleteOthers);
            UnityEngine.Debug.Log("[UpdateAni_PlayFire]------------------------------ PLAY_STAY -----------------------------");
            this.SetAniStateType(AniStateType.PLAY_STAY);
        }
        else if (BaseGame.gameIndex == MyConstants.ARC) {
            Animation body_ani = BaseGame.humanObj[BaseGame.myLineNumber]._body.animation;
            Animation equip_ani = BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation;

            body_ani["chr_arc_03"].wrapMode = WrapMode.Once;
            equip_ani["obj_arc_bow_03"].wrapMode = WrapMode.Once;

            body_ani.CrossFade("chr_arc_03", 0f);
            equip_ani.CrossFade("obj_arc_bow_03", 0f);

            body_ani.CrossFadeQueued("chr_arc_01", 0.0f, QueueMode.CompleteOthers);
            equip_ani.CrossFadeQueued("obj_arc_bow_01", 0.0f, QueueMode.CompleteOthers);
            this.DelayAniStateChange(AniStateType.PLAY_IDLE, body_ani["chr_arc_03"].length - 0.2f);
        }
        else if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    private void PlayReloadSound() {
        BaseGame.sound.Play_OneShot(CM_SOUND.SFX_CLAY_RELOAD);
    }

    /// <summary>
    /// Reload with an empty gun. NOT_THING is set first so UpdateAni does nothing for the 2.6 s
    /// before the delayed change to IDLE_EACH. The body plays the reload, then queues the idle and
    /// the front pose; the gun plays its charge clip.
    /// </summary>
    public void UpdateAni_PlayEmpty() {
        this.SetAniStateType(AniStateType.NOT_THING);
        this.PlayReloadSound();
        BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFade("chr_sho_02", 0.2f);
        BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFade("obj_sho_shotgun_charge", 0.2f);
        BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFadeQueued("chr_sho_13_idle", 0.3f, QueueMode.CompleteOthers);
        BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFadeQueued("chr_sho_front_14", 0.3f, QueueMode.CompleteOthers);

        this.DelayAniStateChange(AniStateType.IDLE_EACH, 2.6f);
    }

    /// <summary>
    /// The second argument is the delay handed to the mode's main object; callers pass seconds,
    /// such as a clip length.
    /// </summary>
    private void DelayAniStateChange(AniStateType state_, float fadeLength) {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            _dtrapMain.delayAniStateChange(state_, fadeLength);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            _arcMain.delayAniStateChange(state_, fadeLength);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    public void UpdateAni_Reloaded() {
        this.playReloadedAnimation();
    }

    public void UpdateAni_Playaiming() {
        this.playAimingAnimation();
    }

    /// <summary>
    /// DTRAP: sets _ani_type to EMPTY so UpdateAni stops dispatching, marks the player as aiming
    /// and waiting, stops all body clips so the aim clip starts cleanly, and schedules PLAY_IDLE
    /// after 1 s. ARC: lines the bow up with the body, starts both aim clips at 0, then moves both
    /// to the midpoint through SetPos_AimingAnimation.
    /// </summary>
    public void playAimingAnimation() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            this._ani_type = AniStateType.EMPTY;
            this._action_status = ACTIONSTATUS.DT_AIM_AND_WAIT;
            UnityEngine.Debug.Log("chr_sho_03");
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.Stop();
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFade("chr_sho_03");
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFade("obj_sho_shotgun_default");
            DelayAniStateChange(AniStateType.PLAY_IDLE, 1f);
        }
        else if (BaseGame.gameIndex == MyConstants.ARC) {
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position;
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform.rotation = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.rotation;

            playersData[BaseGame.myLineNumber].AniStartPercent(BaseGame.humanObj[BaseGame.myLineNumber]._body, "chr_arc_02", 0);
            playersData[BaseGame.myLineNumber].AniStartPercent(BaseGame.humanObj[BaseGame.myLineNumber]._equip, "obj_arc_bow_02", 0);

            SetPos_AimingAnimation(0.5f);
        }
        else if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    /// <summary>
    /// Places body and bow at the same point of their aim clips, with percent passed straight to
    /// AniStartPercent, so the two stay in step. It also sets EMPTY so UpdateAni does not replace
    /// the pose.
    /// </summary>
    public void SetPos_AimingAnimation(float percent) {
        this._ani_type = AniStateType.EMPTY;

        int index = BaseGame.myLineNumber;
        BaseGame.humanObj[index]._equip.transform.position = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.position;
        BaseGame.humanObj[index]._equip.transform.rotation = BaseGame.humanObj[BaseGame.myLineNumber]._body.transform.rotation;

        playersData[index].AniStartPercent(BaseGame.humanObj[index]._body, "chr_arc_02", percent);
        playersData[index].AniStartPercent(BaseGame.humanObj[index]._equip, "obj_arc_bow_02", percent);
    }

    /// <summary>
    /// Returns dispatch to PLAY_STAY. In ARC, UpdateAni_PlayStay has no branch, so the state then
    /// stays PLAY_STAY until something else changes it.
    /// </summary>
    public void Clear_AimingAnimation() {
        SetAniStateType(AniStateType.PLAY_STAY);
    }

    /// <summary>
    /// Sets EMPTY so UpdateAni leaves the reload alone, then spawns a shell in the gun and starts
    /// the body reload and the sound. The gun's charge clip plays only when the equipment object
    /// exists, a test that is false for null or destroyed objects.
    /// </summary>
    public void playReloadedAnimation() {
        this._ani_type = AniStateType.EMPTY;
        this.InstantiateToBullet();
        playersData[BaseGame.myLineNumber].AniStart(BaseGame.humanObj[BaseGame.myLineNumber]._body, "chr_sho_02", 1f);
        this.PlayReloadSound();
        if (BaseGame.humanObj[BaseGame.myLineNumber]._equip) {
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.Play("obj_sho_shotgun_charge");
        }
    }

    /// <summary>
    /// Clones the bullet template and parents it to the local player's equipment at zero local
    /// offset, so it moves with the gun.
    /// </summary>
    public void InstantiateToBullet() {
        GameObject bullet = UnityEngine.Object.Instantiate(_bullet, Vector3.zero, Quaternion.identity) as GameObject;
        bullet.transform.parent = BaseGame.humanObj[BaseGame.myLineNumber]._equip.transform;
        bullet.transform.localPosition = new Vector3(0f, 0f, 0f);
        bullet.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
    }

    /// <summary>
    /// DTRAP goes to UpdateAni_Sighting; ARC keeps the local player's idle running while aiming.
    /// </summary>
    private void UpdateAni_Play_Sighting() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            this.UpdateAni_Sighting();
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            this.UpdateAni_Idle(AniStateType.IDLE_EACH);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    /// <summary>
    /// Runs for ROUND_FIRE in two phases. On the first call, with _ani_type PLAY, it switches to
    /// PLAY_FIRE, stores the fire clips for the local line and starts them unless one is already
    /// playing. DTRAP and KAYAK get empty names and stop after the state switch. Later calls wait
    /// until the fire clip stops reading as playing, then run UpdateAni_AfterFire. It is separate
    /// from UpdateAni_PlayFire, which UpdateAni calls.
    /// </summary>
    private void UpdateAni_Play_Fire() {
        string[] array = new string[2];
        int myLineNumber = BaseGame.myLineNumber;
        if (this._ani_type == AniStateType.PLAY) {
            UnityEngine.Debug.Log("******************* AniStateType.----------");
            this._ani_type = AniStateType.PLAY_FIRE;
            array = this.GetFireName();
            if (array[0].Length <= 0) {
                return;
            }
            this._ani_name[myLineNumber, 0] = array[0];
            this._ani_name[myLineNumber, 1] = array[1];
            // Set before the playing check so a clip that has just been started counts as playing
            // on its first frame with positive time.
            this._start_ani = true;
            if (this.IsPlayingForFire()) {
                return;
            }
            RunAnimation(BaseGame.myLineNumber, this._ani_name[myLineNumber, 0], this._ani_name[myLineNumber, 1]);
        }
        else {
            UnityEngine.Debug.Log("******************* AniStateType.PLAY_FIRE");
            if (this.IsPlayingForFire()) {
                return;
            }
            this.UpdateAni_AfterFire();
        }
    }

    /// <summary>
    /// After a shot only ARC returns the local player to idle.
    /// </summary>
    private void UpdateAni_AfterFire() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            this.UpdateAni_Idle(AniStateType.IDLE_EACH);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    /// <summary>
    /// ARC passes the current _ani_type, which callers have just set to PLAY. Since that is not
    /// IDLE_EACH, every player's idle is updated.
    /// </summary>
    private void UpdateAni_Play() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            this.UpdateAni_Idle(this._ani_type);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    public void UpdateAni_PersonRecord() {
        this._ani_type = AniStateType.PERSON_RECORD;
        int myLineNumber = BaseGame.myLineNumber;
        int num = 4;
        if (BaseGame.ranking[0] == myLineNumber)
            num = 1;
        else if (BaseGame.ranking[1] == myLineNumber)
            num = 2;
        else if (BaseGame.ranking[2] == myLineNumber)
            num = 3;

        if (num <= 3)
            SetAniStateType(AniStateType.WIN);
        else
            SetAniStateType(AniStateType.LOSE);
    }

    /// <summary>
    /// Only players in the first three places are animated. First place draws from the win and
    /// ceremony clips, second and third from the other ceremony clips and a standing pose. A new
    /// clip starts only when the body's Animation plays nothing at all. The check does not look for
    /// the listed clips.
    /// </summary>
    private void UpdateAni_Award() {
        var ani_array = new string[3];
        for (int i = 0; i < BaseGame.humanObj.Length; i++) {
            if (BaseGame.ranking[0] == i) {
                ani_array[0] = "chr_basic_win";
                ani_array[1] = "chr_ath_cer_01";
                ani_array[2] = "chr_ath_cer_02";
            }
            else if ((BaseGame.ranking[1] == i) || (BaseGame.ranking[2] == i)) {
                ani_array[0] = "chr_ath_cer_03";
                ani_array[1] = "chr_ath_cer_04";
                ani_array[2] = "chr_stay_02";
            }
            else {
                continue;
            }
            bool isPlaying = false;
            for (int j = 0; j < ani_array.Length; j++) {
                AnimationState ani_state = BaseGame.humanObj[i]._body.animation[ani_array[j]];
                // The IsPlaying call inside this log message still runs, and it can clear
                // _start_ani.
                Debug.Log(ani_array[j] + "-> ani_state=" + this.IsPlaying(ani_state) + "animation.isPlaying=" + BaseGame.humanObj[i]._body.animation.isPlaying);
                if (BaseGame.humanObj[i]._body.animation.isPlaying) {
                    isPlaying = true;
                    break;
                }
            }
            if (!isPlaying) {
                int num2 = UnityEngine.Random.Range(0, ani_array.Length);
                // Dividing the 5 to 7 range by 10 gives a fade of 0.5 to 0.7 seconds.
                float fadeLength = UnityEngine.Random.Range(5f, 7f)/10;
                BaseGame.humanObj[i]._body.animation.CrossFade(ani_array[num2], fadeLength);
            }
            // Podium players have their equipment hidden on every call; players who skip via
            // continue keep theirs.
            this.SetActiveRecursivelyEquip(i, false);
        }
    }

    /// <summary>
    /// Needs the player's equipment object; a line without one throws.
    /// </summary>
    public void SetActiveRecursivelyEquip(int player, bool state) {
        BaseGame.humanObj[player]._equip.SetActiveRecursively(state);
    }

    /// <summary>
    /// DTRAP and ARC animate only the local player through ChangeAnimation, with the same rotate
    /// clip for both DTRAP win poses. KAYAK animates every player.
    /// </summary>
    private void UpdateAni_Win() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            string[] chr_ani = { "chr_sho_win", "chr_sho_win2" };
            string[] equip_ani = { "obj_sho_shotgun_rotate", "obj_sho_shotgun_rotate" };
            this.ChangeAnimation(chr_ani, equip_ani);
        } else if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] chr_ani = {
				"chr_arc_win3",
				"chr_arc_win2"
			};
            string[] equip_ani = {
				"obj_arc_bow_win3",
				"obj_arc_bow_win2"
			};
            this.ChangeAnimation(chr_ani, equip_ani);
        } else if (BaseGame.gameIndex == MyConstants.KAYAK) {
            string[] chr_ani = { "chr_can_win", "chr_can_win2" };
            string[] equip_ani = { "obj_can_win", "obj_can_win2" };
            // Kayak animates every player. A random clip is started for a player only when none of
            // the win clips reads as playing.
            for (int i = 0; i < BaseGame.humanObj.Length; i = i + 1) {
                bool isPlaying = false;
                for (int j = 0; j < chr_ani.Length; j = j + 1) {
                    AnimationState animation_State = BaseGame.humanObj[i]._body.animation[chr_ani[j]];
                    if (this.IsPlaying(animation_State)) {
                        isPlaying = true;
                        break;
                    }
                }
                if (isPlaying) continue;
                int i2 = UnityEngine.Random.Range(0, chr_ani.Length);
                // One fade length is shared by body and equipment so both clips change in step.
                float fadeLength = UnityEngine.Random.Range(0.2f, 0.6f);
                BaseGame.humanObj[i]._body.animation.CrossFade(chr_ani[i2], fadeLength);
                BaseGame.humanObj[i]._equip.animation.CrossFade(equip_ani[i2], fadeLength);
            }
        }
    }

    /// <summary>
    /// Every mode goes through ChangeAnimation, so only the local player plays a lose clip, even in
    /// KAYAK.
    /// </summary>
    private void UpdateAni_Lose() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
			string[] dt_chr_ani = {
				"chr_sho_lose",
				"chr_sho_lose2"
			};
			string[] dt_equip_ani = {
				"obj_sho_shotgun_rotate",
				"obj_sho_shotgun_rotate"
			};
            this.ChangeAnimation(dt_chr_ani, dt_equip_ani);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] ac_chr_ani = {
				"chr_arc_lose3",
				"chr_arc_lose2"
			};
            string[] ac_equip_ani = {
				"obj_arc_bow_lose3",
				"obj_arc_bow_lose2"
			};
            this.ChangeAnimation(ac_chr_ani, ac_equip_ani);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
            string[] kk_chr_ani = {
				"chr_can_lose",
				"chr_can_lose2"
			};
            string[] kk_equip_ani = {
				"obj_can_lose",
				"obj_can_lose2"
			};
            this.ChangeAnimation(kk_chr_ani, kk_equip_ani);
            return;
        }
    }

    /// <summary>
    /// Only records the state; a later UpdateAni call sends WINER to the win animation.
    /// </summary>
    private void UpdateAni_Winer() {
        this._ani_type = AniStateType.WINER;
    }

    /// <summary>
    /// ARC switches body and bow to the miss clip instantly and schedules PLAY_IDLE after 2.5 s;
    /// DTRAP and KAYAK only record the state.
    /// </summary>
    private void UpdateAni_Mistake() {
        _ani_type = AniStateType.MISTAKE;
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            BaseGame.humanObj[BaseGame.myLineNumber]._body.animation.CrossFade("chr_arc_miss", 0f);
            BaseGame.humanObj[BaseGame.myLineNumber]._equip.animation.CrossFade("obj_arc_bow_miss", 0f);
            DelayAniStateChange(AniStateType.PLAY_IDLE, 2.5f);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    private void UpdateAni_Sighting() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
        }
        else if (BaseGame.gameIndex == MyConstants.ARC) {
        }
        else if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    public bool IsAniStateType(AniStateType state) {
        return this._ani_type == state;
    }

    public AniStateType GetAniStateType() {
        return this._ani_type;
    }

    public void SetAniStateType(AniStateType state) {
        this._ani_type = state;
    }

    /// <summary>
    /// Public entry point for the idle: true updates every player, false only the local one.
    /// </summary>
    public void PlayBasicIdleAnimation(bool all_user) {
        if (all_user) {
            this.UpdateAni_Idle(AniStateType.IDLE_ALL);
        } else {
            this.UpdateAni_Idle(AniStateType.IDLE_EACH);
        }
    }

    /// <summary>
    /// For each player, starts a random wait clip when none of the listed clips reads as playing.
    /// DTRAP animates only the body; ARC adds the matching bow clip. The loop has no break, so once
    /// one clip reads as playing the player is skipped.
    /// </summary>
    private void UpdateAni_Ability() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            string[] array = new string[]
			{
				"chr_sho_wait_01",
				"chr_sho_wait_02",
				"chr_sho_wait_03"
			};
            for (int i = 0; i < BaseGame.humanObj.Length; i++) {
                bool flag = false;
                for (int j = 0; j < array.Length; j++) {
                    AnimationState ani_state = BaseGame.humanObj[i]._body.animation[array[j]];
                    if (IsPlaying(ani_state)) {
                        flag = true;
                    }
                }
                if (flag)
                    continue;

                int num2 = UnityEngine.Random.Range(0, array.Length);
                BaseGame.humanObj[i]._body.animation.CrossFade(array[num2]);
                UnityEngine.Debug.Log("[UpdateAni_Ability] =" + array[num2]);
            }
        }
        else if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] chr_ani = { "chr_arc_01" };
            string[] equip_ani = { "obj_arc_bow_01" };
            for (int i = 0; i < BaseGame.humanObj.Length; i++) {
                bool isPlaying = false;
                for (int j = 0; j < chr_ani.Length; j++) {
                    AnimationState ani_state = BaseGame.humanObj[i]._body.animation[chr_ani[j]];
                    if (IsPlaying(ani_state)) {
                        isPlaying = true;
                    }
                }
                if (isPlaying)
                    continue;

                int num2 = UnityEngine.Random.Range(0, chr_ani.Length);
                BaseGame.humanObj[i]._body.animation.CrossFade(chr_ani[num2]);
                BaseGame.humanObj[i]._equip.animation.CrossFade(equip_ani[num2]);
                UnityEngine.Debug.Log("[UpdateAni_Ability] =" + chr_ani[num2]);
            }
        }
        else if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    /// <summary>
    /// DTRAP only: stays in PLAY_STAY while the aiming idle reads as playing, then changes the
    /// state to the entry at the same index in array2, which is PLAY_IDLE.
    /// </summary>
    private void UpdateAni_PlayStay() {
        int myLineNumber = BaseGame.myLineNumber;
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            string[] array = new string[]
			{
				"chr_sho_13_idle"
			};
            AniStateType[] array2 = new AniStateType[]
			{
				AniStateType.PLAY_IDLE
			};
            bool flag = false;
            int num = 0;
            for (int i = 0; i < array.Length; i++) {
                AnimationState ani_state = BaseGame.humanObj[myLineNumber]._body.animation[array[i]];
                if (this.IsPlaying(ani_state)) {
                    flag = true;
                    num = i;
                }
            }
            if (flag)
                return;

            this.SetAniStateType(array2[num]);
        }
    }

    /// <summary>
    /// Returns a clip-name suffix for the mode; KAYAK and any other mode get the ARC suffix.
    /// </summary>
    private string[] GetPlayIdleTailname() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            string[] result = new string[]
			{
				"_sho_13_idle"
			};
            return result;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] result2 = new string[]
			{
				"_arc_01"
			};
            return result2;
        }
        string[] result3 = new string[]
		{
			"_arc_01"
		};
        return result3;
    }

    /// <summary>
    /// Keeps the local player in the aiming idle: the clip is restarted only when it no longer
    /// reads as playing, and ARC restarts the bow clip with it.
    /// </summary>
    private void UpdateAni_PlayIdle() {
        bool flag = false;
        int myLineNumber = BaseGame.myLineNumber;
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            string[] array = new string[]
			{
				"chr_sho_13_idle"
			};
            for (int i = 0; i < array.Length; i++) {
                AnimationState ani_state = BaseGame.humanObj[myLineNumber]._body.animation[array[i]];
                if (this.IsPlaying(ani_state))
                    flag = true;
            }

            if (flag)
                return;

            int num2 = UnityEngine.Random.Range(0, array.Length);
            BaseGame.humanObj[myLineNumber]._body.animation.CrossFade(array[num2]);
        } else if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] chr_ani = { "chr_arc_01" };
            string[] equip_ani = { "obj_arc_bow_01" };
            for (int i = 0; i < chr_ani.Length; i++) {
                AnimationState ani_state = BaseGame.humanObj[myLineNumber]._body.animation[chr_ani[i]];
                if (IsPlaying(ani_state))
                    flag = true;
            }

            if (flag)
                return;

            int num2 = UnityEngine.Random.Range(0, chr_ani.Length);
            BaseGame.humanObj[myLineNumber]._body.animation.CrossFade(chr_ani[num2]);
            BaseGame.humanObj[myLineNumber]._equip.animation.CrossFade(equip_ani[num2]);
        } else if (BaseGame.gameIndex == MyConstants.KAYAK) {
        }
    }

    /// <summary>
    /// Moves each player's idle on once its clip is done. IDLE_EACH limits this to the local line.
    /// The remembered clip is fetched, and a clip still playing below 80% of its length ends the
    /// whole call, so later lines wait for the next call. Otherwise a new idle pair is chosen,
    /// stored and started. For example, a normalized time of 0.5 returns at once, while 0.85 moves
    /// that player on.
    /// </summary>
    private void UpdateAni_Idle(AniStateType idle_type) {
        for (int index = 0; index < BaseGame.humanObj.Length; ++index) {
            if (idle_type == AniStateType.IDLE_EACH && index != BaseGame.myLineNumber) continue;
            string[] ani_array = new string[2];
            this.GetNowAniname(index, ref ani_array[0], ref ani_array[1]);
            // An empty body name skips the choice, and RunAnimation then starts no body clip.
            if (ani_array[0].Length > 0) {
                AnimationState ani_state = BaseGame.humanObj[index]._body.animation[ani_array[0]];
                if (this.IsPlaying(ani_state)) {
                    if (ani_state.normalizedTime < 0.8000000119209290) return;
                }
                ani_array = this.GetIdleNextAnimation(index);
            }
            // Set just before starting so the first IsPlaying check after the switch sees the new
            // clip as playing once its time is positive.
            this._start_ani = true;
            this.SetNowAniname(index, ani_array[0], ani_array[1]);
            this.RunAnimation(index, ani_array[0], ani_array[1]);
        }
    }

    /// <summary>
    /// Cross-fades the body clip if one is named. DTRAP ignores the equipment name: it always plays
    /// the default gun clip, clears the rotate set-up left by ChangeAnimation, and resets the gun
    /// transform. The other modes cross-fade the named equipment clip.
    /// </summary>
    private  void RunAnimation(int index, string chr, string equip) {
        if (chr != null && chr.Length > 0) BaseGame.humanObj[index]._body.animation.CrossFade(chr);
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
			string s = "obj_sho_shotgun_default";
            BaseGame.humanObj[index]._equip.animation.clip = null;
            BaseGame.humanObj[index]._equip.animation.wrapMode = WrapMode.Default;
            BaseGame.humanObj[index]._equip.animation.Play( s );
            SyncTrapGunTransform(BaseGame.humanObj[index]._equip.transform.FindChild("sho_shotgun_body"));
        } else if (equip != null && equip.Length > 0) 
            BaseGame.humanObj[index]._equip.animation.CrossFade(equip);
    }

    /// <summary>
    /// Works in two ways. While _start_ani is set, a time of zero or less reads as not playing and
    /// the flag is kept; the first positive time returns true and clears it. Otherwise a clip
    /// counts as playing when its time is not zero and below its length: with length 2.0, time 1.2
    /// gives true and time 2.0 gives false. The flag is shared, so whichever state is checked first
    /// clears it.
    /// </summary>
    public bool IsPlaying(AnimationState ani_state) {
		if( ani_state == null ) return false;
        if (this._start_ani) {
            if (ani_state.time <= 0) return false;
            this._start_ani = false;
            return true;
        }
        if (ani_state.time == 0) return false;
        if (ani_state.time < ani_state.length) return true;
        return false;
    }

    /// <summary>
    /// Asks Unity directly, but only while no action is running; during DT_AIM_AND_WAIT, for
    /// example, the result is false.
    /// </summary>
    public bool IsPlaying(int line_num, string name) {
        if (this._action_status == ACTIONSTATUS.ACTION_EMPTY) return BaseGame.humanObj[line_num]._body.animation.IsPlaying(name);
        return false;
    }

    /// <summary>
    /// DTRAP always returns its first wait clip; ARC has one choice; any other mode picks one of
    /// two kayak clips. The chosen index is kept in _ani_idx.
    /// </summary>
    public string GetIdelName() {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
			 string[] array = { "chr_sho_wait_01", "chr_sho_wait_02", "chr_sho_wait_03" };
            _ani_idx = 0;
            return array[this._ani_idx];
        } else if (BaseGame.gameIndex == MyConstants.ARC) {
			 string[] array = { "chr_arc_01" };
            _ani_idx = UnityEngine.Random.Range(0, array.Length);
            return array[this._ani_idx];
        } else {
			string[] array = { "chr_can_01", "chr_can_ready_02" };
            _ani_idx = UnityEngine.Random.Range(0, array.Length);
            return array[this._ani_idx];
        }
    }

    /// <summary>
    /// Maps a body idle clip to the equipment clip at the same index. An unlisted name falls back
    /// to the first equipment clip. DTRAP, and any mode outside the three, returns an empty string.
    /// A null strIdle throws in ARC and KAYAK.
    /// </summary>
    public string GetIdleNameToEquip(string strIdle) {
        string result = string.Empty;
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            return result;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            string[] array = new string[]
			{
				"chr_arc_01"
			};
            string[] array2 = new string[]
			{
				"obj_arc_bow_01"
			};
            for (int i = 0; i < array.Length; i++) {
                if (strIdle.Equals(array[i])) {
                    return array2[i];
                }
            }
            result = array2[0];
            return result;
        }
        if (BaseGame.gameIndex == MyConstants.KAYAK) {
            string[] array3 = new string[]
			{
				"chr_can_01",
				"chr_can_ready_02"
			};
            string[] array4 = new string[]
			{
				"obj_can_01",
				"obj_can_ready_02"
			};
            for (int j = 0; j < array3.Length; j++) {
                if (strIdle.Equals(array3[j])) {
                    return array4[j];
                }
            }
            result = array4[0];
        }
        return result;
    }

    private bool IsPlaying(string name) {
        AnimationState ani_state = BaseGame.humanObj[BaseGame.myLineNumber]._body.animation[name];
        return this.IsPlaying(ani_state);
    }

    /// <summary>
    /// Only ARC has a fire clip to wait for. For the other modes the empty name returns false
    /// straight away, so the fire steps go on without waiting. Only the body clip at index 0 is
    /// checked.
    /// </summary>
    private bool IsPlayingForFire() {
        string[] array = new string[2];
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            array[0] = string.Empty;
            array[1] = string.Empty;
        } else if (BaseGame.gameIndex == MyConstants.ARC) {
            array[0] = "chr_arc_03";
            array[1] = "obj_arc_bow_03";
        } else {
            array[0] = string.Empty;
            array[1] = string.Empty;
        }
        int num = 0;
        if (array[num] == null || array[num].Length <= 0) {
            return false;
        }
        AnimationState ani_state = BaseGame.humanObj[BaseGame.myLineNumber]._body.animation[array[num]];
        return this.IsPlaying(ani_state);
    }

    /// <summary>
    /// ARC lists one clip each, so both random draws give index 0. Other modes return empty
    /// strings, which UpdateAni_Play_Fire takes to mean no fire animation.
    /// </summary>
    public string[] GetFireName() {
        string[] array = new string[2];
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            array[0] = string.Empty;
            array[1] = string.Empty;
        } else if (BaseGame.gameIndex == MyConstants.ARC) {
			string[] chr_ani = { "chr_arc_03" };
			string[] equip_ani = { "obj_arc_bow_03" };
            int num = UnityEngine.Random.Range(0, chr_ani.Length);
            array[0] = chr_ani[num];
            num = UnityEngine.Random.Range(0, equip_ani.Length);
            array[1] = equip_ani[num];
        } else {
            array[0] = string.Empty;
            array[1] = string.Empty;
        }
        return array;
    }

    /// <summary>
    /// Chooses the next idle pair for a line. DTRAP: when any of the first record-length ranking
    /// entries is above zero, the third wait clip is replaced by the second, making wait_02 twice
    /// as likely as wait_01. ranking must be at least as long as record. DTRAP leaves the equipment
    /// name empty because RunAnimation plays its own gun clip. KAYAK uses standing and menu poses
    /// with no paddle clip during IDLE_ALL or RESULT, and the ready pair otherwise.
    /// </summary>
    private string[] GetIdleNextAnimation(int index) {
        string[] array = new string[2];
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            bool flag = false;
            if (BaseGame.record != null) {
                for (int i = 0; i < BaseGame.record.Length; i++) {
                    if (BaseGame.ranking[i] > 0) {
                        flag = true;
                        break;
                    }
                }
            }
            string[] array2 = new string[]
			{
				"chr_sho_wait_01",
				"chr_sho_wait_02",
				"chr_sho_wait_03"
			};
            if (flag) {
                array2[2] = "chr_sho_wait_02";
            }
            int num = UnityEngine.Random.Range(0, array2.Length);
            array[0] = array2[num];
            array[1] = string.Empty;
            return array;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
			string[] chr_ani = { "chr_arc_01" };
			string[] equip_ani = { "obj_arc_bow_01" };
            int num = UnityEngine.Random.Range(0, chr_ani.Length);
            array[0] = chr_ani[num];
            array[1] = equip_ani[num];
        } else if (BaseGame.gameIndex == MyConstants.KAYAK) {
            if (this._ani_type == AniStateType.IDLE_ALL || this._ani_type == AniStateType.RESULT) {
                string[] array2 = new string[]
				{
					"chr_stay_01",
					"chr_stay_02",
					"chr_menu_01",
					"chr_menu_02",
					"chr_menu_top",
					"chr_menu_shoes"
				};
                int num = UnityEngine.Random.Range(0, array2.Length);
                array[0] = array2[num];
                array[1] = string.Empty;
                return array;
            }
			string[] chr_ani = { "chr_can_ready_02" };
			string[] equip_ani = { "obj_can_ready_02" };
            int num2 = UnityEngine.Random.Range(0, chr_ani.Length);
            array[0] = chr_ani[num2];
            array[1] = equip_ani[num2];
        }
        return array;
    }

    /// <summary>
    /// Clearing a row makes the next GetNowAniname pick a fresh idle for that line.
    /// </summary>
    private void ResetAniname(int index) {
        this._ani_name[index, 0] = string.Empty;
        this._ani_name[index, 1] = string.Empty;
    }

    /// <summary>
    /// Chooses and stores an idle pair on first use, then returns the stored names through the ref
    /// parameters. In a mode outside the three the stored names stay null.
    /// </summary>
    private void GetNowAniname(int index, ref string ani_name, ref string ani_equip) {
        if (this._ani_name[index, 0].Length <= 0) {
            string[] array = this.GetIdleNextAnimation(index);
            this._ani_name[index, 0] = array[0];
            this._ani_name[index, 1] = array[1];
        }
        ani_name = this._ani_name[index, 0];
        ani_equip = this._ani_name[index, 1];

        if (ani_name == null) {
            Debug.Log(ani_name);
        }
    }

    private void SetNowAniname(int index, string ani_name, string ani_equip) {
        this._ani_name[index, 0] = ani_name;
        this._ani_name[index, 1] = ani_equip;
    }

    /// <summary>
    /// Always false, so the ARC sighting branch always runs.
    /// </summary>
    private bool IsSliderDragging() {
        return false;
    }

    /// <summary>
    /// KAYAK, and any other mode, uses the canoe table.
    /// </summary>
    public void UpdateAnimation(GGameState state) {
        if (BaseGame.gameIndex == MyConstants.DTRAP) {
            this.UpdateAnimation_Dtrap(state);
            return;
        }
        if (BaseGame.gameIndex == MyConstants.ARC) {
            this.UpdateAnimation_Arc(state);
            return;
        }
        this.UpdateAnimation_Canoe(state);
    }

    /// <summary>
    /// Maps each game state to an animation step for DTRAP. Introduction and mission states run the
    /// all-player idle. Round states set PLAY, which DTRAP then ignores in UpdateAni_Play. Result
    /// and ability states do nothing here. Only PROCESSING runs the _ani_type state machine through
    /// UpdateAni.
    /// </summary>
    private void UpdateAnimation_Dtrap(GGameState state) {
        switch (state) {
            case GGameState.EMPTY:
            case GGameState.RESTART:
                break;
            case GGameState.INTRODUCE:
            case GGameState.INTRODUCE_ALL_PLAYER:
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            case GGameState.INTRODUCE_EACH_PLAYER:
            case GGameState.INTRODUCE_EVENTS:
            case GGameState.MISSION:
            case GGameState.MISSION_DISP:
            case GGameState.MISSION_HIDE:
                if (BaseGame.gameIndex == MyConstants.KAYAK) {
                    this._ani_type = AniStateType.IDLE_EACH;
                    break;
                }
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            case GGameState.BEGINNING_START:
                break;
            case GGameState.ROUND:
            case GGameState.ROUND_START:
            case GGameState.ROUND_START_HIDE:
            case GGameState.ROUND_READY:
            case GGameState.ROUND_GO:
            case GGameState.ROUND_SHOT:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.ROUND_SIGHTING:
                this._ani_type = AniStateType.PLAY_SIGHTING;
                this.UpdateAni_Play_Sighting();
                break;
            // ROUND_FIRE does not set a state first, so UpdateAni_Play_Fire starts a shot only
            // when the earlier round states left _ani_type at PLAY.
            case GGameState.ROUND_FIRE:
                this.UpdateAni_Play_Fire();
                break;
            case GGameState.ROUND_CLOSING:
            case GGameState.ROUND_DISP_SCORE:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.FOUL:
            case GGameState.DISQUALIFY:
            case GGameState.TIMEOUT:
                this.UpdateAni_Mistake();
                break;
            case GGameState.TOTAL_RESULT:
            case GGameState.TOTAL_RESULT_SHOW:
            case GGameState.TOTAL_RESULT_DISP_SCORE:
            case GGameState.TOTAL_RESULT_DISP_STAT:
            case GGameState.ROUND_RESULT:
            case GGameState.ROUND_RESULT_SHOW:
            case GGameState.ROUND_RESULT_DISP_SCORE:
            case GGameState.ABILITY_INIT:
            case GGameState.ABILITY_START:
            case GGameState.ABILITY_END: {
                    break;
                }
            case GGameState.PERSON_RECORD:
            case GGameState.NEW_RECORD:
            case GGameState.WORLD_RECORD: {
                    this.UpdateAni_Winer();
                    break;
                }
            // Awards start the win animation directly, which in DTRAP plays only for the local
            // player.
            case GGameState.AWARDS_INIT: {
                    this.UpdateAni_Win();
                    break;
                }
            case GGameState.PROCESSING: {
                    this.UpdateAni();
                    break;
                }
        }
    }

    /// <summary>
    /// KAYAK's table. Introduction and mission states only record IDLE_EACH, which UpdateAni
    /// ignores in KAYAK. Round states reach UpdateAni_Play, which does nothing for KAYAK.
    /// </summary>
    private void UpdateAnimation_Canoe(GGameState state) {
        switch (state) {
            case GGameState.EMPTY:
            case GGameState.RESTART:
                break;
            case GGameState.INTRODUCE:
            case GGameState.INTRODUCE_ALL_PLAYER:
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            case GGameState.INTRODUCE_EACH_PLAYER:
            case GGameState.INTRODUCE_EVENTS:
            case GGameState.MISSION:
            case GGameState.MISSION_DISP:
            case GGameState.MISSION_HIDE:
                if (BaseGame.gameIndex == MyConstants.KAYAK) {
                    this._ani_type = AniStateType.IDLE_EACH;
                    break;
                }
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            case GGameState.BEGINNING_START:
                break;
            case GGameState.ROUND:
            case GGameState.ROUND_START:
            case GGameState.ROUND_START_HIDE:
            case GGameState.ROUND_READY:
            case GGameState.ROUND_GO:
            case GGameState.ROUND_SHOT:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.ROUND_SIGHTING:
                this._ani_type = AniStateType.PLAY_SIGHTING;
                this.UpdateAni_Play_Sighting();
                break;
            case GGameState.ROUND_FIRE:
                this.UpdateAni_Play_Fire();
                break;
            case GGameState.ROUND_CLOSING:
            case GGameState.ROUND_DISP_SCORE:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.FOUL:
            case GGameState.DISQUALIFY:
            case GGameState.TIMEOUT:
                this.UpdateAni_Mistake();
                break;
            case GGameState.TOTAL_RESULT:
            case GGameState.TOTAL_RESULT_SHOW:
            case GGameState.TOTAL_RESULT_DISP_SCORE:
            case GGameState.TOTAL_RESULT_DISP_STAT:
            case GGameState.ROUND_RESULT:
            case GGameState.ROUND_RESULT_SHOW:
            case GGameState.ROUND_RESULT_DISP_SCORE:
            case GGameState.ABILITY_INIT:
            case GGameState.ABILITY_START:
            case GGameState.ABILITY_END: {
                    break;
                }
            case GGameState.PERSON_RECORD:
            case GGameState.NEW_RECORD:
            case GGameState.WORLD_RECORD: {
                    this.UpdateAni_Winer();
                    break;
                }
            case GGameState.AWARDS_INIT: {
                    this.UpdateAni_Win();
                    break;
                }
            case GGameState.PROCESSING: {
                    this.UpdateAni();
                    break;
                }
        }
    }

    /// <summary>
    /// ARC's table runs the all-player idle through every introduction and mission state. Sighting
    /// is skipped only while IsSliderDragging returns true, which it does not.
    /// </summary>
    private void UpdateAnimation_Arc(GGameState state) {
        switch (state) {
            case GGameState.EMPTY:
            case GGameState.RESTART:
                break;
            case GGameState.INTRODUCE:
            case GGameState.INTRODUCE_ALL_PLAYER:
            case GGameState.INTRODUCE_EACH_PLAYER:
            case GGameState.INTRODUCE_EVENTS:
            case GGameState.MISSION:
            case GGameState.MISSION_DISP:
            case GGameState.MISSION_HIDE:
                this.UpdateAni_Idle(AniStateType.IDLE_ALL);
                break;
            case GGameState.BEGINNING_START:
                break;
            case GGameState.ROUND:
            case GGameState.ROUND_START:
            case GGameState.ROUND_START_HIDE:
            case GGameState.ROUND_READY:
            case GGameState.ROUND_GO:
            case GGameState.ROUND_SHOT:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.ROUND_SIGHTING:
                if (this.IsSliderDragging()) {
                    break;
                }
                this._ani_type = AniStateType.PLAY_SIGHTING;
                this.UpdateAni_Play_Sighting();
                break;
            case GGameState.ROUND_FIRE:
                this.UpdateAni_Play_Fire();
                break;
            case GGameState.ROUND_CLOSING:
            case GGameState.ROUND_DISP_SCORE:
                this._ani_type = AniStateType.PLAY;
                this.UpdateAni_Play();
                break;
            case GGameState.FOUL:
            case GGameState.DISQUALIFY:
            case GGameState.TIMEOUT:
                this.UpdateAni_Mistake();
                break;
            case GGameState.TOTAL_RESULT:
            case GGameState.TOTAL_RESULT_SHOW:
            case GGameState.TOTAL_RESULT_DISP_SCORE:
            case GGameState.TOTAL_RESULT_DISP_STAT:
            case GGameState.ROUND_RESULT:
            case GGameState.ROUND_RESULT_SHOW:
            case GGameState.ROUND_RESULT_DISP_SCORE:
            case GGameState.ABILITY_INIT:
            case GGameState.ABILITY_START:
            case GGameState.ABILITY_END: {
                    break;
                }
            case GGameState.PERSON_RECORD:
            case GGameState.NEW_RECORD:
            case GGameState.WORLD_RECORD: {
                    this.UpdateAni_Winer();
                    break;
                }
            case GGameState.AWARDS_INIT: {
                    this.UpdateAni_Win();
                    break;
                }
            case GGameState.PROCESSING: {
                    this.UpdateAni();
                    break;
                }
        }
    }
    /// <summary>
    /// Numbers the three modes 0 to 2; MAX equals their count.
    /// </summary>
    private enum MODE {
        TRAP = 0,
        ARCHERY = 1,
        CANOE = 2,
        MAX = 3
    }
}
