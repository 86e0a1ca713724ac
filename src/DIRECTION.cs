/// <summary>
/// Two directions: FORWARD is 0, BACKWARD is 1.
/// </summary>
public enum DIRECTION
{
	FORWARD,
	BACKWARD
}
