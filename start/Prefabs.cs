using UnityEngine;

/// <summary>
/// The prefab table: for a prefab that the code loads from Resources and then walks by child names, the
/// children it looks for (EngineHost.Prefabs). Everything else is the engine stand-in's blank placeholder.
/// </summary>
public static partial class Scenes
{
	static void RegisterPrefabs()
	{
	}
}
