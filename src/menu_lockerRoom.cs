/*
 * Builds a character preview from one BaseChar and lets menu buttons change its hair, face, mask,
 * shirt, pants and shoes, then saves the result. Start loads the CharacterAsset for the player's
 * gender, spawns the body prefab and dresses it. Each prev/next handler asks the asset database
 * for a neighbouring index, writes it into playerAttrs, and reapplies only the affected part. Hair
 * and face objects are parented under the head bone, so that bone must be found before they are
 * attached. onBtnPressed_Save writes playerAttrs to the current save slot and leaves for the mode
 * select scene.
 */
using UnityEngine;

public class menu_lockerRoom : MonoBehaviour {
    private BaseChar playerAttrs; 

    private GameObject _body;
    private CharacterAsset _objectDatabase;
    private GameObject _head_root;
    private GameObject _selected_head;
    private GameObject _selected_face;

    private void Start () {
        // The database load uses playerAttrs.gender, and initMaleObjects reads the database, so
        // the attributes must exist first, then the load, then the spawn.
        playerAttrs = new BaseChar();
        _objectDatabase = new CharacterAsset();
        _objectDatabase.loadResource("_"+playerAttrs.gender);

        initMaleObjects();
    }

    /// <summary>
    /// Later hair and face prefabs are attached under this child of _body. It has to run after
    /// _body is instantiated and before change_hair or change_face.
    /// </summary>
    private void findHeadRoot() {
        string targetChildName = "Bip_om Head";
        _head_root = ObjectTools.findChild(_body, targetChildName);
    }

    /// <summary>
    /// The previous hair object is destroyed immediately so that two hair models never sit on the
    /// head at once. The prefab path is built from gender plus the name the database gives for this
    /// index.
    /// </summary>
    private void change_hair(int index) {
        if (_selected_head != null)
            DestroyImmediate(_selected_head);

        string hairObj = "prefabs/"+playerAttrs.gender+"/hair/" + _objectDatabase.getObjectName("hairobjs", index);
        _selected_head = ObjectTools.addChildObject(_head_root, hairObj);
    }

    /// <summary>
    /// Mask changes have no object of their own: the mask material is taken from playerAttrs and
    /// put on the face renderer here. This is why the mask buttons call this method again.
    /// </summary>
    private void change_face(int faceIndex) {
        if (_selected_face != null)
            DestroyImmediate(_selected_face);

        string faceObj = "prefabs/" + playerAttrs.gender + "/face/" + _objectDatabase.getObjectName("faceobjs", faceIndex);
        _selected_face = ObjectTools.addChildObject(_head_root, faceObj);

        _selected_face.renderer.material = _objectDatabase.getMaskMaterial(playerAttrs);
    }

    /// <summary>
    /// Shirt, pants and shoes are not swapped as objects. Only the material on an existing child
    /// mesh of the body is replaced, picked from the current game type and playerAttrs.
    /// </summary>
    private void change_bust() {                
        GameObject bust_obj = ObjectTools.findChild(_body, "om_bust");

        bust_obj.renderer.material = _objectDatabase.GetWearShirtMaterial((EN_GAMETYPE)(int)BaseGame.gameType, playerAttrs);        
    }

    private void change_pants() {
        GameObject pants_obj = ObjectTools.findChild(_body, "om_leg");
        
        pants_obj.renderer.material = _objectDatabase.GetWearPantsMaterial((EN_GAMETYPE)(int)BaseGame.gameType, playerAttrs);        
    }

    private void change_shoes() {
        GameObject shoes_obj = ObjectTools.findChild(_body, "om_shose");

        shoes_obj.renderer.material = _objectDatabase.GetWearShoesMaterial((EN_GAMETYPE)(int)BaseGame.gameType, playerAttrs);

        // updateWhenOffscreen keeps the skinned shoe mesh updating even when its bounds leave the
        // camera view.
        SkinnedMeshRenderer shoe_skin = shoes_obj.GetComponent<SkinnedMeshRenderer>();
        shoe_skin.updateWhenOffscreen = true;
    }

