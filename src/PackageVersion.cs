/// <summary>
/// Per-store app version record with a URL and a force_update_yn string flag.
/// </summary>
public class PackageVersion
{
    public long package_id = 0L;
    public string app_store;
    public string app_store_url;
    public string version;
    public string force_update_yn;
}
