// Stand-in of the game's Java content-download plug-in com.android.plugin.AndroidPlugin: after Connect it
// answers the URL of the content bundle on this machine (setting GAME_CONTENT_URL, default below);
// before that, "None".
using System;

namespace com.android.plugin
{
	public class AndroidPlugin
	{
		public const string DefaultUrl = "http://127.0.0.1/content/bundle.unity3d";
		bool connected;

		public AndroidPlugin(object activity) { }

		public void Connect() { connected = true; }

		public string GetURL()
		{
			if (!connected) return "None";
			string url = Environment.GetEnvironmentVariable("GAME_CONTENT_URL");
			return string.IsNullOrEmpty(url) ? DefaultUrl : url;
		}
	}
}
