using UnityEngine;


/// <summary>
/// Tells whether the feature with the given id is open.
/// </summary>
public class RequestInfo
{
    public int id;                      //oid
    public bool isRequest;              //오픈기능유무 확인

    public RequestInfo()
    {
        id = 0;
        isRequest = false;
    }
}

/// <summary>
/// Reward for one quest: the item and its amount, plus the speech-bubble text naming who completed
/// it.
/// </summary>
public class RewardInfo
{
    public int quest_id;                //oid
    public int item_id;                 //보상받을 아이템 아이디
    public int val;                     //보상받을 아이템의 값(금액이나 갯수)
    public string complete_user_script; //말풍선에 출력될 완료한 사람 텍스트

    public RewardInfo()
    {
        item_id = 0;
        quest_id = 0;
        val = 0;
        complete_user_script = string.Empty;
    }
}

/// <summary>
/// Reward type and amount. The default is STAR with 0.
/// </summary>
public class QuestFirstInfo
{
    public REWORD_TYPE type;//퀘스트 보상타입(CASH, GOLD, STAR...)
    public int val;         //퀘스트보상갯수

    public QuestFirstInfo()
    {
        type = REWORD_TYPE.STAR;//퀘스트 보상타입(CASH, GOLD, STAR...)
        val = 0;          //퀘스트보상갯수,
    }
}

/// <summary>
/// Game slot and game index for a quest, with the completion speech-bubble text. Defaults are ROCK
/// and RUN100.
/// </summary>
public class QuestSecondInfo
{
    public GAMESLOT_TYPE type;  // 게임숲롯타입( ROCK, SCISSOR, PAPER....)
    public CM_GAMEINDEX index;  // 게임인덱스(RUN 100, JAVELIN, WEIGHTLIFT... 샵아웃 도감 수
    public string complete_user_script; // 말풍선에 출력될 완료한 사람 텍스트

    public QuestSecondInfo()
    {
        type = GAMESLOT_TYPE.ROCK;  // 게임숲롯타입( ROCK, SCISSOR, PAPER....)
        index = CM_GAMEINDEX.RUN100;// 게임인덱스(RUN 100, JAVELIN, WEIGHTLIFT... 샵아웃 도감 수
        complete_user_script = string.Empty; // 말풍선에 출력될 완료한 사람 텍스트
    }

}
