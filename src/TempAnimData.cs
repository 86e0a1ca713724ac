/*
 * Holds animation setups as plain data. Each clip entry records a clip name, a wrap mode and
 * optional event settings (an end-of-clip flag, a function name and a time). Clips are collected
 * into groups that carry a play mode and a delay range, and an abstract holder keeps a list of
 * groups. A group is built by constructing it and then calling AddAnimClipData once per clip,
 * which appends the clips in call order.
 */
using UnityEngine;
using System.Collections.Generic;

//****************************************************************
// TempAnimData
//****************************************************************

public struct TempAnimClipData
{
    public string ClipFullName;
    public WrapMode AnimWrapMode;

    public bool IsAnimEndEvent;
    public string EventFuncName;
    public float EventTime;

    public TempAnimClipData(string clipFullName, WrapMode wrapMode, bool isAnimEndEvent, string eventFuncName, float eventTime)
    {
        ClipFullName = clipFullName;
        AnimWrapMode = wrapMode;

        IsAnimEndEvent = isAnimEndEvent;
        EventFuncName = eventFuncName;
        EventTime = eventTime;
    }
}

public class TempAnimGroupData
{
    public EAnimGroupType AnimGroupType;
    public EAnimClipPlayMode AnimPlayMode;

    public List<TempAnimClipData> AnimClipList;

    public float DelayTimeMin;
    public float DelayTimeMax;

    public TempAnimGroupData(EAnimGroupType animGroupType, EAnimClipPlayMode animPlayMode)
    {
        Initialize(animGroupType, animPlayMode, 0.0f, 0.0f);
    }

    public TempAnimGroupData(EAnimGroupType animGroupType, EAnimClipPlayMode animPlayMode, float delayTimeMin, float delayTimeMax)
    {
        Initialize(animGroupType, animPlayMode, delayTimeMin, delayTimeMax);
    }

    ~TempAnimGroupData()
    {
        AnimClipList.Clear();
        AnimClipList = null;
    }

    /// <summary>
    /// Both constructors route here, so the clip list exists before AddAnimClipData is called. In
    /// Sequence mode the given delays are ignored: (Sequence, 1.0, 2.0) stores 0 and 0, while any
    /// other mode keeps 1.0 and 2.0.
    /// </summary>
    protected void Initialize(EAnimGroupType animGroupType, EAnimClipPlayMode animPlayMode, float delayTimeMin, float delayTimeMax)
    {
        AnimGroupType = animGroupType;
        AnimPlayMode = animPlayMode;

        AnimClipList = new List<TempAnimClipData>();

        if (AnimPlayMode == EAnimClipPlayMode.Sequence)
        {
            DelayTimeMin = 0.0f;
            DelayTimeMax = 0.0f;
        }
        else
        {
            DelayTimeMin = delayTimeMin;
            DelayTimeMax = delayTimeMax;
        }
    }

    /// <summary>
    /// The shorter overloads fill the event fields with defaults: no end event, an empty function
    /// name and time 0.
    /// </summary>
    public void AddAnimClipData(string clipFullName, WrapMode wrapMode)
    {
        AddAnimClipData(clipFullName, wrapMode, false, string.Empty, 0.0f);
    }

    public void AddAnimClipData(string clipFullName, WrapMode wrapMode, bool isAnimEndEvent)
    {
        AddAnimClipData(clipFullName, wrapMode, isAnimEndEvent, string.Empty, 0.0f);
    }

    public void AddAnimClipData(string clipFullName, WrapMode wrapMode, bool isAnimEndEvent, string eventFuncName, float eventTime)
    {
        TempAnimClipData animClipData = new TempAnimClipData(clipFullName, wrapMode, isAnimEndEvent, eventFuncName, eventTime);
        AnimClipList.Add(animClipData);
    }
}

public abstract class TempAnimData
{
    /// <summary>
    /// Set to null by the constructor and never created in this code, so it must be assigned before
    /// any groups are added.
    /// </summary>
    public List<TempAnimGroupData> AnimGroupList;

    protected TempAnimData()
    {
        AnimGroupList = null;
    }

    ~TempAnimData()
    {
        AnimGroupList.Clear();
        AnimGroupList = null;
    }
}

//----------------------------------------------------------------------------//
// END OF FILE 
//----------------------------------------------------------------------------//
