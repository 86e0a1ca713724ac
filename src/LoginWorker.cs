/*
 * Server choices and fixed login constants for the app.
 */
using UnityEngine;
public enum ApiServer
{
    /// <summary>
    /// Numbering starts at 1, so 0 matches no server.
    /// </summary>
    QA = 1,
    REAL = 2,
    REAL_GLOBAL = 3
}

internal static class Constants
{
    public const int APPID = 0;
    public const string APPKEY = "YOUR_APP_KEY";
    public const string APPSECRET = "YOUR_APP_SECRET";
    public const bool APPADULT = false;
    public const string APPVERSION = "1.0";
    public const bool IsStandalone = false;
    public const bool PMANGPLUS_LOGIN_REQUIRED = true;
    public const string PMANGPLUS_DEFAULT_EMAIL = "";
}
