using System;
using System.Collections.Generic;

/// <summary>
/// Session state shared by the network code and the menus: the two managers, the log-in result,
/// and what Network_Mgmt and PPManager store from each reply for the screens to read.
/// </summary>
public class Data_NetWork
{
	// Online races hold at most four opponents (five lanes, one of them the player's).
	private const int LOG_DATA_MAX = 4;

	private static Data_NetWork _instance = null;
	public static Data_NetWork instance
	{
		get {
			if (_instance == null) {
				_instance = new Data_NetWork();
				_instance.initLogData();
			}
			return _instance;
		}
	}

	public Network_Mgmt netmgmt;
	public PPManager ppmgmt;

	// log-in
	public long pp_id;
	public string svr_key = string.Empty;
	public long member_id;
	public string auth_token = string.Empty;
	public bool ischeck_server;
	public List<Check> check = new List<Check>();
	public DateTime NowTime = DateTime.Now;
	public string errorMsg = string.Empty;

	// personal rank of the event just played
	public string bestresult = string.Empty;
	public long rocord_rank;
	public long current_rank;

	// opponents of an online race: log-in keys, character data and play logs
	public string[] Loadgamekey = new string[LOG_DATA_MAX];
	public long[] Loadppid = new long[LOG_DATA_MAX];
	public string[] ChrData = new string[LOG_DATA_MAX];
	public string[] LoadgameData = new string[LOG_DATA_MAX];
	public int LogReceiveCount;
	public int PPDataLoadCount;
	public int LogLoadCount;
	public bool isSavestorage;

	// gifts, coupon, rankings
	public List<ReWard> giftList = new List<ReWard>();
	public bool isReciveGift;
	public CouPon couponItem = null;
	public List<WeeklyLbNew> nationalRankingList = new List<WeeklyLbNew>();
	public WeeklyLbResultNew chrRakingList = null;
	public WeekHistory weekHistoryList = new WeekHistory();

	// Forgets the opponents of the last race.
	public void initLogData()
	{
		LogReceiveCount = 0;
		PPDataLoadCount = 0;
		LogLoadCount = 0;
		for (int i = 0; i < LOG_DATA_MAX; i++) {
			Loadgamekey[i] = string.Empty;
			Loadppid[i] = 0;
			ChrData[i] = string.Empty;
			LoadgameData[i] = string.Empty;
		}
	}
}
