/*
 * Manages a fixed table of scene cameras, found by name, and moves them along iTweenObjPath paths
 * so that only the chosen game camera stays enabled. A derived class must set the name table and
 * counts, for example in InitializeVariables, before Awake runs Install. Install then validates
 * them in Initialize, caches each camera with its start position and spline controller, and binds
 * each non-null path to this manager by index. Indices below _gameCamTypeMax are game cameras,
 * that index itself is the GUI camera, and higher indices are screen cameras that run a separate
 * block of screen paths. FixedUpdate eases the active camera toward optional look and follow
 * targets.
 */
using UnityEngine;
using System;

public class iTweenCameraMgmt : MonoBehaviour
{
    public delegate void OnUpdateDelegate(int pathIndex, float rate);
    public delegate void OnCompleteDelegate(int pathIndex);

    protected iTweenCameraMgmt()
    {
    }


    protected static iTweenCameraMgmt s_camMgmtInstance = null;
    /// <summary>
    /// Nothing in this class assigns s_camMgmtInstance, so this returns null unless a derived class
    /// sets that protected field.
    /// </summary>
    public static iTweenCameraMgmt GetInstance()
    {
        return s_camMgmtInstance;
    }

    protected OnUpdateDelegate _onUpdateDelegate = null;
    protected OnCompleteDelegate _onCompleteDelegate = null;

    /// <summary>
    /// The array index is the path index used by GetCameraPath and by every method built on it.
    /// </summary>
    public iTweenObjPath[] ObjPathArray = null;

    /// <summary>
    /// Set by PlayCameraPath and stopped by StopCameraPath; screen paths started through
    /// ScreenCameraPlayPath never become current.
    /// </summary>
    public iTweenObjPath CurrentObjPath = null;

    public bool IsDebugCameraPath = false;

    public float FromPercentage = 0.0f;
    public float ToPercentage = 1.0f;

    public Texture2D FadeCameraTexture = null;
    public float FadeInTime = 1.0f;
    public float FadeOutTime = 1.0f;


    /// <summary>
    /// A value of -1 means no game camera is active; the Active* helpers then log errors instead of
    /// acting.
    /// </summary>
    protected int _activeCameraType = -1;
    protected int _activeCameraPathType = -1;

    /// <summary>
    /// Example table layout: five names with _gameCamTypeMax 3 give game cameras 0 to 2, the GUI
    /// camera at 3 (which must equal _gameCamTypeMax) and a screen camera at 4.
    /// </summary>
    protected int _cameraTypeMax = -1;
    protected int _gameCamTypeMax = -1;
    protected int _guiCameraIndex = -1;

    /// <summary>
    /// Screen paths occupy ObjPathArray indices from _beginScreenPathIndex through
    /// _beginScreenPathIndex + _screenPathCount - 1; for example, 6 and 2 give paths 6 and 7.
    /// </summary>
    protected int _beginScreenPathIndex = -1;
    protected int _screenPathCount = -1;

    protected string[] _camTypeNames = null;

    protected GameObject _screenGuiCamObj = null;
    protected GameObject _guiPauseCameraObj = null;
    protected GameObject[] _cameraObjs = null;
    /// <summary>
    /// World positions captured in Initialize. Game cameras are moved back here when deactivated,
    /// and the GUI swap reuses the GUI camera's entry.
    /// </summary>
    protected Vector3[] _cameraObjsOrgPos = null;
    protected SplineController[] _cinemaControllers = null;

    protected Transform _lookTargetTransform = null;
    protected Vector3 _lookTargetOffset = Vector3.zero;

    protected Transform _followTargetTransform = null;
    protected Vector3 _followTargetOffset = Vector3.zero;

    public int ActiveCameraType
    {
        get { return _activeCameraType; }
    }

    public int ActiveCameraPathType
    {
        get { return _activeCameraPathType; }
    }

    public GameObject ScreenGuiCamObj
    {
        get { return _screenGuiCamObj; }
    }

    void Awake()
    {
        InitializeVariables();
        Install();
    }

    void OnDestroy()
    {
        // Runs first because stopping the screen paths and the current path needs ObjPathArray and
        // CurrentObjPath, which are cleared below.
        StopCamera(true);

        _onUpdateDelegate = null;
        _onCompleteDelegate = null;

        ObjPathArray = null;
        CurrentObjPath = null;

        _camTypeNames = null;
        _screenGuiCamObj = null;
        _guiPauseCameraObj = null;

        _cameraObjs = null;
        _cameraObjsOrgPos = null;
        _cinemaControllers = null;
    }

