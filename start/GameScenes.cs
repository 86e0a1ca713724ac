using UnityEngine;

/// <summary>
/// The scene table's event scenes (Util.Get_GameSceneName): each event's entry objects and the entry
/// scripts' inspector wiring, under the names the code finds them by.
/// </summary>
public static partial class Scenes
{
	static void RegisterGames()
	{
		EngineHost.Scenes["Athletics_100"] += () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_110"] += () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_triple"] += () => Put<Triple_control>("Triple_control");
		EngineHost.Scenes["Polejump"] += () => Put<MainPolejump>("MainPolejump");
		EngineHost.Scenes["Swimming"] += () => Put<MainSwim>("MainSwim");
		EngineHost.Scenes["Kayak"] += () => { Put<KayakMain>("KayakStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["DoubleTrap"] += () => { Put<DtrapMain>("DtrapStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["Archery"] += () => { Put<ArcMain>("ArcStarter"); Put<Starter>("Game_Process"); };
	}
}
