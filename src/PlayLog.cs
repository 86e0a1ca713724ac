/// <summary>
/// Best record of a character in one game, with result, key and data strings beside the numeric
/// record.
/// </summary>
public class BestRecord
{
    public long character_id = 0L;
    public string game_id;
    public long pp_id = 0L;
    public long record = 0L;
    public string character_str;
    public string result;
    public string key;
    public string data;
    public long member_id = 0L;
}

/// <summary>
/// Holds first_cnt through fifth_cnt and total_cnt for one character and game.
/// </summary>
public class PlayLogSummary
{
    public long character_id = 0L;
    public string game_id;
    public long first_cnt = 0L;
    public long second_cnt = 0L;
    public long third_cnt = 0L;
    public long fourth_cnt = 0L;
    public long fifth_cnt = 0L;
    public long total_cnt = 0L;
}
