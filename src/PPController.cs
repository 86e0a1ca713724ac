using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 과제 완료 응답 
/// </summary>
public class PP_didCompleteQuest{
	public string type;
	public int app_id;
	public bool disable_yn;
	public int account_cash;
	public int account_point;
	public int account_mileage;
	public int app_cash_id;
	public List<PP_QuestGroup> questGroup;
	public int quest_id;
	public string complete_type;
	public int repeat_count;
	public int before_quest_id;
	public int complete_amount;
	public int list_order;
	public DateTime start_dt;
	public DateTime end_dt;
	public bool period_yn;
	public string complete_user_script;
	public int display_chance;
	public PP_QuestLocal questLocal;
	public PP_MemberQuest memberQuest;
	public DateTime upd_dt;
	public DateTime crt_dt;
}
/// <summary>
/// 그룹 과제 취득 응답
/// </summary>
public class PP_QuestGroups{
	public List<PP_QuestGroup> questgroup;
}
/// <summary>
/// 과제 리스트 취득 응답
/// </summary>
public class PP_ListQuests{
	public List<PP_Quest> quests;
}
/// <summary>
/// 과제 정보 받음
/// </summary>
public class PP_Quest{
	public string type;
	public int app_id;
	public DateTime start_dt;
	public bool disable_yn;
	public int account_cash;
	public int account_point;
	public int account_mileage;
	public int app_cash_id;
	public List<PP_QuestGroup> questGroups;
	public int quest_id;
	public string complete_type;
	public int repeat_count;
	public int before_quest_id;
	public int complete_amount;
	public int list_order;
	public DateTime end_dt;
	public bool period_yn;
	public string complete_user_script;
	public int display_chance;
	public PP_QuestLocal questLocal;
	public List<PP_MemberQuest> memberQuests;
	public DateTime upd_dt;
	public DateTime crt_dt;
}
/// <summary>
/// 과제 여러개를 한꺼번에 완료한 응답
/// </summary>
public class PP_didCompleteQuests{
	public List<PP_didCompleteQuest> quests;
}
/// <summary>
/// 과제 완료 실패 응답
/// </summary>
public class PP_FailedToCompleteQuest{
	public string domain;
	public string code;
	public PP_UserInfo userInfo;
}
/// <summary>
/// 에러 출력
/// </summary>
public class PP_FailedToError{
	public string domain;
	public string code;
	public PP_UserInfo userInfo;
}
/// <summary>
/// 보낼때마다 결과 코드와 메시지 받음
/// </summary>
public class PP_UserInfo{
	public string error_params;
	public string result_code;
	public string result_msg;
}

/// <summary>
/// 그룹과제
/// </summary>
public class PP_QuestGroupLocal{
	public int app_id;
	public string local_cd;
	public int quest_group_id;
	public string group_name;
	public string group_detail;
	public DateTime upd_dt;
	public DateTime crt_dt;
}

/// <summary>
/// 그룹 하나의 정보
/// </summary>
public class PP_QuestGroup{
	public int app_id;
	public int quest_group_id;
	public PP_QuestGroupLocal questGroupLocal;
	public bool show_yn;
	public DateTime upd_dt;
	public DateTime crt_dt;
}
/// <summary>
/// 과제 하나의 정보
/// </summary>
public class PP_QuestLocal{
	public int app_id;
	public string local_cd;
	public int quest_id;
	public string image_url;
	public string quest_title;
	public string pre_complete_dec;
	public DateTime upd_dt;
	public DateTime crt_dt;
}

/// <summary>
/// 멤버 과제 정보
/// </summary>
public class PP_MemberQuest{
	public int app_id;
	public int member_id;
	public int quest_id;
	public string date_id;
	public int member_quest_id;
	public int complete_count;
	public DateTime upd_dt;
	public DateTime crt_dt;
}
