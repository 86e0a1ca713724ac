/*
 * Holds the game's shared state in static fields, so any code can read or change it without an
 * instance. Two reset methods split the work: clearGlobalData covers mode, slot and load settings,
 * and clearGameData covers per-match fields. Some fields, such as ranking, record, setNumberMax,
 * isOlympic and sound, are reset by neither method.
 */
using UnityEngine;

public class BaseGame
{
    public static int gameIndex = 0;
    public static int gameMode;
    public static int gameType;
    public static int slotIndex;
    public static bool isStaminainGame;
    public static bool isLoadActive;
    public static string loadState;
    public static byte nationality;
    public static byte trainingcount;
    public static bool isPause;
    public static int myLineNumber;
    public static int playerMaxCout;
    public static int setNumber;
    public static int setNumberMax;
    public static int rewardType;
    public static int rewardStar;
    public static STARDIUM_STAND standType;
    public static int[] isGameReward;
    public static int[] isSetReward;
    public static int[] ranking;
    public static int[] record;
    public static playerObject[] humanObj;
    public static BaseValues[] baseValues;
    public static bool isOlympic;

    //サウンドクラスのポインタはこちらに格納
    public static cm_sound sound;

    /// <summary>
    /// Because every field is static, creating any instance wipes state that other code is already
    /// using.
    /// </summary>
    public BaseGame()
    {
        clearGlobalData();
        clearGameData();
    }
    ~BaseGame()
    {
    }

    //グローバルデータの初期化
    public static void clearGlobalData()
    {
        gameIndex = 0;
        gameMode = 0;
        gameType = 0;
        slotIndex = 0;
        isLoadActive = false;
        loadState = null;
        isStaminainGame = false;
    }

    //ゲームデータの初期化
    public static void clearGameData()
    {
        isPause = false;
        myLineNumber = 0;
        playerMaxCout = 0;
        humanObj = null;
        baseValues = null;
        setNumber = 0;
        rewardStar = 0;
        standType = STARDIUM_STAND.NULL;
        isGameReward = null;
        isSetReward = null;
        // New three-element arrays start at zero, so reward flags from an earlier game do not
        // carry over.
        isGameReward = new int[3];
        isSetReward = new int[3];
    }
}
