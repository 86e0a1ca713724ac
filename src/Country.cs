/// <summary>
/// Four countries numbered 0 to 3, ending with GLOBAL.
/// </summary>
public enum Country
{
	KOR,
	JPN,
	CHN,
	GLOBAL
}
