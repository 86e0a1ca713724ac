/*
 * Keeps the achievement data that arrives from the PP plugin in static fields. Recv_PPMessage
 * passes only the four achievement result commands to ParsingToMsg, which parses them with
 * NMAchievement and stores either the list or the latest update. A successful list retrieval also
 * refreshes BaseTrophy and sets _isReady, and a failed one clears it. The lookup methods read the
 * stored list, and SendUpdateMyAchievement reports a reached achievement through PPPlugController.
 */
using System;
using System.IO.Compression;
using System.Linq;
using LitJson;

public static class AchievementMgmt {
	/// <summary>
	/// Stays null until the first successful list retrieval, and both lookups read it, so callers
	/// should check _isReady first.
	/// </summary>
	public static PP_Achievementinfos _achieves = null; //달성 가능 업적들 ( 리스트 )	
	public static PP_MyAchievement _my_achievement; //businessSuccessful:1227096815.214521, achievement:false
	public static bool _isReady =false;

	public static bool isDebug = false;

	public static void Init() {
		//N/A
	}
	
	//업적 리스트에서 인덱스번호로 해당 업적값 받기( 업적을 했는지 아닌지 bool값 )
	public static bool GetAchievementinfo(int idx) {
		// idx is a position in the received list, not an achievement id, and must be within the
		// list's range.
		PP_Achievementinfo info = _achieves.achieveInfos[idx];
		return info.achieved;
	}

	//업적 리스트에서 pp ID로 해당 업적값 받기( 업적을 했는지 아닌지 bool값 )
	public static bool IsAchievement(int pp_id) {
		// Linear search where the first entry with a matching id wins. An unknown id is logged and
		// reports false, the same as an unachieved one.
		foreach( PP_Achievementinfo info in _achieves.achieveInfos ) {
			if( info.achievementId == pp_id ) {
				return info.achieved;
			}
		}

		UnityEngine.Debug.Log("Is not found!! pp_id=" + pp_id);
		return false;
	}
	
	public static void UpdateAchievement() {
		BaseTrophy.instance().UpdateFromPP();
	}
	
	//PP로부터 메시지를 받음
	public static void Recv_PPMessage(PPCommandRecv cmd_, bool isReturn, string msg){
		UnityEngine.Debug.Log("[AchievementMgmt] Recv_PPMessage : " + cmd_ + ", isReturn:" + isReturn);
		if(cmd_ == PPCommandRecv.PPCR_didRetrieveAchievementInfos) {
			
		}
		switch(cmd_){
			case(PPCommandRecv.PPCR_didRetrieveAchievementInfos):
			case(PPCommandRecv.PPCR_failedToRetrieveAchievementInfos):
			case(PPCommandRecv.PPCR_didUpdateMyAchievement):
			case(PPCommandRecv.PPCR_failedToUpdateMyAchievement):
				ParsingToMsg(cmd_, msg);
				break;
		}
	}

	public static void ParsingToMsg(PPCommandRecv cmd_, string msg){
		
		if(isDebug) UnityEngine.Debug.Log("*** [ParsingToMsg] raw string ***" );
		if(cmd_ == PPCommandRecv.PPCR_didRetrieveAchievementInfos){
			_achieves = NMAchievement.parseCommon_didRetrieveAchievementInfos(msg); //업적 리스트 받아옴
			// UpdateAchievement runs after _achieves is replaced, and _isReady is set only after
			// that.
			UpdateAchievement();
			_isReady = true;
			if(isDebug) UnityEngine.Debug.Log("achieveInfos.Count = " + _achieves.achieveInfos.Count);
		}
		else if(cmd_ == PPCommandRecv.PPCR_failedToRetrieveAchievementInfos){
			PP_FailedToError failedAchivement = NMAchievement.parseCommon_failedToRetrieveAchievementInfos(msg);
			// A failed retrieval marks the data as not ready but keeps any list stored earlier.
			_isReady = false;
			if(isDebug) UnityEngine.Debug.Log("failedAchivement_.userInfo = " + failedAchivement.userInfo.result_code+failedAchivement.userInfo.result_msg);
		}
		else if(cmd_ == PPCommandRecv.PPCR_didUpdateMyAchievement){
			_my_achievement = NMAchievement.parseCommon_didUpdateMyAchievement(msg);
			if(isDebug) UnityEngine.Debug.Log("_my_achievement.achievement = " + _my_achievement.achievement);
			if(isDebug) UnityEngine.Debug.Log("_my_achievement.result.achievement_id = " + _my_achievement.result.achievement_id);
		}
		else if(cmd_ == PPCommandRecv.PPCR_failedToUpdateMyAchievement){
			PP_FailedToMyAchievement failed_ = NMAchievement.parseCommon_failedToUpdateMyAchievement(msg);
			if(isDebug) UnityEngine.Debug.Log("failed_.achievement = " + failed_.achievement);
		}
	}
	
	/// <summary>
	/// 해당 업적이 달성하면 서버로 전송하여 업적 업데이트
	/// </summary>
	/// <param name="achievementId_"></param>
	public static void SendUpdateMyAchievement(int achievementId_){
		PPPlugController.updateMyAchievement(achievementId_);
	}
	
}
