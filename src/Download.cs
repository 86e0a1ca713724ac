/*
 * When Util_Setting.Is_Google_Maket is true, Start decides whether the saved bundle URL can be
 * reused or a new one must be fetched through an Android plugin over JNI. A new fetch is needed
 * when nothing was downloaded, when the saved URL is empty, or when the saved version differs from
 * the current one. In that case Start creates the plugin object and looks up its Connect and
 * GetURL methods. StartDownload either hands the saved URL to AssetBundleManager or calls Connect.
 * FixedUpdate then polls GetURL until it returns something other than "None".
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Download : MonoBehaviour
{
	private System.IntPtr _androidPluginClass;
	private int _connect;
	private int _getURL;
	
	bool _isUpdate = false;
	
	void Start()
	{
		if(Util_Setting.Is_Google_Maket() == true)
		{
		    _isGetURL = false;
			
			if(PlayerPrefs.GetInt("Is Downloaded") == 0)
			{
				_isGetURL = true;
			}
			else
			{
				string url = PlayerPrefs.GetString("Download Url");
	
				if(url == string.Empty)
				{
					PlayerPrefs.SetInt("Is Downloaded", 0);
	
					_isGetURL = true;
				}
			}
			
			if(_isGetURL == false)
			{
				string appVersion = PlayerPrefs.GetString("Version", "0");
				
				if(appVersion != Util_Setting.Get_Version())
				{
					PlayerPrefs.SetInt("Is Downloaded", 0);
			
					_isGetURL = true;
				}
				else
				{
					// The saved URL matches this version, so no plugin is created and
					// StartDownload reuses the URL.
					return;
				}
			}
			
		
			JavaVM.AttachCurrentThread();
			
			//Get context.
			System.IntPtr _playerClass = JNI.FindClass("com/unity3d/player/UnityPlayer");
	
			int _fieldID = JNI.GetStaticFieldID(_playerClass, "currentActivity", "Landroid/app/Activity;");
	
			System.IntPtr _context = JNI.GetStaticObjectField(_playerClass, _fieldID);
	
			//Get function ID.
			System.IntPtr _androidPlugin = JNI.FindClass("com/android/plugin/AndroidPlugin");
	
			int _constructor = JNI.GetMethodID(_androidPlugin, "<init>", "(Landroid/app/Activity;)V");
	
			System.IntPtr _androidPluginObject = JNI.NewObject(_androidPlugin, _constructor, _context);
	
			// The local reference from NewObject is valid only during this call, so a global
			// reference keeps the plugin object usable in later frames.
			_androidPluginClass = JNI.NewGlobalRef(_androidPluginObject);
	
			_connect = JNI.GetMethodID(_androidPlugin, "Connect", "()V");
	
			_getURL = JNI.GetMethodID(_androidPlugin, "GetURL", "()Ljava/lang/String;");
		}
    }

    public void StartDownload()
    {
        if (Util_Setting.Is_Google_Maket() == true)
        {
            if (_isGetURL == false)
            {
                string url = PlayerPrefs.GetString("Download Url");

                AssetBundleManager abm = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
                abm.Download(url);
            }
            else
            {
                GameObject.Find("pp_ci_text").renderer.enabled = false;

                JNI.CallVoidMethod(_androidPluginClass, _connect);

                _isUpdate = true;

                SpriteText st = GameObject.Find("DownloadLabel").GetComponent<SpriteText>();
                st.Text = "Check for update...";
            }
        }
    }
	
	private bool _isGetURL;
	float _time = 0;
	void FixedUpdate()
	{
		if(Util_Setting.Is_Google_Maket() == true)
		{
			if(_isUpdate == false)
				return;
			
			_time+=Time.deltaTime;
			// After 60 seconds the label shows failure, the retry button is enabled, and clearing
			// _isUpdate stops polling from the next step on.
			if(_time > 60) {
				_time = 0;
				SpriteText st = GameObject.Find("DownloadLabel").GetComponent<SpriteText>();
            	st.Text = "Update failed...";
				_isUpdate = false;
				AssetBundleManager abm = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
				abm._showRetryBtn = true;
			}
			
			System.IntPtr _URL = JNI.CallObjectMethod(_androidPluginClass, _getURL);
			System.IntPtr _data = JNI.GetStringUTFChars(_URL, 0);
			string url = Marshal.PtrToStringAnsi(_data);
			
			if(url != "None")
			{
				AssetBundleManager abm = GameObject.Find("AssetBundleManager").GetComponent<AssetBundleManager>();
				abm.Download(url);
				
				_isUpdate = false;
			}
			
			// The UTF chars and the local string reference are released on every poll, whether or
			// not a URL arrived.
			JNI.ReleaseStringUTFChars(_URL, _data);
			JNI.DeleteLocalRef(_URL);
		}
	}
	
}
