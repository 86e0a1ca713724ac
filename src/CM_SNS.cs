/*
 * Button sides and banner kinds.
 */
using UnityEngine; 

public enum BUTTON_STATE
{
	NULL					= 0,
	LEFT					,
	RIGHT					,
	ALL						,
}

/// <summary>
/// Score, Achievement and Sns are distinct bits (1, 2, 4), so 3 holds Score and Achievement
/// together.
/// </summary>
internal static class BannerType
{
	public const int None			= 0;
	public const int Score			= 1;
	public const int Achievement	= 2;
	public const int Sns			= 4;
}
