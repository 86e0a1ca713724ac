using UnityEngine;
using Xunit;

// Archery from the start's scene table (Scenes.Register): InputMgmt's delegate on the EZ GUI slider
// arrow_slider draws and lets go, the joystick's arrow keys move ArcManager's sight, and the arrow
// (obj_arrow_move) scores where it lands.
public class ArcheryTests
{
	[Fact]
	public void Archery_AnArrowDrawnPastFullDrawAndLetGoFliesAndScoresItsRing_AShorterDrawShootsNothing()
	{
		MatchFlowTests.StartEvent(8, 0);
		EngineHost.RunSeconds(10);
		Tap("07_btn_skip");										// the line-up
		EngineHost.RunSeconds(3);
		Tap("UI_Player_intro_Prefab/05_btn_next");				// the player's card
		ArcManager manager = GameObject.Find("ArcStarter").GetComponent<ArcMain>().getManager();
		for (int i = 0; i < 900 && manager.getGameState().state != GGameState.ROUND_SIGHTING; i++) EngineHost.Step();
		GameObject slider = GameObject.Find("arrow_slider");

		Assert.True(UIManager.Slide(slider, 0.6f));				// under full draw (0.7): nothing is shot
		Assert.True(UIManager.Tap(slider));
		EngineHost.RunSeconds(1);
		Assert.Empty(manager._arrowlist);
		Assert.Equal(3, ArcGame.getSetRemainedArrow());

		Assert.True(UIManager.Slide(slider, 1));				// full draw sets the sight at the bottom
		Transform sight = GameObject.Find("hud_axis").transform;
		Input.SetKey(KeyCode.UpArrow, true);					// aimed up into the ten ring (y 1.52 to 1.87)
		for (int i = 0; i < 60 && sight.localPosition.y < 1.6f; i++) EngineHost.Step();
		Input.SetKey(KeyCode.UpArrow, false);
		ArcGame._arc_wind._wind = 0;							// calm: the arrow lands where the sight is
		Assert.True(UIManager.Tap(slider));
		Assert.Single(manager._arrowlist);
		EngineHost.RunSeconds(2);								// the flight
		Assert.Equal(10, ArcGame.getScore(0));
		Assert.Equal(10, BaseGame.baseValues[BaseGame.myLineNumber].record);
		Assert.Equal(2, ArcGame.getSetRemainedArrow());
	}

	static void Tap(string name)
	{
		Assert.True(UIManager.Tap(GameObject.Find(name)), "no control on " + name);
		EngineHost.RunSeconds(0.5f);
	}
}
