/*
 * Each test drives one Network_Mgmt job against a fresh GameServer.Server and then reads what the
 * job left in Data_NetWork or the save data. The constructor gives every test a new engine, its
 * own temp data folder and a reward file holding one coupon. Requests finish on later frames, so a
 * test starts one and then steps the engine through RunRequest before asserting. LogIn has to come
 * first for any job that needs the auth token. Post writes to the server directly, so a test can
 * seed another member's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;

// The network jobs through Network_Mgmt, NMRequest and NWParser against the game server stand-in,
// started in-process on a free loopback port; the code's server host is mapped to it.
public class NetworkTests : IDisposable
{
	/// <summary>
	/// The coupon tests rely on this one coupon: serial SPRING2012AB, id 7, 30 gold. The gift list
	/// is empty.
	/// </summary>
	const string Rewards = "{\"gifts\":[],\"coupons\":[{\"serial_no\":\"SPRING2012AB\",\"coupon_id\":7,\"type\":\"GOLD\",\"gold\":30,\"name\":\"Spring\"}]}";

	readonly GameServer.Server server;
	readonly Network_Mgmt net;

	public NetworkTests()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "nettests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		File.WriteAllText(Path.Combine(dir, "rewards.json"), Rewards);
		server = new GameServer.Server(Path.Combine(dir, "rewards.json"), null) { Quiet = true };
		// Port 0 is passed here, and server.Port is read back afterwards for the host map and for
		// Post.
		server.Start(0);
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", "api.gameserver.example=127.0.0.1:" + server.Port);
		net = new GameObject("Network_Mgmt").AddComponent<Network_Mgmt>();
		Data_NetWork.instance.netmgmt = net;
		// Data_NetWork is a shared singleton, so these are reset to keep an earlier test's login
		// from carrying over.
		Data_NetWork.instance.auth_token = string.Empty;
		Data_NetWork.instance.member_id = 0;
	}

	public void Dispose()
	{
		server.Dispose();
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
	}

	void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++) EngineHost.Step();
		// After 600 steps the failure message reports both states, which shows where the job
		// stopped.
		Assert.True(done(), "timed out at " + net.netstate + "/" + net.net_process);
	}

	/// <summary>
	/// Any state other than START counts as finished, whether SUCCESS or FAIL; each caller asserts
	/// which one it got.
	/// </summary>
	void RunRequest() { RunUntil(() => net.net_process != NET_PROCESS.START); }

	/// <summary>Logs in the way the title does: platform sign-in, then the server's /user/login.</summary>
	void LogIn()
	{
		PPManager pp = new GameObject("PPManager").AddComponent<PPManager>();
		new GameObject("PPDelegate").AddComponent<PPDelegate>();
		Data_NetWork.instance.ppmgmt = pp;
		pp.InitPmangPlus();
		net.Check_AutoLogin();
		// This waits for either outcome, so a refused login fails on the netstate assertion
		// instead of timing out.
		RunUntil(() => net.netstate == NET_STATE.AUTO_SUCCESS || net.netstate == NET_STATE.AUTO_FAIL);
	}

	[Fact]
	public void AutoLogin_SignsInAndStoresMemberIdAndToken()
	{
		LogIn();

		Assert.Equal(NET_STATE.AUTO_SUCCESS, net.netstate);
		Assert.True(net.isLogin);
		Assert.True(Data_NetWork.instance.pp_id > 0);
		// The fresh server gives its first member id 1.
		Assert.Equal(1, Data_NetWork.instance.member_id);
		Assert.Equal(32, Data_NetWork.instance.auth_token.Length);
		Assert.True(net.Check_AutoLogin());
	}

	[Fact]
	public void RankSetThenGet_RanksTheRecordAmongStoredOnes()
	{
		// Another member already holds a faster 100 m record.
		using (HttpClient http = new HttpClient())
		{
			// A rival logs in as pp_id 555 and sets 990, which is faster than the 1020 sent below,
			// so our record ranks 2.
			string login = Post(http, "/user/login", "pp_id", "555", "secret", "x", "version", "1.6.1");
			string token = LitJson.JsonMapper.ToObject(login)["value"]["token"].ToString();
			Post(http, "/log/leaderboard/character/rank/set/100M", "auth_token", token, "character_id", "1", "record", "990");
		}
		LogIn();
		BaseGame.slotIndex = 0;
		BaseGame.gameIndex = 0;

		net.Request_CharacterRank_SET("1341100000000", "Kim", 1020, "KOR", 0);
		RunRequest();
		Assert.Equal(NET_PROCESS.SUCCESS, net.net_process);
		Assert.Equal("NEW_RECORD", Data_NetWork.instance.bestresult);
		Assert.Equal(2, Data_NetWork.instance.current_rank);

		// The process and both rank fields are cleared, so the GET has to fill them in again.
		net.set_netprocess(NET_PROCESS.NULL);
		Data_NetWork.instance.rocord_rank = 0;
		NewSaveLoad.instance.Get_Data().best_rank[0] = 0;
		net.Request_CharacterRank_GET("1341100000000", 0);
		RunRequest();
		Assert.Equal(NET_PROCESS.SUCCESS, net.net_process);
		Assert.Equal(2, Data_NetWork.instance.rocord_rank);
		Assert.Equal(2, NewSaveLoad.instance.Get_Data().best_rank[0]);
	}

	[Fact]
	public void Coupon_TheGiftFileHolds_IsHandedOver()
	{
		LogIn();
		net.set_netprocess(NET_PROCESS.NULL);

		net.Request_Coupon_Get("SPRING2012AB");
		RunRequest();

		Assert.Equal(NET_PROCESS.SUCCESS, net.net_process);
		Assert.Equal(7, Data_NetWork.instance.couponItem.coupon_id);
		Assert.Equal("GOLD", Data_NetWork.instance.couponItem.type);
		Assert.Equal(30, Data_NetWork.instance.couponItem.gold);
	}

	[Fact]
	public void Coupon_TheGiftFileLacks_FailsWithNotExistsCode()
	{
		LogIn();
		net.set_netprocess(NET_PROCESS.NULL);

		net.Request_Coupon_Get("NOSUCHCOUPON1");
		RunRequest();

		Assert.Equal(NET_PROCESS.FAIL, net.net_process);
		Assert.Null(Data_NetWork.instance.couponItem);
		Assert.Equal("410", Data_NetWork.instance.errorMsg);
	}

	string Post(HttpClient http, string path, params string[] fields)
	{
		List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
		// The fields alternate name and value, so their count must be even; an odd count makes
		// fields[i + 1] go out of range.
		for (int i = 0; i < fields.Length; i += 2) form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		return http.PostAsync("http://127.0.0.1:" + server.Port + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}
}
