using UnityEngine;

/// <summary>
/// The scene table: for each scene the code loads by name, the objects that carry its entry scripts,
/// under the names the code finds them by. Everything else a scene would hold is the engine stand-in's
/// blank placeholder. Scene objects are made through GameObject.Find, so they too give any component
/// that is asked of them, as an object laid out in a scene would.
/// </summary>
public static class Scenes
{
	/// <summary>The logo scene, which the game does not name; it is the first one loaded.</summary>
	public const string First = "CI";

	public static void Register()
	{
		EngineHost.Scenes[First] = () => {
			Put<Ci_Mgmt>("CI_MGMT");
			Put<Download>("UI Manager");
			Put<AssetBundleManager>("AssetBundleManager");
		};
		EngineHost.Scenes["Title"] = () => {
			Put<PPDelegate>("PPDelegate");
			Put<cm_pause_popup>("UI_Language_popup");
			Put<menu_gift>("gift_list_poup");
			Put<Title>("Title");
		};
		EngineHost.Scenes["Loading_Scenes"] = () => {
			Put<Loading_script>("Loading_script");
		};
		EngineHost.Scenes["AddCharacter"] = () => {
			Put<AddCharacterMgmt>("AddCharacterMgmt");
		};
		EngineHost.Scenes["menu_main"] = () => {
			Put<cm_menucmd>("menu_cmd");
			Put<menu_main>("Menu_Control");
		};
		EngineHost.Scenes["Athletics_100"] = () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_110"] = () => Put<Athletics_control>("Athletics_control");
		EngineHost.Scenes["Athletics_triple"] = () => Put<Triple_control>("Triple_control");
		EngineHost.Scenes["Polejump"] = () => Put<MainPolejump>("MainPolejump");
		EngineHost.Scenes["Swimming"] = () => Put<MainSwim>("MainSwim");
		EngineHost.Scenes["Kayak"] = () => { Put<KayakMain>("KayakStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["DoubleTrap"] = () => { Put<DtrapMain>("DtrapStarter"); Put<Starter>("Game_Process"); };
		EngineHost.Scenes["Archery"] = () => { Put<ArcMain>("ArcStarter"); Put<Starter>("Game_Process"); };
	}

	static T Put<T>(string name) where T : Component
	{
		return GameObject.Find(name).AddComponent<T>();
	}
}
