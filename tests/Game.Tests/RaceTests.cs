using System;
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
		MatchFlowTests.StartEvent(0, 0);
		RunToTheGoal();

		int me = BaseGame.myLineNumber;
		Assert.True(BaseGame.humanObj[me]._body.transform.position.z >= 100f);
		int record = BaseGame.baseValues[me].record;
		Assert.InRange(record, 900, 3000);						// hundredths, from the gun
		Assert.Equal(record, Game_Data.player_data[me].cm_Log.Log_Record);
		EngineHost.RunSeconds(3);
		Assert.Equal(GAME_STATE.PERSON_RECORD, Game_Data.state);
	}

	// A single press at the gun starts the run with no hold bonus: a stride of either side, never a
	// wrong key that costs speed or stumbles the runner.
	[Fact]
	public void Race100m_ASinglePressAtTheGunStartsWithAStride()
	{
		MatchFlowTests.StartEvent(0, 0);
		EngineHost.RunSeconds(11);
		Tap("07_btn_skip");
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");
		for (int i = 0; i < 900 && Game_Data.state != GAME_STATE.GO; i++) EngineHost.Step();
		Player runner = Game_Data.player_data[BaseGame.myLineNumber];
		float start = runner.speed + GameObject.Find("Game_Chr").GetComponent<Athletics_chr>().cm_chrscprit.Ablity_Start(0);

		UIManager.SendInput(GameObject.Find("left"), POINTER_INFO.INPUT_EVENT.PRESS);
		EngineHost.Step();

		Assert.Equal(GAME_STATE.RUN, Game_Data.state);
		Assert.Equal((int)CHR_STATE.Run, runner.state);
		Assert.True(runner.speed > start, runner.speed + " after a start of " + start);
	}

	// The 110 m hurdles with the start's model, whose hurdle jump lifts Bip_om (the body box follows it) over the
	// clip: a jump half a second before a hurdle clears it, and running on without one falls over the next.
	[Fact]
	public void Race110mHurdles_AJumpHalfASecondAheadClearsTheHurdleAndNoJumpFalls()
	{
		MatchFlowTests.StartEvent(1, 0);
		ToTheGun();
		int me = BaseGame.myLineNumber;
		Player runner = Game_Data.player_data[me];
		Transform body = BaseGame.humanObj[me]._body.transform;
		GameObject first = GameObject.Find("hurdle_" + (me + 1) + "_1"), second = GameObject.Find("hurdle_" + (me + 1) + "_2");
		// a runner moves speed * 0.002 m a fixed step of 0.02 s: speed / 10 m/s
		Stride(() => first.transform.position.z - body.position.z > runner.speed / 10f * 0.5f);
		Press("jump");
		Assert.Equal(chr_state.EN_GAME_JUMP, runner.state);
		bool hit = false;
		Stride(() => {
			hit |= runner.state == chr_state.EN_STUMBLE || runner.state == chr_state.EN_FAIL;
			return body.position.z < first.transform.position.z + 1f;
		});
		Assert.False(hit);
		Assert.True(first.collider.enabled);						// obj_hurdle lays a met hurdle down
		Stride(() => runner.state != chr_state.EN_FAIL && body.position.z < second.transform.position.z + 1f);
		Assert.Equal(chr_state.EN_FAIL, runner.state);
		Assert.False(second.collider.enabled);
	}

	// The line-up, the player's card, the start and strides to the goal line (not the 30 s time-out).
	internal static void RunToTheGoal()
	{
		ToTheGun();
		for (int i = 0; i < 400 && Game_Data.state == GAME_STATE.RUN; i++)
			foreach (string side in new[] { "left", "right" }) {
				UIManager.SendInput(GameObject.Find(side), POINTER_INFO.INPUT_EVENT.PRESS);
				EngineHost.RunFrames(2);
			}
		Assert.Equal(GAME_STATE.GOAL, Game_Data.state);
	}

	// The line-up, the player's card and the start.
	static void ToTheGun()
	{
		EngineHost.RunSeconds(11);
		Tap("07_btn_skip");										// the line-up
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");				// the player's card
		Assert.Equal(GAME_STATE.ONYOURMARK, Game_Data.state);
		HoldThroughTheGun();
	}

	// Left and right strides 0.1 s apart while the condition holds.
	static void Stride(Func<bool> going)
	{
		for (int i = 0; i < 400 && going(); i++)
			Press(i % 2 == 0 ? "left" : "right");
	}

	static void Press(string name)
	{
		UIManager.SendInput(GameObject.Find(name), POINTER_INFO.INPUT_EVENT.PRESS);
		EngineHost.RunFrames(3);
	}

	// Both buttons held once the runner is set, then let go after the gun: the start.
	static void HoldThroughTheGun()
	{
		int me = BaseGame.myLineNumber;
		for (int i = 0; i < 600 && (Game_Data.state != GAME_STATE.GETSET || Game_Data.player_data[me].state < 11); i++) EngineHost.Step();
		UIManager.SendInput(GameObject.Find("left"), POINTER_INFO.INPUT_EVENT.PRESS);
		UIManager.SendInput(GameObject.Find("right"), POINTER_INFO.INPUT_EVENT.PRESS);
		for (int i = 0; i < 600 && Game_Data.state != GAME_STATE.GO; i++) EngineHost.Step();
		Assert.Equal(BUTTON_STATE.ALL, Game_Data.button_direct);
		UIManager.SendInput(GameObject.Find("left"), POINTER_INFO.INPUT_EVENT.RELEASE);
		UIManager.SendInput(GameObject.Find("right"), POINTER_INFO.INPUT_EVENT.RELEASE);
		EngineHost.Step();
		Assert.Equal(GAME_STATE.RUN, Game_Data.state);
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}
}
