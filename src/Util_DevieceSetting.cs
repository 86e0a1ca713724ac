/*
 * Derives per-build values from the device model and from the market and purchase strings that
 * Util_Setting returns. Get_InputproblemDevice matches the model name against a fixed list.
 * Get_Market_Index and Get_DownLoadUrl branch on the same market cases and split most of them by
 * whether the purchase type is "FREE". They differ in their fallback for an unmatched market: 1
 * for the index and an empty string for the address.
 */
using System;
using UnityEngine;

static class Util_DevieceSetting
{
    public static bool Get_InputproblemDevice()
    {
        // Input의 deviceOrientation값을 가져올 때 문제가 있는 단말일 경우 체크는 SystemInfo.deviceModel을 통해서 얻어옴
        string strDeviceModel = SystemInfo.deviceModel;

        // 아래 기종은 Input.deviceOrientation값이 -1로 설정되서 나옴
        String[] deviceBanlist = { "A9191",         // motola A9191
                                   "IM-A760S",      // skt 폭스 
                                   "Galaxy Nexus",  // 갤럭시 넥서스
                                   "IM-A800S",      // skt 톰보이
                                   "SHV-E160S",     // 갤럭시 S2 5.3
                                   "MB860",         // skt/kt LTE
                                   "MB861",         // skt/kt LTE
                                   "PG32130",       // skt 갤럭시S
                                   "MB525",         // skt 오브로드
                                   "BC1300",        // skt 갤럭시S2(슈퍼아몰레드)
                                   "LT18i",         // skt 엑스페리아 아크
                                   "SU660",         // skt 엑스페리아 미니 프로
                                   "A770",          // lg 옵티머스 원
                                   "M9"             // 삼성 갤럭시 S2
        };
        bool result = false;
        for (int j = 0; j < deviceBanlist.Length; j++)
        {
            // Contains does an ordinal, case-sensitive substring test. A short entry therefore
            // matches any model name that contains it anywhere, not just an exact model.
            if (strDeviceModel.Contains(deviceBanlist[j]))
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns false without inspecting the device.
    /// </summary>
    public static bool Get_iPhone4SDevice()
    {
        bool bCheck = false;

        return bCheck;
    }

    public static long Get_Market_Index()
    {

        // Starting at 1 makes 1 the result for any market string that no case matches.
        long lIndex = 1;

        string purchaseSetting = Util_Setting.Get_Purchase_type();
        string marketSetting = Util_Setting.Get_Maket_type();

        // Each case picks one id for "FREE" and another for any other purchase string, except one
        // case that ignores the purchase type. With the fixed values Util_Setting currently
        // returns, the free branch of the second case applies, which yields 2.
        switch (marketSetting)
        {
            case "APPLE":
                if (purchaseSetting == "FREE")
                    lIndex = 1;
                else
                    lIndex = 26;
                break;
            case "GOOGLE":
                if (purchaseSetting == "FREE")
                    lIndex = 2;
                else
                    lIndex = 27;
                break;
            case "GOOGLE_KOR":
                if (purchaseSetting == "FREE")
                    lIndex = 28;
                else
                    lIndex = 29;
                break;
            case "TSTORE":
                if (purchaseSetting == "FREE")
                    lIndex = 22;
                else
                    lIndex = 30;
                break;
            case "CHINAMOBILE":
                lIndex = 23;
                break;
            case "OLLEH":
                if (purchaseSetting == "FREE")
                    lIndex = 31;
                else
                    lIndex = 32;
                break;
            case "OZ":
                if (purchaseSetting == "FREE")
                    lIndex = 33;
                else
                    lIndex = 34;
                break;

        }

        return lIndex;

    }



    // 현 빌드에서 다운로드 될 Url을 가져온다.
    public static string Get_DownLoadUrl()
    {
        // Uses the same branch structure as Get_Market_Index. Any purchase string other than
        // "FREE" selects the paid variant, and an unmatched market gives an empty string, which
        // callers should expect.
        string downUrl = string.Empty;

        string purchaseSetting = Util_Setting.Get_Purchase_type();
        string marketSetting = Util_Setting.Get_Maket_type();

        switch (marketSetting)
        {
            case "APPLE":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_app";
                else
                    downUrl = "http://applink.example/l2012p_app";
                break;
            case "GOOGLE":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_goog";
                else
                    downUrl = "http://applink.example/l2012p_goog";
                break;
            case "GOOGLE_KOR":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_gook";
                else
                    downUrl = "http://applink.example/l2012p_gook";
                break;
            case "TSTORE":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_tst";
                else
                    downUrl = "http://applink.example/l2012p_tst";
                break;
            case "CHINAMOBILE":
                downUrl = "http://applink.example/l2012f_china";
                break;
            case "OLLEH":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_kt";
                else
                    downUrl = "http://applink.example/l2012p_kt";
                break;
            case "OZ":
                if (purchaseSetting == "FREE")
                    downUrl = "http://applink.example/l2012f_oz";
                else
                    downUrl = "http://applink.example/l2012p_oz";
                break;
            default:
                downUrl = string.Empty;
                break;
        }
        return downUrl;
    }





    //=----------------------_------------------_----------------_------------------_
    // 소개하기 버튼 정보(샷아웃에서 사용
    public static string Get_ShotUrl()
    {
        // The address is fixed and does not depend on the market or purchase setting.
        return "http://applink.example/London2012";
    }
}
