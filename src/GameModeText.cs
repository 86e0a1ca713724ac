using UnityEngine;

/// <summary>
/// Main menu label naming the chosen game mode, in the current language (menu texts 1001 to
/// 1003).
/// </summary>
public class GameModeText : MonoBehaviour
{
	// Mode 0 training, 1 olympic, 2 challenge, as menu_main passes them.
	static string[] s_modeKeys = new string[] { "1001", "1002", "1003" };

	public void SetMode(int mode)
	{
		Util_Language.instance.Set_spriteText(gameObject, CM_TEXT.MENU, s_modeKeys[mode]);
	}
}
