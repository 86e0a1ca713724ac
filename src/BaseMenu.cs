/*
 * Keeps two static menu indices, and resetting sets both to MAIN so they start out equal.
 */
using UnityEngine;

public class BaseMenu
{
    public static CM_MENU menuIndex;
    public static CM_MENU menuReIndex;

    public BaseMenu()
    {
        clearGlobalData();
    }
    ~BaseMenu()
    {
    }

    //グローバルデータの初期化
    public static void clearGlobalData()
    {
        menuIndex = CM_MENU.MAIN;
        menuReIndex = menuIndex;
    }
}
