/*
 * Holds one character's scene objects (body root, head bone, face, hat or hair, goggle, clothing
 * meshes, equipment) together with the BaseChar attributes they were built from. CharacterWear
 * later reads and replaces these fields through BaseGame.humanObj. create gets the attributes from
 * a save slot or makes random ones, loads a gender-specific CharacterAsset, instantiates the
 * gender's body prefab and finds the clothing meshes and head bone by child name. It then attaches
 * a face, either a hat or hair, a goggle when one exists for the game type, and a pole in pole
 * jump.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using UnityEngine;

public class playerObject
{
    //body object
    public GameObject _body;
    /// <summary>
    /// Held equipment such as the pole, which is parented under the body.
    /// </summary>
    public GameObject _equip;

    //cha
    public BaseChar _playerAttrs;

    //parts object
    public GameObject _bodyCap;
    public GameObject _bodyHair;
    /// <summary>
    /// Face instance under the head bone; the goggle hangs from its "Dummy_head" child.
    /// </summary>
    public GameObject _bodyFace;

    public GameObject _bodyGoggle;
    public GameObject _bodyShirt;	//upper
    public GameObject _bodyPants;	//lower
    public GameObject _bodyShoe;	//shoes

    //head
    public GameObject _head_root;

    public playerObject()
    {

    }
    /// <summary>
    /// Runs on garbage collection and only drops references; the scene objects themselves are not
    /// destroyed.
    /// </summary>
    ~playerObject()
    {
        Clear();
    }

    /// <summary>
    /// Nulls every field except _head_root, leaving all scene objects in place.
    /// </summary>
    public void Clear()
    {
        _playerAttrs = null;

        _body = null;
        _equip = null;

        _bodyCap = null;
        _bodyHair = null;
        _bodyFace = null;

        _bodyGoggle = null;

        _bodyShirt = null;
        _bodyPants = null;
        _bodyShoe = null;
    }

    /// <summary>
    /// Draws a random character: gender 0 or 1, then reloads the database for that gender so that
    /// the hair, face and mask indices come from the matching lists. The gameType argument is not
    /// read.
    /// </summary>
    BaseChar initRandomAttrs(CharacterAsset assetdb, EN_GAMETYPE gameType)
    {
        BaseChar playerAttrs = new BaseChar();

        if (BaseGame.gameMode == (int)EN_GM_MODE.STATE_SLOTNAME)
        {
            playerAttrs.BasicWear();
        }
        else
			playerAttrs.RandomWear();

        //_gender
        playerAttrs._gender = (BaseChar.EN_GENDER)(0 + UnityEngine.Random.Range(0, 2));

        //assetdb loadResource 다시함
        assetdb.loadResource("_" + playerAttrs.gender);

        //hairIndex
        playerAttrs._hairIndex = assetdb.getObjectRandomIndex("hairobjs");

        //hair color
        playerAttrs._hair_color = Avatar.instance().GetHairColor(playerAttrs._gender, playerAttrs._hairIndex);

        //faceIndex	
        playerAttrs._faceIndex = assetdb.getObjectRandomIndex("faceobjs");

        //ethnicity
        playerAttrs._ethnicity = (BaseChar.EN_ETHNICITY)playerAttrs._faceIndex;

        //makeupIndex
        int maskIndex = playerAttrs._maskIndex.Count - 1;

        // The last mask entry is randomized only when the list holds at least two entries.
        if (maskIndex > 0)
        {
            playerAttrs._maskIndex[maskIndex] = assetdb.getObjectRandomIndex("mask");
        }

        //mainstet
        playerAttrs._mainstet = (Byte)(UnityEngine.Random.Range(0, 6));

        //nationality
        playerAttrs._nationality = (Byte)(UnityEngine.Random.Range(0, 30));

        //playerName
        int name_index = (playerAttrs._nationality) * 8
                        + (int)playerAttrs._gender * 4
                        + UnityEngine.Random.Range(0, 4);

        playerAttrs._playerName = Util.Get_NPCName(name_index);

        //stat
        playerAttrs._playerStats[0, 0] = UnityEngine.Random.Range(3, 20);

        return playerAttrs;
    }

    /// <summary>
    /// With bRandom false, slot names "0" to "4" in the main menu are read by number and fall back
    /// to random attributes if the read fails. Any other name is read from
    /// "&lt;writeablePath&gt;/&lt;slot&gt;/player.dat".
    /// </summary>
    public void create(string sloatname, bool bRandom, EN_GAMETYPE gameType)
    {
        bool bCreateRandom = false;

        CharacterAsset assetdb = null;
        assetdb = new CharacterAsset();

        string sloatpath = Util.writeablePath + "/" + sloatname;

        if (bRandom == false)
        {
            _playerAttrs = new BaseChar();

            if (BaseGame.gameMode == (int)EN_GM_MODE.STATE_MAINMENU &&
                (sloatname == "0" || sloatname == "1" || sloatname == "2" || sloatname == "3" || sloatname == "4"))
            {
                if (_playerAttrs.chr_readfile(System.Convert.ToInt32(sloatname)) == false)
                {
                    bCreateRandom = true;
                }
            }
            else
                _playerAttrs.chr_readfile(sloatpath + "/player.dat");

		   if(bCreateRandom)
		   {
			   	_playerAttrs = initRandomAttrs(assetdb, gameType);
		   }
			else
			    assetdb.loadResource("_" + _playerAttrs.gender);   
        }
        else
        {
            _playerAttrs = initRandomAttrs(assetdb, gameType);

            // In slot-name mode the random character takes the nationality chosen in BaseGame and
            // uses the slot name as the player name.
            if (BaseGame.gameMode == (int)EN_GM_MODE.STATE_SLOTNAME)
            {
                _playerAttrs._nationality = BaseGame.nationality;
                _playerAttrs._playerName = sloatname;
            }
        }

        //faceIndex	
        _playerAttrs._ethnicity = (BaseChar.EN_ETHNICITY)_playerAttrs._faceIndex;

        // The body prefab path is "prefabs/<gender>/<gender>_body". The shirt, pants, shoes and
        // head bone below are found by child name in this instance.
        _body = (GameObject)GameObject.Instantiate(
                            (GameObject)Resources.Load("prefabs/" + _playerAttrs.gender + "/" + _playerAttrs.gender + "_body",
                                    typeof(GameObject)),
                        new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);

        _head_root = ObjectTools.findChild(_body, "Bip_om Head");

        _bodyFace = ObjectTools.addChildObject(_head_root, "prefabs/" + _playerAttrs.gender + "/face/" + assetdb.getObjectName("faceobjs", _playerAttrs._faceIndex));

        _bodyFace.renderer.material = assetdb.getMaskMaterial(_playerAttrs);

        _bodyPants = ObjectTools.findChild(_body, "om_leg");
        _bodyPants.renderer.material = assetdb.GetWearMaterial(gameType, "pants", _playerAttrs);

        _bodyShirt = ObjectTools.findChild(_body, "om_bust");
        _bodyShirt.renderer.material = assetdb.GetWearMaterial(gameType, "shirt", _playerAttrs);

        _bodyShoe = ObjectTools.findChild(_body, "om_shose");
        _bodyShoe.renderer.material = assetdb.GetWearMaterial(gameType, "shoes", _playerAttrs);

        SkinnedMeshRenderer shoeSmr = _bodyShoe.GetComponent<SkinnedMeshRenderer>();
        shoeSmr.updateWhenOffscreen = true;

        // A hat for this game type takes the place of hair. Without one, the hair model is picked
        // by _hairIndex / 3 and coloured from the full index, the same as in CharacterWear.
        int hatIndex = assetdb.GetIndexToModel("hatobjs", gameType, _playerAttrs);

        if (hatIndex >= 0)
        {
            GameObject _modeling = (GameObject)Resources.Load("prefabs/" + _playerAttrs.gender + "/hat/" + assetdb.getObjectName("hatobjs", hatIndex));

            _bodyCap = (GameObject)GameObject.Instantiate(_modeling, Vector3.zero, Quaternion.identity);
            _bodyCap.renderer.material = assetdb.GetWearMaterial(gameType, "hat", _playerAttrs);

            ObjectTools.addChildObject(_head_root, _bodyCap);
        }
        else
        {
            string str_hair = assetdb.getObjectName("hairobjs", _playerAttrs._hairIndex / 3);

            if (str_hair.Length > 0)
            {
                GameObject _modeling = (GameObject)Resources.Load("prefabs/" + _playerAttrs.gender + "/hair/" + str_hair);

                _bodyHair = (GameObject)GameObject.Instantiate(_modeling, Vector3.zero, Quaternion.identity);

                Color new_color = Avatar.instance().GetHairColor(_playerAttrs._gender, _playerAttrs._hairIndex);
                _playerAttrs._hair_color = new Vector4(new_color.r, new_color.g, new_color.b, new_color.a);
                _bodyHair.gameObject.renderer.material.color = _playerAttrs._hair_color;

                ObjectTools.addChildObject(_head_root, _bodyHair);
            }
        }


        // The goggle is parented to "Dummy_head" on the face. Only in swimming does it get the
        // "goggle" wear material and a shader found by name.
        GameObject _Dummy_head = ObjectTools.findChild(_bodyFace, "Dummy_head");
        int googleIndex = assetdb.GetIndexToModel("goggleobjs", gameType, _playerAttrs);

        if (googleIndex >= 0)
        {
            GameObject _modeling = (GameObject)Resources.Load("prefabs/common/goggle/" + assetdb.getObjectName("goggleobjs", googleIndex));
            _bodyGoggle = (GameObject)GameObject.Instantiate(_modeling, Vector3.zero, Quaternion.identity);
            ObjectTools.addChildObject(_Dummy_head, _bodyGoggle);

            if (gameType == EN_GAMETYPE.EN_SWIM)
            {
                _bodyGoggle.renderer.material = assetdb.GetWearMaterial(gameType, "goggle", _playerAttrs);
                _bodyGoggle.renderer.material.shader = Shader.Find("Mobile/Particles/Alpha Blended");
            }
        }

        // Only pole jump creates equipment here. If the pole prefab loads, its "bone_om_01" child
        // gets the "pol" material and the pole is parented to the body.
        if (gameType == EN_GAMETYPE.EN_POLEJUMP)
        {
            GameObject pol = (GameObject)Resources.Load("prefabs/common/PoleJump/pole");

            if (pol != null)
            {
                _equip = (GameObject)GameObject.Instantiate(pol);

                GameObject pol_bone = CommonMisc.GetGameObject(_equip, "bone_om_01");
                pol_bone.renderer.material = assetdb.GetWearMaterial(gameType, "pol", _playerAttrs);

                ObjectTools.addChildObject(_body, _equip);
            }
        }
    }
}
