/*
 * Leaderboard result shapes that pair one entry (rank) with a list (ranks), both null until
 * filled; CharacterLb.rank is an int while WeeklyLbNew.rank is a long.
 */
using System.Collections.Generic;

public class WeeklyLbResultNew
{
    public WeeklyLbNew rank = null;
    public List<WeeklyLbNew> ranks = null;
}

public class CharacterLb
{
    public long character_id = 0L;
    public string game_id;
    public long pp_id = 0L;
    public long record = 0L;
    public string character_str;
    public string character_name;
    public string key;
    public string data;
    public long member_id = 0L;
    public int rank = 0;
}

public class CharacterLbResult
{
    public CharacterLb rank = null;
    public List<CharacterLb> ranks = null;
}
