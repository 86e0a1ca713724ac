/*
 * Keeps quest, quest-group and error data in a lazily created singleton, and moves trophy and
 * mission goals between the TelrevioManager containers, BaseTrophy and a small binary file.
 * SaveData writes a check value, then a count and Goal list for trophies, then the same for
 * missions. LoadData reads them back in that order, and creates the file through SaveData first
 * when it is absent. CheckPPToCompleteQuest derives mission goals from _quests by position.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security;
using System.Collections.Generic;

public class PPData
{

    public PP_ListQuests _quests;
    public PP_Quest _quest;
    public PP_QuestGroups _questGroups;
    public PP_FailedToError _failedToError;

    public PPData()
    {
        
    }

    private static PPData s_Instance = null;
    public static PPData instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new PPData();
            s_Instance.Init();
        }

        return s_Instance;
    }

    ~PPData()
    {
        Clear();
    }

    /// <summary>
    /// Gives the quest-group list, current quest and error placeholder empty objects, so callers
    /// that read them right after instance() get non-null values.
    /// </summary>
    private void Init()
    {
        _questGroups = new PP_QuestGroups();
        _questGroups.questgroup = new List<PP_QuestGroup>();

        _quest = new PP_Quest();
       
        _failedToError = new PP_FailedToError();
    }

    private void Clear()
    {

    }

    string fileName = "pplus";

   
    public PP_ListQuests GetListQuest()
    {
        return _quests;
    }

    /// <summary>
    /// Scans _quests.quests in order and returns the first quest whose quest_id matches, or null
    /// when none does.
    /// </summary>
    public PP_Quest GetQuest(int quest_id)
    {
        foreach(var v in _quests.quests)
        {
            if(quest_id == v.quest_id)
            {
                return v;
            }
        }

        return null;        
    }

    /// <summary>
    /// Passes each trophy's Goal and Pp_id_qa to BaseTrophy, using its position in m_Container as
    /// the slot index, so slot 0 gets the first trophy. Returns with no change when there is no
    /// trophy container.
    /// </summary>
    public void CheckToCompleteTrophy()
    {
        PelveTor.CNMB_TROPHY trophy = TelrevioManager.GetTrophy();
        if(trophy == null)
        {
            return;
        }

        int pp_id_qa = 0;
        int cnt = 0;

        foreach(CommonVariables.CTROPHY o in trophy.m_Container)
        {
            pp_id_qa = ((CommonVariables.CTROPHY)o).Pp_id_qa;
            BaseTrophy.instance().SetTrophy(cnt, ((CommonVariables.CTROPHY)o).Goal, pp_id_qa);
            cnt++;
        }
    }

    public void CheckPPToCompleteQuest()
    {
        Debug.Log("/////////////////////// complete Quest /////////////////////////");

        PelveTor.CNMB_MISSION missions = TelrevioManager.GetMission();
        if( missions == null )
        {
            return;
        }

        int cnt = 0;
      
        // Quests map to missions by position: the quest at index i sets mission i's Goal. With 5
        // quests and 3 missions only the first 3 quests are used; with 3 quests and 5 missions,
        // missions 3 and 4 keep their Goal.
        foreach(PP_Quest v in _quests.quests)
        {
            if(cnt >= missions.m_Container.Count)
                break;

            // Goal 1 needs both a positive repeat_count and a non-null memberQuests; any other
            // quest gives 0.
            if(v.repeat_count > 0 && v.memberQuests != null)
            {
                ((CommonVariables.CMISSION)missions.m_Container[cnt]).Goal = 1;
            }
            else
            {
                ((CommonVariables.CMISSION)missions.m_Container[cnt]).Goal = 0;
            }

            cnt++;
        }

        cnt = 0;
        foreach(CommonVariables.CMISSION v in missions.m_Container)
        {
            // Logs at most the first 11 Goals, indices 0 to 10.
            if(cnt > 10)
                break;
            
            Debug.Log("data["+cnt+"] = "+((CommonVariables.CMISSION)v).Goal);
            cnt++;
        }

        Debug.Log("///////////////////////          end          /////////////////////////");
    }

    public void SaveData()
    {
        // The test flag picks a path under game_data named for the current game, with no
        // extension; otherwise the file is pplus.bytes in the writable path. LoadData builds the
        // same path, so the two must change together.
        string fileName_ = "";

        if (CommonVariables.global._TEST_GOLD) 
        {
            fileName_ = "game_data/" + Util_Network.Get_GameName(BaseGame.gameIndex) + "/" + fileName;
        } 
        else 
        {
            fileName_ = Util.writeablePath + "/" + fileName+".bytes"; 
        }
       

        if(File.Exists(fileName_))
            File.Delete(fileName_);

        using (BinaryWriter wr = new BinaryWriter(File.Open(fileName_, FileMode.Create)))
        {
            //check
            int check = 120620;
            // The check value is the first int in the file, and LoadData compares it against the
            // same literal.
            wr.Write(check);

            //trophy
            PelveTor.CNMB_TROPHY trophy = TelrevioManager.GetTrophy();
            // Each section is written only when its container exists, as an int count followed by
            // one int Goal per entry. For example, 2 trophies with goals 1 and 0 write 2, 1, 0.
            if (trophy != null)
            {
                int _count = trophy.m_Container.Count;
                wr.Write(_count);

                int _goal = 0;
                for (int i = 0; i < _count; i++)
                {
                    _goal = ((CommonVariables.CTROPHY)trophy.m_Container[i]).Goal;
                    wr.Write(_goal);
                }
            }

            //mission
            PelveTor.CNMB_MISSION missions = TelrevioManager.GetMission();
            if (missions != null)
            {
                int _count = missions.m_Container.Count;
                wr.Write(_count);

                int _goal = 0;
                for (int i = 0; i < _count; i++)
                {
                    _goal = ((CommonVariables.CMISSION)missions.m_Container[i]).Goal;
                    wr.Write(_goal);
                }
            }

            wr.Close();
        }
    }

    public void LoadData()
    {
        string fileName_ = "";

        if (CommonVariables.global._TEST_GOLD) 
        {
            fileName_ = "game_data/" + Util_Network.Get_GameName(BaseGame.gameIndex) + "/" + fileName;
        } 
        else 
        {
            fileName_ = Util.writeablePath + "/" + fileName+".bytes"; 
        }

        
        
        // A missing file is first created from the current goals, so the Open below finds a file.
        if (!File.Exists(fileName_)) 
        {
            SaveData();
        }


        FileStream file = File.Open(fileName_, FileMode.Open);
        BinaryReader reader = new BinaryReader(file);


        //check
        int chk = reader.ReadInt32();
        // A mismatch is only logged, and reading continues.
        if(chk != 120620)
        {
            Debug.Log("data file is error.");
        }

        //trophy
        PelveTor.CNMB_TROPHY trophy = TelrevioManager.GetTrophy();

        if(trophy != null)
        {
            // Goals are reset before the stored values are applied. The stored count indexes
            // m_Container directly, so the container needs at least that many entries.
            trophy.ResetGoal();

            int _count = reader.ReadInt32();
            int _goal = 0;

            int pp_id_qa = 0;
            for(int i = 0; i < _count; i++)
            {
                _goal = reader.ReadInt32();
                ((CommonVariables.CTROPHY)trophy.m_Container[i]).Goal = _goal;

                pp_id_qa = ((CommonVariables.CTROPHY)trophy.m_Container[i]).Pp_id_qa;
                // Each loaded goal is also passed to BaseTrophy at the same index, as
                // CheckToCompleteTrophy does.
                BaseTrophy.instance().SetTrophy(i, _goal, pp_id_qa);
            }
        }

        PelveTor.CNMB_MISSION missions = TelrevioManager.GetMission();
        if( missions != null )
        {
            missions.ResetGoal();

            int _count = reader.ReadInt32();
            int _goal = 0;
            
            for(int i = 0; i < _count; i++)
            {
                _goal = reader.ReadInt32();
                ((CommonVariables.CMISSION)missions.m_Container[i]).Goal = _goal;
            }
        }

        
        
        reader.Close();

    }
}
