/*
 * Plays a 21-frame sand animation at 30 frames per second by loading each frame's texture from
 * Resources, then destroys its object; it waits while isupdate is false or the renderer is hidden.
 */
using UnityEngine;

public class Triple_effect : MonoBehaviour
{
	private float startTime;
	private int latestindex = -1;
	private bool isupdate = true;
	public void set_update(bool _isupdate){
		isupdate = _isupdate;
	}
	#region monobehaviour
	void Update ()
	{
		if (!isupdate) {
			return;
		}
		if (!renderer.enabled) {
			return;
		}
		// A start time of 0 means not started, so timing begins at the first visible Update.
		if (startTime == 0.0f) {
			startTime = Time.time;
		}
		int index = (int)((Time.time - startTime) * 30);
		if (index >= 21) {
			Destroy (gameObject);
		}
		int result = index % 21;
		if (result != latestindex) {
			string _index = result < 10 ? "0" + result : "" + result;
			renderer.material.mainTexture = (Texture2D)Resources.Load ("Effect/triple/sand_0" + _index);
		}
	}

	#endregion
}
