using System;
using UnityEngine;

/// <summary>
/// The character and equipment models (EngineHost.Prefabs): the bones and mount points that the code looks
/// up by name in a loaded model, as named empty children, and the hurdle jump's motion (EngineHost.ClipPoses).
/// The body's head, leg, bust and shoe parts are in MenuScenes.cs; the entries here add to whatever is laid
/// out there.
/// </summary>
public static partial class Scenes
{
	static void RegisterModels()
	{
		foreach (string gender in new[] { "male", "female" })
		{
			// cm_PlayerManager: the root bone the canoe sits at, the hand the trap gun hangs on; CharPawn: the shadow.
			Model("prefabs/" + gender + "/" + gender + "_body", "Bip_om", "Bip_om R Hand", "chr_shadow");
			// playerObject.create / CharacterWear: the goggles hang on the face's Dummy_head.
			for (int i = 1; i <= 9; i++)
				Model("prefabs/" + gender + "/face/face_" + gender[0] + "0" + i, "Dummy_head");
		}
		// CharacterAsset.AttachedPole: the pole mesh of the locker room's pole.
		Model("prefabs/common/menu/ui_menu_pole", "bone_om_01");
		// The hurdle jump (cm_chr's jump state): Bip_om, which the runner's body box follows (cm_chr.Change_Collider: the box,
		// 1.5 m high, centred 0.1 m under the bone), rises and falls over the clip, a half sine 2.4 m high at its middle. The
		// box clears a hurdle (1 m) in the middle 0.44 of the clip; every other clip leaves the bones at rest.
		EngineHost.ClipPoses["chr_hur_00"] = (body, t) =>
			body.transform.Find("Bip_om").localPosition = new Vector3(0f, 2.4f * Mathf.Sin(Mathf.PI * Mathf.Clamp01(t)), 0f);
	}

	/// <summary>Adds named empty children (a '/' path for nesting) to the prefab loaded from path.</summary>
	static void Model(string path, params string[] children)
	{
		Action<GameObject> before;
		EngineHost.Prefabs.TryGetValue(path, out before);
		EngineHost.Prefabs[path] = before + (prefab => {
			foreach (string child in children)
				prefab.transform.Find(child);
		});
	}
}
