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

// Log event of a score, as the double trap and kayak write it (5)
public enum HistoryRecode
{
	NUMERIC_SCORE			= (int)LOG_EVENT.SCORE,
}
