// Stand-in of Unity's Behaviour (UnityEngine): a component that can be enabled and disabled (OnEnable/OnDisable as Unity calls them).
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (go != null && awoken && go.activeInHierarchy && !destroyed) World.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal bool enabledRaw { get { return isEnabled; } set { isEnabled = value; } }
	}
}
