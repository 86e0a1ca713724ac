/*
 * Keeps the current mission's state and its goal, quest and reward lists in a shared instance that
 * instance() creates on first use and initialises once. Mission rows live in the TelrevioManager
 * tables. AddReward and SetNowReward look a row up by id and copy its first-clear or retry reward
 * into RewardInfo entries. SetNowReward also sets the game mode and can add a second award, which
 * callers read back through IsReward, GetFirstInfo and GetSecondInfo. SendUpdateQuestComplete
 * marks a quest cleared in the mission table and saves it through PPData, and ShowMission drives
 * the TrayMission object in the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//=======================================
//	STRUCT
//=======================================
public class BaseQuest
{
    /// <summary>
    /// Values of zero or below mean no mission is active. clear() resets it to -1 and Init_Mission
    /// sets it to 0, and both count as none.
    /// </summary>
    public int mission_id = -1;
    public int gameIndex;
    public int gameMode;
    public int dataType;
    public int stamina_cost;
    public string desc;
    /// <summary>
    /// Templist fills this with one entry per quest id from 1000 upward, and FindQuestComplete
    /// searches it by quest_id.
    /// </summary>
    public List<RewardInfo> complete;         // 퀘스트를 깬 정보
    public List<RequestInfo> req_goals;   // 오픈 골 정보
    public List<RequestInfo> req_quests;  // 오픈 퀘스트 정보              
    
    public List<RewardInfo> reward_lists;          // 오픈 리워드 정보 -> 오픈된 goal 인덱스
    /// <summary>
    /// Holds only the rewards of the latest SetNowReward call, since that method clears it first.
    /// Index 0 is the main reward, and an optional index 1 carries the second award read by
    /// GetSecondInfo.
    /// </summary>
    public List<RewardInfo> _now_reward;
     
    public BaseQuest()
    {}
    /// <summary>
    /// Stays null until the first instance() call.
    /// </summary>
    private static BaseQuest _instance = null;
 
    public void DisplayInfo()
    {
        Debug.Log("--------- Quest Info -----------");
        Debug.Log("mission_id\t\t="+mission_id);
        Debug.Log("gameIndex\t\t="+gameIndex);
        Debug.Log("gameMode\t\t="+gameMode);
        Debug.Log("dataType\t\t\t="+dataType);
        Debug.Log("stamina_cost\t="+stamina_cost);
        Debug.Log("desc           \t \t="+desc);
        Debug.Log("-----------------------------------");
    }

    /// <summary>
    /// Runs Init only when the instance is first created, so every list is allocated. An object
    /// built directly with new BaseQuest() keeps null lists until Init is called on it.
    /// </summary>
    public static BaseQuest instance()
    {
        if (_instance == null)
        {
            _instance = new BaseQuest();
            _instance.Init();
        }
        return _instance;
    }

    /// <summary>
    /// Each list must be allocated before its Clear method, which calls Clear on the field.
    /// complete is not reset here, so every further Init call appends another 45 entries to it.
    /// </summary>
    public void Init()
    {
        clear();
        // 리스트 준비
        req_goals = new List<RequestInfo>();
        ClearGoals();
        req_quests = new List<RequestInfo>();
        ClearQuest();
        reward_lists = new List<RewardInfo>();
        ClearReward();
        _now_reward = new List<RewardInfo>();
        ClearNowReward();
       
        Templist();
    }
    
    /// <summary>
    /// True only for a positive mission_id; Check_ExistenceMission applies the same test.
    /// </summary>
    public bool isMissionMode()
    {
        if (mission_id <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resets id, mode, index and data type, but leaves stamina_cost, desc and every list
    /// untouched.
    /// </summary>
    public void clear()
    {
        mission_id = -1;
        gameMode = 0;
        gameIndex = 0;
        dataType = -1;
    }

    /// <summary>
    /// Returns the first entry whose quest_id matches, or null when none does. complete must
    /// already exist, which Init guarantees.
    /// </summary>
    public RewardInfo FindQuestComplete(int quest_id_)
    {
        RewardInfo info = new RewardInfo();
        for (int i = 0; i < complete.Count; ++i)
        {
            if (complete[i].quest_id == quest_id_)
            {
                return complete[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Scans the mission table for the row whose Id equals mission_id. Returns null when the table
    /// is missing or no row matches.
    /// </summary>
    public CommonVariables.CMISSION GetData()
    {
        PelveTor.CNMB_MISSION telrevio = TelrevioManager.GetMission();
        if (telrevio == null)
        {
            return null;
        }
        foreach (CommonVariables.CMISSION m in telrevio.m_Container)
        {
            if (m.Id != mission_id)
            {
                continue;
            }
            return m;
        }

        return null;
    }

    public void SetDataTypeToString(string type_)
    {
        if (type_.Equals(string.Empty))
        {
            return;
        }      
    }

    //==================
    // 골 Reqeust 리스트 관리
    //==================
    public void ClearGoals()
    {
        req_goals.Clear();
    }

    //==================
    // 퀘스트 리스트 관리
    //==================
    public void ClearQuest()
    {
        req_quests.Clear();
    }

    //==================
    // 보상 리스트 관리
    //==================
    public void ClearReward()
    {
        reward_lists.Clear();
    }

    public void ClearNowReward()
    {
        _now_reward.Clear();
    }
    //=============================
    //=============================
    // Goals 리스트 관리
    //=============================
    //=============================
    public List<RequestInfo> GetGoals()
    {
        return req_goals;
    }

    /// <summary>
    /// Sets the same isRequest flag on every goal entry.
    /// </summary>
    public void SetGoalsRequest(bool isRequest)
    {
        foreach (RequestInfo t in req_goals)
        {
            t.isRequest = isRequest;
        }
    }

    //=============================
    // Quest 리스트 추가
    //=============================
    public void AddQuest(int id_)
    {
        // Each call appends a new entry that starts as not requested; the same id can be added
        // more than once.
        RequestInfo qInfo = new RequestInfo();
        qInfo.id = id_;
        qInfo.isRequest = false;
        req_quests.Add(qInfo);
    }

    //=============================
    // Quest 리스트 제거
    //=============================
    public void DelQuest(int id_)
    {
        for (int i = 0; i < req_quests.Count; i++)
        {
            if (id_ != req_quests[i].id)
            {
                continue;
            }
            req_quests.RemoveAt(i);
        }
    }

    //=============================
    // Quest 리스트 갯수 리턴 
    //=============================
    public int GetCountQuest()
    {
        return req_quests.Count;
    }

    //=============================
    // Goal 리스트 추가
    //=============================
    public void AddGoal(int id_)
    {
        RequestInfo gInfo = new RequestInfo();
        gInfo.id = id_;
        gInfo.isRequest = false;
        req_goals.Add(gInfo);
    }

    //=============================
    // Goal 리스트 초기화
    //=============================
    public void ClearGoal()
    {
        req_goals.Clear();
    }
    
    //=============================
    // Goal 리스트 삭제
    //=============================
    public void DelGoal(int id_)
    {
        for (int i = 0; i < req_goals.Count; i++)
        {
            if (id_ != req_goals[i].id)
            {
                continue;
            }
            req_goals.RemoveAt(i);
        }
    }

    //=============================
    // Goal 리스트 갯수 리턴 
    //=============================
    public int GetCountGoal()
    {
        return req_goals.Count;
    }

    //=============================
    //=============================
    //
    // Reward 리스트 관리
    //
    //=============================
    //=============================

    

    //=============================
    // Reward 리스트 추가
    //=============================
    public void AddReward(int id_)
    {
        RewardInfo rInfo = new RewardInfo();

        // The mission row is looked up by quest id. A mismatched Id is only logged, and the reward
        // is still built from the returned row.
        CommonVariables.CMISSION data = TelrevioManager.FindQuestId(id_);
        if (id_ != data.Id)
        {
            Debug.LogError("mision_.id is error : mission_.Id" + data.Id + " quest.id=" + id_);
        }

        rInfo.quest_id = data.Id;
        // Goal zero means the mission has not been cleared yet, so the first-clear item and amount
        // are used; any other value selects the retry reward.
        if (data.Goal == 0)
        {
            // 첫 획득
            rInfo.item_id = data.DataSucessitemFirst;
            rInfo.val = data.DataSucesssFirst;
        }
        else
        {
            // 재획득
            rInfo.item_id = data.DataSucessitemRetry;
            rInfo.val = data.DataSucesssRetry;
        }

        // Allocates the list if Init never ran, so the Add below has a target.
        if (reward_lists == null)
        {
            reward_lists = new List<RewardInfo>();

        }
        reward_lists.Add(rInfo);
    }

    public void SetNowReward(int id_)
    {
        Debug.Log("SetNowReward");
        // Clearing first means a failed lookup below leaves _now_reward empty, and GetFirstInfo
        // then returns null.
        _now_reward.Clear(); 
        CommonVariables.CMISSION data = TelrevioManager.FindQuestId(id_);
        if (id_ != data.Id)
        {
            Debug.LogError("mision_.id is error : mission_.Id" + data.Id + " quest.id=" + id_);
            return;
        }

        RewardInfo rInfo = new RewardInfo();
        rInfo.quest_id = data.Id;
        if (data.Goal == 0)
        {
            // 첫 획득
            rInfo.item_id = data.DataSucessitemFirst;
            rInfo.val = data.DataSucesssFirst;
        }
        else
        {
            // 재획득
            rInfo.item_id = data.DataSucessitemRetry;
            rInfo.val = data.DataSucesssRetry;
        }

        if (reward_lists == null)
        {
            reward_lists = new List<RewardInfo>();

        }
        _now_reward.Add(rInfo);
        // Only the exact DataMode text "training mode" gives gameMode 0; every other value gives
        // 1.
        if (data.DataMode.Equals("training mode"))
        {
            gameMode = 0;
        }
        else
        {
            gameMode = 1;
        }

        // A second entry is added only for a second award with a positive script id. item_id is 0,
        // val stores the current gameIndex and the id is kept as text; for example, 23 becomes
        // "23", which GetSecondInfo parses back.
        if (TelrevioManager.IsSecondAward(data.Id))
        {
            int id = TelrevioManager.GetCompleteUserScript(data.Id);
            if (id <= 0)
            {
                return;
            }
            RewardInfo ri = new RewardInfo();
            ri.quest_id = data.Id;
            ri.item_id = 0;
            ri.val = gameIndex;
            ri.complete_user_script = string.Empty + id;
            _now_reward.Add(ri);
        }
    }

    //=============================
    //=============================
    //
    // Mission
    //
    //=============================
    //=============================
    public void Clear_Mission()
    {
        ClearGoal();
    }

    public void Init_Mission()
    {
        // 0 still counts as no mission.
        mission_id = 0;
        Clear_Mission();
    }
    public bool Check_ExistenceMission()
    {
        if (mission_id <= 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Does nothing without an active mission, without a scene object named TrayMissionMgmt, or
    /// when that object lacks a TrayMission component. Unity's boolean test on these objects also
    /// fails for destroyed ones.
    /// </summary>
    public void ShowMission(bool isShow)
    {
        if (!Check_ExistenceMission())
        {
            return;
        }

        GameObject milestone = GameObject.Find("TrayMissionMgmt");
        if (!milestone)
        {
            return;
        }
        TrayMission tmission = milestone.GetComponent<TrayMission>();
        if (!tmission)
        {
            return;
        }

        if (isShow)
        {
            tmission.StartMoving();
        }
        else
        {
            tmission.EndMoving();
        }
    }

    public void Templist()
    {
        if (complete == null)
        {
            complete = new List<RewardInfo>();
        }
        // Adds quest ids 1000 to 1044. val is 1 when i % 5 is 0 or 1 and 0 otherwise, so i = 6
        // gives 1 and i = 7 gives 0. The outer % 5 leaves the value unchanged.
        for (int i = 0; i < 45; i++)
        {
            RewardInfo rInfo = new RewardInfo();
            rInfo.quest_id = (1000 + i);
            if (((i % 5) % 5) < 2)
            {
                rInfo.val = 1;
            }
            else
            {
                rInfo.val = 0;
            }
            complete.Add(rInfo);
        }
    }

    //=============================
    // Quest가 완료되면 보상 정보를 리턴 
    //=============================
    public List<RewardInfo> IsReward()
    {
        return _now_reward;
    }

    //=============================
    // Quest 첫번째 보상에 대한 정보 
    //=============================
    public QuestFirstInfo GetFirstInfo()
    {
        // Returns null when SetNowReward added nothing; otherwise the first entry's val is
        // reported as a star reward.
        if (_now_reward.Count < 1)
        {
            return null;
        }
        QuestFirstInfo data = new QuestFirstInfo();

        RewardInfo reward = _now_reward[0];
        data.type = REWORD_TYPE.STAR;
        data.val = reward.val;

        return data;
    }
    //=============================
    // Quest 두번째 보상에 대한 정보 
    //=============================
    public QuestSecondInfo GetSecondInfo()
    {
        // Needs the second entry, which SetNowReward adds only for a second award. The script id
        // is divided by ten to pick the slot type, so "23" gives 23 / 10 = 2, and val gives the
        // game index.
        if (_now_reward.Count < 2)
        {
            return null;
        }
        QuestSecondInfo data = new QuestSecondInfo();

        RewardInfo reward = _now_reward[1];
        int ids =   int.Parse(reward.complete_user_script);
        data.type = (GAMESLOT_TYPE)(ids / 10);
        data.index = (CM_GAMEINDEX)(reward.val);

        return data;
    }
    // 게임내에서 퀘스트를 완료하면 호출 
    public void SendUpdateQuestComplete(int idx_)
    {
        // Quest ids map to table positions by subtracting 1000, so quest 1003 reads element 3. The
        // goal is set to FIRST before SaveData persists the whole store.
        PelveTor.CNMB_MISSION telrevio = TelrevioManager.GetMission();
        if (telrevio == null)
        {
            return;
        }
        // 이미 획득한 퀘스트일 경우 저장하지 않는다. 
        if ((telrevio.m_Container[(idx_ - 1000)] as CommonVariables.CMISSION).Goal == (int)QUEST_GOAL.FIRST)
        {
            return;
	    }

        // UI에서 리스트를 얻으면 해당 Goal 값에 따라 보상해준다.
        (telrevio.m_Container[(idx_ - 1000)] as CommonVariables.CMISSION).Goal = (int)QUEST_GOAL.FIRST;

        PPData.instance().SaveData();

    }

    


};
