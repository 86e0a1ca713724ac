/*
 * A singleton that swaps the visible head, hair or hat, goggles, clothing materials and held
 * equipment on the character models in BaseGame.humanObj, one slot at a time. The first instance()
 * call runs Init, which loads two CharacterAsset databases indexed by (int)_gender; prefab names
 * and materials come from these. Each Wears* entry point first stores a game type in the gameType
 * field and then calls change_all, and the change_* methods read that field, so it must be set
 * before they run. Most change methods copy the slot's stored gender into the passed playerAttrs
 * before looking anything up. New parts stay visible only when the slot equals BaseGame.slotIndex.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using UnityEngine;

public class CharacterWear
{
    /// <summary>
    /// Index 0 is loaded from "_male" and index 1 from "_female", and lookups cast the gender enum
    /// to an index, so only gender values 0 and 1 are usable.
    /// </summary>
    public CharacterAsset[] _objectDatabase;
    /// <summary>
    /// Guard so InitDatabase loads the two databases once.
    /// </summary>
    public bool isObjectDatabase = false;
    /// <summary>
    /// True after Init and WearsMainmenu, false after any sport Wears* call; WearsChangeSlot reads
    /// it to decide whether to remove the goggle.
    /// </summary>
    public bool isTopMenu = false;
    /// <summary>
    /// Set whenever an equip or body animation is started and cleared by DestroyEquip.
    /// </summary>
    public bool isPlayEquipAni = false;

    /// <summary>
    /// Holds an EN_GAMETYPE value as an int; it is cast back whenever it is passed to a database
    /// lookup.
    /// </summary>
    int gameType;
    public CharacterWear()
    {
    }
   private static CharacterWear _instance = null;
    /// <summary>
    /// Lazily creates and initializes the single instance on the first call; later calls return
    /// that same object.
    /// </summary>
    public static CharacterWear instance()
    {
        if (_instance == null)
        {
            _instance = new CharacterWear();
            _instance.Init();
        }

        return _instance;
    }

    public void Init()
    {
        gameType = 1;
        isTopMenu = true;
        InitDatabase();
    }

    void SetGameType(int type)
    {
		gameType = type;
    }

    void InitDatabase()
    {
        if (isObjectDatabase)
            return;

        // One asset database per gender, in the same order as the path array below.
        _objectDatabase = new CharacterAsset[2];

        string[] path = { "male", "female", };

		for (int i = 0; i < 2; ++i)
		{
            _objectDatabase[i] = new CharacterAsset();
            // The "_" + gender name form matches the one playerObject uses when it loads its own
            // database.
            _objectDatabase[i].loadResource("_" + path[i]);
        }

        isObjectDatabase = true;
    }

    /// <summary>
    /// If the slot has an equipment object it is destroyed; otherwise the call goes to the gender
    /// database's DestoryGun. The slot's _equip field itself is not reassigned here.
    /// </summary>
    private void DestroyEquip(int slot, BaseChar playerAttrs)
    {
        GameObject human = BaseGame.humanObj[slot]._body;
        GameObject _gun = BaseGame.humanObj[slot]._equip;
        isPlayEquipAni = false;

        if (_gun)
        {
            Debug.Log("[DestoryEquip] success!!, " + _gun.name);
            GameObject.Destroy(_gun);
        }

        else 
            _objectDatabase[(int)playerAttrs._gender].DestoryGun(slot, playerAttrs, human, _gun);
    }

    /// <summary>
    /// Both tables are indexed by the numeric Accessory.Type value, so a type must be below 7. For
    /// example, a value of 3 loads "animation/ani_menu/obj_menu_gun" and plays the clip
    /// "obj_menu_gun". NONE and GOGGLE return before indexing.
    /// </summary>
    void AddObjEquipAnimation(GameObject equip, Accessory.Type type)
    {
        string[] ResAnimString = { "",
                                    "",
                                    "obj_menu_pole",
                                    "obj_menu_gun",
                                    "obj_menu_canoe",
                                    "obj_menu_paddle",
                                    "obj_menu_bow",
        };

        // Every entry loops, so an equip animation keeps playing until the object is removed.
        WrapMode[] AnimMode = {  WrapMode.Loop,
                                    WrapMode.Loop,
                                    WrapMode.Loop,
                                    WrapMode.Loop,
                                    WrapMode.Loop,
                                    WrapMode.Loop,
                                    WrapMode.Loop,
        };

        if (equip == null || type == Accessory.Type.NONE || type == Accessory.Type.GOGGLE)
        {
            return;
        }

        int i = (int)type;

        // CANOE, ROW and POL put the clip on a child found under the same name as the clip, while
        // every other type animates the equipment root itself.
        switch (type)
        {
            case Accessory.Type.CANOE:
                {
                    GameObject childEquipGun = ObjectTools.findChild(equip, ResAnimString[i]);
                    ObjectTools.AddAnymationClip(childEquipGun, "animation/ani_menu/" + ResAnimString[i], AnimMode[i]);
                    childEquipGun.animation.Play(ResAnimString[i]);
                    isPlayEquipAni = true;
                }
                break;

            case Accessory.Type.ROW:
                {
                    GameObject childEquipGun = ObjectTools.findChild(equip, ResAnimString[i]);
                    ObjectTools.AddAnymationClip(childEquipGun, "animation/ani_menu/" + ResAnimString[i], AnimMode[i]);
                    childEquipGun.animation.Play(ResAnimString[i]);
                    isPlayEquipAni = true;
                }
                break;

            case Accessory.Type.POL:
                {
                    GameObject childEquipGun = ObjectTools.findChild(equip, ResAnimString[i]);
                    ObjectTools.AddAnymationClip(childEquipGun, "animation/ani_menu/" + ResAnimString[i], AnimMode[i]);
                    childEquipGun.animation.Play(ResAnimString[i]);
                    isPlayEquipAni = true;
                }
                break;

            default:
                {
                    ObjectTools.AddAnymationClip(equip, "animation/ani_menu/" + ResAnimString[i], AnimMode[i]);
                    equip.animation.Play(ResAnimString[i]);
                    isPlayEquipAni = true;
                }
                break;
        }
    }

    /// <summary>
    /// Same indexing as AddObjEquipAnimation, but it uses the "chr_" clip names and always animates
    /// the body root, so the body pose matches the equipment clip of the same index.
    /// </summary>
    void BodyAnimation(GameObject body, Accessory.Type type)
    {
        string[] ResAnimString = { "",
                                    "",
                                    "chr_menu_pole",
                                    "chr_menu_gun",
                                    "chr_menu_canoe",
                                    "chr_menu_paddle",
                                    "chr_menu_bow"
        };

        WrapMode[] AnimMode =
		    {    WrapMode.Loop,
                WrapMode.Loop,
                WrapMode.Loop,
                WrapMode.Loop,
                WrapMode.Loop,
                WrapMode.Loop,
                WrapMode.Loop
		    };

        if (body == null || type == Accessory.Type.NONE || type == Accessory.Type.GOGGLE)
        {
            return;
        }

        int i = (int)type;

        ObjectTools.AddAnymationClip(body, "animation/ani_menu/" + ResAnimString[i], AnimMode[i]);
        body.animation.Play(ResAnimString[i]);
        isPlayEquipAni = true;
    }

    /// <summary>
    /// The gameType parameter shadows the int field. Swim, shoot, kayak and archery take the hat
    /// branch and every other type takes the hair branch, so which one is shown depends on the game
    /// type and not on whether change_hat or change_hair was called.
    /// </summary>
    void ChangeHatAndHair(int slot, BaseChar playerAttrs, EN_GAMETYPE gameType, BaseChar.EN_GENDER gender)
    {
        GameObject _head_root = BaseGame.humanObj[slot]._head_root;
        GameObject hair = BaseGame.humanObj[slot]._bodyHair;
        GameObject hat = BaseGame.humanObj[slot]._bodyCap;

        // The gender is written into the attributes because every database index below is taken
        // from it.
        playerAttrs._gender = gender;

        //hat여부
        if (gameType == EN_GAMETYPE.EN_SWIM || gameType == EN_GAMETYPE.EN_SHOOT || gameType == EN_GAMETYPE.EN_KAYAK || gameType == EN_GAMETYPE.EN_ARCHERY)
        {
            int index = _objectDatabase[(int)playerAttrs._gender].GetIndexToModel("hatobjs", gameType, playerAttrs);

            // A negative index means there is no hat for this game type; the method returns before
            // hiding the hair or touching the old hat.
            if (index < 0)
                return;

            if (hair)
            {
                hair.SetActiveRecursively(false);
            }

            if (hat)
            {
                Debug.Log("Destory success!!, _bodyCap=" + hat.name);
                GameObject.Destroy(hat);
            }

            // The prefab path is "prefabs/<gender>/hat/<name>", with the name looked up by the
            // index found above.
            GameObject modeling = (GameObject)Resources.Load("prefabs/" + playerAttrs.gender + "/hat/" + _objectDatabase[(int)playerAttrs._gender].getObjectName("hatobjs", index));

            hat = (GameObject)GameObject.Instantiate(modeling, Vector3.zero, Quaternion.identity);
            hat.transform.localScale = new Vector3(6.0f, 6.0f, 1.0f);
            // The new hat is stored back into the slot so later calls can find it and destroy it.
            BaseGame.humanObj[slot]._bodyCap = hat;

            hat.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearMaterial(gameType, "hat", playerAttrs);

            ObjectTools.addChildObject(_head_root, (GameObject)hat);

            // Only the active slot shows the new part; every other slot keeps it hidden.
            if (BaseGame.slotIndex != slot)
                hat.SetActiveRecursively(false);
        }

        //hair여부
        else
        {
            // The model is picked by _hairIndex / 3 (index 7 gives model 2), while the full
            // _hairIndex goes to GetHairColor below.
            string str_hair = _objectDatabase[(int)playerAttrs._gender].getObjectName("hairobjs", (playerAttrs._hairIndex / 3));

            // An empty name means no hair model, and the method returns before the hat is hidden.
            if (str_hair.Length <= 0)
                return;

            if (hat)
                hat.SetActiveRecursively(false);

            if (hair)
                GameObject.Destroy(hair);

            GameObject modeling = (GameObject)Resources.Load("prefabs/" + playerAttrs.gender + "/hair/" + str_hair);

            hair = (GameObject)GameObject.Instantiate(modeling, Vector3.zero, Quaternion.identity);
            hair.transform.localScale = new Vector3(6.0f, 6.0f, 1.0f);
            BaseGame.humanObj[slot]._bodyHair = hair;

            Color new_color = Avatar.instance().GetHairColor(playerAttrs._gender, playerAttrs._hairIndex);
            // The colour is written back into the attributes as a Vector4 and then applied to the
            // hair material.
            playerAttrs._hair_color = new Vector4(new_color.r, new_color.g, new_color.b, new_color.a);
            hair.gameObject.renderer.material.color = playerAttrs._hair_color;

            ObjectTools.addChildObject(_head_root, hair);

            if (BaseGame.slotIndex != slot)
                hair.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Returns true only when a goggle was made and stored in the slot's _bodyGoggle. It returns
    /// false when the face has no "Dummy_head" child or when no goggle model exists for the current
    /// game type.
    /// </summary>
    bool CreateGoggle(int slot, BaseChar playerAttrs)
    {
        GameObject Dummy_head = ObjectTools.findChild(BaseGame.humanObj[slot]._bodyFace, "Dummy_head");

        if (Dummy_head == null)
        {
            return false;
        }

        int index = _objectDatabase[(int)playerAttrs._gender].GetIndexToModel("goggleobjs", (EN_GAMETYPE)gameType, playerAttrs);

        if (index < 0)
            return false;

        GameObject modeling = (GameObject)Resources.Load("prefabs/common/goggle/" + _objectDatabase[(int)playerAttrs._gender].getObjectName("goggleobjs", index));

        BaseGame.humanObj[slot]._bodyGoggle = (GameObject)GameObject.Instantiate(modeling, Vector3.zero, Quaternion.identity);
        BaseGame.humanObj[slot]._bodyGoggle.transform.localScale = new Vector3(6.0f, 6.0f, 1.0f);

        ObjectTools.addChildObject(Dummy_head, BaseGame.humanObj[slot]._bodyGoggle);

        if (BaseGame.slotIndex != slot)
            BaseGame.humanObj[slot]._bodyGoggle.SetActiveRecursively(false);

        return true;
    }

    /// <summary>
    /// The head goes first because change_headTogender replaces _bodyFace, and change_goggle at the
    /// end searches that new face for "Dummy_head". The head step also re-applies bust and pants
    /// through change_face, so those two are set twice.
    /// </summary>
    void change_all(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        change_head(slot, playerAttrs);
        change_hair(slot, playerAttrs);
        change_bust(slot, playerAttrs);
        change_pants(slot, playerAttrs);
        change_shoes(slot, playerAttrs);
        change_goggle(slot, playerAttrs);
    }

    /// <summary>
    /// Applies the mask material to the face and then re-applies shirt and pants, using the gender
    /// stored for the slot.
    /// </summary>
    void change_face(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        GameObject face = BaseGame.humanObj[slot]._bodyFace;

        face.renderer.material = _objectDatabase[(int)playerAttrs._gender].getMaskMaterial(playerAttrs);

        change_bust(slot, playerAttrs);
        change_pants(slot, playerAttrs);
    }

    /// <summary>
    /// Same as the two-argument version, but it uses the given gender for the face, shirt and
    /// pants.
    /// </summary>
    void change_face(int slot, BaseChar playerAttrs, BaseChar.EN_GENDER gender)
    {
        playerAttrs._gender = gender;

        GameObject face = BaseGame.humanObj[slot]._bodyFace;

        face.renderer.material = _objectDatabase[(int)playerAttrs._gender].getMaskMaterial(playerAttrs);

        change_bust(slot, playerAttrs, gender);
        change_pants(slot, playerAttrs, gender);

    }

    /// <summary>
    /// Changes only the face material and leaves the clothing alone.
    /// </summary>
    void change_face_only(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        GameObject face = BaseGame.humanObj[slot]._bodyFace;

        face.renderer.material = _objectDatabase[(int)playerAttrs._gender].getMaskMaterial(playerAttrs);
    }

    /// <summary>
    /// Loads "prefabs/&lt;gender&gt;/face/&lt;name&gt;" for _faceIndex, swaps it in for the slot's
    /// current face under the head bone, sets its scale to 1, and then applies the materials
    /// through change_face.
    /// </summary>
    void change_headTogender(int slot, BaseChar playerAttrs, BaseChar.EN_GENDER _gender)
    {
        playerAttrs._gender = _gender;

		GameObject _head_root = BaseGame.humanObj[slot]._head_root;
		
		//face
		string path 		= "prefabs/" + playerAttrs.gender +
							"/face/" + _objectDatabase[(int)playerAttrs._gender].getObjectName("faceobjs", playerAttrs._faceIndex);
		
		 GameObject face = (GameObject)Resources.Load(path, typeof(GameObject));
		// If the prefab does not load, the method returns before the old face is destroyed, so the
		// current head stays.
		if( face == null )	return;
		
		face = (GameObject)GameObject.Instantiate(face);
		
		GameObject g_face = BaseGame.humanObj[slot]._bodyFace;
		
		if (g_face)
		{
			GameObject.Destroy(g_face);
			g_face = null;
		}
		
		g_face = ObjectTools.addChildObject(_head_root, face);
		g_face.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		BaseGame.humanObj[slot]._bodyFace = g_face;

        change_face(slot, playerAttrs, playerAttrs._gender);
		
		if (BaseGame.slotIndex != slot)
			g_face.SetActiveRecursively(false);
      
    }

    /// <summary>
    /// Replaces the shirt mesh's material with the one the database gives for the current game
    /// type.
    /// </summary>
    void change_bust(int slot, BaseChar playerAttrs, BaseChar.EN_GENDER gender)
    {
        playerAttrs._gender = gender;

        GameObject _body_bust = BaseGame.humanObj[slot]._bodyShirt;

        _body_bust.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearShirtMaterial((EN_GAMETYPE)gameType, playerAttrs);
    }

    /// <summary>
    /// In swimming the shirt is also re-applied, through the overload that reads the gender from
    /// the slot rather than from the argument.
    /// </summary>
    void change_pants(int slot, BaseChar playerAttrs, BaseChar.EN_GENDER gender)
    {
        playerAttrs._gender = gender;

        GameObject _body_leg = BaseGame.humanObj[slot]._bodyPants;

        _body_leg.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearPantsMaterial((EN_GAMETYPE)gameType, playerAttrs);

        if (gameType == (int)EN_GAMETYPE.EN_SWIM)
            change_bust(slot, playerAttrs);
    }

    /// <summary>
    /// Shoes are hidden in swimming and shown for every other game type. updateWhenOffscreen keeps
    /// the skinned mesh updating even while its bounds are off screen.
    /// </summary>
    public void change_shoes(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        GameObject _body_shose = BaseGame.humanObj[slot]._bodyShoe;

        _body_shose.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearShoesMaterial((EN_GAMETYPE)gameType, playerAttrs);

        SkinnedMeshRenderer shoeSmr = _body_shose.GetComponent<SkinnedMeshRenderer>();

        if (gameType == (int)EN_GAMETYPE.EN_SWIM)
            shoeSmr.enabled = false;
        else
            shoeSmr.enabled = true;

        shoeSmr.updateWhenOffscreen = true;
    }

    /// <summary>
    /// Goggles are handled only in swimming and the top menu; any other game type returns and
    /// leaves any existing goggle as it is.
    /// </summary>
    public void change_goggle(int slot, BaseChar playerAttrs)
    {
        if (gameType != (int)EN_GAMETYPE.EN_SWIM && gameType != (int)EN_GAMETYPE.EN_TOPMENU)
            return;

        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        GameObject _goggle = BaseGame.humanObj[slot]._bodyGoggle;
        if (_goggle)
        {
            GameObject.Destroy(_goggle);
            // Only the local reference is cleared; the slot's _bodyGoggle changes only if
            // CreateGoggle makes a new one.
            _goggle = null;
        }

        if (CreateGoggle(slot, playerAttrs) == false)
            return;

        // Swimming uses the generic "goggle" wear material with a shader looked up by name; the
        // top menu uses GetWearGoggleMaterial instead.
        if (gameType == (int)EN_GAMETYPE.EN_SWIM)
        {
            BaseGame.humanObj[slot]._bodyGoggle.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearMaterial((EN_GAMETYPE)gameType, "goggle", playerAttrs);
            BaseGame.humanObj[slot]._bodyGoggle.renderer.material.shader = Shader.Find("Mobile/Particles/Alpha Blended");
        }
        else if (gameType == (int)EN_GAMETYPE.EN_TOPMENU)
        {
            BaseGame.humanObj[slot]._bodyGoggle.renderer.material = _objectDatabase[(int)playerAttrs._gender].GetWearGoggleMaterial((EN_GAMETYPE)gameType, playerAttrs);
        }
    }

    public void change_pants(int slot, BaseChar playerAttrs)
    {
        change_pants(slot, playerAttrs,
                    BaseGame.humanObj[slot]._playerAttrs._gender);
    }

    /// <summary>
    /// Makeup lives in the face's mask material, so only the face material is refreshed.
    /// </summary>
    public void change_makeup(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        change_face_only(slot, playerAttrs);
    }

    public void change_head(int slot, BaseChar playerAttrs)
    {
        change_headTogender(slot, playerAttrs, 
					BaseGame.humanObj[slot]._playerAttrs._gender);
    }

    /// <summary>
    /// Identical to change_hair, since ChangeHatAndHair picks hat or hair from gameType.
    /// </summary>
    public void change_hat(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        ChangeHatAndHair(slot, playerAttrs,
                        (EN_GAMETYPE)gameType,
                        playerAttrs._gender);
    }

    public void change_hair(int slot, BaseChar playerAttrs)
    {
        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        ChangeHatAndHair(slot, playerAttrs,
                        (EN_GAMETYPE)gameType,
                        playerAttrs._gender);
    }

    public void change_bust(int slot, BaseChar playerAttrs)
    {
        change_bust(slot, playerAttrs, 
					BaseGame.humanObj[slot]._playerAttrs._gender);
    }

    /// <summary>
    /// A slot that is not the active slot gets its equipment removed instead, and the method
    /// returns. A type that has no case also returns, without starting any animation.
    /// </summary>
    public void change_equip(int slot, Accessory.Type type, BaseChar playerAttrs)
    {
        GameObject _body = BaseGame.humanObj[slot]._body;   
        GameObject _equip = BaseGame.humanObj[slot]._equip;

        if (BaseGame.slotIndex != slot)
        {
            DestroyEquip(slot, playerAttrs);
            return;
        }

        if (BaseGame.humanObj[slot] == null)
            return;

        // The world position of the scene object "03_chr_bar" is used only to place the ROW
        // equipment.
        Vector3 _equip_pos = GameObject.Find("03_chr_bar").GetComponent<Transform>().position;

        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

        switch (type)
        {
            case Accessory.Type.GUN:
                _equip = _objectDatabase[(int)playerAttrs._gender].AttachedGun(slot, playerAttrs, ref _body, ref _equip);
                break;

            // For the canoe the local position is set after parenting, so the offset is measured
            // from the body.
            case Accessory.Type.CANOE:
                _objectDatabase[(int)playerAttrs._gender].AttachedUIKayakChild(slot, playerAttrs, ref _body, ref _equip, true, false);
                BaseGame.humanObj[slot]._equip = _equip;
                _equip.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                _equip.transform.localScale = new Vector3(5.94f, 5.94f, 1.0f);
                ObjectTools.addChildObject(_body, _equip);
                _equip.transform.localPosition = new Vector3(0.01f, 0.0f, 0.0f);
                break;

            // The paddle is turned 180 degrees on Y and put at the bar position before being
            // parented to the body.
            case Accessory.Type.ROW:
                _objectDatabase[(int)playerAttrs._gender].AttachedUIKayakChild(slot, playerAttrs, ref _body, ref _equip, false, true);
                BaseGame.humanObj[slot]._equip = _equip;
                _equip.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                _equip.transform.localScale = new Vector3(5.94f, 5.94f, 1.0f);
                _equip.transform.position = _equip_pos;
                ObjectTools.addChildObject(_body, _equip);
                break;
            // The bow is placed at the body's world position but is not parented here.
            case Accessory.Type.BOW:
                _objectDatabase[(int)playerAttrs._gender].AttachedArc(slot, playerAttrs, ref _body, ref _equip);
                BaseGame.humanObj[slot]._equip = _equip;
                _equip.transform.position = _body.transform.position;
                _equip.transform.localScale = new Vector3(5.94f, 5.94f, 1.0f);
                break;

            case Accessory.Type.POL:
                _objectDatabase[(int)playerAttrs._gender].AttachedPole(slot, playerAttrs, ref _body, ref _equip);
                BaseGame.humanObj[slot]._equip = _equip;
                _equip.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                break;

            default:
                return;
        }

        // Both clips are taken from the same type index, so the equipment and body animations are
        // chosen as a matched pair.
        AddObjEquipAnimation(BaseGame.humanObj[slot]._equip, type);
        BodyAnimation(BaseGame.humanObj[slot]._body, type);
    }

    /// <summary>
    /// Uses the same EN_TOPMENU game type as the main menu but clears isTopMenu, so a later
    /// WearsChangeSlot keeps the goggle that change_goggle creates.
    /// </summary>
    public void WearsAthletics(int slot, BaseChar playerAttrs)
    {
        isTopMenu = false;

        SetGameType((int)EN_GAMETYPE.EN_TOPMENU);

        change_all(slot, playerAttrs);
        DestroyEquip(slot, playerAttrs);
    }

    /// <summary>
    /// Each sport variant follows the same order: clear isTopMenu, set the game type, apply every
    /// part, then remove the equipment.
    /// </summary>
    public void WearsSwimming(int slot, BaseChar playerAttrs)
    {
        isTopMenu = false;

        SetGameType((int)EN_GAMETYPE.EN_SWIM);

        change_all(slot, playerAttrs);
        DestroyEquip(slot, playerAttrs);
    }

    public void WearsShooting(int slot, BaseChar playerAttrs)
    {
        isTopMenu = false;

        SetGameType((int)EN_GAMETYPE.EN_SHOOT);

        change_all(slot, playerAttrs);
        DestroyEquip(slot, playerAttrs);
    }

    public void WearsCanoeSlalom(int slot, BaseChar playerAttrs)
    {
        isTopMenu = false;

        SetGameType((int)EN_GAMETYPE.EN_KAYAK);

        change_all(slot, playerAttrs);
        DestroyEquip(slot, playerAttrs);
    }

    public void WearsArchery(int slot, BaseChar playerAttrs)
    {
        isTopMenu = false;

        SetGameType((int)EN_GAMETYPE.EN_ARCHERY);

        change_all(slot, playerAttrs);
        DestroyEquip(slot, playerAttrs);
    }

    /// <summary>
    /// change_goggle creates a goggle in the top menu, so this method destroys it again after
    /// change_all. change_makeup then re-applies the face material.
    /// </summary>
    public void WearsMainmenu(int slot, BaseChar playerAttrs)
    {
        isTopMenu = true;

        playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;
        SetGameType((int)EN_GAMETYPE.EN_TOPMENU);

        change_all(slot, playerAttrs);
        change_makeup(slot, playerAttrs);

        if (BaseGame.humanObj[slot]._bodyGoggle)
            GameObject.Destroy(BaseGame.humanObj[slot]._bodyGoggle);

        DestroyEquip(slot, playerAttrs);
    }

	/// <summary>
	/// Keeps whichever game type was last set, and removes the goggle only while the main-menu
	/// outfit is active.
	/// </summary>
	public void WearsChangeSlot(int slot, BaseChar playerAttrs)
	{
		playerAttrs._gender = BaseGame.humanObj[slot]._playerAttrs._gender;

		change_all(slot,playerAttrs);
		DestroyEquip(slot, playerAttrs);

		if (isTopMenu && BaseGame.humanObj[slot]._bodyGoggle)
    		GameObject.Destroy(BaseGame.humanObj[slot]._bodyGoggle);
	}
	
	/// <summary>
	/// Builds fresh attributes from the given values and applies only the face, hair or hat and
	/// equipment removal, not clothing or goggles. isTopMenu is left unchanged.
	/// </summary>
	public void WearsToLegend(int slot, 
							string str_gender,
							int face_index,
							int hair_index,
							int makeupIndex)
	{
		BaseChar playerAttrs = new BaseChar();
		
		playerAttrs.BasicWear();
		
		// Any string other than "MAN", ignoring case, selects female. A null string throws at
		// ToUpper.
		str_gender = str_gender.ToUpper();
		
		if (str_gender.Equals("MAN"))
		{
			playerAttrs._gender = BaseChar.EN_GENDER.DEF_MALE;
		}
		else
		{
			playerAttrs._gender = BaseChar.EN_GENDER.DEF_FEMALE;
		}
		
		// The face index also serves as the ethnicity.
		playerAttrs._ethnicity = (BaseChar.EN_ETHNICITY)face_index;
		playerAttrs._faceIndex = (short)face_index;			
		
		// The bust entry is the ethnicity divided by three; for example, a face index of 5 gives a
		// bust index of 1.
		playerAttrs._bustIndex.Add( (short)((int)playerAttrs._ethnicity / 3) );
		playerAttrs._hairIndex = (short)hair_index;
		playerAttrs._hair_color = Avatar.instance().GetHairColor(playerAttrs._gender, (int)hair_index);
		playerAttrs._makeupIndex = (short)makeupIndex;
		
		SetGameType((int)EN_GAMETYPE.EN_TOPMENU);
		
		change_headTogender(slot, playerAttrs, playerAttrs._gender);
		
		// With the top-menu game type this always takes the hair branch of ChangeHatAndHair.
		ChangeHatAndHair(slot,playerAttrs, (EN_GAMETYPE) gameType, playerAttrs._gender);
		
		if (BaseGame.humanObj[slot]._bodyGoggle)
		{
			Debug.Log("Destory success!!, goggle = " + BaseGame.humanObj[slot]._bodyGoggle.name);
			GameObject.Destroy(BaseGame.humanObj[slot]._bodyGoggle);
		}

        DestroyEquip(slot, playerAttrs);
	}
}
