/*
 * Downloads an asset bundle through the platform cache and shows progress on the DownloadLabel
 * text. On success it keeps the bundle in a static field, saves the URL, a downloaded flag and the
 * app version to PlayerPrefs, and loads the Title scene. Download starts the StartDownload
 * coroutine, which moves _state to DOWNLOADING and then to DOWNLOADED or ERROR. Update acts on
 * DOWNLOADED and adds up stall time, which the coroutine checks. After a failure, OnGUI shows
 * Retry, which restarts with the stored URL, and Quit.
 */
using System.Collections;
using UnityEngine;

public class AssetBundleManager : MonoBehaviour
{
	public enum State
    {
        NONE,
        ERROR,
        DOWNLOADING,
		DOWNLOADED
	}
	
	private State _state;

	/// <summary>
	/// Holds the loaded bundle after a successful download and stays null until then.
	/// </summary>
	public static AssetBundle _assetBundle = null;
	
	private WWW _www;

	private int _version = 1;
	
	private string _url = string.Empty;
	
	private SpriteText _downloadLabel;

	/// <summary>
	/// Stall tracking works across both methods. StartDownload sets stopDownloading when progress
	/// has not changed since its last check. Update adds frame time to stopTime while the flag is
	/// set. Ten seconds without progress ends the download as an error.
	/// </summary>
	private bool stopDownloading;
	private float stopTime;
	private float lastProgress;
	
	public bool _showRetryBtn;
	
	void Awake()
    {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(gameObject);
	}

	private void OnGUI()
	{
		if(_showRetryBtn)
		{
			int buttonWidth = 150;
			int buttonHeight = 30;
			
			// Two 150-pixel buttons with a 10-pixel gap are centred: Retry starts 155 pixels left
			// of centre, and Quit starts 5 pixels right of it after the 160 step below.
			int x = Screen.width / 2 - 150 - 5;
			int y = Screen.height / 2 + 50;
			
			if(GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), "Retry"))
			{
				_showRetryBtn = false;
				Download(_url);
				return;
			}
			
			x += 150 + 10;
			
			if(GUI.Button(new Rect(x, y, buttonWidth, buttonHeight), "Quit"))
			{
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}
	}

	void Update()
	{
		// This runs once, because _state is reset to NONE before Title loads, so the PlayerPrefs
		// write and the scene load are not repeated.
		if(_state == State.DOWNLOADED)
		{
			PlayerPrefs.SetString("Download Url", _url);
			PlayerPrefs.SetInt("Is Downloaded", 1);
			PlayerPrefs.SetString("Version", Util_Setting.Get_Version());
			PlayerPrefs.Save();
			
			_state = State.NONE;
			
			Application.LoadLevel("Title");
		}	
		else if(_state != State.ERROR && _state == State.DOWNLOADING)
		{
			if(stopDownloading == true)
			{
				stopTime += Time.deltaTime;
			}
		}
	}

	private IEnumerator StartDownload(string url)
	{
		_url = url;
		
		print (_url);
		
		_downloadLabel = GameObject.Find ("DownloadLabel").gameObject.GetComponent<SpriteText>();
		_downloadLabel.Text = "Check for update...";
		
		yield return new WaitForSeconds(0.3f);
		
		_state = State.DOWNLOADING;
		
		// Version 0 is passed, so a bundle already cached for this URL under that version is taken
		// from the cache instead of downloaded again.
		_www = WWW.LoadFromCacheOrDownload(url, 0);
		
		bool isUpdate = false;
		
		while(!_www.isDone)
		{
			if(_www.error != null)
			{
				break;
			}
			
			if(_downloadLabel != null)
			{
				// While progress is zero the checking message stays. The first nonzero progress
				// hides pp_ci_text once and switches the label to a percentage, e.g. progress
				// 0.374 shows 37%.
				if(_www.progress == 0)
				{
					_downloadLabel.Text = "Check for update...";
				}
				else
				{
					if(isUpdate == false)
					{
						isUpdate = true;
						
						GameObject.Find ("pp_ci_text").renderer.enabled = false;
						
						yield return null;
					}
					
					if(lastProgress != _www.progress)
					{
						lastProgress = _www.progress;
						
						stopTime = 0;
						stopDownloading = false;
					}
					else
					{
						stopDownloading = true;
						
						if(stopTime >= 10f)
						{
							_state = State.ERROR;
            
							break;
						}
					}
					
					_downloadLabel.Text = "Downloading... " + (int)(_www.progress * 100) + "%";
				}
			}
			
			yield return null;
		}
		
		print (_state);
		
		// A WWW error marks failure, including one that ended the loop early.
		if(_www.error != null)
        {
            _state = State.ERROR;
        }
		else
		{
			if(_downloadLabel != null)
			{
				if(_state != State.ERROR)
				{
					if(isUpdate)
					{
						_downloadLabel.Text = "Download complete.\nWait a few minutes.";
					}
					
					if(_www.assetBundle != null)
					{
					    GameSaveLoad.instance.Get_Data().downloadExtData = true;
					    GameSaveLoad.instance.Save();
					}
				}
			}
		}

		// A missing bundle without any WWW error still counts as failure and brings up Retry.
		if(_state == State.ERROR || _www.assetBundle == null)
		{
			GameObject.Find ("pp_ci_text").renderer.enabled = false;
			_downloadLabel.Text = "Update failed.";
		    
			_state = State.ERROR;

			_showRetryBtn = true;
		}
		else
		{
			if(isUpdate)
			{
				// After a real download the completion message stays up for one second before the
				// bundle is kept.
				yield return new WaitForSeconds(1f);
			}
			
			if(_state != State.ERROR)
	        {
				_assetBundle = _www.assetBundle;
				
				_www.Dispose();
				_www = null;
	        	
				_downloadLabel = null;
				
				_state = State.DOWNLOADED;
	        }
		}

	}

	public void Download(string url)
	{
		GameObject go = GameObject.Find("DownloadLabel");

        if (go != null)
        {
            _downloadLabel = go.GetComponent<SpriteText> ();
            _downloadLabel.multiline = true;
            _downloadLabel.maxWidth = 40;
            _downloadLabel.Text = "Check for update...";
        }

		StartCoroutine(StartDownload(url));
	}
}
