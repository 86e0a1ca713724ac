/*
 * Reward record with used and total counts, gold and item_id; local is allocated on construction,
 * while give_dt starts as DateTime.MinValue until assigned.
 */
using System;

public class ReWard
{
    public long reward_id = 0L;
    public string local_cd;
    public RewardLocal local = new RewardLocal();
    public string reward_type;
    public long total_cnt = 0L;
    public long used_cnt = 0L;
    public string user_type;
    public long member_id = 0L;
    public string type;
    public string status;
    public DateTime give_dt;
    public long gold = 0L;
    public long item_id = 0L;
}

public class RewardLocal
{
    public long reward_id = 0L;
    public string lang;
    public string name;
}
