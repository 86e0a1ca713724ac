/*
 * Shows score and combo pop-ups that hide themselves after a delay. ShowScore sets the text and
 * position, plays a sound for scores 1 to 10, and starts a coroutine that calls callback_HideScore
 * after 0.5 s. ShowCombo does the same for the combo, adds a pulsing scale tween, and hides after
 * 1 s. Each callback calls its Show method again with hide set to true, which skips the sound and
 * the timer, so a hide never schedules another hide. Start must run before ShowCombo, because it
 * finds the combo text and background children and fetches the sound manager if none is set yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImageFontMgmt : MonoBehaviour {

    public SpriteText score_number; //점수.
	public GameObject combo;		//컴보.
    private SpriteText _combo_number;
    private UIButton _combo_bg;

	// Use this for initialization
	void Start () {
		GameObject child = ObjectTools.findChild(combo, "combo_num");
		_combo_number = (SpriteText)child.GetComponent("SpriteText");	

		child = ObjectTools.findChild(gameObject, "combo_img");
		_combo_bg = (UIButton)child.GetComponent("UIButton");

      if (BaseGame.sound == null)
      {
          BaseGame.sound = GameObject.Find("Sound_mgmt").GetComponent<cm_sound>();
      }
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void SetPositionToScore(Vector3 pos)
    {
        score_number.transform.position = pos;
    }

    public void ShowScore(string str_num, Vector3 local_pos, bool hide)
    {
        score_number.Hide(hide);
        score_number.Text = str_num;
        score_number.transform.localPosition = local_pos;

        if (hide == false)
        {
            // When shown, str_num must be an integer string, because it is parsed here.
            int score = int.Parse(str_num);

            if (score > 0 && score <= 10)
            {
                // Score 1 maps to US_SD_P_5_10_S1 and score 10 to the ninth entry after it; zero,
                // negative and larger scores play nothing.
                BaseGame.sound.Play_Sound(CM_SOUND.US_SD_P_5_10_S1 + score - 1, false);
            }

            runCommonCoroutine(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE);
        }
    }

    public void callback_HideScore()
    {
        ShowScore("0", score_number.transform.position, true);
    }

    public void ShowCombo(string str_num, Vector3 local_pos, bool hide)
    {
        _combo_number.Text = str_num;
        combo.transform.localPosition = local_pos;
        _combo_bg.Hide(hide);
        _combo_number.Hide(hide);

        if (!hide)
        {
            // Both the background and the number grow by a factor of 1.2 over 0.2 s and ping-pong
            // back and forth.
            iTween.ScaleBy(_combo_bg.gameObject, iTween.Hash(
            "x", 1.2f, "y", 1.2f, "time", 0.2f, "looptype", iTween.LoopType.pingPong));

            iTween.ScaleBy(_combo_number.gameObject, iTween.Hash(
            "x", 1.2f, "y", 1.2f, "time", 0.2f, "looptype", iTween.LoopType.pingPong));

		  runCommonCoroutine(DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO);
        }
    }

    public void callback_HideCombo()
    {
        ShowCombo("0", combo.transform.position, true);
    }
	
	
	/******************* 코루틴 ************************/
	public void runCommonCoroutine(DT_ITWEEN_CALLBACK_TYPE type)
	{
        StartCoroutine(delayCommon(type));
	}
    /// <summary>
    /// Types other than the two hide types only wait 1 s and do nothing more.
    /// </summary>
    IEnumerator delayCommon(DT_ITWEEN_CALLBACK_TYPE type)
    {
        if (type == DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_SCORE)
        {
            yield return new WaitForSeconds(0.5f);
            callback_HideScore();
            
        }

        else if (type == DT_ITWEEN_CALLBACK_TYPE.TYPE_IS_HIDE_COMBO)
        {
            yield return new WaitForSeconds(1.0f);
            callback_HideCombo();
        }

        else
        {
            yield return new WaitForSeconds(1.0f);
        }
    }
}