    /// <summary>
    /// Dressing follows a fixed order: spawn the body, find the head bone, attach hair and face,
    /// then set the clothing materials. The idle clip is added before it is played, because Play
    /// needs the clip to be registered by name.
    /// </summary>
    private void initMaleObjects() {
        _body = Instantiate(Resources.Load("prefabs/" + playerAttrs.gender + "/" + playerAttrs.gender + "_body", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        _body.transform.rotation = new Quaternion(0f, 180f, 0f, 0f);

        this.findHeadRoot();

        change_hair(playerAttrs._hairIndex);
        change_face(playerAttrs._faceIndex);
        change_bust();
        change_pants();
        change_shoes();

        ObjectTools.AddAnymationClip(_body, "animation/motion/idle", WrapMode.Loop);
        _body.animation.Play("idle");
    }

    private void Update () {
    
    }

    private void onBtnPressed_head_prev() {
        // _hairIndex holds a multiple of 3. It is divided by 3 to get the database position,
        // stepped, and multiplied back. For example, 6 becomes 2, and if the database returns 3,
        // the stored index becomes 9.
        playerAttrs._hairIndex =  (short)(_objectDatabase.decObjectCount("hairobjs", (short)(playerAttrs._hairIndex / 3)) * 3);
        change_hair(playerAttrs._hairIndex);
    }

    private void onBtnPressed_head_next() {
        playerAttrs._hairIndex = (short)(_objectDatabase.incObjectCount("hairobjs", (short)(playerAttrs._hairIndex / 3)) * 3);        
        change_hair(playerAttrs._hairIndex);
    }

    private void onBtnPressed_face_prev() {
        playerAttrs._faceIndex = _objectDatabase.decObjectCount("faceobjs", playerAttrs._faceIndex);
        change_face(playerAttrs._faceIndex);
    }
    
    private void onBtnPressed_face_next() {   
        playerAttrs._faceIndex = _objectDatabase.incObjectCount("faceobjs", playerAttrs._faceIndex);
        change_face(playerAttrs._faceIndex);
    }

    private void onBtnPressed_mask_prev() {
        // Only the last entry of the mask list is stepped. If the list were empty, lastIndex would
        // be -1 and the indexer would throw.
        int lastIndex = playerAttrs._maskIndex.Count - 1;
        playerAttrs._maskIndex[lastIndex] = _objectDatabase.decObjectCount("mask", playerAttrs._maskIndex[lastIndex]);
        change_face(playerAttrs._faceIndex);
    }

    private void onBtnPressed_mask_next() {
        int lastIndex = playerAttrs._maskIndex.Count - 1;
        playerAttrs._maskIndex[lastIndex] = _objectDatabase.incObjectCount("mask", playerAttrs._maskIndex[lastIndex]);
        change_face(playerAttrs._faceIndex);
    }

    private void onBtnPressed_bust_prev() {
        // check the last shirt's index
        int lastIndex = playerAttrs._bustIndex.Count - 1;

        // decrese shirt's index
        playerAttrs._bustIndex[lastIndex] = _objectDatabase.decObjectCount("shirt", playerAttrs._bustIndex[lastIndex]);

        change_bust();
    }

    private void onBtnPressed_bust_next() {
        // check the last shirt's index
        int lastIndex = playerAttrs._bustIndex.Count - 1;

        // increse shirt's index
        playerAttrs._bustIndex[lastIndex] = _objectDatabase.incObjectCount("shirt", playerAttrs._bustIndex[lastIndex]);

        change_bust();
    }

    private void onBtnPressed_pants_prev() {
        // check the last pants's index
        int lastIndex = playerAttrs._pantsIndex.Count - 1;

        // decrese pants's index
        playerAttrs._pantsIndex[lastIndex] = _objectDatabase.decObjectCount("pants", playerAttrs._pantsIndex[lastIndex]);

        change_pants();
    }
    
    private void onBtnPressed_pants_next() {
            // check the last pants's index
        int lastIndex = playerAttrs._pantsIndex.Count - 1;

        // increse pants's index
        playerAttrs._pantsIndex[lastIndex] = _objectDatabase.incObjectCount("pants", playerAttrs._pantsIndex[lastIndex]);
    
        change_pants();
    }

    private void onBtnPressed_shoes_prev() {
        playerAttrs._shoesIndex = _objectDatabase.decObjectCount("shoes", playerAttrs._shoesIndex);
        change_shoes();
    }
    
    private void onBtnPressed_shoes_next() {
        playerAttrs._shoesIndex = _objectDatabase.incObjectCount("shoes", playerAttrs._shoesIndex);
        change_shoes();
    }
    
    /// <summary>
    /// Before saving, the name and nationality are overwritten with fixed values. The scene only
    /// changes after Save_playerData returns.
    /// </summary>
    private void onBtnPressed_Save() {
        playerAttrs._playerName = "Player";
        playerAttrs._nationality = 17;
        Util.Save_playerData(Util.Get_SlotName(BaseGame.slotIndex), playerAttrs);
        Util.Set_LoadLevel("menu_modeSelect");
    }
}
