/// <summary>
/// Catalog entry for a stat item whose id field is lasting_stat_id; StatItemLocal is allocated with
/// it, so local starts non-null.
/// </summary>
public class StatItem
{
    public long lasting_stat_id = 0L;
    public string explain;
    public long pp_product_id = 0L;
    public string display_yn;
    public string target_type;
    public string stat_type;
    public long add_stat = 0L;
    public long stamina_cnt = 0L;
    public string resources;
    public string recommend_yn;
    public long list_order = 0L;
    public StatItemLocal local = new StatItemLocal();
}

/// <summary>
/// Language-specific name for a StatItem, carrying the same lasting_stat_id.
/// </summary>
public class StatItemLocal
{
    public long lasting_stat_id = 0L;
    public string lang;
    public string name;
}

/// <summary>
/// Ownership record linking member_id to a StatItem through lasting_stat_id; use_yn is a string
/// flag and item starts null.
/// </summary>
public class MemberStatItem
{
    public long member_id = 0L;
    public long member_lasting_stat_id = 0L;
    public long lasting_stat_id = 0L;
    public string get_type;
    public long pp_pay_id = 0L;
    public long reward_id = 0L;
    public long quest_id = 0L;
    public long coupon_id = 0L;
    public string use_yn;
    public StatItem item = null;
}