    void FixedUpdate()
    {
        // Skipped while _activeCameraType is -1, which holds if no game camera was ever activated.
        if (_cameraObjs != null && _activeCameraType >= 0)
        {
            GameObject activeCamGameObj = _cameraObjs[_activeCameraType].gameObject;

            if (_lookTargetTransform != null)
            {
                Vector3 lookPos = _lookTargetTransform.position + _lookTargetOffset;
                // LookUpdate and MoveUpdate are called every step, and each call turns or moves
                // the camera part of the way toward the point, with 0.2 as the time.
                iTween.LookUpdate(activeCamGameObj, lookPos, 0.2f);
            }

            if (_followTargetTransform != null)
            {
                Vector3 followPos = _followTargetTransform.position + _followTargetOffset;
                iTween.MoveUpdate(activeCamGameObj, followPos, 0.2f);
            }
        }
    }

    /// <summary>
    /// An empty hook that Awake runs before Install.
    /// </summary>
    protected virtual void InitializeVariables()
    {
    }

    /// <summary>
    /// With _guiCameraIndex at -1 the GUI camera methods do nothing or return null, and with
    /// _screenPathCount at -1 no screen path is stopped.
    /// </summary>
    protected virtual void ClearVariables()
    {
        _camTypeNames = null;

        _cameraTypeMax = -1;
        _gameCamTypeMax = -1;
        _guiCameraIndex = -1;

        _beginScreenPathIndex = -1;
        _screenPathCount = -1;
    }

    /// <summary>
    /// Each failed check clears the settings and returns false before any camera array is built.
    /// _cameraObjs then stays null, so the position, rotation and activation methods log errors
    /// instead of indexing.
    /// </summary>
    protected virtual bool Initialize()
    {
        if (_camTypeNames == null)
        {
            ClearVariables();
            return false;
        }

        if (_camTypeNames.Length != _cameraTypeMax)
        {
            Debug.LogError("======= Error - Camera Type (Max)");
            ClearVariables();

            return false;
        }

        // The GUI camera sits right after the game cameras, so the game count must leave room for
        // it: with five names, _gameCamTypeMax may be at most 4.
        if (_gameCamTypeMax >= _cameraTypeMax)
        {
            Debug.LogError("======= Error - GAME Camera Type (Overflow) : " + _gameCamTypeMax);
            ClearVariables();

            return false;
        }

        if (_guiCameraIndex != _gameCamTypeMax)
        {
            Debug.LogError("======= Error - GUI Camera Type : " + _guiCameraIndex);
            ClearVariables();

            return false;
        }
        
        _cameraObjs = new GameObject[_cameraTypeMax];
        _cameraObjsOrgPos = new Vector3[_cameraTypeMax];
        _cinemaControllers = new SplineController[_gameCamTypeMax];

        int cinemaType = -1;

        // A camera missing from the scene leaves a null slot and is only logged. The first game
        // camera found becomes the one activated at the end.
        for (int i = 0; i < _cameraTypeMax; ++i)
        {
            _cameraObjs[i] = GameObject.Find(_camTypeNames[i]);

            if (_cameraObjs[i] != null)
            {
                _cameraObjsOrgPos[i] = _cameraObjs[i].transform.position;

                if (i < _gameCamTypeMax)
                {
                    _cinemaControllers[i] = _cameraObjs[i].GetComponent<SplineController>();

                    if (cinemaType < 0)
                    {
                        cinemaType = i;
                    }
                }
            }
            else
            {
                Debug.LogError("iTweenCameraMgmt - Initialize() NULL : " + _camTypeNames[i]);
            }
        }

        _guiPauseCameraObj = GameObject.Find("GuiPauseCamera");
        // Hides the pause camera and places the GUI camera at its start position. It reads
        // _cameraObjsOrgPos, so it must run after the loop.
        SetActiveGuiPauseCamera(false);

        _screenGuiCamObj = GameObject.Find("ScreenGuiCamera");


        // With isCinema false, the first game camera is enabled without starting its spline. If no
        // game camera was found, cinemaType stays -1, which equals the initial _activeCameraType,
        // so the call returns at once and changes nothing.
        SingleActiveGameCamera(cinemaType, false);

        return true;
    }

