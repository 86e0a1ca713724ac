/// <summary>
/// Character catalog entry with init_max_* and init_* values per stat name plus stamina; local is
/// allocated up front, so it starts non-null.
/// </summary>
public class CharacterItem
{
    public long charged_character_id = 0L;
    public string explain;
    public long pp_product_id = 0L;
    public string display_yn;
    public string init_name;
    public string local_cd;
    public long init_max_stamina = 0L;
    public long init_max_str = 0L;
    public long init_max_bal = 0L;
    public long init_max_agi = 0L;
    public long init_max_acc = 0L;
    public long init_max_flx = 0L;
    public long init_max_mnd = 0L;
    public long init_str = 0L;
    public long init_bal = 0L;
    public long init_agi = 0L;
    public long init_acc = 0L;
    public long init_flx = 0L;
    public long init_mnd = 0L;
    public string sex;
    public string resources;
    public string recommend_yn;
    public long list_order = 0L;
    public CharacterItemLocal local = new CharacterItemLocal();
}

/// <summary>
/// Language-specific name for a CharacterItem, matched by charged_character_id.
/// </summary>
public class CharacterItemLocal
{
    public long charged_character_id = 0L;
    public string lang;
    public string name;
}

/// <summary>
/// Ownership record; member_charged_character_id is the same field name ChaData and MemberWearItem
/// carry, and item stays null until a CharacterItem is attached.
/// </summary>
public class MemberCharacterItem
{
    public long member_id = 0L;
    public long charged_character_id = 0L;
    public long member_charged_character_id = 0L;
    public string get_type;
    public long pp_pay_id = 0L;
    public long reward_id = 0L;
    public long quest_id = 0L;
    public long coupon_id = 0L;
    public CharacterItem item = null;
}
