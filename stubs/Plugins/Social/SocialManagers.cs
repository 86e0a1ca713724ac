// Stand-ins of the social plug-ins' managers (FacebookManager, TwitterAndroidManager): only
// the shared posting state the game sets and polls ("NULL", "SUCCESS", "FAIL", "INIT_SUCCESS"). Posting
// itself goes through the platform SDK (com.pmangplus.unity3d.PPFacade).
public class FacebookManager
{
	public static string socialstate = "NULL";
}

public class TwitterAndroidManager
{
	public static string socialstate = "NULL";
}
