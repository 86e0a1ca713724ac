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

	// The line-up, the player's card, the start and strides to the goal line (not the 30 s time-out).
	internal static void RunToTheGoal()
	{
		EngineHost.RunSeconds(11);
		Tap("07_btn_skip");										// the line-up
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");				// the player's card
		Assert.Equal(GAME_STATE.ONYOURMARK, Game_Data.state);
		HoldThroughTheGun();
		for (int i = 0; i < 400 && Game_Data.state == GAME_STATE.RUN; i++)
			foreach (string side in new[] { "left", "right" }) {
				UIManager.SendInput(GameObject.Find(side), POINTER_INFO.INPUT_EVENT.PRESS);
				EngineHost.RunFrames(2);
			}
		Assert.Equal(GAME_STATE.GOAL, Game_Data.state);
	}

	// Both buttons held once the runner is set (a single press at the gun is a wrong key, which may
	// stumble the runner), then let go after the gun: the start.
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
