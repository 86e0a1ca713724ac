/*
 * Bundles member_id, pp_id, token and three yn flags with a PackageVersion and a Check list, both
 * allocated up front.
 */
using System.Collections.Generic;

public class logData
{
    public long member_id = 0L;
    public long pp_id = 0L;
    public string token;
    public string check_yn;
    public string free_gold_give_yn;
    public string charge_gold_give_yn;
    public PackageVersion pack = new PackageVersion();
    public List<Check> check = new List<Check>();
}
