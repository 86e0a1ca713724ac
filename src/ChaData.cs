/*
 * Plain data classes for a character, its stat block, its worn and consumable items, and weekly
 * leaderboard rows, with public fields only and no logic except Stat.Clear. Ownership records such
 * as MemberWearItem and MemberConsumeItem hold ids plus an item reference that starts null.
 * Catalog records such as WearItem and ConsumeItem allocate their Local name object up front, so a
 * fresh catalog entry has a non-null local, while item, memberwearitem and stat need a null check.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Character record; memberwearitem and stat start null and must be assigned before use, and
/// last_stamina_upd_dt starts as DateTime.MinValue until set.
/// </summary>
public class ChaData
{
    public long character_id = 0L;
    public long member_id = 0L;
    public string name;
    public string display_yn;
    public long max_stamina = 0L;
    public long cur_stamina = 0L;
    public long max_level = 0L;
    public long cur_level = 0L;
    public long cur_exp = 0L;
    public string local_cd;
    public string sex;
    public DateTime last_stamina_upd_dt;
    public long member_charged_character_id = 0L;
    public List<MemberWearItem> memberwearitem = null;
    public Stat stat = null;
}

/// <summary>
/// Holds max, cur and exp values for each of str, bal, agi, acc, flx, mnd and lv, plus the owning
/// character_id and main_stat.
/// </summary>
public class Stat
{
    public long character_id = 0L;
    public string main_stat;
    public long max_str = 0L;
    public long cur_str = 0L;
    public long exp_str = 0L;
    public long max_bal = 0L;
    public long cur_bal = 0L;
    public long exp_bal = 0L;
    public long max_agi = 0L;
    public long cur_agi = 0L;
    public long exp_agi = 0L;
    public long max_acc = 0L;
    public long cur_acc = 0L;
    public long exp_acc = 0L;
    public long max_flx = 0L;
    public long cur_flx = 0L;
    public long exp_flx = 0L;
    public long max_mnd = 0L;
    public long cur_mnd = 0L;
    public long exp_mnd = 0L;
    public long max_lv = 0L;
    public long cur_lv = 0L;
    public long exp_lv = 0L;

    /// <summary>
    /// Resets all 23 fields in place so the instance can be reused; main_stat becomes string.Empty,
    /// whereas a new Stat starts with main_stat null, so a cleared instance and a fresh one differ
    /// there.
    /// </summary>
    public void Clear()
    {
        this.character_id = 0L;
        this.main_stat = string.Empty;
        this.max_str = 0L;
        this.cur_str = 0L;
        this.exp_str = 0L;
        this.max_bal = 0L;
        this.cur_bal = 0L;
        this.exp_bal = 0L;
        this.max_agi = 0L;
        this.cur_agi = 0L;
        this.exp_agi = 0L;
        this.max_acc = 0L;
        this.cur_acc = 0L;
        this.exp_acc = 0L;
        this.max_flx = 0L;
        this.cur_flx = 0L;
        this.exp_flx = 0L;
        this.max_mnd = 0L;
        this.cur_mnd = 0L;
        this.exp_mnd = 0L;
        this.max_lv = 0L;
        this.cur_lv = 0L;
        this.exp_lv = 0L;
    }
}

/// <summary>
/// Links member_id to one WearItem by wear_id; item stays null until it is filled, so wear_id is
/// the only link until then.
/// </summary>
public class MemberWearItem
{
    public long member_id = 0L;
    public long wear_id = 0L;
    public long member_wear_id = 0L;
    public string get_type;
    public long pp_pay_id = 0L;
    public long reward_id = 0L;
    public long quest_id = 0L;
    public long coupon_id = 0L;
    public long member_charged_character_id = 0L;
    public WearItem item = null;
}

public class WearItem
{
    public long wear_id = 0L;
    public string type;
    public string explain;
    public string sex;
    public long pp_product_id = 0L;
    public string display_yn;
    public string basic_yn;
    /// <summary>
    /// Additive values per stat, named to match the Stat fields.
    /// </summary>
    public long add_max_stamina = 0L;
    public long add_str = 0L;
    public long add_bal = 0L;
    public long add_agi = 0L;
    public long add_acc = 0L;
    public long add_flx = 0L;
    public long add_mnd = 0L;
    public string resources;
    public string recommend_yn;
    public string set_type;
    public string mesh_resources;
    public long list_order = 0L;
    public WearItemLocal local = new WearItemLocal();
}

public class WearItemLocal
{
    public long wear_id = 0L;
    public string lang;
    public string name;
}

public class MemberConsumeItem
{
    public long member_id = 0L;
    public long member_consume_id = 0L;
    public long consume_id = 0L;
    public string get_type;
    public long pp_pay_id = 0L;
    public long reward_id = 0L;
    public long quest_id = 0L;
    public long coupon_id = 0L;
    public long remain_cnt = 0L;
    public ConsumeItem item = null;
}

public class ConsumeItem
{
    public long consume_id = 0L;
    public string explain;
    public string target_type;
    public long pp_product_id = 0L;
    public string display_yn;
    public string stat_type;
    public long add_stat = 0L;
    /// <summary>
    /// consume_cnt is an int, unlike the long counts used elsewhere.
    /// </summary>
    public int consume_cnt = 0;
    public string resources;
    public string recommend_yn;
    public long list_order = 0L;
    public ConumeItemLocal local = new ConumeItemLocal();
}

public class ConumeItemLocal
{
    public long consume_id = 0L;
    public string lang;
    public string name;
}

/// <summary>
/// Unlike most string fields here, character_name and weekly_lb_id start as string.Empty, not null.
/// </summary>
public class WeeklyLbNew
{
    public long character_id = 0L;
    public string character_name = string.Empty;
    public long member_id = 0L;
    public long rank = 0L;
    public string local_cd;
    public long total_cnt = 0L;
    public long first_cnt = 0L;
    public long second_cnt = 0L;
    public long third_cnt = 0L;
    public string weekly_lb_id = string.Empty;
}
