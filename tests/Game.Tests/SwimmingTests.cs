using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The 100 m freestyle from the start's scene table (Scenes.Register): MainSwim runs SwimSceneStageMgmt,
// the player's SwimCharControl takes the start tap and the slider strokes, and the engine stand-in's
// trigger events meet the pool's boxes; the opponents replay the play logs of src/Resources/game_data.
public class SwimmingTests
{
	static SceneStageManager Stage { get { return SceneStageManager.GetInstance(); } }

	// The line-up and the player's card, then frames until the stage is in the state.
	static void ToTheBlocks(ESceneState state, ESceneSubState subState)
	{
		SceneStageManager.ReleaseInstance();					// as MainSwim.OnDestroy leaves it; a reset world calls none
		MatchFlowTests.StartEvent(4, 0);
		EngineHost.RunSeconds(11);
		Tap("07_btn_skip");
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");
		for (int i = 0; i < 900 && (Stage.SceneMainState != state || Stage.SceneSubState != (int)subState); i++) EngineHost.Step();
		Assert.Equal(state, Stage.SceneMainState);
		Assert.Equal((int)subState, Stage.SceneSubState);
	}

	[Fact]
	public void Start_ATapAtTheGunGoesToPlay_ATapWhileSetIsAFalseStartThatFouls()
	{
		ToTheBlocks(ESceneState.PlayState, ESceneSubState.PlaySubStart);
		Assert.True(UIManager.Tap(GameObject.Find("LSlider")));
		EngineHost.RunFrames(3);
		Assert.Equal(ESceneState.PlayState, Stage.SceneMainState);
		Assert.Equal((int)ESceneSubState.PlaySubGame, Stage.SceneSubState);
		Assert.Equal(EAnimGroupType.SwimStart, CharManager.GetInstance().PlayerUserAsset.AnimationSet.CurrentAnimGroupType);

		ToTheBlocks(ESceneState.ReadyState, ESceneSubState.ReadySubGetset);
		EngineHost.RunSeconds(0.4f);										// the sliders come in (0.3 s)
		Assert.Equal(ESceneState.ReadyState, Stage.SceneMainState);
		Assert.True(UIManager.Tap(GameObject.Find("LSlider")));
		EngineHost.RunFrames(3);
		Assert.Equal(ESceneState.FoulState, Stage.SceneMainState);
		EngineHost.RunSeconds(4);
		Assert.Equal(ESceneState.DisqualifyState, Stage.SceneMainState);
		Assert.Equal(0, CharManager.GetInstance().PlayerUserAsset.GetPlayerRecord().record);
	}

	// Strokes (a slide of one slider, then the other, every 0.2 s) while the sliders are on, the turn
	// button half way through its gauge; the opponents' clock readings at GameFinishBox against their logs.
	[Fact]
	public void Race_TheOpponentsPlayLogsBringThemThroughTheTurnToTheFinishInTheirTimes()
	{
		ToTheBlocks(ESceneState.PlayState, ESceneSubState.PlaySubStart);
		Tap("LSlider");
		CharAsset me = CharManager.GetInstance().PlayerUserAsset;
		SwimUIControl control = GameObject.Find("SwimUIControl").GetComponent<SwimUIControl>();
		GameObject turn = GameObject.Find("SwimUITurn/TurnButton");
		var finished = new Dictionary<CharAsset, int>();
		int side = 0, turnShown = -1;
		for (int frame = 0; frame < 30 * 60 && Stage.SceneSubState != (int)ESceneSubState.EndGameSubFinish; frame++)
		{
			if (control.IsControlEnabled && frame % 6 == 0)
			{
				GameObject slider = GameObject.Find(side == 0 ? "LSlider" : "RSlider");
				UIManager.Slide(slider, 1f);
				UIManager.SendInput(slider, POINTER_INFO.INPUT_EVENT.RELEASE);
				side ^= 1;
			}
			if (UIManager.IsShown(turn) && turnShown < 0) turnShown = frame;
			if (turnShown >= 0 && frame == turnShown + 15) Assert.True(UIManager.Tap(turn));
			EngineHost.Step();
			foreach (CharAsset swimmer in Swimmers())
				if (swimmer.LocalPlayerRanking > 0 && !finished.ContainsKey(swimmer)) finished[swimmer] = Stage.GetGameTime();
		}
		Assert.Equal((int)ESceneSubState.EndGameSubFinish, Stage.SceneSubState);		// every swimmer home
		Assert.Equal(5, finished.Count);
		Assert.InRange(me.GetPlayerRecord().record, 4500, 6000);						// hundredths on the race clock
		foreach (KeyValuePair<CharAsset, int> swimmer in finished)
			if (!swimmer.Key.IsUserPlayer)
				Assert.InRange(swimmer.Value, swimmer.Key.GetPlayerRecord().record * 0.97, swimmer.Key.GetPlayerRecord().record * 1.03);
	}

	static List<CharAsset> Swimmers()
	{
		var swimmers = new List<CharAsset>();
		foreach (playerObject player in BaseGame.humanObj)
			swimmers.Add(player._body.GetComponent<SwimCharAsset>());
		return swimmers;
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}
}
