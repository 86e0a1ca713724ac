/*
 * Weekly rank history grouped by local_cd; the outer list starts empty and each inner list starts
 * null.
 */
using System.Collections.Generic;

public class WeekHistory
{
    public List<RankingHistory> data = new List<RankingHistory>();
}

public class RankingHistory
{
    public string local_cd;
    public List<LocalRankingHistory> data = null;
}

public class LocalRankingHistory
{
    public string weekly_lb_id;
    public long rank = 0L;
}