    protected void Install()
    {
        // The result is not checked, so paths and the fade overlay are still set up when
        // validation fails.
        Initialize();

        if (ObjPathArray != null && ObjPathArray.Length > 0)
        {
            for (int i = 0; i < ObjPathArray.Length; ++i)
            {
                if (ObjPathArray[i] != null)
                {
                    ObjPathArray[i].Initialize(this, i);

                    if (ObjPathArray[i].JoinMoveTarget == null)
                    {
                        Debug.LogError("iTweenCameraMgmt Start() - Error - PathArray JoinMoveTarget NULL ( index : " + i + " )");
                    }
                }
                else
                {
                    Debug.LogError("iTweenCameraMgmt Start() - Error < PathArray NULL index : " + i + " >");
                }
            }
        }

        if (FadeCameraTexture != null)
        {
            // The fade overlay is added once here. CameraFadeIn and CameraFadeOut only animate it,
            // and both do nothing when no texture is set.
            GameObject cameraFadeObj = iTween.CameraFadeAdd(FadeCameraTexture, 200);
            cameraFadeObj.layer = 8;
        }
    }

    public void CameraFadeIn()
    {
        if (FadeCameraTexture != null)
        {
            // Moves the overlay alpha to 1, covering the view, over FadeInTime seconds;
            // CameraFadeOut moves it back to 0 over FadeOutTime.
            iTween.CameraFadeTo(1.0f, FadeInTime);
        }
    }
    public void CameraFadeOut()
    {
        if (FadeCameraTexture != null)
        {
            iTween.CameraFadeTo(0.0f, FadeOutTime);
        }
    }
    
    public void AddCamPathUpdateDelegate(OnUpdateDelegate callFunc)
    {
        _onUpdateDelegate += callFunc;
    }
    public void RemoveCamPathUpdateDelegate(OnUpdateDelegate callFunc)
    {
        _onUpdateDelegate -= callFunc;
    }
    /// <summary>
    /// Multicast subscribers run first, then the virtual hook, which receives only the path index
    /// and not the rate; OnCamPathComplete uses the same order.
    /// </summary>
    public void OnCamPathUpdate(int pathIndex, float rate)
    {
        if (_onUpdateDelegate != null)
        {
            _onUpdateDelegate(pathIndex, rate);
        }

        OnCamPathUpdateExtend(pathIndex);
    }
    public virtual void OnCamPathUpdateExtend(int pathIndex)
    {
    }

    public void AddCamPathCompleteDelegate(OnCompleteDelegate callFunc)
    {
        _onCompleteDelegate += callFunc;
    }
    public void RemoveCamPathCompleteDelegate(OnCompleteDelegate callFunc)
    {
        _onCompleteDelegate -= callFunc;
    }
    public void OnCamPathComplete(int pathIndex)
    {
        if (_onCompleteDelegate != null)
        {
            _onCompleteDelegate(pathIndex);
        }

        OnCamPathCompleteExtend(pathIndex);
    }
    public virtual void OnCamPathCompleteExtend(int pathIndex)
    {
    }

