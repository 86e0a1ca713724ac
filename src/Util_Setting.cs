/*
 * Supplies the build's configuration as hard-coded strings. Get_Maket_type and Get_Purchase_type
 * return constants that the other methods here and in Util_DevieceSetting switch on. Changing the
 * market constant therefore moves the version string, server address, market index and download
 * address together.
 */
using UnityEngine;


static class Util_Setting
{
    public static string Get_Version()
    {
        string strVersion = string.Empty;

        string marketSetting = Util_Setting.Get_Maket_type();

        // Maps the market string to a version string. Unmatched markets fall into the default
        // branch.
        switch (marketSetting)
        {
            case "APPLE":
                strVersion = "1.0.3";
                break;
            case "GOOGLE":
                strVersion = "1.6.1";
                break;
            case "GOOGLE_KOR":
                strVersion = "1.6.1";
                break;
            case "TSTORE":
                strVersion = "1.6.1";
                break;
            case "CHINAMOBILE":
                strVersion = "1.6.1";
                break;
            case "OLLEH":
                strVersion = "1.0.0";
                break;
            case "OZ":
                strVersion = "1.0.0";
                break;
            default:
                strVersion = "1.0.0";
                break;
        }


        return strVersion;

    }

    // 설정 값에서 설정된 구매설정 값
    public static string Get_Purchase_type()
    {
        string strType = string.Empty;
        // The value is fixed; any other string would send the callers' switches to their paid
        // branches.
        strType = "FREE";

        return strType;
    }


    // 설정 값에서 설정된 마켓설정 값
    public static bool Is_Google_Maket()
    {
        string strType = Get_Maket_type();

        // True only for the two market strings tested here.
        if (strType == "GOOGLE" || strType == "GOOGLE_KOR")
        {
            return true;
        }


        return false;
    }


    public static string Get_Maket_type( )
    {
        string strType = string.Empty;

        // 마켓설정에 대한 분기
        // "APPLE", "GOOGLE", "GOOGLE_KOR", "TSTORE", "CHINAMOBILE", "OLLEH"
        strType = "GOOGLE";

        return strType;
    }



    public static string Get_ServerUrl()
    {
        // Starts from the default address. Each check requires the address still to be the
        // default, so at most one swap happens. With the fixed market string none of the four
        // cases match, and the default is returned.
        string strType = "http://api.gameserver.example";

        if (strType == "http://api.gameserver.example" && Get_Maket_type() == "OLLEH")
        {
            strType = "http://gameserver.example/api";
        }
        if (strType == "http://api.gameserver.example" && Get_Maket_type() == "GOOGLE_KOR")
        {
            strType = "http://gameserver.example/api";
        }
        if (strType == "http://api.gameserver.example" && Get_Maket_type() == "OZ")
        {
            strType = "http://gameserver.example/api";
        }
        if (strType == "http://api.gameserver.example" && Get_Maket_type() == "TSTORE")
        {
            strType = "http://gameserver.example/api";
        }

        return strType;
    }


    /// 서버 API id 정보 가져오기
    public static ApiServer Get_PPServer()
    {
        // Returns a constant, independent of the market setting.
        ApiServer api_kind = ApiServer.REAL_GLOBAL;
        return api_kind;
    }
}
