/// <summary>
/// Gold amount entry with a display flag and a resource string.
/// </summary>
public class GoldChargeItem
{
    public long gold_charge_id = 0L;
    public long gold = 0L;
    public string display_yn;
    public string resources;
}
