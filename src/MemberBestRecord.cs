/// <summary>
/// Stores one member's record value with its record_type and game_id.
/// </summary>
public class MemberBestRecord
{
    public long member_id = 0L;
    public string record_type;
    public string game_id;
    public long record = 0L;
}
