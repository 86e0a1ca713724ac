/// <summary>
/// Event ids that the runners write into the play log (cm_logSystem.Set_Event). They are the
/// LOG_EVENT values under which Athletics_chr replays a log.
/// </summary>
public class Log
{
	public enum LOGSCRIPT
	{
		PLAYERSTATE	= LOG_EVENT.STATE,
		PLUSE_SPEED	= LOG_EVENT.SPEEDPLUS,
		MINUS_SPEED	= LOG_EVENT.SPEEDMINUS,
	}
}
