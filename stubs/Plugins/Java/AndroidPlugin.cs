// Stand-in of the game's Java content-download plug-in com.android.plugin.AndroidPlugin: after Connect it
// answers the URL of the content bundle on this machine (the engine stand-in's bundle download is a
// blank placeholder bundle, fetched from nowhere); before that, "None".
namespace com.android.plugin
{
	public class AndroidPlugin
	{
		const string Url = "http://127.0.0.1/content/bundle.unity3d";
		bool connected;

		public AndroidPlugin(object activity) { }

		public void Connect() { connected = true; }

		public string GetURL() { return connected ? Url : "None"; }
	}
}
