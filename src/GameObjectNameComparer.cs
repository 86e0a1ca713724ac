using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// Game object sorting based off of the name.
/// </summary>

public class GameObjectNameComparer : IComparer
{
	int IComparer.Compare (object a, object b)
	{
		// Both arguments must be Transforms; any other type throws InvalidCastException. Ordering
		// follows string.CompareTo on the names.
		return ((Transform)a).name.CompareTo(((Transform)b).name);
	}
}
