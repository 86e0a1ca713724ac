/*
 * Registers a character's animation clips on a legacy Unity Animation component in groups, then
 * plays, cross-fades, queues and auto-advances them. CharAnimationSet.InstallAnimationData builds
 * one CharAnimGroup per group type. Each group loads or reuses its clips, attaches events through
 * the owner, adds them to the Animation, and caches clip names and AnimationStates in two lists
 * that share indices. All playback state lives in CharAnimationSet: the current group, the clip
 * index and name, the stop flag, the reservation, the repeat flag and the delay timers.
 * UpdateAnimation reads this state every frame to choose between a reserved clip, a repeat, a
 * delayed auto-advance or an immediate auto-advance. The Idle clip started at install becomes the
 * first current group that the other calls read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//==========================================================================//
//										AnimGroup
//==========================================================================//
public class CharAnimGroup
{
    //==========================================================================================//
    //											Field
    //==========================================================================================//
    protected CharAnimationSet _ownerAnimSet;

    /// <summary>
    /// Kept parallel to _animStateList, so one index names a clip in both lists.
    /// </summary>
    protected List<string> _clipNameList; // Strings means AnimName List
    /// <summary>
    /// Filled after each AddClip, so entry i is the Animation's state for _clipNameList[i].
    /// </summary>
    protected List<AnimationState> _animStateList;

    protected EAnimGroupType _animGroupType;
    protected EAnimClipPlayMode _animPlayMode;

    /// <summary>
    /// When _delayTimeMax is above zero, a random pause is added between automatic clips and clip
    /// end events are turned off during install.
    /// </summary>
    protected float _delayTimeMin;
    protected float _delayTimeMax;


    //==========================================================================================//
    //											Property
    //==========================================================================================//
    public int GroupClipCount
    {
        get { return _clipNameList.Count; }
    }

    public EAnimGroupType AnimGroupType
    {
        get { return _animGroupType; }
    }

    public EAnimClipPlayMode AnimPlayMode
    {
        get { return _animPlayMode; }
    }


    //==========================================================================================//
    //											Public method
    //==========================================================================================//
    public CharAnimGroup(CharAnimationSet animationSet)
    {
        _ownerAnimSet = animationSet;
        _clipNameList = new List<string>();
        _animStateList = new List<AnimationState>();
    }

    /// <summary>
    /// Runs when the garbage collector finalizes the group; it only empties the cached lists and
    /// drops the owner reference.
    /// </summary>
    ~CharAnimGroup()
    {
        _clipNameList.Clear();
        _clipNameList = null;

        _animStateList.Clear();
        _animStateList = null;

        _ownerAnimSet = null;
    }

    /// <summary>
    /// Copies the group settings, then registers each clip in the data. Duplicate names and clips
    /// that fail to load are logged and skipped. Returns true only if at least one clip was cached;
    /// CharAnimationSet stores only groups that return true, so every stored group has a clip at
    /// index 0.
    /// </summary>
    public bool InstallAnimGroup(TempAnimGroupData animGroupData, Animation animation)
    {
        _animGroupType = animGroupData.AnimGroupType;
        _animPlayMode = animGroupData.AnimPlayMode;
        _delayTimeMin = animGroupData.DelayTimeMin;
        _delayTimeMax = animGroupData.DelayTimeMax;

        int count = animGroupData.AnimClipList.Count;
        for (int i = 0; i < count; i++)
        {
            TempAnimClipData tempAnimClipData = animGroupData.AnimClipList[i];

            // Deprecation - AnimFullName
            string[] split = tempAnimClipData.ClipFullName.Split('/');
            // Only the last '/' segment is used as the clip name, e.g. "Char/Hero/Idle01" becomes
            // "Idle01"; two paths with the same last segment count as duplicates.
            string clipName = split[split.Length - 1];

            if (_clipNameList.Contains(clipName) == true)
            {
                Debug.LogError("======= Error - AnimationClip  <overlap> : " + clipName);
                continue;
            }

            // Deprecation - AnimClip Load
            AnimationClip animClip = null;
            // The Animation indexer gives null when no state has that name, so only clips not
            // already on the component are loaded from Resources by their full path.
            if (animation[clipName] == null)
            {
                animClip = (AnimationClip)Resources.Load(tempAnimClipData.ClipFullName, typeof(AnimationClip));
            }
            else
            {
                animClip = animation[clipName].clip;
            }

            if (animClip == null)
            {
                Debug.LogError("======= Error - AnimationClip Load Path : " + tempAnimClipData.ClipFullName);
                continue;
            }

            // Deprecation - AnimClip EndEvent
            bool isAnimEnd = tempAnimClipData.IsAnimEndEvent;
            // With a random delay configured, the end event is forced off for every clip in the
            // group, whatever the clip data says.
            if (_delayTimeMax > 0)
            {
                isAnimEnd = false;
            }

            animClip.wrapMode = tempAnimClipData.AnimWrapMode;
            // The clip is passed by ref, so the owner's event setup may swap the reference before
            // it is added; the group type travels as its int value.
            _ownerAnimSet.Owner.AddAnimEvent(ref animClip, isAnimEnd, tempAnimClipData.EventFuncName, tempAnimClipData.EventTime, (int)animGroupData.AnimGroupType);

            animation.AddClip(animClip, clipName);

            // Cache AnimGroup Data
            _clipNameList.Add(clipName);
            // This lookup must come after AddClip, because a clip loaded from Resources has no
            // state until it is added.
            _animStateList.Add(animation[clipName]);
        }

        // Return
        if (_clipNameList.Count <= 0)
        {
            return false;
        }

        return true;
    }

    public AnimationState GetAnimationState(int index)
    {
        // An out-of-range index, including the -1 held before the first play, logs an error and
        // returns null. Callers such as GetAnimationLength treat null as zero.
        if (index < 0 || index >= _animStateList.Count)
        {
            Debug.LogError("======= Error - GetAnimationState (index : " + index + ")");
            return null;
        }

        return _animStateList[index];
    }

    /// <summary>
    /// Same range check as GetAnimationState, but it fails silently with an empty name.
    /// </summary>
    public bool GetClipName(int index, out string clipName)
    {
        if (index < 0 || index >= _clipNameList.Count)
        {
            clipName = string.Empty;
            return false;
        }

        clipName = _clipNameList[index];

        return true;
    }

    /// <summary>
    /// Returns -1 past the end instead of wrapping, e.g. with 3 clips, frontIndex 2 gives -1.
    /// </summary>
    public int GetNextClipName(int frontIndex, out string clipName)
    {
        int resultIndex = frontIndex + 1;

        if (resultIndex < 0 || resultIndex >= _clipNameList.Count)
        {
            resultIndex = -1;
            clipName = string.Empty;

            return resultIndex;
        }
        clipName = _clipNameList[resultIndex];

        return resultIndex;
    }

    /// <summary>
    /// Wraps to the first clip, e.g. with 3 clips, frontIndex 2 gives 0 and frontIndex -1 gives 0.
    /// It relies on the group having at least one clip.
    /// </summary>
    public int GetLoopClipName(int frontIndex, out string clipName)
    {
        int resultIndex = frontIndex + 1;

        if (resultIndex < 0 || resultIndex >= _clipNameList.Count)
        {
            resultIndex = 0;
            clipName = _clipNameList[resultIndex];
            return resultIndex;
        }

        clipName = _clipNameList[resultIndex];

        return resultIndex;
    }

    public int GetRandomClipName(out string clipName)
    {
        // The integer Range excludes its upper bound, so the result is 0..Count-1; the same clip
        // can come up twice in a row.
        int resultIndex = UnityEngine.Random.Range(0, _clipNameList.Count);
        clipName = _clipNameList[resultIndex];

        return resultIndex;
    }

    /// <summary>
    /// A maximum of zero or less means no pause. Otherwise the float Range picks a value between
    /// min and max, e.g. min 1, max 3 could give 2.4 seconds.
    /// </summary>
    public float GetPlayAnimDelayTime()
    {
        if (_delayTimeMax <= 0.0f)
        {
            return 0.0f;
        }

        return (UnityEngine.Random.Range(_delayTimeMin, _delayTimeMax));
    }
}


//==========================================================================//
//										Animation
//==========================================================================//
public class CharAnimationSet
{
    //==========================================================================================//
    //											Field
    //==========================================================================================//
    protected CharAsset _owner;

    /// <summary>
    /// One group per type; a second entry for the same type in the install data is logged and
    /// ignored.
    /// </summary>
    protected Dictionary<EAnimGroupType, CharAnimGroup> _animGroupMap;

    protected Animation _animation;

    protected bool _isAutoPlayAnimEnable = true;
    /// <summary>
    /// Set by CurrentAnimStop and cleared by every play or cross-fade. While set, UpdateAnimation
    /// does nothing and PlayAnimReserve refuses requests.
    /// </summary>
    protected bool _isSetAnimStop;

    /// <summary>
    /// Set when a cross-fade targets the clip already playing, so UpdateAnimation restarts that
    /// clip with Play once it ends.
    /// </summary>
    protected bool _isPlayingRepeat;
    /// <summary>
    /// The pause chosen after a clip ends; _autoAnimAccrueTime counts frame time toward it, and
    /// both return to zero on each ResetParameter.
    /// </summary>
    protected float _autoAnimDelayTime;
    protected float _autoAnimAccrueTime;

    /// <summary>
    /// A queued request that UpdateAnimation plays through PlayAnimation once the current clip
    /// finishes; any play, cross-fade or stop clears it.
    /// </summary>
    protected bool _isAnimReserve;
    protected EAnimGroupType _reserveAnimType;
    protected int _reserveAnimClipIndex;
    protected float _reserveAnimSpeed;

    protected CharAnimGroup _currentAnimGroup;
    /// <summary>
    /// Stays -1 until the first play, so queries before then go through the out-of-range path of
    /// CharAnimGroup.GetAnimationState.
    /// </summary>
    protected int _playingClipIndex = -1;
    protected string _playingClipName;


    //==========================================================================================//
    //											Property
    //==========================================================================================//
    public CharAsset Owner
    {
        get { return _owner; }
    }

    public bool IsAutoPlayAnimEnable
    {
        get { return _isAutoPlayAnimEnable; }
        set { _isAutoPlayAnimEnable = value; }
    }

    public CharAnimGroup CurrentAnimGroup
    {
        get { return _currentAnimGroup; }
    }

    public EAnimGroupType CurrentAnimGroupType
    {
        get { return _currentAnimGroup.AnimGroupType; }
    }

    public EAnimClipPlayMode CurrentAnimGroupPlayMode
    {
        get { return _currentAnimGroup.AnimPlayMode; }
    }

    public int PlayingClipIndex
    {
        get { return _playingClipIndex; }
    }

    public string PlayingClipName
    {
        get { return _playingClipName; }
    }


    //==========================================================================================//
    //											Private method
    //==========================================================================================//
    bool IsContainsKey(EAnimGroupType animType)
    {
        return (_animGroupMap.ContainsKey(animType));
    }

    /// <summary>
    /// Random mode picks any index; Turn mode takes the clip after index, wrapping to 0. Any other
    /// mode leaves -1 and an empty name, which callers read as "no automatic choice".
    /// </summary>
    int AutoGetClipName(CharAnimGroup animGroup, int index, out string outClipName)
    {
        string clipName = string.Empty;
        int resultIndex = -1;

        switch (animGroup.AnimPlayMode)
        {
            case EAnimClipPlayMode.Random:
                {
                    resultIndex = animGroup.GetRandomClipName(out clipName);
                }
                break;

            case EAnimClipPlayMode.Turn:
                {
                    resultIndex = animGroup.GetLoopClipName(index, out clipName);
                }
                break;
        }

        outClipName = clipName;

        return resultIndex;
    }

    /// <summary>
    /// Reuses the current group when its type matches and looks the group up otherwise. A negative
    /// clipIndex lets the group's play mode choose the clip; a non-negative index must exist in the
    /// group. Fails with a logged error in either case.
    /// </summary>
    bool AnimationReady(EAnimGroupType animType, int clipIndex, out CharAnimGroup outAnimGroup, out int outClipIndex, out string outClipName)
    {
        outAnimGroup = _currentAnimGroup;
        outClipIndex = clipIndex;
        outClipName = null;

        if (outAnimGroup.AnimGroupType != animType)
        {
            if (FindAnimGroup(animType, out outAnimGroup) == false)
            {
                Debug.LogError("======= Error - AnimationReady - FindAnimGroup : ( AnimGroupType : " + animType + " )");
                return false;
            }
        }

        if (outClipIndex < 0)
        {
            // ※ AnimClip index 를 임의로 정해주지 않은 경우,,, AnimGroup.AnimPlayMode 에 따라 청크하여 얻어낸다.
            outClipIndex = AutoGetClipName(outAnimGroup, -1, out outClipName);

            if (outClipIndex < 0)
            {
                Debug.LogError("======= Error - AnimationReady - <AutoGetClipName>");
                return false;
            }
        }
        else if (outAnimGroup.GetClipName(outClipIndex, out outClipName) == false)
        {
            Debug.LogError("======= Error - AnimationReady - <GetClipName>  >> AnimGroupType : " + animType + " / clipIndex : " + clipIndex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hard switch with no blending. CurrentAnimStop sets the stop flag and clears reservation and
    /// timers, so the flag must be cleared only after the new clip starts.
    /// </summary>
    void AnimationPlay(CharAnimGroup animGroup, int clipIndex, string clipName)
    {
        // Stop Before Animation
        CurrentAnimStop();

        // Info Update
        _currentAnimGroup = animGroup;
        _playingClipIndex = clipIndex;
        _playingClipName = clipName;
        _animation.Play(_playingClipName);

        // State
        _isSetAnimStop = false;
    }

    /// <summary>
    /// Blends to the target clip over up to 0.24 s, chosen from the current clip's remaining time.
    /// For example, 0.5 s left keeps 0.24, 0.2 s left fades over 0.2, and 0.05 s left (or nothing
    /// playing, which reads as 0) falls back to AnimationPlay.
    /// </summary>
    void AnimationCrossFade(CharAnimGroup animGroup, int clipIndex, string clipName)
    {
        // Lazy Loop
        if (animGroup == _currentAnimGroup && clipIndex == _playingClipIndex)
        {
            // Asking for the clip that is already playing does not restart it; it only marks it to
            // repeat when it ends.
            ResetParameter();
            _isPlayingRepeat = true; // 반복 플레이를 위한 세팅
            return;
        }

        // Normal CrossFade Update
        float faderLength = 0.24f;
        float animEndTime = GetCurrentAnimEndTime();
        // A negative remaining time, i.e. a pass already over, also keeps the full 0.24 s fade.
        if (animEndTime < 0 || animEndTime >= faderLength)
        {
            // Nothing To Do
        }
        else if (animEndTime < faderLength * 0.5f)
        {
            // 너무 빠르게 플레이 되는 CrossFader Animation 을 방지하기 위한 Size 추가
            AnimationPlay(animGroup, clipIndex, clipName);
            return;
        }
        else
        {
            faderLength = animEndTime;
        }

        // Parameter Reset
        ResetParameter();

        // Info Update
        _currentAnimGroup = animGroup;
        _playingClipIndex = clipIndex;
        _playingClipName = clipName;
        _animation.CrossFade(_playingClipName, faderLength);

        // State
        _isSetAnimStop = false;
    }

    /// <summary>
    /// Clears repeat, delay timers and reservation together, so starting or stopping any clip
    /// cancels whatever was queued.
    /// </summary>
    void ResetParameter()
    {
        _isPlayingRepeat = false;
        _autoAnimDelayTime = 0.0f;
        _autoAnimAccrueTime = 0.0f;

        _isAnimReserve = false;
        _reserveAnimType = EAnimGroupType.None;
        _reserveAnimClipIndex = 0;
        _reserveAnimSpeed = 0.0f;
    }


    //==========================================================================================//
    //										Public Method
    //==========================================================================================//
    public virtual void Release()
    {
        if (_animGroupMap != null)
        {
            _animGroupMap.Clear();
            _animGroupMap = null;
        }
        _owner = null;
        _animation = null;

        _currentAnimGroup = null;
        _playingClipName = null;
    }

    /// <summary>
    /// Fails when the data has no groups or when a map already exists; Release nulls the map, which
    /// allows a reinstall. Groups whose clips all fail to load are dropped. It returns true even
    /// when no Idle group exists; AutoPlayAnimation only logs that case.
    /// </summary>
    public bool InstallAnimationData(CharAsset owner, Animation animation, TempAnimData animData)
    {
        int animGroupCount = animData.AnimGroupList.Count;
        if (animGroupCount <= 0 || _animGroupMap != null)
        {
            return false;
        }

        _owner = owner;
        _animation = animation;

        _animGroupMap = new Dictionary<EAnimGroupType, CharAnimGroup>();

        foreach (TempAnimGroupData tempAnimGroupData in animData.AnimGroupList)
        {
            if (IsContainsKey(tempAnimGroupData.AnimGroupType) == true)
            {
                Debug.LogError("======= Error - InstallAnimationData <AnimGroupType - overlap> : " + tempAnimGroupData.AnimGroupType);
                continue;
            }

            CharAnimGroup animGroup = new CharAnimGroup(this);
            if (animGroup.InstallAnimGroup(tempAnimGroupData, _animation) == true)
            {
                _animGroupMap.Add(tempAnimGroupData.AnimGroupType, animGroup);
            }
        }

        AutoPlayAnimation(EAnimGroupType.Idle);

        return (true);
    }

    public bool IsAnimGroup(EAnimGroupType animType)
    {
        if (IsContainsKey(animType) == false)
        {
            return false;
        }

        return true;
    }

    public bool IsAnimGroupAnimClip(EAnimGroupType animType, int index)
    {
        CharAnimGroup animGroup;
        if (FindAnimGroup(animType, out animGroup) == false)
        {
            return false;
        }

        string clipName;
        if (animGroup.GetClipName(index, out clipName) == false)
        {
            return false;
        }

        return true;
    }

    public bool FindAnimGroup(EAnimGroupType animType, out CharAnimGroup animGroup)
    {
        if (IsContainsKey(animType) == false)
        {
            animGroup = null;
            return false;
        }

        animGroup = _animGroupMap[animType];

        return true;
    }

    /// <summary>
    /// True only when the given group and index are current and the Animation component reports
    /// nothing playing.
    /// </summary>
    public bool IsTargetAnimationStop(EAnimGroupType animType, int index)
    {
        if (_currentAnimGroup.AnimGroupType != animType || _playingClipIndex != index)
        {
            return (false);
        }

        if (_animation.isPlaying == true)
        {
            return (false);
        }

        return (true);
    }

    public float GetCurrentAnimSpeed()
    {
        AnimationState animState = _currentAnimGroup.GetAnimationState(_playingClipIndex);

        if (animState != null)
        {
            return (animState.speed);
        }

        return (0.0f);
    }

    /// <summary>
    /// The change check uses the unclamped value, and the stored speed is held to 0.3..3.0. For
    /// example, a request of 5 on a clip at 3.0 still writes 3.0, and 0.1 becomes 0.3.
    /// </summary>
    public void SetAnimationSpeed(CharAnimGroup animGroup, int clipIndex, float speed)
    {
        AnimationState animState = animGroup.GetAnimationState(clipIndex);
        if (animState != null && animState.speed != speed)
        {
            animState.speed = Mathf.Clamp(speed, 0.3f, 3.0f);
        }
    }

    public void SetCurrentAnimSpeed(float speed)
    {
        SetAnimationSpeed(_currentAnimGroup, _playingClipIndex, speed);
    }

    /// <summary>
    /// Adds to the current speed, e.g. 2.8 + 0.5 is clamped to 3.0. With no current state,
    /// GetCurrentAnimSpeed gives 0 and SetAnimationSpeed finds no state, so nothing changes.
    /// </summary>
    public void SetCurrentAnimAddSpeed(float addSpeed)
    {
        float speed = GetCurrentAnimSpeed();
        speed += addSpeed;

        SetAnimationSpeed(_currentAnimGroup, _playingClipIndex, speed);
    }

    public AnimationState GetPlayingAnimState()
    {
        return _currentAnimGroup.GetAnimationState(_playingClipIndex);
    }

    public AnimationState GetAnimationState(EAnimGroupType animType, int clipIndex)
    {
        CharAnimGroup animGroup = null;
        if (FindAnimGroup(animType, out animGroup) == false)
        {
            Debug.LogError("======= Error - GetAnimationState() - EAnimGroupType : " + animType);
            return null;
        }

        return animGroup.GetAnimationState(clipIndex);
    }

    public float GetAnimationLength(EAnimGroupType animType, int clipIndex)
    {
        CharAnimGroup animGroup = null;
        if (FindAnimGroup(animType, out animGroup) == false)
        {
            Debug.LogError("======= Error - GetAnimationLength() - EAnimGroupType : " + animType);
            return 0.0f;
        }

        return GetAnimationLength(animGroup, clipIndex);
    }

    public float GetAnimationLength(CharAnimGroup animGroup, int clipIndex)
    {
        AnimationState animState = animGroup.GetAnimationState(clipIndex);

        if (animState != null)
        {
            return (animState.length);
        }

        return (0.0f);
    }

    public float GetCurrentAnimLength()
    {
        return GetAnimationLength(_currentAnimGroup, _playingClipIndex);
    }

    /// <summary>
    /// Seconds left in the current clip, or 0 when nothing is playing. Once time passes length it
    /// goes negative, e.g. length 1.0 and time 1.3 give -0.3, which UpdateAnimation treats as the
    /// end of a pass.
    /// </summary>
    public float GetCurrentAnimEndTime()
    {
        AnimationState animState = _currentAnimGroup.GetAnimationState(_playingClipIndex);

        if (animState != null && _animation.isPlaying == true)
        {
            return (animState.length - animState.time);
        }

        return (0.0f);
    }

    public float GetCurrentAnimPlayRate()
    {
        AnimationState animState = _currentAnimGroup.GetAnimationState(_playingClipIndex);

        if (animState != null && _animation.isPlaying == true)
        {
            // Keeps only the fraction of the current pass, e.g. normalizedTime 2.98 gives 0.98.
            float playRate = animState.normalizedTime % 1.0f;

            return (playRate);
        }

        return (0.0f);
    }

    /// <summary>
    /// Moves to the next clip chosen by the group's play mode, using the playing index as the
    /// starting point. In Random mode the same index can be drawn, which makes AnimationCrossFade
    /// mark the clip to repeat instead of fading.
    /// </summary>
    public void AutoPlayAnimCrossFade()
    {
        if (_isAutoPlayAnimEnable == false)
        {
            ResetParameter();
            return;
        }

        string autoClipName = null;
        int resultIndex = AutoGetClipName(_currentAnimGroup, _playingClipIndex, out autoClipName);

        if (resultIndex < 0)
        {
            Debug.LogError("======= Error - AutoPlayAnimCrossFade - (AnimPlayMode) : " + _currentAnimGroup.AnimPlayMode);
            return;
        }

        AnimationCrossFade(_currentAnimGroup, resultIndex, autoClipName);
    }

    /// <summary>
    /// Starts a group with a hard play. Turn mode begins at clip 0 and Random mode picks any clip;
    /// other modes fall back to index 0.
    /// </summary>
    public void AutoPlayAnimation(EAnimGroupType animType)
    {
        CharAnimGroup animGroup = null;
        if (FindAnimGroup(animType, out animGroup) == false)
        {
            Debug.LogError("======= Error - AutoPlayAnimation - ( AnimGroupType : " + animType + " )");
            return;
        }

        string autoClipName = null;
        int index = AutoGetClipName(animGroup, -1, out autoClipName);

        if (index < 0)
        {
            index = 0;
            if (animGroup.GetClipName(index, out autoClipName) == false)
            {
                Debug.LogError("======= Error - AutoPlayAnimation - ( AnimPlayMode : " + animGroup.AnimPlayMode + " )");
                return;
            }
        }

        AnimationPlay(animGroup, index, autoClipName);
    }

    public bool PlayAnimation(EAnimGroupType animType, int index)
    {
        return PlayAnimation(animType, index, 0.0f);
    }

    /// <summary>
    /// A speed of zero or less keeps the clip's current speed. The speed is applied after
    /// AnimationPlay so that it targets the new clip.
    /// </summary>
    public bool PlayAnimation(EAnimGroupType animType, int index, float speed)
    {
        CharAnimGroup outAnimGroup;
        int outClipIndex;
        string outClipName;

        if (AnimationReady(animType, index, out outAnimGroup, out outClipIndex, out outClipName) == false)
        {
            return false;
        }

        AnimationPlay(outAnimGroup, outClipIndex, outClipName);

        if (speed > 0)
        {
            SetCurrentAnimSpeed(speed);
        }

        return true;
    }

    public bool PlayAnimCrossFade(EAnimGroupType animType, int index)
    {
        return PlayAnimCrossFade(animType, index, 0.0f);
    }

    public bool PlayAnimCrossFade(EAnimGroupType animType, int index, float speed)
    {
        CharAnimGroup outAnimGroup;
        int outClipIndex;
        string outClipName;

        if (AnimationReady(animType, index, out outAnimGroup, out outClipIndex, out outClipName) == false)
        {
            return false;
        }

        AnimationCrossFade(outAnimGroup, outClipIndex, outClipName);

        if (speed > 0)
        {
            SetCurrentAnimSpeed(speed);
        }

        return true;
    }

    // Resevation Update
    public bool PlayAnimReserve(EAnimGroupType animType, int index)
    {
        return PlayAnimReserve(animType, index, 0.0f);
    }

    /// <summary>
    /// Queues a clip for when the current one ends. It is refused while stopped. If a reservation
    /// is already pending and the request names the group type and index now playing, nothing
    /// changes and it returns true; any other request replaces the pending one. A negative index
    /// lets AnimationReady choose the clip later.
    /// </summary>
    public bool PlayAnimReserve(EAnimGroupType animType, int index, float speed)
    {
        // Stop
        if (_isSetAnimStop == true)
        {
            Debug.LogError("PlayAnimReserve() - Ani Stop State - animType : " + animType);
            return false;
        }

        // State
        if (_isAnimReserve == true && animType == CurrentAnimGroupType && index == PlayingClipIndex)
        {
            // Continued
            return true;
        }

        // Reset
        ResetParameter();

        // Update
        _isAnimReserve = true;
        _reserveAnimType = animType;
        _reserveAnimClipIndex = index;
        _reserveAnimSpeed = speed;

        return true;
    }

    public bool IsCurrentAnimStop()
    {
        if (_animation.isPlaying == true)
        {
            return (false);
        }
        return (true);
    }

    /// <summary>
    /// Stops every clip on the component and sets the stop flag, which halts UpdateAnimation until
    /// the next play or cross-fade.
    /// </summary>
    public void CurrentAnimStop()
    {
        // Parameter Reset
        ResetParameter();

        // Stop
        _animation.Stop();

        // State
        _isSetAnimStop = true;
    }

    // AnimFrame_Update
    public void UpdateAnimation(float deltaTime)
    {
        // Stop
        if (_isSetAnimStop == true || _isAutoPlayAnimEnable == false)
        {
            // Because this runs every frame while stopped or disabled, a reservation made in that
            // state is discarded on the next update.
            ResetParameter();
            return;
        }

        // Play End
        if (_animation.isPlaying == false || GetCurrentAnimEndTime() < 0.0f)
        {
            // Resevation
            if (_isAnimReserve == true)
            {
                // 0.97f 
                if (_animation.isPlaying == false || GetCurrentAnimPlayRate() >= 0.97f)
                {
                    PlayAnimation(_reserveAnimType, _reserveAnimClipIndex, _reserveAnimSpeed);
                }
            }
            // Repeat
            else if (_isPlayingRepeat == true)
            {
                // A repeat restarts the same clip with Play rather than a cross-fade.
                AnimationPlay(_currentAnimGroup, _playingClipIndex, _playingClipName);
            }
            // AutoTurn
            else if (_autoAnimDelayTime > 0.0f)
            {
                _autoAnimAccrueTime += deltaTime;
                if (_autoAnimAccrueTime >= _autoAnimDelayTime)
                {
                    // AutoPlayAnimCrossFade resets the timers through ResetParameter, so the next
                    // pause is chosen only after this clip ends again.
                    AutoPlayAnimCrossFade();
                }
            }
            else
            {
                // Only the Random and Turn modes auto-advance; under any other mode the finished
                // clip stays as it is.
                switch (CurrentAnimGroupPlayMode)
                {
                    case EAnimClipPlayMode.Random:
                    case EAnimClipPlayMode.Turn:
                        // A zero delay advances immediately. A positive delay is accumulated on
                        // later frames by the branch above.
                        _autoAnimDelayTime = _currentAnimGroup.GetPlayAnimDelayTime();
                        // 딜레이가 없는 애니 플레이
                        if (_autoAnimDelayTime <= 0.0f)
                        {
                            AutoPlayAnimCrossFade();
                        }
                        break;
                }
            }
        }
    }
}
