using System;
using System.IO;
using Xunit;

// The local save (GameSaveLoad/UserData) through the code that uses it: Util's star, stamina and
// record rules, and Title's first-start state.
public class SaveTests
{
	// A fresh persistentDataPath, and the save singleton reloaded from it (no file: a new game).
	private static string NewGame()
	{
		string dir = Path.Combine(Path.GetTempPath(), "savetests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		return dir;
	}

	[Fact]
	public void SlotDataSavedByUtilComesBackAfterLoad()
	{
		string dir = NewGame();
		int star = GameSaveLoad.instance.Get_Data().star;
		Util.Set_ChrSlotState(0, CHRSLOT_TYPE.USE);

		Assert.True(Util.Use_Star(300, true));
		Assert.True(Util.Use_StaminaPay(0, 4, false));
		Assert.True(Util.Use_Stamina(0, 6, true));			// paid stamina goes first: 4 -> -2
		Assert.True(Util.Use_Stamina(0, 5, true));			// no paid left: free 20 -> 15
		BaseGame.gameIndex = 0;
		Util.Save_NewRecordData(CM_REWARD.WORLD, 950);

		// The file is DES over the version numbers, as SaveMemberItem.dat.
		byte[] plain = Olympic_ShopItem_DES.Instance.FileOpenDecrypt(Path.Combine(dir, "SaveGameData.dat")).ToArray();
		Assert.Equal(CommonVariables.global.g_nVersion1, BitConverter.ToInt32(plain, 0));

		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		UserData data = other.Get_Data();
		Assert.Equal(star - 300, data.star);
		Assert.Equal(-2, data.staminaPay[0]);
		Assert.Equal(15, data.stamina[0]);
		Assert.Equal((byte)CHRSLOT_TYPE.USE, data.chrslot[0]);
		Assert.Equal(950, data.world_record[0]);
		Assert.Equal(950, data.olympic_record[0]);
	}

	[Fact]
	public void FirstStartIsANewGameWithoutAFile()
	{
		string dir = NewGame();
		UserData data = GameSaveLoad.instance.Get_Data();

		Assert.True(data.firstGame);
		Assert.Equal(0, data.slotCreateCount);
		Assert.Equal("FREE", data.purchase_type);
		Assert.Equal(0, Util.Get_EmptySlotIndex());
		Assert.True(Util.Check_SlotEmpty(0) && Util.Check_SlotEmpty(1));
		Assert.False(Util.Check_ChrSlotBuy(2));			// slot 2 is bought with the SLOT pack
		Assert.False(Util.Check_GameOpen(GAMESLOT_TYPE.REGIONAL));
		Assert.Equal(Util.Get_StaminaMax(0), Util.Get_Stamina(0));
		Assert.True(data.temp[2] >= 3);					// no old slots to upload at PBDATA_INIT
		Assert.True(data.star >= Util.Get_GameOpenPrice());	// the first gift opens an event
		Assert.False(File.Exists(Path.Combine(dir, "SaveGameData.dat")));
	}

	[Fact]
	public void UpdateStaminaCreditsWholeStepsAndKeepsTheRest()
	{
		NewGame();
		UserData data = GameSaveLoad.instance.Get_Data();
		Util.Set_ChrSlotState(0, CHRSLOT_TYPE.USE);
		Util.Use_Stamina(0, 10, true);
		data.last_stamina_upd_dt[0] = DateTime.Now.AddSeconds(-1450);
		data.last_stamina_upd_dt[1] = DateTime.Now.AddSeconds(-100000);	// empty slot: untouched

		Util.Update_Stamina();

		Assert.Equal(12, data.stamina[0]);
		double behind = (DateTime.Now - data.last_stamina_upd_dt[0]).TotalSeconds;
		Assert.InRange(behind, 249, 255);
		Assert.Equal(20, data.stamina[1]);
		GameSaveLoad other = new GameSaveLoad();
		other.Load();
		Assert.Equal(12, other.Get_Data().stamina[0]);
	}

	[Fact]
	public void UpdateStaminaStopsAtTheCap()
	{
		NewGame();
		UserData data = GameSaveLoad.instance.Get_Data();
		Util.Set_ChrSlotState(0, CHRSLOT_TYPE.USE);
		Util.Use_StaminaPay(0, 5, false);
		data.stamina[0] = 2;
		data.last_stamina_upd_dt[0] = DateTime.Now.AddSeconds(-600 * 40 - 1);

		Util.Update_Stamina();

		Assert.Equal(Util.Get_StaminaMax(0), Util.Get_Stamina(0));
		Assert.Equal(15, data.stamina[0]);				// 20 - 5 paid
	}

	[Fact]
	public void CheckRankRecordRanksLowerTimesFirstAndFailuresLast()
	{
		BaseGame.playerMaxCout = 5;
		BaseGame.baseValues = new BaseValues[5];
		int[] records = { 0, 950, 1, 900, 1000 };
		for (int i = 0; i < 5; i++) {
			BaseGame.baseValues[i] = new BaseValues();
			BaseGame.baseValues[i].record = records[i];
		}

		BaseGame.gameIndex = 0;							// 100 m: lower is better
		Util.Check_RankRecord();
		Assert.Equal(new[] { 3, 1, 4, 2, 0 }, BaseGame.ranking);
		Assert.Equal(0, BaseGame.baseValues[3].rank);
		Assert.Equal(4, BaseGame.baseValues[0].rank);

		BaseGame.gameIndex = 2;							// triple jump: higher is better
		Util.Check_RankRecord();
		Assert.Equal(new[] { 4, 1, 3, 2, 0 }, BaseGame.ranking);
	}
}