    /// <summary>
    /// Returns false for a null or empty array, for an index outside 0 to Length - 1, or for a null
    /// entry; cameraObjPath is null in each false case.
    /// </summary>
    public bool GetCameraPath(int pathIndex, out iTweenObjPath cameraObjPath)
    {
        cameraObjPath = null;

        if (ObjPathArray != null && ObjPathArray.Length > 0)
        {
            if (pathIndex >= 0 && pathIndex < ObjPathArray.Length)
            {
                cameraObjPath = ObjPathArray[pathIndex];

                if (cameraObjPath != null)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adds the same offset to the look and move paths of each path not marked PositionLock, so
    /// paths linked through CameraPathLink keep their places.
    /// </summary>
    public virtual void CameraPathPositionRevision(Vector3 addPosition)
    {
        for (int i = 0; i < ObjPathArray.Length; ++i)
        {
            iTweenObjPath curCamPath = ObjPathArray[i];

            if (!curCamPath.PositionLock)
            {
                curCamPath.LookPathAddPosition(addPosition.x, addPosition.y, addPosition.z);
                curCamPath.MovePathAddPosition(addPosition.x, addPosition.y, addPosition.z);
            }
        }
    }

    public void CameraPathLink(int cameraPathIndex, Transform linkTransform)
    {
        iTweenObjPath camPath = null;
        if (!GetCameraPath(cameraPathIndex, out camPath))
        {
            return;
        }

        Transform camPathTrf = camPath.gameObject.transform;

        if (camPathTrf.parent == linkTransform)
        {
            // Already Linked
            return;
        }

        // Passes the negated link position to both paths before parenting the path under the link
        // with a zero local position; for example, a link at (10, 0, 5) gives (-10, 0, -5).
        Vector3 orgPos = linkTransform.position;
        camPath.LookPathAddPosition(-orgPos.x, -orgPos.y, -orgPos.z);
        camPath.MovePathAddPosition(-orgPos.x, -orgPos.y, -orgPos.z);

        camPathTrf.parent = linkTransform;
        camPathTrf.localPosition = Vector3.zero;
        // PositionLock makes CameraPathPositionRevision skip this path from now on. The parent
        // check above makes a second call with the same link return without shifting again.
        camPath.PositionLock = true;
    }

    public Vector3 GetActiveCamPosition()
    {
        return GetPosition(_activeCameraType);
    }
    /// <summary>
    /// Accepts any table index, including the GUI and screen cameras. An out-of-range index, such
    /// as -1 when no camera is active, logs an error and returns Vector3.zero.
    /// </summary>
    public Vector3 GetPosition(int camType)
    {
        if (_cameraObjs == null || camType < 0 || camType >= _cameraObjs.Length)
        {
            Debug.LogError("======= GetPosition() ERROR - Camera Type : " + camType);
            return Vector3.zero;
        }

        return _cameraObjs[camType].transform.position;
    }

    public void SetActiveCamPosition(Vector3 position)
    {
        SetPosition(_activeCameraType, position);
    }
    /// <summary>
    /// Uses the same range rule as GetPosition. SetActiveCamPosition passes _activeCameraType, so
    /// it logs an error and does nothing while that value is -1.
    /// </summary>
    public void SetPosition(int camType, Vector3 position)
    {
        if (_cameraObjs == null || camType < 0 || camType >= _cameraObjs.Length)
        {
            Debug.LogError("======= SetPosition() ERROR - Camera Type : " + camType);
            return;
        }

        _cameraObjs[camType].transform.position = position;
    }

    public void SetActiveRotateAngle(Quaternion rotation)
    {
        // Passes the quaternion's Euler angles into Quaternion.Euler.
        Vector3 euler = rotation.eulerAngles;
        SetRotateAngle(_activeCameraType, euler.x, euler.y, euler.z);
    }
    public void SetActiveRotateAngle(float xAngle, float yAngle, float zAngle)
    {
        SetRotateAngle(_activeCameraType, xAngle, yAngle, zAngle);
    }
    public void SetRotateAngle(int camType, float xAngle, float yAngle, float zAngle)
    {
        if (_cameraObjs == null || camType < 0 || camType >= _cameraObjs.Length)
        {
            Debug.LogError("======= SetRotateAngle() ERROR - Camera Type : " + camType);
            return;
        }

        _cameraObjs[camType].transform.rotation = Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public bool SingleActiveGameCamera(int activeCamType)
    {
        return SingleActiveGameCamera(activeCamType, true);
    }
    /// <summary>
    /// The early return runs before any check, so passing the already active index returns true
    /// without touching cameras or stopping paths. Past that point, only game camera indices are
    /// accepted.
    /// </summary>
    public bool SingleActiveGameCamera(int activeCamType, bool isCinema)
    {
        if (_activeCameraType == activeCamType)
        {
            return true;
        }

        if (_cameraObjs == null || activeCamType < 0 || activeCamType >= _gameCamTypeMax)
        {
            Debug.LogError("======= SingleActiveGameCamera() ERROR - Active Camera Type : " + activeCamType);
            return false;
        }

        return SingleActiveGameCamera(_cameraObjs[activeCamType], isCinema);
    }
    /// <summary>
    /// StopCamera(false) stops the current path and clears the look and follow targets, but leaves
    /// screen paths running. Each other game camera is disabled, moved back to its start position
    /// and has its spline stopped. The match is enabled, and its spline is played only when
    /// isCinema is set and it was not already active. When activeCamera is not a game camera, this
    /// logs an error, returns false and leaves every game camera disabled.
    /// </summary>
    public bool SingleActiveGameCamera(GameObject activeCamera, bool isCinema)
    {
        if (_cameraObjs == null)
        {
            Debug.LogError("======= SingleActiveGameCamera() ERROR - cameraObjs NULL");
            return false;
        }

        StopCamera(false);

        bool isActiveOn = false;

        for (int i = 0; i < _gameCamTypeMax; ++i)
        {
            if (_cameraObjs[i] == activeCamera)
            {
                isActiveOn = true;

                if (i != _activeCameraType)
                {
                    _activeCameraType = i;
                    _cameraObjs[i].camera.enabled = true;

                    if (_cinemaControllers[i] != null && isCinema)
                    {
                        _cinemaControllers[i].Play();
                    }
                }
            }
            else
            {
                _cameraObjs[i].camera.enabled = false;
                _cameraObjs[i].transform.position = _cameraObjsOrgPos[i];

                if (_cinemaControllers[i] != null)
                {
                    _cinemaControllers[i].Stop();
                }
            }
        }

        if (isActiveOn == false)
        {
            Debug.LogError("======= SingleActiveGameCamera() ERROR - Active Camera : " + activeCamera);
        }

        return isActiveOn;
    }

    /// <summary>
    /// Swaps the GUI camera and the pause camera, with guiCamera holding whichever one should show
    /// (the pause camera when isActive is true). The shown camera moves to the GUI camera's start
    /// position and is activated; the other is placed 100 units higher, so y 0 becomes 100, and is
    /// deactivated.
    /// </summary>
    public void SetActiveGuiPauseCamera(bool isActive)
    {
        if (_guiPauseCameraObj != null && _guiCameraIndex >= 0)
        {
            Camera guiCamera;
            Camera guiPauseCamera;

            if (isActive)
            {
                guiCamera = _guiPauseCameraObj.camera;
                guiPauseCamera = _cameraObjs[_guiCameraIndex].camera;
            }
            else
            {
                guiCamera = _cameraObjs[_guiCameraIndex].camera;
                guiPauseCamera = _guiPauseCameraObj.camera;
            }

            Vector3 orgPos = _cameraObjsOrgPos[_guiCameraIndex];

            guiCamera.transform.position = orgPos;
            orgPos.y += 100.0f;
            guiPauseCamera.transform.position = orgPos;
            guiCamera.gameObject.SetActiveRecursively(true);
            guiPauseCamera.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Does nothing while _guiCameraIndex is -1, and GetGuiCamera returns null in that case.
    /// </summary>
    public void SetEnableGuiCamera(bool isEnable)
    {
        if (_guiCameraIndex >= 0)
        {
            _cameraObjs[_guiCameraIndex].SetActiveRecursively(isEnable);
        }
    }

    public Camera GetGuiCamera()
    {
        if (_guiCameraIndex >= 0)
        {
            return _cameraObjs[_guiCameraIndex].camera;
        }

        return null;
    }

    public void SetEnableScreenGuiCamera(bool isEnable)
    {
        if (_screenGuiCamObj != null)
        {
            _screenGuiCamObj.SetActiveRecursively(isEnable);
        }
    }

    /// <summary>
    /// Only screen cameras pass: camType must lie strictly between _gameCamTypeMax and
    /// _cameraTypeMax, so with 3 and 5 only 4 is accepted, because 3 is the GUI camera. Disabling a
    /// camera also stops the screen paths that move it.
    /// </summary>
    public void SetEnabledScreenCamera(int camType, bool active)
    {
        if (camType <= _gameCamTypeMax || camType >= _cameraTypeMax)
        {
            Debug.LogError("======= SetEnabledScreenCamera() ERROR - Camera Type : " + camType);
            return;
        }

        _cameraObjs[camType].camera.enabled = active;

        if (active == false)
        {
            StopScreenCameraPath(_cameraObjs[camType]);
        }
    }

    /// <summary>
    /// Passing true also stops every screen path; the current path and the look and follow targets
    /// are always stopped and cleared.
    /// </summary>
    public void StopCamera(bool isScreenPath)
    {
        if (isScreenPath)
        {
            StopScreenCameraPath(null);
        }

        StopCameraPath();
        StopCameraTarget();
    }
    /// <summary>
    /// A null argument stops each screen path; otherwise only paths whose JoinMoveTarget is
    /// screenCameraObj are stopped. Invalid or null entries are skipped through GetCameraPath.
    /// </summary>
    public void StopScreenCameraPath(GameObject screenCameraObj)
    {
        iTweenObjPath stopCamObjPath;

        int screenPathIndex = _beginScreenPathIndex;
        for (int i = 0; i < _screenPathCount; ++i)
        {
            if (GetCameraPath(screenPathIndex, out stopCamObjPath))
            {
                if (screenCameraObj == null || stopCamObjPath.JoinMoveTarget == screenCameraObj)
                {
                    stopCamObjPath.StopObjPath();
                }
            }

            ++screenPathIndex;
        }
    }
    public void StopCameraPath()
    {
        if (CurrentObjPath != null)
        {
            CurrentObjPath.StopObjPath();
        }
    }

    public void StopCameraTarget()
    {
        SetCameraLookTarget(null);
        SetCameraFollowTarget(null);
    }


    /// <summary>
    /// Handle variants pass true as the first PlayObjPath argument, and the plain variants pass
    /// false with the same ranges.
    /// </summary>
    public void PlayPathHandleFrom(int pathIndex, float fromPercentage, float toPercentage)
    {
        PlayCameraPath(pathIndex, true, fromPercentage, toPercentage);
    }

    /// <summary>
    /// The start comes from the path's own FromPercentage, so only the end is chosen here.
    /// </summary>
    public void PlayPathHandleTo(int pathIndex, float toPercentage)
    {
        iTweenObjPath cameraObjPath;

        if (GetCameraPath(pathIndex, out cameraObjPath))
        {
            PlayCameraPath(cameraObjPath, true, cameraObjPath.FromPercentage, toPercentage);
        }
    }

    public void PlayPathHandle(int pathIndex)
    {
        PlayCameraPath(pathIndex, true, 0.0f, 1.0f);
    }

    public void PlayPathFrom(int pathIndex, float fromPercentage, float toPercentage)
    {
        PlayCameraPath(pathIndex, false, fromPercentage, toPercentage);
    }

    public void PlayPathTo(int pathIndex, float toPercentage)
    {
        iTweenObjPath cameraObjPath;

        if (GetCameraPath(pathIndex, out cameraObjPath))
        {
            PlayCameraPath(cameraObjPath, false, cameraObjPath.FromPercentage, toPercentage);
        }
    }

    public void PlayPath(int pathIndex)
    {
        PlayCameraPath(pathIndex, false, 0.0f, 1.0f);
    }
    /// <summary>
    /// Casts to int, so values above int.MaxValue become negative and GetCameraPath rejects them.
    /// </summary>
    public void PlayPath(uint pathIndex) { PlayPath((int)pathIndex); }

    public void PlayCameraPath(int pathIndex, bool isHandle, float fromPercentage, float toPercentage)
    {
        iTweenObjPath cameraObjPath;

        if (GetCameraPath(pathIndex, out cameraObjPath))
        {
            PlayCameraPath(cameraObjPath, isHandle, fromPercentage, toPercentage);
        }
    }

    /// <summary>
    /// The order matters. First the path's JoinMoveTarget becomes the only enabled game camera,
    /// which also stops the previous CurrentObjPath and clears the targets. Then the new path is
    /// recorded and played. A null path is ignored.
    /// </summary>
    public void PlayCameraPath(iTweenObjPath cameraObjPath, bool isHandle, float fromPercentage, float toPercentage)
    {
        if (cameraObjPath != null)
        {
            SingleActiveGameCamera(cameraObjPath.JoinMoveTarget, false);

            CurrentObjPath = cameraObjPath;
            CurrentObjPath.PlayObjPath(isHandle, fromPercentage, toPercentage);
        }
    }

    //************************************************************************
    // Link System
    //************************************************************************

    public void CameraPathLookLinkPlay(int cameraPathIndex, Transform lookTransformParent)
    {
        iTweenObjPath camPath = null;
        if (GetCameraPath(cameraPathIndex, out camPath))
        {
            // Parents the first look point to lookTransformParent at zero local position and
            // rotation, so it sits on that transform and moves with it while the full path plays.
            camPath.LookPosObjArray[0].parent = lookTransformParent;
            
            camPath.LookPosObjArray[0].localPosition = Vector3.zero;
            camPath.LookPosObjArray[0].localRotation = Quaternion.identity;

            PlayPath(cameraPathIndex);
        }
    }

    public void CameraPathLookLinkPlay(int cameraPathIndex, Transform lookTransformParent, Vector3 beginPosition)
    {
        iTweenObjPath camPath = null;
        if (GetCameraPath(cameraPathIndex, out camPath))
        {
            camPath.LookPosObjArray[0].parent = lookTransformParent;

            camPath.LookPosObjArray[0].localPosition = Vector3.zero;
            camPath.LookPosObjArray[0].localRotation = Quaternion.identity;
            // The first move point is set in world space, so the path starts from beginPosition.
            camPath.MovePosObjArray[0].position = beginPosition;

            PlayPath(cameraPathIndex);
        }
    }

    public void CameraPathRevisePlay(int cameraPathIndex, Vector3 beginPosition)
    {
        iTweenObjPath camPath = null;
        if (GetCameraPath(cameraPathIndex, out camPath))
        {
            camPath.MovePosObjArray[0].position = beginPosition;
            PlayPath(cameraPathIndex);
        }
    }

    //************************************************************************
    // Screen Camera : StopAndReset -> Play
    //************************************************************************

    public void ScreenCameraPlayPath(int pathIndex)
    {
        // Accepts only indices in the screen block; for example, a start of 6 and a count of 2
        // allow 6 and 7. Playing here does not change the active game camera or CurrentObjPath.
        if (pathIndex < _beginScreenPathIndex || pathIndex >= _beginScreenPathIndex + _screenPathCount)
        {
            Debug.LogError("======= ScreenCameraPlayPath() ERROR - Path Index : " + pathIndex);
            return;
        }

        iTweenObjPath cameraObjPath;

        if (GetCameraPath(pathIndex, out cameraObjPath))
        {
            cameraObjPath.PlayObjPath(false, 0.0f, 1.0f);
        }
    }

    //************************************************************************
    // Look / Follow
    //************************************************************************

    public void SetCameraLookAt(Transform lookTargetTransform)
    {
        // Turns the active camera once; it indexes _activeCameraType directly, so a camera must be
        // active first.
        Transform trans = _cameraObjs[_activeCameraType].transform;

        trans.LookAt(lookTargetTransform);
    }

    public void SetCameraLookAt(Vector3 lookPos)
    {
        Transform trans = _cameraObjs[_activeCameraType].transform;

        trans.LookAt(lookPos);
    }

    public void SetCameraLookTarget(Transform lookTargetTransform, bool immedLookAt)
    {
        SetCameraLookTarget(lookTargetTransform, immedLookAt, Vector3.zero);
    }
    /// <summary>
    /// With immedLookAt, the camera snaps to the target now without the offset, and FixedUpdate
    /// then keeps easing it toward the target plus the offset.
    /// </summary>
    public void SetCameraLookTarget(Transform lookTargetTransform, bool immedLookAt, Vector3 offset)
    {
        if (lookTargetTransform != null && immedLookAt)
        {
            SetCameraLookAt(lookTargetTransform);
        }

        SetCameraLookTarget(lookTargetTransform, offset);
    }

    public void SetCameraLookTarget(Transform lookTargetTransform)
    {
        SetCameraLookTarget(lookTargetTransform, Vector3.zero);
    }
    /// <summary>
    /// A null transform stops look tracking in FixedUpdate; otherwise the offset is added to the
    /// target's world position on each step.
    /// </summary>
    public void SetCameraLookTarget(Transform lookTargetTransform, Vector3 offset)
    {
        _lookTargetTransform = lookTargetTransform;
        _lookTargetOffset = offset;
    }

    /// <summary>
    /// Keeps the current separation, with the offset set to camera position minus target position:
    /// a camera at (0, 5, -10) and a target at (0, 0, 0) give (0, 5, -10). Passing null clears
    /// following.
    /// </summary>
    public void SetCameraFollowTarget(Transform followTarget)
    {
        if (followTarget == null)
        {
            SetCameraFollowTarget(null, Vector3.zero);
        }
        else
        {
            Transform trans = _cameraObjs[_activeCameraType].transform;
            Vector3 offset = trans.position - followTarget.position;

            SetCameraFollowTarget(followTarget, offset);
        }
    }
    public void SetCameraFollowTarget(Transform followTarget, Vector3 offset)
    {
        _followTargetTransform = followTarget;
        _followTargetOffset = offset;
    }
}
