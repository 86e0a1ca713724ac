using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The triple jump through Triple_chr, Triple_process, Triple_ui and the scene's triggers
// (cm_TriggerEnter). The runners' models are art the engine stand-in does not hold, so the test
// gives each lane a bare body, as Triple_chr's first set would have made it, and then runs the
// event's own code tick by tick in Triple_control's order.
public class TripleJumpTests : IDisposable
{
	// The scene's camera manager is a static of iTweenCameraMgmt: set for this scene, then cleared.
	static readonly FieldInfo CamMgmtInstance = typeof(iTweenCameraMgmt).GetField("s_camMgmtInstance", BindingFlags.NonPublic | BindingFlags.Static);

	public void Dispose() { CamMgmtInstance.SetValue(null, null); }

	[Fact]
	public void HopStepAndJumpLandAndTheDistanceIsCheckedAsANewPersonalBest()
	{
		EngineHost.Reset();
		EngineHost.Quiet = true;
		string dir = Path.Combine(Path.GetTempPath(), "tripletests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		GameSaveLoad.instance.Load();
		AssetBundleManager._assetBundle = new AssetBundle();			// the sounds' bundle
		BaseGame.clearGameData();
		BaseQuest.instance().Init_Mission();						// a training game, no challenge mission
		BaseGame.gameIndex = 2;
		BaseGame.gameMode = 0;
		BaseGame.playerMaxCout = 5;
		BaseGame.myLineNumber = 2;
		BaseGame.setNumber = 1;		// the lanes exist: Triple_chr only places them
		BaseGame.humanObj = new playerObject[5];
		BaseGame.baseValues = new BaseValues[5];
		Game_Data.player_data = new Player[5];
		Game_Data.state = GAME_STATE.NULL;
		for (int i = 0; i < 5; i++) {
			GameObject body = new GameObject("body" + i);
			body.AddComponent<Animation>();
			body.AddComponent<cm_TriggerEnter>();
			BaseGame.humanObj[i] = new playerObject { _body = body, _playerAttrs = new BaseChar() };
			BaseGame.baseValues[i] = new BaseValues { viewrecord = 1000 };		// the others' replay logs
			Game_Data.player_data[i] = new Player();
			Game_Data.player_data[i].head_transform = new GameObject("Bip_om").transform;
			Game_Data.player_data[i].shadow_transform = new GameObject("chr_shadow").transform;
			Game_Data.player_data[i].cm_Log = body.AddComponent<cm_logSystem>();
		}
		GameObject me = BaseGame.humanObj[2]._body;
		new GameObject("om_shose").transform.parent = me.transform;
		cm_touchButton touch = new GameObject("Game_Touch").AddComponent<cm_touchButton>();
		foreach (string button in new[] { "leftButton", "rightButton", "leftDisableButton", "rightDisableButton", "jumpButton", "spurtButton" })
			typeof(cm_touchButton).GetField(button).SetValue(touch, new GameObject(button).AddComponent<UIButton>());
		touch.parricle_button = new GameObject("particle_button");
		touch.parricle_button.AddComponent<ParticleSystem>();
		touch.key_sied_buf = new List<PRESS_KEY>();
		new GameObject("foul_line");									// at z 0, just past the take-off
		CamMgmtInstance.SetValue(null, null);
		Triple_CameraMgmt.FindSetInstance();

		Triple_chr chr = new GameObject("Game_Chr").AddComponent<Triple_chr>();
		chr.sandobjPrefab = new GameObject("sand");
		chr.sandobjPrefab.AddComponent<MeshRenderer>();
		chr.sandeffectPrefab = new GameObject("sand_effect");
		chr.particle_fast = new GameObject("particle_fast");
		Triple_process process = new GameObject("Game_Process").AddComponent<Triple_process>();
		Triple_ui ui = new GameObject("Game_Ui").AddComponent<Triple_ui>();
		chr.Local_Start();
		process.Local_Start();
		ui.Local_Start();
		Action<int> tick = n => {
			for (int i = 0; i < n; i++) {
				EngineHost.Step();
				chr.Local_FixedUpdate();
				process.Local_FixedUpdate();
				ui.Local_FixedUpdate();
			}
		};
		Action<string, string> cross = (name, tag) => {
			GameObject line = new GameObject(name);
			line.tag = tag;
			me.SendMessage("OnTriggerEnter", line.AddComponent<BoxCollider>());
		};
		Player player = Game_Data.player_data[2];

		tick(1);									// the touch buttons start
		process.Change_state(GAME_STATE.GO);		// the trial after the intro screens
		touch.Add_SidekeyTemp(PRESS_KEY.RIGHT);		// the first stride starts the run-up
		tick(1);
		Assert.Equal(GAME_STATE.RUN, Game_Data.state);
		player.speed = player.speed_Max;			// a run-up at full speed
		cross("rockon_line", "rock_line");
		cross("rockoff_line", "rock_line");
		Assert.Equal(GAME_STATE.LOCK2, Game_Data.state);

		foreach (GAME_STATE phase in new[] { GAME_STATE.JUMP1, GAME_STATE.JUMP2, GAME_STATE.JUMP3 }) {
			touch.jumpInfo = PRESS_STATE.PRESS;
			tick(1);
			Assert.Equal(phase, Game_Data.state);
			for (int i = 0; i < 60 && !chr.isStopCharacter && Game_Data.state == phase; i++) tick(1);
		}
		Assert.Equal(GAME_STATE.GOAL, Game_Data.state);			// landed fast enough: no foul
		cross("sand_pit", "success_block");
		float landed = me.transform.position.z;
		tick(101);

		Assert.Equal(GAME_STATE.SETVIEW, Game_Data.state);
		int record = BaseGame.baseValues[2].record;
		// From the foul line to the landing, in hundredths (the runner moves on -z).
		Assert.InRange(record, (int)(-landed * 100) - 25, (int)(-landed * 100));
		Assert.Equal(new List<int> { record }, BaseGame.baseValues[2].set_record);
		Assert.Equal(0, BaseGame.baseValues[2].rank);
		Assert.Equal(2, BaseGame.isSetReward[2]);					// personal best: the reward popup follows
		Assert.Equal(record, BaseGame.humanObj[2]._playerAttrs._my_record[2]);
	}
}
