/*
 * Drives quest requests and completions against the PP server through a lazily created singleton.
 * MakeRequestList queues quest numbers in BaseQuest. Recv_PPMessage forwards the ten quest result
 * commands to ParsingToMsg, which stores parsed replies in PPData, removes answered quests or
 * goals from BaseQuest, and clears qstate_.isRequest once the pending list is empty.
 * Request_completeQuests turns BaseQuest's pending goals into either one single or one batch
 * completion request, using GetQuestInfo to map quest numbers to mission data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class QuestMgmt{
	public QState qstate_;
	public PPManager _ppManager;
	private static QuestMgmt s_Instance = null;
	public bool isReady;

	/// <summary>
	/// The first call also runs Init, which looks up a scene object named PPManager, so that object
	/// must exist by then.
	/// </summary>
	public static QuestMgmt instance(){
		if (s_Instance == null){
			s_Instance = new QuestMgmt();
			s_Instance.Init();
		}
		return s_Instance;
	}

	~QuestMgmt(){
		Clear();
	}
	private void Init(){
		InitForAppRun();
		AtteachPPmgmt();
		_ppManager = GameObject.Find("PPManager").GetComponent<PPManager>();
	}
	private void Clear(){
	}
	private void AtteachPPmgmt(){
	}

	public void InitForAppRun(){
		// Resets to the empty state and drops every BaseQuest goal, so a run starts with no
		// pending completions.
		isReady = false;
		qstate_.state_ = State.PPQ_EMPTY;
		qstate_.isRequest = false;
		BaseQuest.instance().ClearGoals();
	}
	public void InitForChangedSlot(){
	}
	void MakeRequestList(){
		// These are quest numbers 100 to 108. GetQuestInfo maps each one to the mission whose Id
		// plus 99 equals it, which gives mission Ids 1 to 9.
		int[] request_list = new int[]{100,101,102,103,104,105,106,107,108};
		foreach(int quest_no in request_list){
			BaseQuest.instance().AddQuest(quest_no);
		}
		qstate_.isRequest = false;
		qstate_.state_ = State.PPQ_GET_QUEST;
	}
	void Start () {
	}
	/// <summary>
	/// 과제 번호에 따라 과제 정보 반환
	/// </summary>
	/// <returns>The quest info.</returns>
	/// <param name="quest_id">Quest identifier.</param>
	public CommonVariables.CMISSION GetQuestInfo(int quest_id){
		// Returns null when the mission table is not loaded, and also when no mission matches.
		PelveTor.CNMB_MISSION mission = TelrevioManager.GetMission();
		if(mission == null)
			return null;
		foreach(CommonVariables.CMISSION mission_ in mission.m_Container){
			// A quest number equals the mission Id plus 99. For example, quest_id 100 matches Id 1
			// and quest_id 108 matches Id 9.
			if(mission_.Id+99 != quest_id)
				continue;
			return mission_;
		}
		return null;
	}
	/// <summary>
	/// PPManager로 부터 commonPlugin 메시지를 받는다.
	/// </summary>
	/// <param name="cmd_"></param>
	/// <param name="isReturn"></param>
	/// <param name="msg"></param>
	public void Recv_PPMessage(PPCommandRecv cmd_, bool isReturn, string msg){
		Debug.Log("[Questmgmt] Recv_PPMessage:" + cmd_ + ", isReturn:" + isReturn);
		
		// Any other command is logged above and then dropped.
		switch(cmd_){
		case(PPCommandRecv.PPCR_didGetQuest):
		case(PPCommandRecv.PPCR_failedToGetQuest):
		case(PPCommandRecv.PPCR_didListQuestgroups):
		case(PPCommandRecv.PPCR_failedToListQuestgroups):
		case(PPCommandRecv.PPCR_didListQuests):
		case(PPCommandRecv.PPCR_failedToListQuests):
		case(PPCommandRecv.PPCR_didCompleteQuest):
		case(PPCommandRecv.PPCR_failedToCompleteQuest):
		case(PPCommandRecv.PPCR_didCompleteQuests):
		case(PPCommandRecv.PPCR_failedToCompleteQuests):
			ParsingToMsg(cmd_, msg);
			break;
		}
	}

	public void ParsingToMsg(PPCommandRecv cmd_, string msg){
		Debug.Log("[QuestMgmt] ParsingToMsg");

		Debug.Log(" BaseQuest.GetCountQuest()=" + BaseQuest.instance().GetCountQuest());
		if(cmd_ == PPCommandRecv.PPCR_didGetQuest){
			Debug.Log("PPCR_didGetQuest");
			NMQuest nmQuest = new NMQuest();
			// The parsed quest is kept in PPData and its id is removed from BaseQuest's queue.
			// When the queue reaches zero, isRequest is cleared, which ends the get-quest round.
			PPData.instance()._quest = nmQuest.parseCommon_didGetQuests(msg);
			Debug.Log("quest_.quest_id : " + PPData.instance()._quest.quest_id);
			Debug.Log("quest_.before_quest_id : " + PPData.instance()._quest.before_quest_id);
			BaseQuest.instance().DelQuest(PPData.instance()._quest.quest_id);
			if(BaseQuest.instance().GetCountQuest() <=0){
				qstate_.isRequest = false;
			}
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_failedToGetQuest){
			Debug.Log("PPCR_failedToGetQuest");
			NMQuest nmQuest = new NMQuest();
			PPData.instance()._failedToError = nmQuest.parseCommon_failedToGetQuests(msg);
			Debug.Log("failedQuest_.userInfo.result_code :" + PPData.instance()._failedToError.userInfo.result_code);
			Debug.Log("failedQuest_.userInfo.result_msg :" + PPData.instance()._failedToError.userInfo.result_msg);
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_didListQuestgroups){
			Debug.Log("PPCR_didListQuestgroups" + msg);
			NMQuest nmQuest = new NMQuest();
			PPData.instance()._questGroups = nmQuest.parseCommon_didListQuestgroups(msg);
			Debug.Log("end parsing");
			foreach(PP_QuestGroup questgroups in PPData.instance()._questGroups.questgroup){
				Debug.Log("questgroups.app_id : " + questgroups.app_id);
				Debug.Log("questgroups.quest_group_id : " + questgroups.quest_group_id);
			}
			// A group-list reply empties BaseQuest's whole quest queue and ends the pending
			// request, however many quests were still queued.
			BaseQuest.instance().ClearQuest();
			qstate_.isRequest = false;
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_failedToListQuestgroups){
			Debug.Log("PPCR_failedToListQuestgroups" + msg);
			NMQuest nmQuest = new NMQuest();
			PPData.instance()._failedToError = nmQuest.parseCommon_failedToListQuestgroups(msg);
			Debug.Log("failedToGetQuest_.userInfo.result_code :" + PPData.instance()._failedToError.userInfo.result_code);
			Debug.Log("failedToGetQuest_.userInfo.result_msg :" + PPData.instance()._failedToError.userInfo.result_msg);
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_didListQuests){
			Debug.Log("PPCR_didListQuests" + msg);
			NMQuest nmQuest = new NMQuest();
			PPData.instance()._quests = nmQuest.parseCommon_didListQuests(msg);
			BaseQuest.instance().ClearQuest();
			qstate_.isRequest = false;
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_failedToListQuests){
			// This failure and the batch-completion failure are only logged, and isRequest is left
			// as it was.
			Debug.Log("PPCR_failedToListQuests" + msg);
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_didCompleteQuest){
			Debug.Log("PPCR_didCompleteQuest" + msg);
			NMQuest nmQuest = new NMQuest();
			PP_didCompleteQuest complete = nmQuest.parseCommon_didCompleteQuest(msg);
			Debug.Log("complete_.quest_id : " + complete.quest_id);
			Debug.Log("complete_.before_quest_id : " + complete.before_quest_id);
			// A single completion clears the current goal at once, while the batch reply below
			// removes each returned quest_id separately.
			BaseQuest.instance().ClearGoal();
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_failedToCompleteQuest){
			//FailedToCompleteQuest
			Debug.Log("PPCR_failedToCompleteQuest" + msg);
			NMCommon nmCommon = new NMCommon();
			// This reply is parsed with the generic NMCommon error parser, not NMQuest.
			PP_FailedToError failedQuests = nmCommon.parseCommonToError(msg);
			Debug.Log("failedToCompleteQuest_.userInfo.result_code :" + failedQuests.userInfo.result_code);
			Debug.Log("failedToCompleteQuest_.userInfo.result_msg :" + failedQuests.userInfo.result_msg);
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_didCompleteQuests){
			Debug.Log("PPCR_didCompleteQuests" + msg);
			NMQuest nmQuest = new NMQuest();
			PP_didCompleteQuests completes = nmQuest.parseCommon_didCompleteQuests(msg);
			foreach(PP_didCompleteQuest complete in completes.quests){
				Debug.Log("complete_.quest_id : " + complete.quest_id);
				Debug.Log("complete_.before_quest_id : " + complete.before_quest_id);
				BaseQuest.instance().DelGoal(complete.quest_id);
			}
			// Goals not named in the reply stay pending, so isRequest is cleared only when every
			// requested goal has come back.
			if(BaseQuest.instance().GetCountGoal() <= 0){
				qstate_.isRequest = false;
			}
		}
		
		else if(cmd_ == PPCommandRecv.PPCR_failedToCompleteQuests){
			Debug.Log("PPCR_failedToCompleteQuests" + msg);
		}
	}
	
	public void CheckTimeout(){
	}
	private IEnumerator Timeout(float delay){
		yield return new WaitForSeconds(delay);
	}

	/// <summary>
	/// Builds the JSON body for a quest completion: the quest id, the amount and the type.
	/// </summary>
	public string WWWQuestGameAuth(int quest_id, int amount, string type){
		// Example: quest_id 100, amount 0 and type "ONCE" give
		// {"quest_id":100,"complete_amount":0,"complete_type":"ONCE"}, with the properties in the
		// order they are written.
		LitJson.JsonWriter json1 = new LitJson.JsonWriter();
		json1.WriteObjectStart();
		json1.WritePropertyName("quest_id");
		json1.Write(quest_id);
		json1.WritePropertyName("complete_amount");
		json1.Write(amount);
		json1.WritePropertyName("complete_type");
		json1.Write(type);		
		json1.WriteObjectEnd();
		return json1.ToString();
	}

	public void Request_completeQuests(){
		// Unity's implicit bool test is false both for a null reference and for a destroyed
		// component, so the lookup is redone in either case.
		if(!_ppManager){
			_ppManager = GameObject.Find("PPManager").GetComponent<PPManager>();
		}
		int req_cnt = BaseQuest.instance().req_goals.Count;
		if(req_cnt <= 0)
			return;

		// Both paths send plus_amount as 0 and user_script as empty, and the batch path never
		// changes request_type from "ONCE".
		int plus_amount = 0;
		string request_type = "ONCE";
		string user_script = string.Empty;
		List<RequestInfo> req_list = BaseQuest.instance().GetGoals();
		// With one goal, its id is sent unchanged as the quest number. The mission lookup only
		// picks the type, and the send is skipped if no mission matches.
		if(req_cnt == 1){
			RequestInfo req = req_list[0];
			int quest_no = req.id;
			CommonVariables.CMISSION mission = GetQuestInfo(req.id);
			if(mission == null)
				return;
			// DataCreate equal to "normal" sends ONCE, and any other value sends AMOUNT.
			if(mission.DataCreate.Equals("normal")){
				request_type = "ONCE";
			} else {
				request_type = "AMOUNT";
			}
			_ppManager.Request_CompleteQuest(quest_no, request_type, plus_amount, user_script);
			// The goals are flagged only after the request is handed to PPManager, so an early
			// return above leaves them unflagged.
			BaseQuest.instance().SetGoalsRequest(true);
		} else {
			// Batch entries hold mission Ids, not quest numbers. Skipped missions are dropped from
			// the list, and quest_cnt counts only the goals that were added.
			int[] quest_list = new int[req_cnt];
			int quest_cnt = req_cnt;

			int i=0;
			foreach(RequestInfo req in req_list){
				CommonVariables.CMISSION mission = GetQuestInfo(req.id);
				if(mission == null)
					continue;
				quest_list[i] = mission.Id;
				i++;
			}
			// Example: three goals where one has no mission give i = 2, so the array shrinks to
			// the two filled slots and quest_cnt becomes 2.
			Array.Resize(ref quest_list, i);
			quest_cnt = i;
			_ppManager.Request_CompleteQuests(quest_list, quest_cnt, request_type, plus_amount, user_script);
			BaseQuest.instance().SetGoalsRequest(true);
		}
	}
}
