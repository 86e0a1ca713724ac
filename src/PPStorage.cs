/// <summary>
/// Pairs a data string with memberId, which is camelCase, unlike member_id elsewhere.
/// </summary>
public class PPStorage
{
    public string data;
    public long memberId = 0L;
}
