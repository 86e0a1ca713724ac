/*
 * Resolves a character's appearance and equipment into Unity materials and attached objects.
 * loadResource first points the shared name table at a gender-specific item set from ItemList;
 * every lookup after that reads asset names from lists keyed by category and picked by indices
 * stored on a BaseChar. The Get*Material methods turn those names into Resources paths, load the
 * textures and pass a base texture plus optional overlay textures to multiLayerMaterial. That
 * method generates shader source with one texture slot per overlay. The Attached* methods
 * instantiate equipment prefabs, place them on the character's bones and give them the materials
 * built here.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterAsset
{
	/// <summary>
	/// Maps a category key such as "face", "shirt" or "pants" to an ordered list of asset names,
	/// and list positions are the indices stored on BaseChar. It holds a reference to ItemList's
	/// dictionary rather than a copy. It stays null until loadResource matches a gender, and
	/// lookups treat null as "no data" by returning -1, 0 or an empty string.
	/// </summary>
	Dictionary<string, List<string>> _itemdata = null;
	
    public CharacterAsset()
    {
        init();
    }

    /// <summary>
    /// The finalizer only drops the table reference; the dictionary itself stays owned by ItemList.
    /// </summary>
    ~CharacterAsset()
    {
        clear();
    }

    void clear()
    {
        _itemdata = null;
    }

    public void init()
    {
        clear();        
        _itemdata = null;
    }

    /// <summary>
    /// Only the exact strings "_male" and "_female" select a table; any other value leaves the
    /// current table, possibly null, in place.
    /// </summary>
    public void loadResource(string dbname)
    {
        if (dbname.Equals("_male" ) == true)
        {
            _itemdata = ItemList.instance().ItemMale;
        }
        else if (dbname.Equals("_female") == true)
        {
            _itemdata = ItemList.instance().ItemFemale;
        }
    }

    /// <summary>
    /// The result depends only on gameIdx; keyname is not read. Only EN_RUN returns a nonzero
    /// value, the first element of the local table, and every other game type falls through to 0.
    /// </summary>
    public int getGameObjectName(string keyname, EN_GAMETYPE gameIdx)
    {
        int[] _game_object = new int[]{ 8, 6, 0, 0, 0, 0 }; // st44 bip 존 대응

        switch (gameIdx)
        {
            case EN_GAMETYPE.EN_SWIM:
                return 0;
            case EN_GAMETYPE.EN_RUN:
                return _game_object[0];
            case EN_GAMETYPE.EN_POLEJUMP:
                return 0; 
            case EN_GAMETYPE.EN_SHOOT:
                return 0; 
            case EN_GAMETYPE.EN_KAYAK:
                return 0; 
            case EN_GAMETYPE.EN_ARCHERY:
                return 0; 
        }
        return 0;
    }

    /// <summary>
    /// Returns the position of the first entry under keyname that contains include_ after its first
    /// character, or equals it exactly. A longer entry that merely starts with include_ is not
    /// matched, because IndexOf returns 0 there. keyname must exist in the table, or the dictionary
    /// indexer throws.
    /// </summary>
    public int getIndexForStrContain(string keyname, string include_)
    {
        if (_itemdata == null) return -1;

        List<string> checklist = _itemdata[keyname];

        for (int i= 0; i<checklist.Count; i++)
        {
            if (checklist[i].IndexOf(include_) > 0 || checklist[i].Equals(include_) )
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// An index at or past the list end yields an empty string. Negative indices are not checked
    /// and would make the list indexer throw.
    /// </summary>
    public string getObjectName( string keyname, int index )
    {
        if (_itemdata == null) return string.Empty;
        if (_itemdata.Count <= 0) return string.Empty;

        List<string> _list = (List<string>)_itemdata[keyname];
        if (_list == null) return string.Empty;
        if (_list.Count > index)
        {
            return _list[index];
        }
        return string.Empty;
    }

    /// <summary>
    /// The count is narrowed to short, so the list is expected to stay well below 32768 entries. A
    /// key missing from the table makes the dictionary indexer throw.
    /// </summary>
    public short getObjectCount(string keyname)
    {
        if (_itemdata == null) return 0;

        List<string> _list = (List<string>)_itemdata[keyname];
        return (short)_list.Count;
    }

    public short getObjectRandomIndex(string keyname)
    {
        // The integer overload of Random.Range excludes its upper bound, so the result is
        // 0..count-1; for an empty list Range(0,0) gives 0.
        return (short)UnityEngine.Random.Range(0, getObjectCount(keyname));
    }

    /// <summary>
    /// Steps forward with wrap-around: with 3 entries, 0→1, 1→2 and 2→0. Any index at or past the
    /// end also returns 0.
    /// </summary>
    public short incObjectCount(string keyname, short index)
    {
        if (_itemdata == null) return 0;
        
        List<string> _list = (List<string>)_itemdata[keyname];
        index = (short)(index + 1);
        if ((int)index < _list.Count)
        {
            return index;
        }
        return 0;
    }

    /// <summary>
    /// Steps backward with wrap-around: with 3 entries, 2→1, 1→0 and 0→2. The list is only read
    /// when wrapping, so the table lookup is skipped for indices above 0.
    /// </summary>
    public short decObjectCount(string keyname, short index)
    {
        if (_itemdata == null) return 0;

        index = (short)(index - 1);
        if (index >= 0)
            return index;
        
        List<string> _list = (List<string>)_itemdata[keyname];
        return (short)(_list.Count-1);
    }

    /// <summary>
    /// Builds ShaderLab source at runtime so one material can stack any number of alpha-blended
    /// overlays on a base texture, then binds the textures by the same generated property names. A
    /// null decals array is treated as zero overlays.
    /// </summary>
    public Material multiLayerMaterial(Texture2D background, Texture2D[] decals)
    {
        string decalPropString = "";
        string decalPassString = "";
        string decalPass = "";

        int i;
        int decalsCount = 0;
        if (decals != null) decalsCount = decals.Length;

        // Declares one texture property per overlay, named _Layer0, _Layer1 and so on; the
        // SetTexture calls at the end rely on these exact names.
        for (i = 0; i < decalsCount; i++)
        {
            decalPropString += "	_Layer" + i + "  (\"Layer " + i + " (RGBA)\", 2D) = \"\"\n";
        }
        // The first SubShader blends every layer in a single pass, each lerped over the previous
        // result by its own alpha. The second SubShader blends _Layer0 in its main pass and adds
        // one extra pass for each later layer, so with 3 decals it gets two extra passes, for
        // _Layer1 and _Layer2.
        for (i = 0; i < decalsCount; i++)
        {
            decalPassString += "		SetTexture[_Layer" + i + "] 	{combine texture lerp(texture) previous}\n";
            if (i > 0)
            {
                decalPass += "	Pass \n" +
                                "	{\n" +
                                "		SetTexture[_Layer" + i + "] {Combine primary * texture} \n" +
                                "		SetTexture[_Layer" + i + "] {Combine previous Lerp(texture) primary, texture} \n" + "	}\n";
            }
        }

        // Unity uses the first SubShader the hardware supports, so the multi-texture single pass
        // is tried before the multi-pass variant. In both, the lit vertex colour (primary) is
        // multiplied in so the Material block's lighting applies.
        string sShader =
            "Shader \"Diffuse\" {\n" +
            "Properties\n" +
            "{ \n" +
            "	_Color (\"Main Color\", Color) = (1,1,1)\n" +
         "	_Emission (\"Emmisive Color\", Color) = (1,1,1)\n" +
                "	_MainTex (\"Base (RGB)\", 2D) = \"\"\n" + decalPropString +
            "}\n" +
            "SubShader\n" +
            "{\n" +
            "	Lighting On\n" +
            "	Material\n" +
            "	{ \n" +
            "		Diffuse [_Color] \n" +
                "		Ambient [_Ambient] \n" +
            "		Shininess [_Shininess]\n" +
            "		Specular [_SpecColor] \n" +
            "		Emission [_Emission] \n" +
            "	} \n" +
            "	Pass \n" +
            "	{\n" +
            "		SetTexture[_MainTex]\n" +
                decalPassString +
            "		SetTexture[_] {Combine previous * primary}\n" +
            "	}\n" +
            "}\n" +
            "SubShader\n" +
            "{\n" +
            "	Lighting On\n" +
            "	Material\n" +
            "	{\n" +
            "		Diffuse [_Color]\n" +
            "		Ambient [_Ambient]\n" +
            "		Shininess [_Shininess]\n" +
            "		Specular [_SpecColor]\n" +
            "		Emission [_Emission]\n" +
            "	}\n" +
            "	Pass\n" +
            "	{\n" +
            "		SetTexture[_MainTex]\n" +
            "		SetTexture[_Layer0] {Combine texture Lerp(texture) previous, previous}\n" +
            "	}\n" +
                decalPass + "}\n" +
            "}";
        // This Material overload compiles the generated shader text directly; textures must be set
        // afterwards because the source only declares empty defaults.
        Material newShader = new Material(sShader);
        newShader.SetTexture("_MainTex", background);

		for (i = 0; i < decalsCount; i++)
		{
			string index = "_Layer" + i;
	        newShader.SetTexture(index, (Texture)decals[i]);
		}
        return newShader;
    }

    /// <summary>
    /// Builds the face material: the face texture is the base and one makeup texture is overlaid.
    /// The face name is picked by the raw ethnicity value, not the three-group index used for skin.
    /// </summary>
    public Material getMaskMaterial(BaseChar playerAttrs)
    {
        Texture2D face_tex = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/face/" +
		                                               getObjectName("face",(int)playerAttrs._ethnicity),
		                                               typeof(Texture2D));
        // When no face texture exists for this ethnicity, the caller's BaseChar is changed to
        // DEF_WHITE_1 and the load is retried. The change persists on playerAttrs after this call.
        if (face_tex == null )
        {
            playerAttrs._ethnicity = BaseChar.EN_ETHNICITY.DEF_WHITE_1;
            face_tex = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/face/" + getObjectName("face", 
				(int)playerAttrs._ethnicity), typeof(Texture2D));
        }
        int nLayer1 = 1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];

        // The three-argument overload picks by index alone and falls back to the first makeup
        // entry when _makeupIndex is out of range.
        string makeupTex = getObjectNameForStrContain("makeup", "_makeup_", (int)playerAttrs._makeupIndex);
        decalTextures[0] = (Texture2D)Resources.Load("texture/common/makeup/" + makeupTex);

        return multiLayerMaterial(face_tex, decalTextures);
    }

    /// <summary>
    /// Dispatches on an exact, case-sensitive slot name; an unrecognised name returns null rather
    /// than a default material.
    /// </summary>
    public Material GetWearMaterial(EN_GAMETYPE gameType_, string type_, BaseChar playerAttrs_)
    {
       if (type_.Equals("shirt") == true)
        {
            return GetWearShirtMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("pants") == true)
        {
            return GetWearPantsMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("shoes") == true)
        {
            return GetWearShoesMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("hat"))
        {
            return GetWearHatMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("goggle"))
        {
            return GetWearGoggleMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("pol"))
        {
            return GetWearPolMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("gun"))
        {
            return GetWearGunMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("canoe"))
        {
            return GetWearCanoeMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("row"))
        {
            return GetWearRowMaterial(gameType_, playerAttrs_);
        }
        else if (type_.Equals("bow"))
        {
            return GetWearBowMaterial(gameType_, playerAttrs_);
        }

        return null;
    }

    /// <summary>
    /// The base is the bust skin texture for the character's ethnicity group, and the shirt for the
    /// current game code is overlaid on it. Each game code reads its own slot in _bustIndex and
    /// falls back to slot 0 when the list is too short: code 3 uses slot 2 only if at least 3
    /// entries exist, otherwise slot 0.
    /// </summary>
    public Material GetWearShirtMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string skin_name = string.Empty;
        string shirt_name = string.Empty;

        int mIdx = this.GetIndexToEthnicity(playerAttrs_._ethnicity);
        skin_name = getObjectName("bust", mIdx);

        int ith = 0;
        switch ((int)gameType_)
        {
            case 0:
                // For code 0 a male gets no shirt name and a female's top is chosen by the first
                // pants index, not by _bustIndex.
                if ((int)playerAttrs_._gender == 0)
                {
                    shirt_name = string.Empty;
                }
                else
                {
                    shirt_name = getObjectNameForStrContain("shirt", "swm_f", playerAttrs_._pantsIndex[0]);
                }
                break;
            case 1:
            case 2:
                // Codes 1 and 2 share slot 1 and the "ath" names. With a single entry, ith stays
                // 0.
                if (playerAttrs_._bustIndex.Count < 2)
                {
                    ith = 0;
                }
                else
                {
                    ith = 1;
                }
                if ((int)playerAttrs_._gender == 0)
                {
                    shirt_name = getObjectNameForStrContain("shirt", "ath_m", playerAttrs_._bustIndex[ith]);
                }
                else
                {
                    shirt_name = getObjectNameForStrContain("shirt", "ath_f", playerAttrs_._bustIndex[ith]);
                }
                break;
            case 3:
                if (playerAttrs_._bustIndex.Count < 3)
                {
                    ith = 0;
                }
                else
                {
                    ith = 2;
                }
                if ((int)playerAttrs_._gender == 0)
                {
                    shirt_name = getObjectNameForStrContain("shirt", "sht_m", playerAttrs_._bustIndex[ith]);
                }
                else
                {
                    shirt_name = getObjectNameForStrContain("shirt", "sht_f", playerAttrs_._bustIndex[ith]);
                }
                break;
            case 4:
                if (playerAttrs_._bustIndex.Count < 4)
                {
                    ith = 0;
                }
                else
                {
                    ith = 3;
                }
                if ((int)playerAttrs_._gender == 0)
                {
                    shirt_name = getObjectNameForStrContain("shirt", "cns_m", playerAttrs_._bustIndex[ith]);
                }
                else
                {
                    shirt_name = getObjectNameForStrContain("shirt", "cns_f", playerAttrs_._bustIndex[ith]);
                }
                break;
            case 5:
                if (playerAttrs_._bustIndex.Count < 5)
                {
                    ith = 0;
                }
                else
                {
                    ith = 4;
                }
                if ((int)playerAttrs_._gender == 0)
                {
                    shirt_name = getObjectNameForStrContain("shirt", "arc_m", playerAttrs_._bustIndex[ith]);
                }
                else
                {
                    shirt_name = getObjectNameForStrContain("shirt", "arc_f", playerAttrs_._bustIndex[ith]);
                }
                break;
            // Any game code outside 0..5 yields no material at all.
            default:
                return null;
        }

        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/skin/" + skin_name, typeof(Texture2D));

        int nLayer1 = 1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];

        // The loop runs once. For game code 0 with a male character the overlay is the skin
        // texture again, so the result shows bare skin; every other case overlays the shirt.
        for (int i = 0; i < nLayer1; i++)
        {
            if ((int)gameType_ == 0 && (int)playerAttrs_._gender == 0 )
            {
                decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/skin/" + skin_name, typeof(Texture2D));
            }
            else
            {
                decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/shirt/" + shirt_name, typeof(Texture2D));
            }
        }

        return multiLayerMaterial(texture, decalTextures);
    }

    /// <summary>
    /// Maps an equipment slot to an asset name. Pants are searched in the character's own pants
    /// indices, while the tool slots are resolved by ItemList. Any other slot name, or no match,
    /// gives an empty string, which the callers treat as "nothing equipped".
    /// </summary>
    private string GetGameTypeToWearIdx(string type, string include_, BaseChar playerAttrs_)
    {
        if (type.Equals("pants"))
        {
            // Returns the first pants entry whose name contains `include_` or equals it; otherwise
            // `string.Empty`.
            for( int i=0; i<playerAttrs_._pantsIndex.Count; i++ )
            {
                string ret = getObjectName("pants", playerAttrs_._pantsIndex[i]);
                // Unlike the other substring searches in this class, this one also accepts a match
                // at position 0.
                if (ret.IndexOf(include_) >= 0 || ret.Equals(include_))
                {
                    return ret;
                }
            }
        }  
        else if (type.Equals("bow") || type.Equals("gun") || type.Equals("canoe") || type.Equals("row") || type.Equals("pol"))
        {
            return ItemList.instance().GetGameTypeToEquipIdx(type, include_, playerAttrs_);
        }   

        return string.Empty;
    }

    /// <summary>
    /// Base is the leg skin for the ethnicity group, with the pants for the current game code
    /// overlaid. Each code reads its own _pantsIndex slot: 0→0, 1 and 2→1, 3→2, 5→3. So the list
    /// needs at least 4 entries for code 5.
    /// </summary>
    public Material GetWearPantsMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string pants_name = string.Empty;

        int mIdx = this.GetIndexToEthnicity(playerAttrs_._ethnicity);
        string skin_name = getObjectName("leg", mIdx);

        string objIdx = "pants";
        switch ((int)gameType_)
        {
            case 0:
                {
                    if ((int)playerAttrs_._gender == 0)
                    {
                        pants_name = getObjectNameForStrContain(objIdx, "swm_m", (int)playerAttrs_._pantsIndex[0]);
                    }
                    else
                    {
                        pants_name = getObjectNameForStrContain(objIdx, "swm_f", (int)playerAttrs_._pantsIndex[0]);
                    }
                }
                break;
            case 1:
            case 2:
                if ((int)playerAttrs_._gender == 0)
                {
                    pants_name = getObjectNameForStrContain(objIdx, "ath_m", (int)playerAttrs_._pantsIndex[1]);
                }
                else
                {
                    pants_name = getObjectNameForStrContain(objIdx, "ath_f", (int)playerAttrs_._pantsIndex[1]);
                }
                break;
            // Code 4 ignores the character's pants selection and always uses a fixed name for each
            // gender.
            case 4:
                if ((int)playerAttrs_._gender == 0)
                {
                    pants_name = "chr_bottom_ath_m00";
                }
                else
                {
                    pants_name = "chr_bottom_ath_f00";
                }
                break;
            case 3:
                if ((int)playerAttrs_._gender == 0)
                {
                    pants_name = getObjectNameForStrContain(objIdx, "sht_m", (int)playerAttrs_._pantsIndex[2]);
                }
                else
                {
                    pants_name = getObjectNameForStrContain(objIdx, "sht_f", (int)playerAttrs_._pantsIndex[2]);
                }
                break;
            case 5:
                if ((int)playerAttrs_._gender == 0)
                {
                    pants_name = getObjectNameForStrContain(objIdx, "arc_m", (int)playerAttrs_._pantsIndex[3]);
                }
                else
                {
                    pants_name = getObjectNameForStrContain(objIdx, "arc_f", (int)playerAttrs_._pantsIndex[3]);
                }
                break;
            default:
                return null;
        }

        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/skin/" + skin_name, typeof(Texture2D));
        // With no pants name the material is the bare leg skin with no overlay layers.
        if (pants_name.Length <= 0) return multiLayerMaterial(texture, null);

        int nLayer1 =1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];
        decalTextures[0] = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/pants/" + pants_name, typeof(Texture2D));

        return multiLayerMaterial(texture, decalTextures);
    }

    /// <summary>
    /// Always uses the first pants index, whatever the game type, and does not filter by game
    /// prefix.
    /// </summary>
    public Material GetWearPantsMaterial_temp(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
		int mIdx = this.GetIndexToEthnicity(playerAttrs_._ethnicity);
        string skin_name = getObjectName("leg", mIdx);
        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/skin/" + skin_name, typeof(Texture2D));

        int nLayer1 = 1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];
        string objIdx = "pants";
        string pants_name = string.Empty;
        for (int i = 0; i < nLayer1; i++)
        {
            pants_name = getObjectName(objIdx, playerAttrs_._pantsIndex[i]);
            decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/pants/" + pants_name, typeof(Texture2D));
        }

        return multiLayerMaterial(texture, decalTextures);
    }

    /// <summary>
    /// Shoes are the same for every game type: the name is picked by _shoesIndex, and the texture
    /// is used alone, without a skin base.
    /// </summary>
    public Material GetWearShoesMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string shoes_name = getObjectNameForStrContain("shoes", "ath_", (int)playerAttrs_._shoesIndex);
        Texture2D texture = (Texture2D)Resources.Load("texture/common/shoes/" + shoes_name, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    /// <summary>
    /// Each game code maps to its own hat accessory slot, 0 to 3, via FindAccessory. The found
    /// index selects a name in the "hat" list, with out-of-range indices falling back to the first
    /// entry.
    /// </summary>
    public Material GetWearHatMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = string.Empty;
		int itemIndex = 0;

        switch ((int)gameType_)
        {
            case 0:
                itemIndex = playerAttrs_.FindAccessory(Accessory.Type.HAT, 0);
                if ((int)playerAttrs_._gender == 0)
                {
                    ret = getObjectNameForStrContain("hat", "swm_m", itemIndex );
                }
                else
                {
                    ret = getObjectNameForStrContain("hat", "swm_f", itemIndex);
                }
                break;
            // Game codes 1 and 2 have no hat, so callers get a null material.
            case 1:
            case 2:
                return null;
            case 3:
                itemIndex = playerAttrs_.FindAccessory(Accessory.Type.HAT, 1);
                if ((int)playerAttrs_._gender == 0)
                {
                    ret = getObjectNameForStrContain("hat", "sht_m", itemIndex);
                }
                else
                {
                    ret = getObjectNameForStrContain("hat", "sht_f", itemIndex);
                }
                break;
            case 4:
                itemIndex = playerAttrs_.FindAccessory(Accessory.Type.HAT, 2);
                if ((int)playerAttrs_._gender == 0)
                {
                    ret = getObjectNameForStrContain("hat", "cns_m", itemIndex);
                }
                else
                {
                    ret = getObjectNameForStrContain("hat", "cns_f", itemIndex);
                }
                break;
            case 5:
                itemIndex = playerAttrs_.FindAccessory(Accessory.Type.HAT, 3);
                if ((int)playerAttrs_._gender == 0)
                {
                    ret = getObjectNameForStrContain("hat", "arc_m", itemIndex);
                }
                else
                {
                    ret = getObjectNameForStrContain("hat", "arc_f", itemIndex);
                }
                break;
            default:
                return null;
        }
        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/hat/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    /// <summary>
    /// Only swimming, running and pole jump have goggles. Swimming uses the goggle texture as the
    /// whole material; running and pole jump overlay it on a fixed alpha base texture.
    /// </summary>
    public Material GetWearGoggleMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = string.Empty;
        string skin_name = "chr_goggle_ath_alpha";

        switch (gameType_)
        {
            case EN_GAMETYPE.EN_SWIM:
				{
                    int idx = playerAttrs_.FindAccessory(Accessory.Type.GOGGLE, 0);
                    // Both genders resolve to the same "swm_" name here, and likewise "ath_"
                    // below, so the gender branch does not change the result.
                    if ((int)playerAttrs_._gender == 0)
                    {
                        ret = getObjectNameForStrContain("goggle", "swm_", idx);
                    }
                    else
                    {
                        ret = getObjectNameForStrContain("goggle", "swm_", idx);
                    }
                }
                break;
            case EN_GAMETYPE.EN_RUN:
            case EN_GAMETYPE.EN_POLEJUMP:
				{
                    int idx = playerAttrs_.FindAccessory(Accessory.Type.GOGGLE, 1);
                    if ((int)playerAttrs_._gender == 0)
                    {
                        ret = getObjectNameForStrContain("goggle", "ath_", idx);
                    }
                    else
                    {
                        ret = getObjectNameForStrContain("goggle", "ath_", idx);
                    }
                }
                break;
            default:
                return null;
        }

        // 수영전용
        if (gameType_ == EN_GAMETYPE.EN_SWIM)
        {
            int nLayer1 = 1;
            Texture2D[] decalTextures = new Texture2D[nLayer1];
            decalTextures[0] = (Texture2D)Resources.Load("texture/common/goggle/" + ret, typeof(Texture2D));

            return multiLayerMaterial(decalTextures[0], null);
        }

        // 그외 전용
        {
            Texture2D texture = (Texture2D)Resources.Load("texture/common/goggle/" + skin_name, typeof(Texture2D));
            int nLayer1 = 1;
            Texture2D[] decalTextures = new Texture2D[nLayer1];
            for (int i = 0; i < nLayer1; i++)
            {
                decalTextures[i] = (Texture2D)Resources.Load("texture/common/goggle/" + ret, typeof(Texture2D));
            }

            return multiLayerMaterial(texture, decalTextures);

        }
    }

    /// <summary>
    /// This and the four tool methods below share one shape. The name comes from
    /// GetGameTypeToWearIdx with the game's prefix, an empty name returns null, and otherwise the
    /// tool texture is used alone without overlays. gameType_ is not read.
    /// </summary>
    public Material GetWearPolMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = GetGameTypeToWearIdx("pol", "ath_", playerAttrs_);
        if (ret.Length <= 0) return null;

        Texture2D texture = (Texture2D)Resources.Load("texture/common/pol/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    public Material GetWearGunMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = GetGameTypeToWearIdx("gun", "sht_", playerAttrs_);
        if (ret.Length <= 0) return null;

        Texture2D texture = (Texture2D)Resources.Load("texture/common/gun/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    public Material GetWearCanoeMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = GetGameTypeToWearIdx("canoe", "cns_", playerAttrs_);
        if (ret.Length <= 0) return null;

        Texture2D texture = (Texture2D)Resources.Load("texture/common/canoe/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    public Material GetWearRowMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = GetGameTypeToWearIdx("row", "cns_", playerAttrs_);
        if (ret.Length <= 0) return null;

        Texture2D texture = (Texture2D)Resources.Load("texture/common/row/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    public Material GetWearBowMaterial(EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
        string ret = GetGameTypeToWearIdx("bow", "arc_", playerAttrs_);
        if (ret.Length <= 0) return null;

        Texture2D texture = (Texture2D)Resources.Load("texture/common/bow/" + ret, typeof(Texture2D));
        return multiLayerMaterial(texture, null);
    }

    /// <summary>
    /// Returns which child model to show for a region in the current game, or -1 for none. For hats
    /// the slot follows the game type directly; for goggles only running and pole jump do a lookup.
    /// </summary>
    public int GetIndexToModel(string region_, EN_GAMETYPE gameType_, BaseChar playerAttrs_)
    {
		if ( region_.Equals("hatobjs") )
        {
			switch (gameType_ )
			{
				case EN_GAMETYPE.EN_SWIM:
						return 0;
				case EN_GAMETYPE.EN_RUN:
				case EN_GAMETYPE.EN_POLEJUMP:
						return -1;
				case EN_GAMETYPE.EN_SHOOT:
					return 1;
				case EN_GAMETYPE.EN_KAYAK:
					return 2;
				case EN_GAMETYPE.EN_ARCHERY:
					return 3;
			}
		}
		else if ( region_.Equals("goggleobjs") )
        {
			switch (gameType_ )
			{
				case EN_GAMETYPE.EN_SWIM:
                    return 0;
				case EN_GAMETYPE.EN_RUN:
				case EN_GAMETYPE.EN_POLEJUMP:
                        // The goggle model name is derived from the goggle texture name by
                        // inserting the gender letter before its last two characters. For example,
                        // "goggle_ath_01" becomes "goggle_ath_m01" for a male. The name must be at
                        // least 2 characters long, or Substring throws.
                        int nindex = playerAttrs_.FindAccessory(Accessory.Type.GOGGLE, 1);
                        string cmd;
                        string cmd1 = getObjectNameForStrContain("goggle", "ath_", nindex);
                        if ((int)playerAttrs_._gender == 0)
                            cmd = cmd1.Substring(0, cmd1.Length - 2) + "m" + cmd1.Substring(cmd1.Length - 2, 2);
                        else
                            cmd = cmd1.Substring(0, cmd1.Length - 2) + "f" + cmd1.Substring(cmd1.Length - 2, 2);
                        // The lookup misses a candidate that starts at position 0 unless it equals
                        // cmd exactly, and a miss returns -1.
                        return getIndexForStrContain("goggleobjs", cmd);
				case EN_GAMETYPE.EN_SHOOT:
                    return -1;
				case EN_GAMETYPE.EN_KAYAK:
                    return -1;
				case EN_GAMETYPE.EN_ARCHERY:
                    return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// Collapses the nine ethnicity values into three skin groups, 0, 1 and 2, which index the
    /// "bust" and "leg" skin lists. Any unlisted value lands in group 2.
    /// </summary>
    private int GetIndexToEthnicity(BaseChar.EN_ETHNICITY enthnicity_)
    {
        int model_idx = 0;
        switch (enthnicity_)
        {
            case BaseChar.EN_ETHNICITY.DEF_WHITE_1:
                model_idx = 0;
                break;
            case BaseChar.EN_ETHNICITY.DEF_WHITE_2:
                model_idx = 0;
                break;
            case BaseChar.EN_ETHNICITY.DEF_WHITE_3:
                model_idx = 0;
                break;
            case BaseChar.EN_ETHNICITY.DEF_YELLOW_1:
                model_idx = 1;
                break;
            case BaseChar.EN_ETHNICITY.DEF_YELLOW_2:
                model_idx = 1;
                break;
            case BaseChar.EN_ETHNICITY.DEF_YELLOW_3:
                model_idx = 1;
                break;
            case BaseChar.EN_ETHNICITY.DEF_BLACK_1:
                model_idx = 2;
                break;
            case BaseChar.EN_ETHNICITY.DEF_BLACK_2:
                model_idx = 2;
                break;
            case BaseChar.EN_ETHNICITY.DEF_BLACK_3:
            default:
                model_idx = 2;
                break;
        }

        return model_idx;
    }

    /// <summary>
    /// Checks whether a texture name belongs to the game currently running, using the static
    /// BaseGame.gameType as an index into the prefix table. BaseGame.gameType must be 0..5. For
    /// example, with gameType 1, "chr_top_ath_m01" contains "ath" at position 8 and passes. A name
    /// that begins with the prefix passes only if it equals it.
    /// </summary>
    bool IsCorrectTex(string tex_)
    {
        string[] correct_tex = new string[] { "swm", "ath", "ath", "sht", "cns", "arc" };
        if ( tex_.IndexOf(correct_tex[BaseGame.gameType] )  > 0 || tex_.Equals(correct_tex[BaseGame.gameType]))
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Returns the first entry containing include_ after its first character, or else the first
    /// entry of the list. A missing table gives an empty string, but an empty list gives null, so
    /// callers must handle both.
    /// </summary>
    public string getObjectNameForStrContain(string keyname, string include_)
    {
        if (_itemdata == null) return string.Empty;
        List<string> _list = (List<string>)_itemdata[keyname];
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].IndexOf(include_) > 0)
            {
                Debug.Log("Find String : " + include_);
                return _list[i];
            }
        }

        if (_list.Count > 0)
        {
            return _list[0];
        }

        return null;
    }

    /// <summary>
    /// include_ is not consulted; the index alone decides. An index past the end falls back to
    /// entry 0, an empty list gives null, and a missing table gives an empty string. Negative
    /// indices are not checked.
    /// </summary>
    public string getObjectNameForStrContain(string keyname, string include_, int index )
    {
        if (_itemdata == null) return string.Empty;

        List<string> _list = (List<string>)_itemdata[keyname];
        if (index >= _list.Count)
        {
            if (_list.Count > 0) {
                return _list[0];
            }
            else
            {
                return null;
            }
        }
        else
        {
            return _list[index];
        }
    }

	/// <summary>
	/// Like GetWearShirtMaterial but the caller picks which _bustIndex slot supplies the shirt,
	/// with no game-prefix filtering; bustIndex_ must be a valid slot.
	/// </summary>
	public Material getBustMaterialToIdx(BaseChar playerAttrs, int bustIndex_)
    {
        int mIdx = this.GetIndexToEthnicity(playerAttrs._ethnicity);
        string skin_name = getObjectName("bust", mIdx );

        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/skin/"+skin_name, typeof(Texture2D));
        int nLayer1 = 1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];
        string objIdx = "shirt";
        string shirt_name = string.Empty;
        for (int i = 0; i < nLayer1; i++)
        {
            shirt_name = getObjectName(objIdx, playerAttrs._bustIndex[bustIndex_]);
            decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/shirt/" + shirt_name, typeof(Texture2D));
        }

        return multiLayerMaterial(texture, decalTextures);
    }

    /// <summary>
    /// Pants counterpart of getBustMaterialToIdx: the caller chooses the _pantsIndex slot directly.
    /// </summary>
    public Material GetWearPantsMaterialToIdx(BaseChar playerAttrs_, int pantsIndex_)
    {
        int mIdx = this.GetIndexToEthnicity(playerAttrs_._ethnicity);
        string skin_name = getObjectName("leg", mIdx);
        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/skin/" + skin_name, typeof(Texture2D));

        int nLayer1 = 1;
        Texture2D[] decalTextures = new Texture2D[nLayer1];
        string objIdx = "pants";
        string pants_name = string.Empty;
        for (int i = 0; i < nLayer1; i++)
        {
            pants_name = getObjectName(objIdx, playerAttrs_._pantsIndex[pantsIndex_]);
            decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs_.gender + "/pants/" + pants_name, typeof(Texture2D));
        }

        return multiLayerMaterial(texture, decalTextures);
    }


    /// <summary>
    /// Stacks every selected shirt that belongs to the current game as separate overlay layers, in
    /// _bustIndex order. For example, with three selected shirts of which two match the game
    /// prefix, the material gets two layers.
    /// </summary>
    public Material getBustMaterial(BaseChar playerAttrs)
    {
        int mIdx = this.GetIndexToEthnicity(playerAttrs._ethnicity);
        string skin_name = getObjectName("bust", mIdx);

        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/skin/" + skin_name, typeof(Texture2D));
        int nLayer1 = playerAttrs._bustIndex.Count;
        Texture2D[] decalTextures = new Texture2D[(int)nLayer1];
        string objIdx = "shirt";

        string shirt_name = string.Empty;
        int count = 0;
        for (int i = 0; i < nLayer1; i++)
        {
            shirt_name = getObjectName(objIdx, playerAttrs._bustIndex[i]);

            if ( IsCorrectTex(shirt_name ) == false )
            {
                continue;
            }
            decalTextures[count] = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/shirt/" + shirt_name, typeof(Texture2D));
            count++;
        }
        // Copies only the filled slots, so multiLayerMaterial receives exactly count layers and no
        // null entries.
        Texture2D[] real_decalTextures = new Texture2D[count];

        for (int i = 0; i < count; i++)
        {
            real_decalTextures[i] = decalTextures[i];
        }


        return multiLayerMaterial(texture, real_decalTextures);
    }

    /// <summary>
    /// Selects the bust skin with the raw ethnicity value rather than the three-group index. Each
    /// shirt keeps its original slot position in the array passed on.
    /// </summary>
    public Material getSwimBustMaterial(BaseChar playerAttrs)
    {
        Texture2D texture = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/skin/" + getObjectName("bust", (int)playerAttrs._ethnicity), typeof(Texture2D));
        int nLayer1 = playerAttrs._bustIndex.Count;
        Texture2D[] decalTextures = new Texture2D[(int)nLayer1];
        int plus_idx = 0;

        string shirt_name = string.Empty;
        for (int i = 0; i < nLayer1; i++)
        {
            shirt_name = getObjectName("shirt", plus_idx + playerAttrs._bustIndex[i]);
            if ( IsCorrectTex(shirt_name ) == false )
            {
                continue;
            }
            decalTextures[i] = (Texture2D)Resources.Load("texture/" + playerAttrs.gender + "/shirt/" + shirt_name, typeof(Texture2D));

        }

        return multiLayerMaterial(texture, decalTextures);
    }

    /// <summary>
    /// The right-hand bone is located by its exact child name in the rig; a rig without it returns
    /// whatever ObjectTools.findChild returns for a miss.
    /// </summary>
    public GameObject findHandFinger(GameObject obj)
    {
        return ObjectTools.findChild(obj, "Bip_om R Hand");
    }

    /// <summary>
    /// Puts the gun body at a fixed offset and rotation relative to the hand, and the shotgun head
    /// at its own fixed pose. The child named "sho_shotgun_head" must exist under bodyTransform.
    /// </summary>
    public void SyncTrapGunTransform(Transform bodyTransform)
    {
        bodyTransform.localRotation = Quaternion.identity;
        bodyTransform.localPosition = new Vector3(-0.08849247F, 0.04985338F, -0.01089050F);

        Transform t = bodyTransform.FindChild("sho_shotgun_head");
        t.localRotation = Quaternion.Euler(0, 12.0f, 270) ;
        t.localPosition = new Vector3( -0.2302332F, 0.01423859F, 0.1338563F) ;
    }

    /// <summary>
    /// Finds and removes the current gun. It tries the passed object first, then the prefab's name,
    /// then its "(Clone)" name, because Instantiate appends that suffix. The search is under the
    /// hand bone only, so a gun parented elsewhere is not found.
    /// </summary>
    public void DestoryGun(int slot, BaseChar playerAttrs, GameObject body, GameObject equip )
    {
        GameObject hander = findHandFinger(body);
        if (hander == null)
        {
            Debug.Log("Failed to DestoryGun. finger is not found !! slot="+slot);
            return;
        }
        if ( equip==null)
            equip = ObjectTools.findChild(hander, "obj_sho_shotgun_ani", true);
        if ( equip==null)
            equip = ObjectTools.findChild(hander, "obj_sho_shotgun_ani(Clone)", true);
        if (equip != null)
        {
            // GameObject.Destroy takes effect at the end of the frame, so the old gun still exists
            // while the new one is created in the same call.
            GameObject.Destroy(equip);
        }
    }
    /// <summary>
    /// Replaces any existing gun with a new shotgun parented under the right hand. The step order
    /// matters: the body is posed only after parenting, so its local offsets are relative to the
    /// hand. The new instance is written back through equip and also returned.
    /// </summary>
    public GameObject AttachedGun(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip)
    {
        DestoryGun(slot, playerAttrs, body, equip );

        GameObject hander = findHandFinger(body);
        GameObject shotgun_prefab = (GameObject)Resources.Load("Prefabs/dtrap/obj_sho_shotgun_ani", typeof(GameObject));
		equip = GameObject.Instantiate(shotgun_prefab, hander.transform.position, Quaternion.identity ) as GameObject ;

        ObjectTools.addChildObject(hander, equip);

        // The scale is reset after parenting so the gun keeps unit scale relative to the hand.
        equip.transform.localScale = new Vector3(1, 1, 1);

        GameObject body2 = ObjectTools.findChild(equip, "sho_shotgun_body");
        SyncTrapGunTransform(body2.transform);
        body2.renderer.material = GetWearGunMaterial(EN_GAMETYPE.EN_SHOOT, playerAttrs);
        return equip;
    }

    /// <summary>
    /// Rebuilds the kayak equipment at the rig root bone and shows the paddle and hull according to
    /// the flags. Both materials are assigned even when a part is hidden. The new instance replaces
    /// equip through the ref parameter, and the method returns true in every path that completes.
    /// </summary>
    public bool AttachedKayakChild(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip, bool isCanoe, bool isRow)
    {
        if (equip)
        {
            GameObject.Destroy(equip);
        }

        GameObject kayak_prefab = (GameObject)Resources.Load("Prefabs/common/canoe/canoe2_prefab", typeof(GameObject));
        // These assignments act on the loaded prefab asset itself, before it is cloned.
        kayak_prefab.transform.position = Vector3.zero;
		kayak_prefab.transform.rotation = Quaternion.identity;

        GameObject bip = ObjectTools.findChild(body, "Bip_om");
		equip = GameObject.Instantiate(kayak_prefab, bip.transform.position, Quaternion.identity ) as GameObject;
		equip.transform.localPosition = bip.transform.localPosition;

        GameObject pap = ObjectTools.findChild(equip, "obj_can_padle");
        GameObject can = ObjectTools.findChild(equip, "obj_canoe");

        pap.SetActiveRecursively(isRow);
        can.SetActiveRecursively(isCanoe);

        can.renderer.material = GetWearCanoeMaterial(EN_GAMETYPE.EN_KAYAK, playerAttrs);
        pap.renderer.material = GetWearRowMaterial(EN_GAMETYPE.EN_KAYAK, playerAttrs);

        return true;
    }

    /// <summary>
    /// Menu variant that instantiates only one piece: the canoe, or the paddle. When both flags are
    /// true the paddle wins, because the isRow check runs last; when both are false idx stays 0 and
    /// the canoe is shown.
    /// </summary>
    public bool AttachedUIKayakChild(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip, bool isCanoe, bool isRow)
    {
        if (equip)
        {
            GameObject.Destroy(equip);
        }

        GameObject[] kayak_prefab = new GameObject[2];
        kayak_prefab[0] = (GameObject)Resources.Load("Prefabs/common/menu/ui_menu_canoe", typeof(GameObject));
        kayak_prefab[1] = (GameObject)Resources.Load("Prefabs/common/menu/ui_menu_paddle", typeof(GameObject));

        int idx = 0;
        if (isCanoe == true ) idx = 0;
        if (isRow == true) idx = 1;

        kayak_prefab[idx].transform.position = Vector3.zero;
        kayak_prefab[idx].transform.rotation = Quaternion.identity;

        GameObject bip = ObjectTools.findChild(body, "Bip_om");
		equip = GameObject.Instantiate(kayak_prefab[idx], bip.transform.position, Quaternion.identity ) as GameObject ;
		equip.transform.localPosition = bip.transform.localPosition;
        // Each menu prefab names its mesh child differently, so the material target is chosen by
        // the same idx used to pick the prefab.
        if (idx == 0 )
        {
            GameObject can = ObjectTools.findChild(equip, "obj_menu_canoe");
            can.renderer.material = GetWearCanoeMaterial(EN_GAMETYPE.EN_KAYAK, playerAttrs);
        }
        else
        {
            GameObject pap = ObjectTools.findChild(equip, "obj_can_padle");
            pap.renderer.material = GetWearRowMaterial(EN_GAMETYPE.EN_KAYAK, playerAttrs);
        }

        return true;
    }

    /// <summary>
    /// The in-game kayak always shows both the canoe and the paddle.
    /// </summary>
    public void AttachedKayak(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip)
    {
        AttachedKayakChild(slot, playerAttrs, ref body, ref equip, true, true);
    }

    /// <summary>
    /// Creates the bow at the body's position and rotation without parenting it. It returns false,
    /// with any previous equip already destroyed, when the prefab or its "obj_arc_bow" child cannot
    /// be found.
    /// </summary>
    public bool AttachedArc(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip)
    {
        if (equip)
        {
            GameObject.Destroy(equip);
        }

        GameObject arc_prefab = (GameObject)Resources.Load("Prefabs/Archer/obj_arc_bow_01_prefab", typeof(GameObject));
        if (arc_prefab == null) return false;

        arc_prefab.transform.position = Vector3.zero;
        arc_prefab.transform.rotation = Quaternion.identity;

        GameObject bodyObj = ObjectTools.findChild(arc_prefab, "obj_arc_bow", true);
        if (bodyObj == null) return false;
        // The material is set on the prefab before instantiation, so the clone created next
        // carries it.
        bodyObj.renderer.material = GetWearBowMaterial(EN_GAMETYPE.EN_ARCHERY, playerAttrs);

        equip = GameObject.Instantiate(arc_prefab, body.transform.position, Quaternion.identity ) as GameObject;
        equip.transform.rotation = body.transform.rotation;
        equip.transform.position = body.transform.position;

        return true;
    }
    /// <summary>
    /// Creates the menu pole and parents it under body. Its material comes through
    /// GetWearMaterial's "pol" path, which yields null when no pole is equipped. It returns false
    /// only when the prefab fails to load.
    /// </summary>
    public bool AttachedPole(int slot, BaseChar playerAttrs, ref GameObject body, ref GameObject equip)
    {
        if (equip)
        {
            GameObject.Destroy(equip);
        }

        GameObject pol_prefab = (GameObject)Resources.Load("prefabs/common/menu/ui_menu_pole");
        if (pol_prefab == null) return false;

        pol_prefab.transform.position = Vector3.zero;
        pol_prefab.transform.rotation = Quaternion.identity;

		equip = (GameObject)GameObject.Instantiate(pol_prefab);

        GameObject arr = ObjectTools.findChild(equip, "bone_om_01", true);
        arr.renderer.material = GetWearMaterial(EN_GAMETYPE.EN_POLEJUMP, "pol", playerAttrs);

        ObjectTools.addChildObject( body, equip );

        return true;
    }

}
