using UnityEngine;

/// <summary>
/// Per-player animation helper of archery, double trap and kayak (cm_PlayerManager.playersData,
/// kayakAniControl). The animation calls are ArcPlayerData's; this adds the check of whether a
/// model is still animating.
/// </summary>
public class cm_PlayerData : ArcPlayerData {

	// True while any clip plays on the model, so a new stroke waits for the last one to end.
	public bool IsAniPlaying(GameObject root)
	{
		if(root == null)
			return false;

		return root.animation.isPlaying;
	}
}
