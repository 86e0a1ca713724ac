using UnityEngine; 

/// <summary>
/// Only PAUSE is defined; MAX is 1.
/// </summary>
public enum ARC_ANI_STATUS
{
	PAUSE					= 0,
	MAX						,
}

public enum DT_ANI_STATUS
{
	PAUSE					= 0,
	MAX						,
}
