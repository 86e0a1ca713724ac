// Stand-in of Unity's Renderer, MeshRenderer, SkinnedMeshRenderer (UnityEngine): enabled flag and materials (renderer.material copies the shared one, as Unity); draws nothing.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		[NonSerialized] bool instanced;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			// Unity gives null when no material is set; this stub makes a default one.
			get { Default(); return shared[0]; }
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; }
		}

		public Material material
		{
			get { Instance(); return shared[0]; }
			set { sharedMaterial = value; instanced = true; }
		}

		void Default() { if (shared.Length == 0) shared = new Material[] { new Material((Shader)null) { name = "Default-Diffuse" } }; }

		void Instance()
		{
			Default();
			if (instanced) return;
			for (int i = 0; i < shared.Length; i++)
				if (shared[i] != null) shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
			instanced = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public bool updateWhenOffscreen { get; set; }
	}
}
