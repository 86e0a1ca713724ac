using System;
using System.IO;
using UnityEngine;
using Xunit;

// The 100 m from the start's scene table (Scenes.Register): Athletics_control and its Athletics_* / cm_*
// parts run the intro, the start and the strides, and the engine stand-in's trigger events end the race:
// cm_TriggerEnter on the runner's body meets the scene's goal line and records the time.
public class RaceTests
{
	[Fact]
	public void Race100m_TheGoalLineTriggerStopsTheClockAndRecordsTheTime()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "racetests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = new AssetBundle();		// as the logo scene leaves it
		Scenes.Register();
		BaseChar chr = new BaseChar { _gender = BaseChar.EN_GENDER.DEF_MALE, _playerName = "Runner" };
		chr.BasicWear();
		GameSaveLoad.instance.Init_Stamina(0);
		Util.Create_PlayerData("1", 0, chr);
		BaseGame.slotIndex = 0;
		BaseGame.gameMode = 0;
		BaseGame.isOlympic = false;
		BaseGame.gameIndex = 0;
		BaseQuest.instance().clear();
		Util.Set_LoadLevel(Util.Get_GameSceneName(0));
		EngineHost.RunSeconds(11);
		Tap("07_btn_skip");										// the line-up
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");				// the player's card
		Assert.Equal(GAME_STATE.ONYOURMARK, Game_Data.state);
		EngineHost.RunSeconds(6);								// set, then the gun
		Assert.Equal(GAME_STATE.GO, Game_Data.state);
		for (int i = 0; i < 400 && Game_Data.state == GAME_STATE.RUN || i == 0; i++)
			foreach (string side in new[] { "left", "right" }) {
				UIManager.SendInput(GameObject.Find(side), POINTER_INFO.INPUT_EVENT.PRESS);
				EngineHost.RunFrames(2);
			}

		int me = BaseGame.myLineNumber;
		Assert.Equal(GAME_STATE.GOAL, Game_Data.state);			// not the 30 s time-out
		Assert.True(BaseGame.humanObj[me]._body.transform.position.z >= 100f);
		int record = BaseGame.baseValues[me].record;
		Assert.InRange(record, 900, 3000);						// hundredths, from the gun
		Assert.Equal(record, Game_Data.player_data[me].cm_Log.Log_Record);
		EngineHost.RunSeconds(3);
		Assert.Equal(GAME_STATE.PERSON_RECORD, Game_Data.state);
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}
}
