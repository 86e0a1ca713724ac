/// <summary>
/// Ties a member to a StaminaItem by stamina_id and tracks remain_cnt; item starts null, so only
/// the id is set until the catalog entry is attached.
/// </summary>
public class MemberStaminaItem
{
    public long member_id = 0L;
    public long member_stamina_id = 0L;
    public long stamina_id = 0L;
    public string get_type;
    public long pp_pay_id = 0L;
    public long reward_id = 0L;
    public long quest_id = 0L;
    public long coupon_id = 0L;
    public long remain_cnt = 0L;
    public StaminaItem item = null;
}

/// <summary>
/// Catalog entry whose local is allocated on construction, so it is non-null on a fresh instance.
/// </summary>
public class StaminaItem
{
    public long stamina_id = 0L;
    public string explain;
    public long pp_product_id = 0L;
    public string display_yn;
    public long add_stamina = 0L;
    public long stamina_cnt = 0L;
    public string resources;
    public string recommend_yn;
    public long list_order = 0L;
    public StaminaItemLocal local = new StaminaItemLocal();
}

public class StaminaItemLocal
{
    public long stamina_id = 0L;
    public string lang;
    public string name;
}
