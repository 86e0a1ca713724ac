// Stand-in of Unity's Behaviour (UnityEngine): a component that can be enabled and disabled (OnEnable as Unity calls it).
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
				if (value && go != null && awoken && go.activeInHierarchy && !destroyed) World.Call(this, "OnEnable");
			}
		}
	}
}
