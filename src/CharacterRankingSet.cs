/// <summary>
/// Holds a result string with current_rank and record_rank, both long.
/// </summary>
public class CharacterRankingSet
{
    public string result;
    public long current_rank = 0L;
    public long record_rank = 0L;
}
